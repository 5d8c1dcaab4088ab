// Meshes, lights, text and the keyframe animation family.
// CD3DMesh (84 bytes): +0 ID3DXMesh*, +4 material count, +8 D3DMATERIAL9 array, +12 texture array;
// CD3DMeshEx (188 bytes) begins with a CD3DMesh. D3DAnimetion (36 bytes), a node: +0 draws a mesh,
// +16 mesh number, +20 D3AData (keys: _D3A_DATA of 40 bytes, +0 position, +12 pitch yaw roll, +24 scale,
// +36 frame), +28 child count, +32 children. D3DAnimetionEx: +0 animations (a root node each), +4 count,
// +8 meshes, +12 count, +13 loaded. D3DAnimetionMaster: +0 model, +4 owns it, +20 time, +24 target time,
// +28 frames left to reach it, +32 animation, +33 mode (0 loops, 4 plays once, 5 holds), +36 speed.
internal partial class Module
{
    // new X[Count] for a class with a destructor: the count, then the elements (zeroed); the first element
    public static unsafe void* NewArray(int Count, uint Size)
    {
        // Four bytes for the count go ahead of the elements, and the Delete functions read it at
        // the returned pointer - 4. Three 36-byte nodes take a 112-byte block.
        var block = (int*) @new(4u + (uint) Count * Size);
        *block = Count;
        memset(block + 1, 0, (uint) Count * Size);
        return block + 1;
    }
    // loads a .x mesh with its materials (ambient as diffuse) and the textures they name, beside the mesh
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CD3DMeshLoad(CD3DMesh* self, IDirect3DDevice9* lpDev, sbyte* FileName)
    {
        // Releasing first lets a loaded mesh be loaded again; on a zeroed CD3DMesh it frees
        // nothing.
        CD3DMeshRelease(self);
        ID3DXBuffer* buffer;
        ID3DXMesh* mesh;
        uint count;
        // 544 is D3DXMESH_MANAGED. buffer receives the D3DXMATERIAL array and count its length.
        if (D3DXLoadMeshFromXA(FileName, 544u, lpDev, null, &buffer, null, &count, &mesh) < 0)
        {
            return false;
        }
        *(int *) self = (int) mesh;
        *(int *) ((nint) self + 4) = (int) count;
        *(int *) ((nint) self + 8) = (int) @new(count * 68u);
        *(int *) ((nint) self + 12) = (int) @new(count * 4u);
        var path = stackalloc sbyte[260];
        for (var i = 0; i < count; i++)
        {
            // Each D3DXMATERIAL is the 68-byte D3DMATERIAL9 followed by the texture name pointer
            // at +68, 72 bytes in all.
            var material = (byte*) ID3DXBufferGetBufferPointer(buffer) + i * 72;
            memcpy((void*) (*(int *) ((nint) self + 8) + i * 68), material, 68u);
            // Diffuse (+0) is copied over ambient (+16), so ambient light tints the mesh in its
            // diffuse colour.
            memcpy((void*) (*(int *) ((nint) self + 8) + i * 68 + 16), material, 16u);
            IDirect3DTexture9* texture = null;
            // The slot stays null when the material names no texture.
            if (*(int *) (material + 68) != 0)
            {
                CutDirName(FileName, path);
                // The texture name is appended to the mesh's directory and cut to fit the 260-byte
                // buffer.
                lstrcpynA(path + strlen(path), (sbyte*) *(int *) (material + 68), 260 - (int) strlen(path));
                D3DXCreateTextureFromFileA(lpDev, path, &texture);
            }
            *(int *) (*(int *) ((nint) self + 12) + i * 4) = (int) texture;
        }
        // Materials and textures have been copied out, so the buffer goes; the names are not kept.
        ID3DXBufferRelease(buffer);
        return true;
    }
    // draws the subsets with their materials and textures: the opaque ones (Alpha 0), the transparent ones (1) or all (-1)
    public static unsafe void CD3DMeshDrawSubsets(CD3DMesh* self, IDirect3DDevice9* lpDev, int Alpha)
    {
        for (var i = 0; i < *(int *) ((nint) self + 4); i++)
        {
            var material = *(int *) ((nint) self + 8) + i * 68;
            // A diffuse alpha (+12) below 1 marks a subset transparent; Alpha -1 skips the test.
            if (Alpha < 0 || (*(float *) (material + 12) < 1f ? 1 : 0) == Alpha)
            {
                IDirect3DDevice9SetMaterial(lpDev, (_D3DMATERIAL9*) material);
                IDirect3DDevice9SetTexture(lpDev, 0u, (IDirect3DTexture9*) *(int *) (*(int *) ((nint) self + 12) + i * 4));
                ID3DXMeshDrawSubset((ID3DXMesh*) *(int *) self, (uint) i);
            }
        }
    }
    // CD3DMesh::Draw: every subset at the matrix
    public static unsafe void CD3DMeshDraw(CD3DMesh* self, IDirect3DDevice9* lpDev, byte Mode, D3DXMATRIX* lpMat)
    {
        // 256 is D3DTS_WORLD.
        IDirect3DDevice9SetTransform(lpDev, 256, lpMat);
        CD3DMeshDrawSubsets(self, lpDev, -1);
    }
    public static unsafe void CD3DMeshRelease(CD3DMesh* self)
    {
        for (var i = 0; i < *(int *) ((nint) self + 4); i++)
        {
            var texture = (IDirect3DTexture9*) *(int *) (*(int *) ((nint) self + 12) + i * 4);
            if (texture != null)
            {
                IDirect3DTexture9Release(texture);
            }
        }
        delete((void*) *(int *) ((nint) self + 12));
        delete((void*) *(int *) ((nint) self + 8));
        if (*(int *) self != 0)
        {
            ID3DXMeshRelease((ID3DXMesh*) *(int *) self);
        }
        // Zeroing the first 16 bytes (mesh, count, both arrays) leaves a later Release or Load
        // nothing to free.
        memset(self, 0, 16u);
    }
    public static unsafe void CD3DMeshExRelease(CD3DMeshEx* self)
    {
        CD3DMeshRelease((CD3DMesh*) self);
    }
    public static unsafe void* CD3DMeshExDelete(CD3DMeshEx* self, uint flags)
    {
        // Elements are 188-byte CD3DMeshEx, released in reverse; the count sits at self - 4 as
        // NewArray stores it.
        for (var i = *(int *) ((nint) self - 4) - 1; i >= 0; i--)
        {
            CD3DMeshExRelease((CD3DMeshEx*) ((nint) self + i * 188));
        }
        if ((flags & 1) != 0u)
        {
            delete((void*) ((nint) self - 4));
        }
        return (void*) ((nint) self - 4);
    }
    // CD3DLight::Apply: light 0 of the device
    public static unsafe void CD3DLightApply(CD3DLight* self, IDirect3DDevice9* lpDev)
    {
        // This is always light index 0, so a light applied later replaces it.
        IDirect3DDevice9SetLight(lpDev, 0u, (_D3DLIGHT9*) self);
        IDirect3DDevice9LightEnable(lpDev, 0u, 1);
    }
    // a white directional light (D3DLIGHT9: +4 diffuse, +64 direction)
    public static unsafe void CD3DLightSetDirectional(CD3DLight* self, float x, float y, float z)
    {
        CD3DLightCtor(self);
        // Type 3 is D3DLIGHT_DIRECTIONAL; only the diffuse colour and direction change from what
        // the constructor made.
        CD3DLightSetType(self, 3);
        ColorValueExCtor((D3DCOLORVALUE_EX*) ((nint) self + 4), 1f, 1f, 1f, 1f);
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 64), x, y, z);
    }
    // DirectGraphics::DrawText: len characters at x, y in an ARGB colour, with the font at +420
    public static unsafe void DirectGraphicsDrawText(DirectGraphics* self, int x, int y, sbyte* str, int len, uint color)
    {
        tagRECT rect;
        *(int *) &rect = x;
        *(int *) ((nint) (&rect) + 4) = y;
        *(int *) ((nint) (&rect) + 8) = x;
        *(int *) ((nint) (&rect) + 12) = y;
        // The rectangle is zero-sized at x, y and 256 is DT_NOCLIP, so the text draws from that
        // corner unclipped. A len of -1 draws to the terminator.
        ID3DXFontDrawTextA((ID3DXFont*) *(int *) ((nint) self + 420), null, str, len, &rect, 256u, color);
    }
    // the node's matrix at a time: its key there (between the two keys around it), scaled, turned, then moved
    public static unsafe D3DXMATRIX* D3DAnimetionGetMatrix(D3DAnimetion* self, float Time, D3DXMATRIX* pOut)
    {
        var keys = *(int *) ((nint) self + 20);
        // A node with no keys gives the identity.
        var last = *(short *) ((nint) self + 24) - 1;
        if (last < 0)
        {
            return D3DXMatrixIdentity(pOut);
        }
        var k = 0;
        // Keys must be in ascending frame order. k ends at the last key whose frame is at most
        // Time, or key 0 when Time is before all of them.
        while (k < last && *(float *) (keys + (k + 1) * 40 + 36) <= Time)
        {
            k++;
        }
        // Past the last key, next equals k and span is 0, so t is 0 and the last key holds.
        // Between keys at frames 0 and 10, Time 4 gives t = 0.4.
        var next = k < last ? k + 1 : k;
        var from = *(float *) (keys + k * 40 + 36);
        var span = *(float *) (keys + next * 40 + 36) - from;
        var t = span > 0f && Time > from ? (Time - from) / span : 0f;
        var value = stackalloc float[9];
        for (var i = 0; i < 9; i++)
        {
            var a = *(float *) (keys + k * 40 + i * 4);
            // All nine values are interpolated linearly, the angles included.
            value[i] = a + (*(float *) (keys + next * 40 + i * 4) - a) * t;
        }
        D3DXMATRIX step;
        // Scale, then rotation, then translation, in D3DX row-vector order. YawPitchRoll takes yaw
        // value[4], pitch value[3] and roll value[5].
        D3DXMatrixScaling(pOut, value[6], value[7], value[8]);
        MatrixMultiplyAssign(pOut, D3DXMatrixRotationYawPitchRoll(&step, value[4], value[3], value[5]));
        MatrixMultiplyAssign(pOut, D3DXMatrixTranslation(&step, value[0], value[1], value[2]));
        return pOut;
    }
    // draws a node tree at a time: each node's key times the parent matrix, its mesh's opaque (Alpha 0) or
    // transparent (Alpha 1) subsets, then its children
    public static unsafe void D3DAnimetionDraw(D3DAnimetion* self, IDirect3DDevice9* lpDev, CD3DMeshEx* lpMesh, float Time, D3DXMATRIX* lpMat, int Alpha)
    {
        D3DXMATRIX world;
        // The local matrix times the parent's, so children follow their parent's motion.
        MatrixMultiplyAssign(D3DAnimetionGetMatrix(self, Time, &world), lpMat);
        if (*(byte *) self != 0)
        {
            IDirect3DDevice9SetTransform(lpDev, 256, &world);
            // The mesh number indexes the CD3DMeshEx array at 188 bytes each; a node loaded with
            // mesh -1 skips this.
            CD3DMeshDrawSubsets((CD3DMesh*) ((nint) lpMesh + *(short *) ((nint) self + 16) * 188), lpDev, Alpha);
        }
        for (var i = 0; i < *(byte *) ((nint) self + 28); i++)
        {
            // Children are 36-byte nodes at +32, drawn depth first with this node's matrix as
            // their parent.
            D3DAnimetionDraw((D3DAnimetion*) (*(int *) ((nint) self + 32) + i * 36), lpDev, lpMesh, Time, &world, Alpha);
        }
    }
    /// <summary>
    /// Render draws the opaque subsets and RenderEx below draws the transparent ones; Mat is taken
    /// by value.
    /// </summary>
    public static unsafe void D3DAnimetionRender(D3DAnimetion* self, IDirect3DDevice9* lpDev, CD3DMeshEx* lpMesh, float Time, D3DXMATRIX Mat)
    {
        D3DAnimetionDraw(self, lpDev, lpMesh, Time, &Mat, 0);
    }
    public static unsafe void D3DAnimetionRenderEx(D3DAnimetion* self, IDirect3DDevice9* lpDev, CD3DMeshEx* lpMesh, float Time, D3DXMATRIX Mat)
    {
        D3DAnimetionDraw(self, lpDev, lpMesh, Time, &Mat, 1);
    }
    public static unsafe void* D3DAnimetionDelete(D3DAnimetion* self, uint flags)
    {
        // Releases the 36-byte nodes in reverse, using the count NewArray stored at self - 4; flag
        // bit 0 frees the block.
        for (var i = *(int *) ((nint) self - 4) - 1; i >= 0; i--)
        {
            D3DAnimetionRelease((D3DAnimetion*) ((nint) self + i * 36));
        }
        if ((flags & 1) != 0u)
        {
            delete((void*) ((nint) self - 4));
        }
        return (void*) ((nint) self - 4);
    }
    public static unsafe void* D3ADataDelete(D3AData* self, uint flags)
    {
        // Same scheme for 8-byte D3AData elements.
        for (var i = *(int *) ((nint) self - 4) - 1; i >= 0; i--)
        {
            D3ADataDtor((D3AData*) ((nint) self + i * 8));
        }
        if ((flags & 1) != 0u)
        {
            delete((void*) ((nint) self - 4));
        }
        return (void*) ((nint) self - 4);
    }
    // the next word of a model file
    public static unsafe sbyte* D3DAnimetionExReadToken(sbyte** pText, sbyte* Token)
    {
        // Anything at or below 32 separates words. As sbyte, bytes above 127 are negative, so they
        // separate words too.
        while (**pText != 0 && **pText <= 32)
        {
            (*pText)++;
        }
        var i = 0;
        // At most 259 characters plus the terminator fill the 260-byte token; a longer word
        // continues on the next call.
        while (**pText > 32 && i < 259)
        {
            Token[i++] = **pText;
            (*pText)++;
        }
        Token[i] = 0;
        return Token;
    }
    // the next number of a model file
    public static unsafe float D3DAnimetionExReadFloat(sbyte** pText)
    {
        var token = stackalloc sbyte[260];
        var sign = 1f;
        var value = 0f;
        var scale = 1f;
        var fraction = false;
        // A '-' anywhere makes the number negative and '.' starts the fraction: "-12.5" gives
        // value 125, scale 10 and the result -12.5.
        for (var p = D3DAnimetionExReadToken(pText, token); *p != 0; p++)
        {
            if (*p == 45)
            {
                sign = -1f;
            }
            else if (*p == 46)
            {
                fraction = true;
            }
            else
            {
                value = value * 10f + (*p - 48);
                if (fraction)
                {
                    scale *= 10f;
                }
            }
        }
        return sign * value / scale;
    }
    // a node of a model file: "node <mesh number or -1> <key count> <child count>", a key each
    // "<frame> <x y z> <pitch yaw roll in degrees> <scale x y z>", then the children
    public static unsafe void D3DAnimetionLoad(D3DAnimetion* self, sbyte** pText)
    {
        var token = stackalloc sbyte[260];
        // Skips the word "node".
        D3DAnimetionExReadToken(pText, token);
        var mesh = (int) D3DAnimetionExReadFloat(pText);
        var keys = (int) D3DAnimetionExReadFloat(pText);
        var children = (int) D3DAnimetionExReadFloat(pText);
        *(byte *) self = (byte) (mesh >= 0 ? 1 : 0);
        *(short *) ((nint) self + 16) = (short) (mesh >= 0 ? mesh : 0);
        D3ADataCtor((D3AData *) ((nint) self + 20));
        *(int *) ((nint) self + 20) = (int) @new((uint) (keys * 40));
        *(short *) ((nint) self + 24) = (short) keys;
        // Each key reads its frame first into +36, then nine values into +0 to +32.
        for (var i = 0; i < keys; i++)
        {
            var key = (_D3A_DATA*) (*(int *) ((nint) self + 20) + i * 40);
            D3ADataStructCtor(key);
            *(float *) ((nint) key + 36) = D3DAnimetionExReadFloat(pText);
            // Values 3 to 5 are angles, degrees times pi/180, so 90 becomes about 1.5708.
            for (var j = 0; j < 9; j++)
            {
                *(float *) ((nint) key + j * 4) = D3DAnimetionExReadFloat(pText) * (j >= 3 && j < 6 ? (float) System.Math.PI / 180f : 1f);
            }
        }
        *(byte *) ((nint) self + 28) = (byte) children;
        *(int *) ((nint) self + 32) = children > 0 ? (int) NewArray(children, 36u) : 0;
        // Children are read depth first, straight after this node's keys, so the file gives each
        // subtree in full before the next sibling. NewArray lets D3DAnimetionDelete find their
        // count.
        for (var k = 0; k < children; k++)
        {
            D3DAnimetionLoad((D3DAnimetion*) (*(int *) ((nint) self + 32) + k * 36), pText);
        }
    }
    // loads a model file (README): "meshes <count>", the .x files (beside the model file), "animations <count>",
    // a node tree each
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool D3DAnimetionExLoad(D3DAnimetionEx* self, IDirect3DDevice9* lpDev, sbyte* FileName)
    {
        // Releasing first lets an already loaded model be loaded again.
        D3DAnimetionExRelease(self);
        CFile file;
        CFileCtor(&file);
        if (CFileOpenRead(&file, FileName, 0) == null)
        {
            return false;
        }
        // One byte more than the file size (CFile +8) holds the terminator the reader stops at.
        var text = (sbyte*) malloc(*(uint *) ((nint) (&file) + 8) + 1);
        uint read;
        ReadFile((void*) *(int *) &file, text, *(uint *) ((nint) (&file) + 8), &read, null);
        *(text + read) = 0;
        CFileClose(&file);
        var cursor = text;
        var token = stackalloc sbyte[260];
        var path = stackalloc sbyte[260];
        // Skips the word "meshes".
        D3DAnimetionExReadToken(&cursor, token);
        var count = (int) D3DAnimetionExReadFloat(&cursor);
        *(int *) ((nint) self + 8) = (int) NewArray(count, 188u);
        *(byte *) ((nint) self + 12) = (byte) count;
        for (var i = 0; i < count; i++)
        {
            CutDirName(FileName, path);
            lstrcpynA(path + strlen(path), D3DAnimetionExReadToken(&cursor, token), 260 - (int) strlen(path));
            if (!CD3DMeshLoad((CD3DMesh*) (*(int *) ((nint) self + 8) + i * 188), lpDev, path))
            {
                // A failed mesh frees the text and everything loaded so far, and the loaded flag
                // at +13 stays unset.
                free(text);
                D3DAnimetionExRelease(self);
                return false;
            }
        }
        // Skips "animations". Each animation is a root node read in order, numbered from 0.
        D3DAnimetionExReadToken(&cursor, token);
        count = (int) D3DAnimetionExReadFloat(&cursor);
        *(int *) self = (int) NewArray(count, 36u);
        *(byte *) ((nint) self + 4) = (byte) count;
        for (var j = 0; j < count; j++)
        {
            D3DAnimetionLoad((D3DAnimetion*) (*(int *) self + j * 36), &cursor);
        }
        // The loaded flag is set only after everything has been read.
        free(text);
        *(byte *) ((nint) self + 13) = 1;
        return true;
    }
    // a master on a model of its own, loaded from a file
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool D3DAnimetionMasterLoad(D3DAnimetionMaster* self, IDirect3DDevice9* lpDev, sbyte* FileName)
    {
        D3DAnimetionMasterRelease(self);
        var animation = D3DAnimetionExCtor((D3DAnimetionEx*) @new(32u));
        if (!D3DAnimetionExLoad(animation, lpDev, FileName))
        {
            // On failure the new model is deleted here, since the master does not hold it yet.
            D3DAnimetionExDelete(animation, 1u);
            return false;
        }
        // Create clears the own-model flag at +4, so the flag is set after it.
        D3DAnimetionMasterCreate(self, animation);
        *(byte *) ((nint) self + 4) = 1;
        return true;
    }
    // a master on a shared model; it starts animation 0, looping
    public static unsafe void D3DAnimetionMasterCreate(D3DAnimetionMaster* self, D3DAnimetionEx* lpAnime)
    {
        *(int *) self = (int) lpAnime;
        *(byte *) ((nint) self + 4) = 0;
        // Frame 0 with no blend, so the time starts at 0 at once.
        D3DAnimetionMasterSetAnimetion(self, 0u, 0f, 0f, 0);
    }
    // D3DAnimetionMaster::SetAnimetion: animation No becomes current and its time moves to Frame over Blend
    // frames; then Mode 4 plays on to the last frame, Mode 5 holds at Frame, Mode 0 loops
    public static unsafe void D3DAnimetionMasterSetAnimetion(D3DAnimetionMaster* self, uint No, float Frame, float Blend, byte Mode)
    {
        *(byte *) ((nint) self + 32) = (byte) No;
        *(byte *) ((nint) self + 33) = Mode;
        *(float *) ((nint) self + 24) = Frame;
        *(float *) ((nint) self + 28) = Blend;
        // Without a blend the time jumps to Frame now; otherwise Update moves it there.
        if (Blend <= 0f)
        {
            *(float *) ((nint) self + 20) = Frame;
        }
    }
    // D3DAnimetionMaster::Update: advances the time by the speed; -2 once a Mode 4 animation has passed its
    // last frame (its root node's last key), else the frame; pMat, when given, gets the root node's matrix
    public static unsafe int D3DAnimetionMasterUpdate(D3DAnimetionMaster* self, D3DXMATRIX* pMat)
    {
        if (*(int *) self == 0)
        {
            return 0;
        }
        // The model's animation array holds 36-byte root nodes, picked by the animation number.
        var root = (D3DAnimetion*) (*(int *) *(int *) self + *(byte *) ((nint) self + 32) * 36);
        // The last frame is the root's last key frame, or 0 when it has no keys.
        var last = *(short *) ((nint) root + 24) > 0 ? *(float *) (*(int *) ((nint) root + 20) + (*(short *) ((nint) root + 24) - 1) * 40 + 36) : 0f;
        var speed = *(float *) ((nint) self + 36);
        var time = *(float *) ((nint) self + 20);
        var blend = *(float *) ((nint) self + 28);
        var mode = *(byte *) ((nint) self + 33);
        if (blend > 0f)
        {
            // Each step covers speed/blend of what is left, which traces a straight line. Time 0
            // to 10 over blend 4 at speed 1 goes 2.5, 5, 7.5, 10. A blend at or under the speed
            // lands on the target.
            time = blend <= speed ? *(float *) ((nint) self + 24) : time + (*(float *) ((nint) self + 24) - time) * speed / blend;
            *(float *) ((nint) self + 28) = blend <= speed ? 0f : blend - speed;
        }
        else if (mode != 5)
        {
            // Mode 5 stands still outside a blend; the other modes advance.
            time += speed;
        }
        int result;
        // Mode 4 past the end returns -2 on every call; the time is kept, not clamped.
        if (mode == 4 && time > last)
        {
            result = -2;
        }
        else
        {
            if (mode == 0 && time > last)
            {
                // Looping subtracts one length: last 30 and time 31.5 give 1.5. With last 0 the
                // time stays at 0.
                time = last > 0f ? time - last : 0f;
            }
            // The returned frame is the time truncated toward zero.
            result = (int) time;
        }
        *(float *) ((nint) self + 20) = time;
        if (pMat != null)
        {
            // Only the root's matrix is given, without the children's.
            D3DAnimetionGetMatrix(root, time, pMat);
        }
        return result;
    }
    // D3DAnimetionMaster::Render: the current animation at the current time under pMat (identity when null);
    // pass 0 the opaque subsets, pass 2 the transparent ones
    public static unsafe void D3DAnimetionMasterRender(D3DAnimetionMaster* self, IDirect3DDevice9* lpDev, D3DXMATRIX* pMat, uint Pass)
    {
        if (*(int *) self == 0)
        {
            return;
        }
        D3DXMATRIX mat;
        if (pMat != null)
        {
            mat = *pMat;
        }
        else
        {
            D3DXMatrixIdentity(&mat);
        }
        if (Pass == 0u)
        {
            // Pass 0 draws the opaque subsets and 2 the transparent ones; any other pass draws
            // nothing.
            D3DAnimetionExRender((D3DAnimetionEx*) *(int *) self, lpDev, *(byte *) ((nint) self + 32), *(float *) ((nint) self + 20), &mat);
        }
        else if (Pass == 2u)
        {
            D3DAnimetionExRenderEx((D3DAnimetionEx*) *(int *) self, lpDev, *(byte *) ((nint) self + 32), *(float *) ((nint) self + 20), &mat);
        }
    }
}
