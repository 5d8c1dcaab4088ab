// Stand-in for d3dx9.dll: the D3DX math, computed for real (row vectors, matrices of 16 floats row by row).
internal partial class Module
{
    public static unsafe D3DXMATRIX * D3DXMatrixMultiply(D3DXMATRIX* p0, D3DXMATRIX* p1, D3DXMATRIX* p2)
    {
        var product = stackalloc float[16];
        for (var row = 0; row < 4; row++)
        {
            for (var column = 0; column < 4; column++)
            {
                var sum = 0f;
                for (var k = 0; k < 4; k++)
                {
                    sum += ((float*) p1)[row * 4 + k] * ((float*) p2)[k * 4 + column];
                }
                product[row * 4 + column] = sum;
            }
        }
        memcpy(p0, product, 64u);
        return p0;
    }
    // Gauss-Jordan elimination with partial pivoting; null when the matrix has no inverse
    public static unsafe D3DXMATRIX * D3DXMatrixInverse(D3DXMATRIX* p0, float* p1, D3DXMATRIX* p2)
    {
        var work = stackalloc double[32];
        for (var row = 0; row < 4; row++)
        {
            for (var column = 0; column < 4; column++)
            {
                work[row * 8 + column] = ((float*) p2)[row * 4 + column];
                work[row * 8 + 4 + column] = row == column ? 1.0 : 0.0;
            }
        }
        var determinant = 1.0;
        for (var column = 0; column < 4; column++)
        {
            var pivot = column;
            for (var row = column + 1; row < 4; row++)
            {
                if (System.Math.Abs(work[row * 8 + column]) > System.Math.Abs(work[pivot * 8 + column]))
                {
                    pivot = row;
                }
            }
            if (work[pivot * 8 + column] == 0.0)
            {
                return null;
            }
            if (pivot != column)
            {
                determinant = -determinant;
                for (var k = 0; k < 8; k++)
                {
                    var swap = work[pivot * 8 + k];
                    work[pivot * 8 + k] = work[column * 8 + k];
                    work[column * 8 + k] = swap;
                }
            }
            var scale = work[column * 8 + column];
            determinant *= scale;
            for (var k = 0; k < 8; k++)
            {
                work[column * 8 + k] /= scale;
            }
            for (var row = 0; row < 4; row++)
            {
                var factor = work[row * 8 + column];
                if (row != column && factor != 0.0)
                {
                    for (var k = 0; k < 8; k++)
                    {
                        work[row * 8 + k] -= factor * work[column * 8 + k];
                    }
                }
            }
        }
        if (p1 != null)
        {
            *p1 = (float) determinant;
        }
        for (var row = 0; row < 4; row++)
        {
            for (var column = 0; column < 4; column++)
            {
                ((float*) p0)[row * 4 + column] = (float) work[row * 8 + 4 + column];
            }
        }
        return p0;
    }
    public static unsafe D3DXMATRIX * D3DXMatrixPerspectiveFovLH(D3DXMATRIX* p0, float p1, float p2, float p3, float p4)
    {
        var yScale = (float) (1.0 / System.Math.Tan(p1 / 2.0));
        memset(p0, 0, 64u);
        ((float*) p0)[0] = yScale / p2;
        ((float*) p0)[5] = yScale;
        ((float*) p0)[10] = p4 / (p4 - p3);
        ((float*) p0)[11] = 1f;
        ((float*) p0)[14] = -p3 * p4 / (p4 - p3);
        return p0;
    }
    public static unsafe D3DXVECTOR3 * D3DXVec3Normalize(D3DXVECTOR3 * p0, D3DXVECTOR3 * p1)
    {
        var length = D3DXVec3Length(p1);
        if (length == 0f)
        {
            Vector3Ctor(p0, 0f, 0f, 0f);
        }
        else
        {
            Vector3Ctor(p0, *(float *) p1 / length, *(float *) ((nint) p1 + 4) / length, *(float *) ((nint) p1 + 8) / length);
        }
        return p0;
    }
}
// D3DX objects, in the arena with their reference count at +0: ID3DXMesh {+4 device, +8 file, +12 subsets},
// ID3DXBuffer {+4 data, +8 size}, IDirect3DTexture9 {+4 file}, ID3DXSprite {+4 device, +8 transform},
// ID3DXFont {+4 device}. Draws go to the device's frame print-out.
internal partial class Module
{
    public static unsafe D3DXMATRIX * D3DXMatrixTranslation(D3DXMATRIX* p0, float p1, float p2, float p3)
    {
        D3DXMatrixIdentity(p0);
        ((float*) p0)[12] = p1;
        ((float*) p0)[13] = p2;
        ((float*) p0)[14] = p3;
        return p0;
    }
    public static unsafe D3DXMATRIX * D3DXMatrixScaling(D3DXMATRIX* p0, float p1, float p2, float p3)
    {
        D3DXMatrixIdentity(p0);
        ((float*) p0)[0] = p1;
        ((float*) p0)[5] = p2;
        ((float*) p0)[10] = p3;
        return p0;
    }
    // a rotation in the plane of the axes a and b (0 x, 1 y, 2 z): about x is (1, 2), about y (2, 0), about z (0, 1)
    static unsafe D3DXMATRIX* D3DXMatrixRotationPlane(D3DXMATRIX* p0, int a, int b, float p1)
    {
        D3DXMatrixIdentity(p0);
        ((float*) p0)[a * 5] = cosf(p1);
        ((float*) p0)[a * 4 + b] = sinf(p1);
        ((float*) p0)[b * 4 + a] = -sinf(p1);
        ((float*) p0)[b * 5] = cosf(p1);
        return p0;
    }
    // roll about z, then pitch about x, then yaw about y
    public static unsafe D3DXMATRIX * D3DXMatrixRotationYawPitchRoll(D3DXMATRIX* p0, float p1, float p2, float p3)
    {
        D3DXMATRIX rotation;
        D3DXMatrixRotationPlane(p0, 0, 1, p3);
        D3DXMatrixMultiply(p0, p0, D3DXMatrixRotationPlane(&rotation, 1, 2, p2));
        return D3DXMatrixMultiply(p0, p0, D3DXMatrixRotationPlane(&rotation, 2, 0, p1));
    }
    // scaling about the scaling centre turned by the scaling rotation, rotation about the rotation centre, translation
    public static unsafe D3DXMATRIX * D3DXMatrixTransformation2D(D3DXMATRIX* p0, D3DXVECTOR2* p1, float p2, D3DXVECTOR2* p3, D3DXVECTOR2* p4, float p5, D3DXVECTOR2* p6)
    {
        D3DXMATRIX step;
        var sx = p1 != null ? *(float *) p1 : 0f;
        var sy = p1 != null ? *(float *) ((nint) p1 + 4) : 0f;
        var rx = p4 != null ? *(float *) p4 : 0f;
        var ry = p4 != null ? *(float *) ((nint) p4 + 4) : 0f;
        D3DXMatrixTranslation(p0, -sx, -sy, 0f);
        D3DXMatrixMultiply(p0, p0, D3DXMatrixRotationPlane(&step, 0, 1, -p2));
        if (p3 != null)
        {
            D3DXMatrixMultiply(p0, p0, D3DXMatrixScaling(&step, *(float *) p3, *(float *) ((nint) p3 + 4), 1f));
        }
        D3DXMatrixMultiply(p0, p0, D3DXMatrixRotationPlane(&step, 0, 1, p2));
        D3DXMatrixMultiply(p0, p0, D3DXMatrixTranslation(&step, sx - rx, sy - ry, 0f));
        D3DXMatrixMultiply(p0, p0, D3DXMatrixRotationPlane(&step, 0, 1, p5));
        D3DXMatrixMultiply(p0, p0, D3DXMatrixTranslation(&step, rx, ry, 0f));
        if (p6 != null)
        {
            D3DXMatrixMultiply(p0, p0, D3DXMatrixTranslation(&step, *(float *) p6, *(float *) ((nint) p6 + 4), 0f));
        }
        return p0;
    }
    public static unsafe int D3DXCreateSprite(IDirect3DDevice9* p0, ID3DXSprite** p1)
    {
        *p1 = (ID3DXSprite*) StandInObject(72u);
        *(int *) ((nint) (*p1) + 4) = (int) p0;
        D3DXMatrixIdentity((D3DXMATRIX*) ((nint) (*p1) + 8));
        return 0;
    }
    public static unsafe int ID3DXSpriteBegin(ID3DXSprite* self, uint Flags)
    {
        return 0;
    }
    public static unsafe int ID3DXSpriteSetTransform(ID3DXSprite* self, D3DXMATRIX* pTransform)
    {
        memcpy((void*) ((nint) self + 8), pTransform, 64u);
        return 0;
    }
    public static unsafe int ID3DXSpriteDraw(ID3DXSprite* self, IDirect3DTexture9* pTexture, tagRECT* pSrcRect, D3DXVECTOR3* pCenter, D3DXVECTOR3* pPosition, uint Color)
    {
        var m = (float*) ((nint) self + 8);
        var x = (pPosition != null ? *(float *) pPosition : 0f) - (pCenter != null ? *(float *) pCenter : 0f);
        var y = (pPosition != null ? *(float *) ((nint) pPosition + 4) : 0f) - (pCenter != null ? *(float *) ((nint) pCenter + 4) : 0f);
        var culture = System.Globalization.CultureInfo.InvariantCulture;
        FrameDraws.Add("sprite " + new string((sbyte*) *(int *) ((nint) pTexture + 4)) + " at " + (x * m[0] + y * m[4] + m[12] + 0f).ToString("0.0", culture) + " " + (x * m[1] + y * m[5] + m[13] + 0f).ToString("0.0", culture));
        return 0;
    }
    public static unsafe int ID3DXSpriteEnd(ID3DXSprite* self)
    {
        return 0;
    }
    public static unsafe uint ID3DXSpriteRelease(ID3DXSprite* self)
    {
        return (uint) StandInRelease(self);
    }
    public static unsafe int D3DXCreateFontIndirectA(IDirect3DDevice9* p0, _D3DXFONT_DESCA* p1, ID3DXFont** p2)
    {
        *p2 = (ID3DXFont*) StandInObject(8u);
        *(int *) ((nint) (*p2) + 4) = (int) p0;
        return 0;
    }
    // draws at the rectangle's top left; nothing when there are no characters
    public static unsafe int ID3DXFontDrawTextA(ID3DXFont* self, ID3DXSprite* pSprite, sbyte* pString, int Count, tagRECT* pRect, uint Format, uint Color)
    {
        var text = Count < 0 ? new string(pString) : new string(pString, 0, Count);
        if (text.Length == 0)
        {
            return 0;
        }
        FrameDraws.Add("text " + *(int *) pRect + " " + *(int *) ((nint) pRect + 4) + " " + Color.ToString("x8") + " " + text);
        return 16;
    }
    public static unsafe uint ID3DXFontRelease(ID3DXFont* self)
    {
        return (uint) StandInRelease(self);
    }
    // fails (D3DXERR_INVALIDDATA) for a file that cannot be read
    public static unsafe int D3DXCreateTextureFromFileA(IDirect3DDevice9* p0, sbyte* p1, IDirect3DTexture9** p2)
    {
        if (!System.IO.File.Exists(new string(p1)))
        {
            return -2005529767;
        }
        *p2 = (IDirect3DTexture9*) StandInObject(8u);
        *(int *) ((nint) (*p2) + 4) = (int) StandInString(p1);
        return 0;
    }
    public static unsafe uint IDirect3DTexture9Release(IDirect3DTexture9* self)
    {
        if (*(int *) self == 1)
        {
            free((void*) *(int *) ((nint) self + 4));
        }
        return (uint) StandInRelease(self);
    }
    // reads a text .x file: its Material templates (face colour, power, specular, emissive, TextureFilename)
    // become the materials, one subset each; a file without materials has one white subset. E_FAIL when
    // the file is missing or has no "xof " header.
    public static unsafe int D3DXLoadMeshFromXA(sbyte* p0, uint p1, IDirect3DDevice9* p2, ID3DXBuffer** p3, ID3DXBuffer** p4, ID3DXBuffer** p5, uint* p6, ID3DXMesh** p7)
    {
        string text;
        try
        {
            text = System.IO.File.ReadAllText(new string(p0));
        }
        catch (System.Exception)
        {
            return -2147467259;
        }
        if (!text.StartsWith("xof "))
        {
            return -2147467259;
        }
        var found = System.Text.RegularExpressions.Regex.Matches(text, "\\bMaterial\\b[^{]*\\{([^{}]*?)(?:TextureFilename\\s*\\{\\s*\"([^\"]*)\"[^}]*\\}\\s*)?\\}");
        var count = found.Count == 0 ? 1 : found.Count;
        var names = 0;
        foreach (System.Text.RegularExpressions.Match material in found)
        {
            names += material.Groups[2].Value.Length + 1;
        }
        var buffer = (ID3DXBuffer*) StandInObject(12u);
        var data = (byte*) malloc((uint) (count * 72 + names));
        memset(data, 0, (uint) (count * 72 + names));
        *(int *) ((nint) buffer + 4) = (int) data;
        *(int *) ((nint) buffer + 8) = count * 72 + names;
        var name = data + count * 72;
        for (var i = 0; i < count; i++)
        {
            var material = (float*) (data + i * 72);
            material[0] = material[1] = material[2] = material[3] = 1f;
            if (found.Count == 0)
            {
                continue;
            }
            var values = found[i].Groups[1].Value.Split(new[] { ';', ',', ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            var slots = new[] { 0, 1, 2, 3, 16, 8, 9, 10, 12, 13, 14 };
            for (var k = 0; k < slots.Length && k < values.Length; k++)
            {
                material[slots[k]] = float.Parse(values[k], System.Globalization.CultureInfo.InvariantCulture);
            }
            if (found[i].Groups[2].Success)
            {
                *(int *) (material + 17) = (int) name;
                foreach (var c in found[i].Groups[2].Value)
                {
                    *name++ = (byte) c;
                }
                name++;
            }
        }
        var mesh = (ID3DXMesh*) StandInObject(16u);
        *(int *) ((nint) mesh + 4) = (int) p2;
        *(int *) ((nint) mesh + 8) = (int) StandInString(p0);
        *(int *) ((nint) mesh + 12) = count;
        *p7 = mesh;
        *p6 = (uint) count;
        if (p4 != null)
        {
            *p4 = buffer;
        }
        else
        {
            ID3DXBufferRelease(buffer);
        }
        if (p3 != null)
        {
            *p3 = null;
        }
        if (p5 != null)
        {
            *p5 = null;
        }
        return 0;
    }
    public static unsafe void* ID3DXBufferGetBufferPointer(ID3DXBuffer* self)
    {
        return (void*) *(int *) ((nint) self + 4);
    }
    public static unsafe uint ID3DXBufferRelease(ID3DXBuffer* self)
    {
        if (*(int *) self == 1)
        {
            free((void*) *(int *) ((nint) self + 4));
        }
        return (uint) StandInRelease(self);
    }
    public static unsafe int ID3DXMeshDrawSubset(ID3DXMesh* self, uint AttribId)
    {
        FrameDraws.Add("mesh " + new string((sbyte*) *(int *) ((nint) self + 8)) + " subset " + AttribId + " at" + StandInAt((IDirect3DDevice9*) *(int *) ((nint) self + 4), 3));
        return 0;
    }
    public static unsafe uint ID3DXMeshRelease(ID3DXMesh* self)
    {
        if (*(int *) self == 1)
        {
            free((void*) *(int *) ((nint) self + 8));
        }
        return (uint) StandInRelease(self);
    }
}
