// Stand-in for d3dx9.dll: the D3DX math, computed for real (row vectors, matrices of 16 floats row by row).
internal partial class Module
{
    public static unsafe D3DXMATRIX * D3DXMatrixMultiply(D3DXMATRIX* pOut, D3DXMATRIX* pM1, D3DXMATRIX* pM2)
    {
        var product = stackalloc float[16];
        for (var row = 0; row < 4; row++)
        {
            for (var column = 0; column < 4; column++)
            {
                var sum = 0f;
                for (var k = 0; k < 4; k++)
                {
                    sum += ((float*) pM1)[row * 4 + k] * ((float*) pM2)[k * 4 + column];
                }
                product[row * 4 + column] = sum;
            }
        }
        memcpy(pOut, product, 64u);
        return pOut;
    }
    // Gauss-Jordan elimination with partial pivoting; null when the matrix has no inverse
    public static unsafe D3DXMATRIX * D3DXMatrixInverse(D3DXMATRIX* pOut, float* pDeterminant, D3DXMATRIX* pM)
    {
        var work = stackalloc double[32];
        for (var row = 0; row < 4; row++)
        {
            for (var column = 0; column < 4; column++)
            {
                work[row * 8 + column] = ((float*) pM)[row * 4 + column];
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
        if (pDeterminant != null)
        {
            *pDeterminant = (float) determinant;
        }
        for (var row = 0; row < 4; row++)
        {
            for (var column = 0; column < 4; column++)
            {
                ((float*) pOut)[row * 4 + column] = (float) work[row * 8 + 4 + column];
            }
        }
        return pOut;
    }
    public static unsafe D3DXMATRIX * D3DXMatrixPerspectiveFovLH(D3DXMATRIX* pOut, float fovy, float Aspect, float zn, float zf)
    {
        var yScale = (float) (1.0 / System.Math.Tan(fovy / 2.0));
        memset(pOut, 0, 64u);
        ((float*) pOut)[0] = yScale / Aspect;
        ((float*) pOut)[5] = yScale;
        ((float*) pOut)[10] = zf / (zf - zn);
        ((float*) pOut)[11] = 1f;
        ((float*) pOut)[14] = -zn * zf / (zf - zn);
        return pOut;
    }
    public static unsafe D3DXVECTOR3 * D3DXVec3Normalize(D3DXVECTOR3 * pOut, D3DXVECTOR3 * pV)
    {
        var length = D3DXVec3Length(pV);
        if (length == 0f)
        {
            Vector3Ctor(pOut, 0f, 0f, 0f);
        }
        else
        {
            Vector3Ctor(pOut, *(float *) pV / length, *(float *) ((nint) pV + 4) / length, *(float *) ((nint) pV + 8) / length);
        }
        return pOut;
    }
}
// D3DX objects, in the arena with their reference count at +0: ID3DXMesh {+4 device, +8 file, +12 subsets},
// ID3DXBuffer {+4 data, +8 size}, IDirect3DTexture9 {+4 file}, ID3DXSprite {+4 device, +8 transform},
// ID3DXFont {+4 device}. Draws go to the device's frame print-out.
internal partial class Module
{
    public static unsafe D3DXMATRIX * D3DXMatrixTranslation(D3DXMATRIX* pOut, float x, float y, float z)
    {
        D3DXMatrixIdentity(pOut);
        ((float*) pOut)[12] = x;
        ((float*) pOut)[13] = y;
        ((float*) pOut)[14] = z;
        return pOut;
    }
    public static unsafe D3DXMATRIX * D3DXMatrixScaling(D3DXMATRIX* pOut, float sx, float sy, float sz)
    {
        D3DXMatrixIdentity(pOut);
        ((float*) pOut)[0] = sx;
        ((float*) pOut)[5] = sy;
        ((float*) pOut)[10] = sz;
        return pOut;
    }
    // a rotation in the plane of the axes a and b (0 x, 1 y, 2 z): about x is (1, 2), about y (2, 0), about z (0, 1)
    static unsafe D3DXMATRIX* D3DXMatrixRotationPlane(D3DXMATRIX* pOut, int a, int b, float Angle)
    {
        D3DXMatrixIdentity(pOut);
        ((float*) pOut)[a * 5] = cosf(Angle);
        ((float*) pOut)[a * 4 + b] = sinf(Angle);
        ((float*) pOut)[b * 4 + a] = -sinf(Angle);
        ((float*) pOut)[b * 5] = cosf(Angle);
        return pOut;
    }
    // roll about z, then pitch about x, then yaw about y
    public static unsafe D3DXMATRIX * D3DXMatrixRotationYawPitchRoll(D3DXMATRIX* pOut, float Yaw, float Pitch, float Roll)
    {
        D3DXMATRIX rotation;
        D3DXMatrixRotationPlane(pOut, 0, 1, Roll);
        D3DXMatrixMultiply(pOut, pOut, D3DXMatrixRotationPlane(&rotation, 1, 2, Pitch));
        return D3DXMatrixMultiply(pOut, pOut, D3DXMatrixRotationPlane(&rotation, 2, 0, Yaw));
    }
    // scaling about the scaling centre turned by the scaling rotation, rotation about the rotation centre, translation
    public static unsafe D3DXMATRIX * D3DXMatrixTransformation2D(D3DXMATRIX* pOut, D3DXVECTOR2* pScalingCenter, float ScalingRotation, D3DXVECTOR2* pScaling, D3DXVECTOR2* pRotationCenter, float Rotation, D3DXVECTOR2* pTranslation)
    {
        D3DXMATRIX step;
        var sx = pScalingCenter != null ? *(float *) pScalingCenter : 0f;
        var sy = pScalingCenter != null ? *(float *) ((nint) pScalingCenter + 4) : 0f;
        var rx = pRotationCenter != null ? *(float *) pRotationCenter : 0f;
        var ry = pRotationCenter != null ? *(float *) ((nint) pRotationCenter + 4) : 0f;
        D3DXMatrixTranslation(pOut, -sx, -sy, 0f);
        D3DXMatrixMultiply(pOut, pOut, D3DXMatrixRotationPlane(&step, 0, 1, -ScalingRotation));
        if (pScaling != null)
        {
            D3DXMatrixMultiply(pOut, pOut, D3DXMatrixScaling(&step, *(float *) pScaling, *(float *) ((nint) pScaling + 4), 1f));
        }
        D3DXMatrixMultiply(pOut, pOut, D3DXMatrixRotationPlane(&step, 0, 1, ScalingRotation));
        D3DXMatrixMultiply(pOut, pOut, D3DXMatrixTranslation(&step, sx - rx, sy - ry, 0f));
        D3DXMatrixMultiply(pOut, pOut, D3DXMatrixRotationPlane(&step, 0, 1, Rotation));
        D3DXMatrixMultiply(pOut, pOut, D3DXMatrixTranslation(&step, rx, ry, 0f));
        if (pTranslation != null)
        {
            D3DXMatrixMultiply(pOut, pOut, D3DXMatrixTranslation(&step, *(float *) pTranslation, *(float *) ((nint) pTranslation + 4), 0f));
        }
        return pOut;
    }
    public static unsafe int D3DXCreateSprite(IDirect3DDevice9* pDevice, ID3DXSprite** ppSprite)
    {
        *ppSprite = (ID3DXSprite*) StandInObject(72u);
        *(int *) ((nint) (*ppSprite) + 4) = (int) pDevice;
        D3DXMatrixIdentity((D3DXMATRIX*) ((nint) (*ppSprite) + 8));
        return 0;
    }
    /// <summary>
    /// Begin and End keep no state, so End with no Begin before it still succeeds.
    /// </summary>
    public static unsafe int ID3DXSpriteBegin(ID3DXSprite* self, uint Flags)
    {
        return 0;
    }
    public static unsafe int ID3DXSpriteSetTransform(ID3DXSprite* self, D3DXMATRIX* pTransform)
    {
        memcpy((void*) ((nint) self + 8), pTransform, 64u);
        return 0;
    }
    /// <summary>
    /// Unlike D3DX, which batches sprites until End and draws the source rectangle of the texture
    /// tinted by Color, this records one line at once and ignores the rectangle, the colour and z.
    /// x and y go through the row-vector transform: with the identity, position (10, 20) and centre
    /// (2, 3), it logs 8.0 17.0. Adding 0f turns a -0 into 0, so -0.0 is never printed.
    /// </summary>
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
    /// <summary>
    /// pDesc is ignored, so every font here is the same, whereas D3DX builds the font from its
    /// description.
    /// </summary>
    public static unsafe int D3DXCreateFontIndirectA(IDirect3DDevice9* pDevice, _D3DXFONT_DESCA* pDesc, ID3DXFont** ppFont)
    {
        *ppFont = (ID3DXFont*) StandInObject(8u);
        *(int *) ((nint) (*ppFont) + 4) = (int) pDevice;
        return 0;
    }
    // draws at the rectangle's top left; nothing when there are no characters
    public static unsafe int ID3DXFontDrawTextA(ID3DXFont* self, ID3DXSprite* pSprite, sbyte* pString, int Count, tagRECT* pRect, uint Format, uint Color)
    {
        // Format (DT_CALCRECT included) and the sprite are unused, and the 16 returned is fixed,
        // where D3DX returns the height of the text and draws nothing for DT_CALCRECT.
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
    public static unsafe int D3DXCreateTextureFromFileA(IDirect3DDevice9* pDevice, sbyte* pSrcFile, IDirect3DTexture9** ppTexture)
    {
        // Only the file's existence is checked and no image is read, so any existing file gives a
        // texture whatever its format, where D3DX refuses a file that holds no supported image.
        if (!System.IO.File.Exists(new string(pSrcFile)))
        {
            return -2005529767;
        }
        *ppTexture = (IDirect3DTexture9*) StandInObject(8u);
        *(int *) ((nint) (*ppTexture) + 4) = (int) StandInString(pSrcFile);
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
    public static unsafe int D3DXLoadMeshFromXA(sbyte* pFilename, uint Options, IDirect3DDevice9* pD3DDevice, ID3DXBuffer** ppAdjacency, ID3DXBuffer** ppMaterials, ID3DXBuffer** ppEffectInstances, uint* pNumMaterials, ID3DXMesh** ppMesh)
    {
        // Options are ignored and no vertices or faces are read. Adjacency and effect instances
        // come back null, where D3DX fills those buffers when they are asked for.
        string text;
        try
        {
            text = System.IO.File.ReadAllText(new string(pFilename));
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
        *(int *) ((nint) mesh + 4) = (int) pD3DDevice;
        *(int *) ((nint) mesh + 8) = (int) StandInString(pFilename);
        *(int *) ((nint) mesh + 12) = count;
        *ppMesh = mesh;
        *pNumMaterials = (uint) count;
        if (ppMaterials != null)
        {
            *ppMaterials = buffer;
        }
        else
        {
            ID3DXBufferRelease(buffer);
        }
        if (ppAdjacency != null)
        {
            *ppAdjacency = null;
        }
        if (ppEffectInstances != null)
        {
            *ppEffectInstances = null;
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
