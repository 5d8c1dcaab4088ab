internal partial class Module
{
    public static float cosf(float _X)
    {
        var result = (float) cos((double) _X);
        return result;
    }
    public static float sinf(float _X)
    {
        var result = (float) sin((double) _X);
        return result;
    }
    public static float cos(float _X)
    {
        var result = cosf(_X);
        return result;
    }
    public static float sin(float _X)
    {
        var result = sinf(_X);
        return result;
    }
    /// <summary>
    /// Reads the pixel-buffer address kept as a 4-byte integer at offset 20 of the bitmap record.
    /// The blit routines call this for the source bitmap and read the destination's own field
    /// directly; both give the same address.
    /// </summary>
    public static unsafe byte * BitMapGetBits(BitMap* self)
    {
        var bits = (byte *) *(int *) ((nint) self + 20);
        return bits;
    }
    /// <summary>
    /// Reads the 16-bit width at offset 24. For 24-bit bitmaps the blit routines multiply it by 3
    /// to get the row length in bytes, because rows are stored with no padding.
    /// </summary>
    public static unsafe ushort BitMapGetWidth(BitMap* self)
    {
        var width = *(ushort*) ((nint) self + 24);
        return width;
    }
    /// <summary>
    /// Record layout: +0 is the Win32 file handle (0 means none open), +4 the high 32 bits of the
    /// size and +8 the low 32 bits. All three start at zero, so the destructor and the open calls
    /// never try to close a handle that does not exist.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe CFile* CFileCtor(CFile* self)
    {
        *(int *) self = 0;
        *(int *) ((nint) self + 4) = 0;
        *(int *) ((nint) self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Closes only when a handle is stored, so destroying a record that was never opened, or was
    /// already closed, makes no system call.
    /// </summary>
    public static unsafe void CFileDtor(CFile* self)
    {
        if (*(int *) self != 0)
        {
            CFileClose(self);
        }
    }
    /// <summary>
    /// Any handle still held is closed first, so one record can be reopened on another file. The
    /// file is opened with GENERIC_READ and OPEN_EXISTING, so a missing file fails instead of being
    /// created. The return value is the new handle, or null on failure.
    /// </summary>
    public static unsafe void* CFileOpenRead(CFile* self, sbyte* FileName, int TextMode)
    {
        if (*(int *) self != 0)
        {
            CFileClose(self);
        }
        // TextMode only changes the share mode. A non-zero value allows other readers
        // (FILE_SHARE_READ); zero opens the file exclusively.
        if (TextMode != 0)
        {
            *(int *) self = (int) CreateFileA(FileName, 2147483648u, 1u, null, 3u, 128u, null);
        }
        else
        {
            *(int *) self = (int) CreateFileA(FileName, 2147483648u, 0u, null, 3u, 128u, null);
        }
        void* handle;
        // On failure CreateFileA returns INVALID_HANDLE_VALUE (-1). That value stays in the handle
        // field and the method returns null. On success GetFileSize stores the low size word at +8
        // and the high word at +4.
        if (*(int *) self == -1)
        {
            handle = null;
        }
        else
        {
            *(int *) ((nint) self + 8) = (int) GetFileSize((void*) *(int *) self, (uint *) ((nint) self + 4));
            handle = (void*) *(int *) self;
        }
        return handle;
    }
    /// <summary>
    /// Opens with GENERIC_WRITE and CREATE_ALWAYS, so an existing file is truncated and a missing
    /// one is created. The size fields read afterwards are therefore zero. The share mode depends
    /// on TextMode exactly as in CFileOpenRead.
    /// </summary>
    public static unsafe void* CFileOpenWrite(CFile* self, sbyte* FileName, int TextMode)
    {
        if (*(int *) self != 0)
        {
            CFileClose(self);
        }
        if (TextMode != 0)
        {
            *(int *) self = (int) CreateFileA(FileName, 1073741824u, 1u, null, 2u, 128u, null);
        }
        else
        {
            *(int *) self = (int) CreateFileA(FileName, 1073741824u, 0u, null, 2u, 128u, null);
        }
        void* handle;
        if (*(int *) self == -1)
        {
            handle = null;
        }
        else
        {
            *(int *) ((nint) self + 8) = (int) GetFileSize((void*) *(int *) self, (uint *) ((nint) self + 4));
            handle = (void*) *(int *) self;
        }
        return handle;
    }
    /// <summary>
    /// Returns CloseHandle's result (non-zero on success), or 0 when nothing was open. All three
    /// fields are cleared, so a second call does nothing.
    /// </summary>
    public static unsafe int CFileClose(CFile* self)
    {
        var closed = 0;
        if (*(int *) self != 0)
        {
            closed = CloseHandle((void*) *(int *) self);
            *(int *) self = 0;
            *(int *) ((nint) self + 4) = 0;
            *(int *) ((nint) self + 8) = 0;
        }
        var result = closed;
        return result;
    }
    /// <summary>
    /// Bitmap record fields: +16 points to the BITMAPINFO block, +20 to the pixels, +24 holds the
    /// width, +26 the height, +28 the bits per pixel and +32 the color key. A key of -1 means no
    /// key, and every blit routine checks for -1 to pick its plain copy path.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe BitMap* BitMapCtor(BitMap* self)
    {
        *(int *) ((nint) self + 16) = 0;
        *(int *) ((nint) self + 20) = 0;
        *(short *) ((nint) self + 24) = 0;
        *(short *) ((nint) self + 26) = 0;
        *(sbyte *) ((nint) self + 28) = 0;
        *(int *) ((nint) self + 32) = -1;
        return self;
    }
    /// <summary>
    /// The destructor only frees the two buffers; BitMapRelease nulls them, so calling it after
    /// Dispose is harmless.
    /// </summary>
    public static unsafe void BitMapDtor(BitMap* self)
    {
        BitMapRelease(self);
    }
    /// <summary>
    /// Frees the header block and then the pixel buffer, nulling each pointer. Repeated calls are
    /// therefore harmless, and BitMapCreate can call this first on a bitmap that is already in use.
    /// </summary>
    public static unsafe void BitMapRelease(BitMap* self)
    {
        if (*(int *) ((nint) self + 16) != 0)
        {
            free((void*) *(int *) ((nint) self + 16));
            *(int *) ((nint) self + 16) = 0;
        }
        if (*(int *) ((nint) self + 20) != 0)
        {
            free((void*) *(int *) ((nint) self + 20));
            *(int *) ((nint) self + 20) = 0;
        }
    }
    /// <summary>
    /// Releases any earlier buffers before storing the new size. The pixel buffer holds width *
    /// height * (BitCnt / 8) bytes with no row padding: 10x4 at 24 bits gives 10 * 4 * 3 = 120
    /// bytes. BitCnt values below 8 give a zero-byte request. Returns 1 on success and 0 on
    /// failure.
    /// </summary>
    public static unsafe int BitMapCreate(BitMap* self, ushort Width, ushort Height, byte BitCnt)
    {
        BitMapRelease(self);
        *(ushort *) ((nint) self + 24) = Width;
        *(ushort *) ((nint) self + 26) = Height;
        *(byte *) ((nint) self + 28) = BitCnt;
        *(int *) ((nint) self + 20) = (int) malloc((uint) (*(ushort *) ((nint) self + 24)) * (uint) (*(ushort *) ((nint) self + 26)) * (uint) (*(byte *) ((nint) self + 28) >> 3));
        int result;
        // If either allocation fails, everything is released again, so a failed create leaves both
        // pointers null instead of half a bitmap.
        if (*(int *) ((nint) self + 20) == 0)
        {
            BitMapRelease(self);
            result = 0;
        }
        else
        {
            *(int *) ((nint) self + 16) = (int) malloc(1064u);
            if (*(int *) ((nint) self + 16) == 0)
            {
                BitMapRelease(self);
                result = 0;
            }
            else
            {
                // Fills the header: biSize = 40, biWidth, a positive biHeight (which GDI reads as
                // bottom-up rows), biPlanes = 1 and biBitCount. StretchDIBits in BitMapDraw reads
                // these.
                memset((void*) *(int *) ((nint) self + 16), 0, 1064u);
                *(int *) *(int *) ((nint) self + 16) = 40;
                *(int *) (*(int *) ((nint) self + 16) + 4) = Width;
                *(int *) (*(int *) ((nint) self + 16) + 8) = Height;
                *(short *) (*(int *) ((nint) self + 16) + 12) = 1;
                *(short *) (*(int *) ((nint) self + 16) + 14) = BitCnt;
                result = 1;
            }
        }
        return result;
    }
    /// <summary>
    /// Only releases the buffers; the size fields and the color key keep their values until the
    /// next BitMapCreate.
    /// </summary>
    public static unsafe void BitMapDispose(BitMap* self)
    {
        BitMapRelease(self);
    }
    /// <summary>
    /// Stretches source rectangle (sx, sy, sw, sh) onto (x, y, w, h) in the device context. The
    /// destination height is passed as -h, anchored at y + h - 1, so the image is mirrored
    /// vertically. As a result the first row in the buffer, which the blit routines treat as the
    /// top, appears at the top. DIB_RGB_COLORS is passed; mode is the raster operation.
    /// </summary>
    public static unsafe void BitMapDraw(BitMap* self, HDC__* hdc, int x, int y, int w, int h, int sx, int sy, int sw, int sh, uint mode)
    {
        StretchDIBits(hdc, x, y + h - 1, w, -h, sx, sy, sw, sh, (void*) *(int *) ((nint) self + 20), (tagBITMAPINFO*) *(int *) ((nint) self + 16), 0u, mode);
    }
    /// <summary>
    /// Copies a w-by-h block from source (sx, sy) to (x, y) in this bitmap. Both bitmaps must be 24
    /// bits per pixel, or the method returns 0 and copies nothing. Source pixels equal to the
    /// source's color key are skipped.
    /// </summary>
    public static unsafe int BitMapBlt(BitMap* self, BitMap* source, int x, int y, int w, int h, int sx, int sy)
    {
        if (*(sbyte *) ((nint) self + 28) != 24)
        {
            return 0;
        }
        if (*(sbyte *) ((nint) source + 28) != 24)
        {
            return 0;
        }
        // Left and top clipping moves the source start by the same amount the destination start
        // moves. Example: x = -5, w = 20, sx = 0 becomes x = 0, w = 15, sx = 5.
        if (x < 0)
        {
            w += x;
            sx -= x;
            x = 0;
        }
        if (y < 0)
        {
            h += y;
            sy -= y;
            y = 0;
        }
        // Right and bottom clipping only shortens the block. Example: destination width 100, x =
        // 90, w = 20 gives w = 10. The source is never clipped, so the caller must keep the source
        // rectangle inside the source bitmap.
        if (x + w > *(ushort *) ((nint) self + 24))
        {
            w = *(ushort *) ((nint) self + 24) - x;
        }
        if (y + h > *(ushort *) ((nint) self + 26))
        {
            h = *(ushort *) ((nint) self + 26) - y;
        }
        // A block clipped to zero or negative width counts as success. A non-positive h needs no
        // check, because the row loop then runs zero times.
        if (w <= 0)
        {
            return 1;
        }
        // Byte address of pixel (sx, sy) at 3 bytes per pixel. Example: sx = 2, sy = 1 in a
        // 100-wide source is (2 + 100) * 3 = 306 bytes from the start.
        var srcPtr = BitMapGetBits(source) + (sx + sy * BitMapGetWidth(source)) * 3;
        var dstPtr = (byte *) *(int *) ((nint) self + 20) + (x + y * *(ushort *) ((nint) self + 24)) * 3;
        // Without a color key each row is one memcpy of w * 3 bytes, and then both pointers step
        // by a full row of their own bitmap.
        if (*(int *) ((nint) source + 32) == -1)
        {
            for (var row = 0; row < h; row++)
            {
                memcpy(dstPtr, srcPtr, (uint) (w * 3));
                srcPtr += BitMapGetWidth(source) * 3;
                dstPtr += *(ushort *) ((nint) self + 24) * 3;
            }
        }
        else
        {
            // With a key, pixels are visited one at a time. The skip values are the bytes left in
            // each row after w pixels. Example: width 100, w = 20 gives 300 - 60 = 240. They are
            // cast to ushort, so a row longer than 65535 bytes would wrap.
            var srcSkip = (ushort) (BitMapGetWidth(source) * 3 - w * 3);
            var dstSkip = (ushort) (*(ushort *) ((nint) self + 24) * 3 - w * 3);
            for (var row = 0; row < h; row++)
            {
                for (var col = 0; col < w; col++)
                {
                    // The key is matched against the three memory bytes packed as byte0 | byte1 <<
                    // 8 | byte2 << 16. A key set with BitMapSetColorKey must use that packing to
                    // match.
                    if (*(int *) ((nint) source + 32) != (*srcPtr | *(srcPtr + 1) << 8 | *(srcPtr + 2) << 16))
                    {
                        *dstPtr = *srcPtr;
                        *(dstPtr + 1) = *(srcPtr + 1);
                        *(dstPtr + 2) = *(srcPtr + 2);
                    }
                    srcPtr += 3;
                    dstPtr += 3;
                }
                srcPtr += srcSkip;
                dstPtr += dstSkip;
            }
        }
        return 1;
    }
    /// <summary>
    /// Blends a block into this bitmap. An alpha of 0 to 100 is a percentage crossfade; any larger
    /// value switches to additive blending, clamped at 255 per channel. Clipping and the 24-bit
    /// check match BitMapBlt, and source pixels equal to the color key are left alone.
    /// </summary>
    public static unsafe int BitMapAlphaBlt(BitMap* self, BitMap* source, int x, int y, int w, int h, int sx, int sy, ushort alpha)
    {
        if (*(sbyte *) ((nint) self + 28) != 24)
        {
            return 0;
        }
        if (*(sbyte *) ((nint) source + 28) != 24)
        {
            return 0;
        }
        if (x < 0)
        {
            w += x;
            sx -= x;
            x = 0;
        }
        if (y < 0)
        {
            h += y;
            sy -= y;
            y = 0;
        }
        if (x + w > *(ushort *) ((nint) self + 24))
        {
            w = *(ushort *) ((nint) self + 24) - x;
        }
        if (y + h > *(ushort *) ((nint) self + 26))
        {
            h = *(ushort *) ((nint) self + 26) - y;
        }
        // Both skip values are the full row length minus w pixels, so after the inner loop the
        // pointers land at the same column of the next row.
        var rowBytes = (ushort) (w * 3);
        var srcSkip = (ushort) (BitMapGetWidth(source) * 3 - rowBytes);
        var dstSkip = (ushort) (*(ushort *) ((nint) self + 24) * 3 - rowBytes);
        var srcPtr = BitMapGetBits(source) + (sx + sy * BitMapGetWidth(source)) * 3;
        var dstPtr = (byte *) *(int *) ((nint) self + 20) + (x + y * *(ushort *) ((nint) self + 24)) * 3;
        if (alpha <= 100)
        {
            // The percentage becomes fixed-point weights out of 1024. Example: alpha 30 gives
            // srcWeight 307 and dstWeight 716. Blending dst 200 with src 100 gives (200 * 716 +
            // 100 * 307) >> 10 = 173900 >> 10 = 169. The weights sum to 1023, so pure white fades
            // to 254, not 255.
            var srcWeight = (ushort) (alpha * 1024 / 100);
            var dstWeight = (ushort) ((100 - alpha) * 1024 / 100);
            // The blended bytes are written through sbyte casts; the bit pattern matches the
            // unsigned result because the value never exceeds 255 after the shift.
            if (*(int *) ((nint) source + 32) == -1)
            {
                for (var row = 0; row < h; row++)
                {
                    for (var col = 0; col < w; col++)
                    {
                        *(sbyte *) dstPtr = (sbyte) (*dstPtr * dstWeight + *srcPtr * srcWeight >> 10);
                        *(sbyte *) (dstPtr + 1) = (sbyte) (*(dstPtr + 1) * dstWeight + *(srcPtr + 1) * srcWeight >> 10);
                        *(sbyte *) (dstPtr + 2) = (sbyte) (*(dstPtr + 2) * dstWeight + *(srcPtr + 2) * srcWeight >> 10);
                        srcPtr += 3;
                        dstPtr += 3;
                    }
                    srcPtr += srcSkip;
                    dstPtr += dstSkip;
                }
                return 1;
            }
            for (var row = 0; row < h; row++)
            {
                for (var col = 0; col < w; col++)
                {
                    if (*(int *) ((nint) source + 32) != (*srcPtr | *(srcPtr + 1) << 8 | *(srcPtr + 2) << 16))
                    {
                        *(sbyte *) dstPtr = (sbyte) (*dstPtr * dstWeight + *srcPtr * srcWeight >> 10);
                        *(sbyte *) (dstPtr + 1) = (sbyte) (*(dstPtr + 1) * dstWeight + *(srcPtr + 1) * srcWeight >> 10);
                        *(sbyte *) (dstPtr + 2) = (sbyte) (*(dstPtr + 2) * dstWeight + *(srcPtr + 2) * srcWeight >> 10);
                    }
                    srcPtr += 3;
                    dstPtr += 3;
                }
                srcPtr += srcSkip;
                dstPtr += dstSkip;
            }
            return 1;
        }
        // Additive branch, used when alpha is above 100. Each channel is the sum of destination
        // and source, capped at 255. Example: 200 + 100 = 300, so 255 is written; 100 + 50 gives
        // 150.
        if (*(int *) ((nint) source + 32) == -1)
        {
            for (var row = 0; row < h; row++)
            {
                for (var col = 0; col < w; col++)
                {
                    if (*dstPtr + *srcPtr > 255)
                    {
                        *(sbyte *) dstPtr = unchecked((sbyte) 255);
                    }
                    else
                    {
                        *(sbyte *) dstPtr = (sbyte) (*dstPtr + *srcPtr);
                    }
                    if (*(dstPtr + 1) + *(srcPtr + 1) > 255)
                    {
                        *(sbyte *) (dstPtr + 1) = unchecked((sbyte) 255);
                    }
                    else
                    {
                        *(sbyte *) (dstPtr + 1) = (sbyte) (*(dstPtr + 1) + *(srcPtr + 1));
                    }
                    if (*(dstPtr + 2) + *(srcPtr + 2) > 255)
                    {
                        *(sbyte *) (dstPtr + 2) = unchecked((sbyte) 255);
                    }
                    else
                    {
                        *(sbyte *) (dstPtr + 2) = (sbyte) (*(dstPtr + 2) + *(srcPtr + 2));
                    }
                    srcPtr += 3;
                    dstPtr += 3;
                }
                srcPtr += srcSkip;
                dstPtr += dstSkip;
            }
            return 1;
        }
        // Same additive rule as the branch above, applied only to source pixels that differ from
        // the color key.
        for (var row = 0; row < h; row++)
        {
            for (var col = 0; col < w; col++)
            {
                if (*(int *) ((nint) source + 32) != (*srcPtr | *(srcPtr + 1) << 8 | *(srcPtr + 2) << 16))
                {
                    if (*dstPtr + *srcPtr > 255)
                    {
                        *(sbyte *) dstPtr = unchecked((sbyte) 255);
                    }
                    else
                    {
                        *(sbyte *) dstPtr = (sbyte) (*dstPtr + *srcPtr);
                    }
                    if (*(dstPtr + 1) + *(srcPtr + 1) > 255)
                    {
                        *(sbyte *) (dstPtr + 1) = unchecked((sbyte) 255);
                    }
                    else
                    {
                        *(sbyte *) (dstPtr + 1) = (sbyte) (*(dstPtr + 1) + *(srcPtr + 1));
                    }
                    if (*(dstPtr + 2) + *(srcPtr + 2) > 255)
                    {
                        *(sbyte *) (dstPtr + 2) = unchecked((sbyte) 255);
                    }
                    else
                    {
                        *(sbyte *) (dstPtr + 2) = (sbyte) (*(dstPtr + 2) + *(srcPtr + 2));
                    }
                }
                srcPtr += 3;
                dstPtr += 3;
            }
            srcPtr += srcSkip;
            dstPtr += dstSkip;
        }
        return 1;
    }
    /// <summary>
    /// Mirrors the image top to bottom by swapping rows through a one-row scratch buffer. Height /
    /// 2 swaps are made, so an odd middle row stays put: height 5 gives 2 swaps. Returns 0 without
    /// changing anything if the scratch buffer cannot be allocated.
    /// </summary>
    public static unsafe int BitMapFlipVertical(BitMap* self)
    {
        // The row length comes from the bit count, so unlike the blit routines this works for any
        // whole-byte pixel size.
        var pitch = *(ushort *) ((nint) self + 24) * (*(byte *) ((nint) self + 28) >> 3);
        var top = (byte *) *(int *) ((nint) self + 20);
        var bottom = (byte *) *(int *) ((nint) self + 20) + (*(ushort *) ((nint) self + 26) - 1) * pitch;
        var line = (byte *) malloc((uint) pitch);
        int result;
        if (line == null)
        {
            result = 0;
        }
        else
        {
            for (var i = 0; i < *(ushort *) ((nint) self + 26) >> 1; i++)
            {
                // Three memcpy calls swap through the scratch row, because the top and bottom rows
                // cannot be exchanged in place.
                memcpy(line, top, (uint) pitch);
                memcpy(top, bottom, (uint) pitch);
                memcpy(bottom, line, (uint) pitch);
                top += pitch;
                bottom -= pitch;
            }
            free(line);
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// Mirrors each row left to right by swapping pixels through a one-pixel scratch buffer. Width
    /// / 2 swaps per row, so width 5 makes 2 swaps and keeps the middle column. Returns 0 if the
    /// scratch allocation fails.
    /// </summary>
    public static unsafe int BitMapFlipHorizontal(BitMap* self)
    {
        var pixelBytes = (short) (*(byte *) ((nint) self + 28) >> 3);
        var row = (byte *) *(int *) ((nint) self + 20);
        var pixel = (byte *) malloc((uint) pixelBytes);
        int result;
        if (pixel == null)
        {
            result = 0;
        }
        else
        {
            // The pitch and the row counter are 16-bit shorts. The pitch is the exact row length
            // because BitMapCreate allocates rows with no padding.
            var pitch = (short) (pixelBytes * *(ushort *) ((nint) self + 24));
            short y = 0;
            while (y < *(ushort *) ((nint) self + 26))
            {
                // right starts at the last pixel of the row (pitch - pixelBytes bytes in) and
                // walks left while left walks right.
                var right = (byte *) ((nint) row + pitch - pixelBytes);
                var left = row;
                for (short x = 0; x < *(ushort *) ((nint) self + 24) >> 1; x = (short) (x + 1))
                {
                    memcpy(pixel, left, (uint) pixelBytes);
                    memcpy(left, right, (uint) pixelBytes);
                    memcpy(right, pixel, (uint) pixelBytes);
                    left += pixelBytes;
                    right -= pixelBytes;
                }
                row += pitch;
                y = (short) (y + 1);
            }
            free(pixel);
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// Stores the key that the blit routines compare against the packed pixel bytes. Passing
    /// 0xFFFFFFFF becomes -1 in the int field, which is the sentinel for no key.
    /// </summary>
    public static unsafe void BitMapSetColorKey(BitMap* self, uint color)
    {
        *(int *) ((nint) self + 32) = (int) color;
    }
    /// <summary>
    /// Writes a sepia-toned copy of the source block into this bitmap. Clipping, the 24-bit check
    /// and color-key skipping match BitMapBlt. Each pixel is reduced to one luminance value and
    /// then tinted with fixed per-channel factors.
    /// </summary>
    public static unsafe int BitMapSepiaBlt(BitMap* self, BitMap* source, int x, int y, int w, int h, int sx, int sy)
    {
        if (*(sbyte *) ((nint) self + 28) != 24)
        {
            return 0;
        }
        if (*(sbyte *) ((nint) source + 28) != 24)
        {
            return 0;
        }
        if (x < 0)
        {
            w += x;
            sx -= x;
            x = 0;
        }
        if (y < 0)
        {
            h += y;
            sy -= y;
            y = 0;
        }
        if (x + w > *(ushort *) ((nint) self + 24))
        {
            w = *(ushort *) ((nint) self + 24) - x;
        }
        if (y + h > *(ushort *) ((nint) self + 26))
        {
            h = *(ushort *) ((nint) self + 26) - y;
        }
        // The source start and both skip values are computed after clipping, so they reflect the
        // adjusted sx, sy and w.
        var srcPtr = BitMapGetBits(source) + (sx + sy * BitMapGetWidth(source)) * 3;
        var dstPtr = (byte *) *(int *) ((nint) self + 20) + (x + y * *(ushort *) ((nint) self + 24)) * 3;
        var srcSkip = (ushort) (BitMapGetWidth(source) * 3 - w * 3);
        var dstSkip = (ushort) (*(ushort *) ((nint) self + 24) * 3 - w * 3);
        if (*(int *) ((nint) source + 32) == -1)
        {
            for (var row = 0; row < h; row++)
            {
                for (var col = 0; col < w; col++)
                {
                    // The three byte weights sum to about 1, so luminance runs from 0 to 1. Output
                    // bytes are luminance * 145, * 200 and * 240 for memory bytes 0, 1 and 2. A
                    // white pixel gives 145, 200 and 239; truncation drops the last unit.
                    var luminance = (float) (*srcPtr * 0.114476 + *(srcPtr + 1) * 0.586611 + *(srcPtr + 2) * 0.298912) / 255f;
                    *(sbyte *) dstPtr = (sbyte) ((uint) (luminance * 145f) & 255);
                    *(sbyte *) (dstPtr + 1) = (sbyte) ((uint) (luminance * 200f) & 255);
                    *(sbyte *) (dstPtr + 2) = (sbyte) ((uint) (luminance * 240f) & 255);
                    srcPtr += 3;
                    dstPtr += 3;
                }
                srcPtr += srcSkip;
                dstPtr += dstSkip;
            }
            return 1;
        }
        for (var row = 0; row < h; row++)
        {
            for (var col = 0; col < w; col++)
            {
                if (*(int *) ((nint) source + 32) != (*srcPtr | *(srcPtr + 1) << 8 | *(srcPtr + 2) << 16))
                {
                    var luminance = (float) (*srcPtr * 0.114476 + *(srcPtr + 1) * 0.586611 + *(srcPtr + 2) * 0.298912) / 255f;
                    *(sbyte *) dstPtr = (sbyte) ((uint) (luminance * 145f) & 255);
                    *(sbyte *) (dstPtr + 1) = (sbyte) ((uint) (luminance * 200f) & 255);
                    *(sbyte *) (dstPtr + 2) = (sbyte) ((uint) (luminance * 240f) & 255);
                }
                srcPtr += 3;
                dstPtr += 3;
            }
            srcPtr += srcSkip;
            dstPtr += dstSkip;
        }
        return 1;
    }
    /// <summary>
    /// Writes a grayscale copy of the source block, putting the same luminance byte into all three
    /// channels. Clipping, the 24-bit check and color-key skipping match BitMapBlt.
    /// </summary>
    public static unsafe int BitMapGrayBlt(BitMap* self, BitMap* source, int x, int y, int w, int h, int sx, int sy)
    {
        if (*(sbyte *) ((nint) self + 28) != 24)
        {
            return 0;
        }
        if (*(sbyte *) ((nint) source + 28) != 24)
        {
            return 0;
        }
        if (x < 0)
        {
            w += x;
            sx -= x;
            x = 0;
        }
        if (y < 0)
        {
            h += y;
            sy -= y;
            y = 0;
        }
        if (x + w > *(ushort *) ((nint) self + 24))
        {
            w = *(ushort *) ((nint) self + 24) - x;
        }
        if (y + h > *(ushort *) ((nint) self + 26))
        {
            h = *(ushort *) ((nint) self + 26) - y;
        }
        var srcPtr = BitMapGetBits(source) + (sx + sy * BitMapGetWidth(source)) * 3;
        var dstPtr = (byte *) *(int *) ((nint) self + 20) + (x + y * *(ushort *) ((nint) self + 24)) * 3;
        var srcSkip = (ushort) (BitMapGetWidth(source) * 3 - w * 3);
        var dstSkip = (ushort) (*(ushort *) ((nint) self + 24) * 3 - w * 3);
        if (*(int *) ((nint) source + 32) == -1)
        {
            for (var row = 0; row < h; row++)
            {
                for (var col = 0; col < w; col++)
                {
                    // Uses the same weights as the sepia blit but without dividing by 255, so the
                    // result is already in byte range. Example: bytes (0, 255, 0) give 0.586611 *
                    // 255 = 149.6, truncated to 149.
                    var gray = (byte) ((uint) ((double) ((float) (*srcPtr * 0.114476 + *(srcPtr + 1) * 0.586611 + *(srcPtr + 2) * 0.298912))) & byte.MaxValue);
                    *dstPtr = gray;
                    *(dstPtr + 1) = gray;
                    *(dstPtr + 2) = gray;
                    srcPtr += 3;
                    dstPtr += 3;
                }
                srcPtr += srcSkip;
                dstPtr += dstSkip;
            }
            return 1;
        }
        for (var row = 0; row < h; row++)
        {
            for (var col = 0; col < w; col++)
            {
                if (*(int *) ((nint) source + 32) != (*srcPtr | *(srcPtr + 1) << 8 | *(srcPtr + 2) << 16))
                {
                    var gray = (byte) ((uint) ((double) ((float) (*srcPtr * 0.114476 + *(srcPtr + 1) * 0.586611 + *(srcPtr + 2) * 0.298912))) & byte.MaxValue);
                    *dstPtr = gray;
                    *(dstPtr + 1) = gray;
                    *(dstPtr + 2) = gray;
                }
                srcPtr += 3;
                dstPtr += 3;
            }
            srcPtr += srcSkip;
            dstPtr += dstSkip;
        }
        return 1;
    }
    /// <summary>
    /// Writes a 3x3 box blur of the source block: each output byte is the average of the same
    /// channel in the pixel and its 8 neighbours. The 24-bit check is the same as in the other
    /// blits. There is no color-key path.
    /// </summary>
    public static unsafe int BitMapBlurBlt(BitMap* self, BitMap* source, int x, int y, int w, int h, int sx, int sy)
    {
        if (*(sbyte *) ((nint) self + 28) != 24)
        {
            return 0;
        }
        if (*(sbyte *) ((nint) source + 28) != 24)
        {
            return 0;
        }
        // Clipping keeps a one-pixel margin inside the destination, so x and y start at 1 at
        // least. Example: x = 0, w = 10, sx = 5 becomes x = 1, w = 9, sx = 6.
        if (x < 1)
        {
            w += x - 1;
            sx -= x - 1;
            x = 1;
        }
        if (y < 1)
        {
            h += y - 1;
            sy -= y - 1;
            y = 1;
        }
        // The right and bottom limits also keep one pixel of margin. Example: width 100, x = 90, w
        // = 20 gives w = 100 - 90 - 1 = 9.
        if (x + w > *(ushort *) ((nint) self + 24) - 1)
        {
            w = *(ushort *) ((nint) self + 24) - x - 1;
        }
        if (y + h > *(ushort *) ((nint) self + 26) - 1)
        {
            h = *(ushort *) ((nint) self + 26) - y - 1;
        }
        // The source row length in bytes; adding or subtracting it reaches the same channel one
        // row below or above.
        var srcPitch = (ushort) (BitMapGetWidth(source) * 3);
        var srcSkip = (ushort) (srcPitch - w * 3);
        var dstSkip = (ushort) (*(ushort *) ((nint) self + 24) * 3 - w * 3);
        var srcPtr = BitMapGetBits(source) + (sx + sy * BitMapGetWidth(source)) * 3;
        var dstPtr = (byte *) *(int *) ((nint) self + 20) + (x + y * *(ushort *) ((nint) self + 24)) * 3;
        for (var row = 0; row < h; row++)
        {
            // Each pixel is handled one byte (channel) at a time. Offsets of plus or minus 3 reach
            // the same channel in the horizontal neighbours, and plus or minus srcPitch reach the
            // rows below and above. The nine bytes are summed and divided by 9: nine bytes of 90
            // give 90.
            for (var col = 0; col < w; col++)
            {
                *(sbyte *) dstPtr = (sbyte) ((*srcPtr + *(srcPtr - 3) + *(srcPtr + 3) + *(srcPtr + srcPitch) + *(srcPtr + srcPitch - 3) + *(srcPtr + srcPitch + 3) + *(srcPtr - srcPitch) + *(srcPtr - srcPitch - 3) + *(srcPtr - srcPitch + 3)) / 9);
                srcPtr++;
                dstPtr++;
                *(sbyte *) dstPtr = (sbyte) ((*srcPtr + *(srcPtr - 3) + *(srcPtr + 3) + *(srcPtr + srcPitch) + *(srcPtr + srcPitch - 3) + *(srcPtr + srcPitch + 3) + *(srcPtr - srcPitch) + *(srcPtr - srcPitch - 3) + *(srcPtr - srcPitch + 3)) / 9);
                srcPtr++;
                dstPtr++;
                *(sbyte *) dstPtr = (sbyte) ((*srcPtr + *(srcPtr - 3) + *(srcPtr + 3) + *(srcPtr + srcPitch) + *(srcPtr + srcPitch - 3) + *(srcPtr + srcPitch + 3) + *(srcPtr - srcPitch) + *(srcPtr - srcPitch - 3) + *(srcPtr - srcPitch + 3)) / 9);
                srcPtr++;
                dstPtr++;
            }
            srcPtr += srcSkip;
            dstPtr += dstSkip;
        }
        return 1;
    }
    /// <summary>
    /// Builds a GDI region that covers every pixel not equal to the color key. The image is scanned
    /// row by row, and each horizontal run of non-key pixels is merged in as a one-pixel-high
    /// rectangle. The caller owns the returned region.
    /// </summary>
    public static unsafe HRGN__ * BitMapCreateRegion(BitMap* self)
    {
        int startX = default;
        var inRun = false;
        var region = CreateRectRgn(0, 0, 0, 0);
        for (var y = 0; y < *(ushort *) ((nint) self + 26); y++)
        {
            for (var x = 0; x < *(ushort *) ((nint) self + 24); x++)
            {
                // The pixel address uses the bit count, but the code below reads three bytes. For
                // 8-bit bitmaps the match therefore reaches into the next pixels.
                var pixel = (byte *) *(int *) ((nint) self + 20) + (y * *(ushort *) ((nint) self + 24) + x) * (*(byte *) ((nint) self + 28) >> 3);
                // The bytes are packed here as byte2 | byte1 << 8 | byte0 << 16, the reverse of
                // the order the blit routines use for the same key field.
                if ((*(pixel + 2) | *(pixel + 1) << 8 | *pixel << 16) == *(int *) ((nint) self + 32))
                {
                    if (inRun)
                    {
                        // A key pixel ends the current run. The run [startX, x) on row y is ORed
                        // in (CombineRgn mode 2, RGN_OR), and the temporary region is deleted at
                        // once so GDI objects do not pile up.
                        var run = CreateRectRgn(startX, y, x, y + 1);
                        CombineRgn(region, region, run, 2);
                        DeleteObject(run);
                        inRun = false;
                    }
                }
                else if (!inRun)
                {
                    startX = x;
                    inRun = true;
                }
            }
            // A run still open at the end of a row is closed at the bitmap width. Runs never carry
            // over to the next row.
            if (inRun)
            {
                var run = CreateRectRgn(startX, y, *(ushort *) ((nint) self + 24), y + 1);
                CombineRgn(region, region, run, 2);
                DeleteObject(run);
                inRun = false;
            }
        }
        return region;
    }
    /// <summary>
    /// Draws the source block rotated by rot degrees. Source pixels are walked in order and each
    /// one is placed at a destination position that moves along a rotated grid. The 24-bit check
    /// matches the other blits, and color-key pixels are skipped.
    /// </summary>
    public static unsafe int BitMapRotateBlt(BitMap* self, BitMap* source, int x, int y, int w, int h, int ox, int oy, float rot, int sx, int sy)
    {
        if (*(sbyte *) ((nint) self + 28) != 24)
        {
            return 0;
        }
        if (*(sbyte *) ((nint) source + 28) != 24)
        {
            return 0;
        }
        var srcPtr = BitMapGetBits(source) + (sx + sy * BitMapGetWidth(source)) * 3;
        var dstPtr = (byte *) *(int *) ((nint) self + 20) + (x + y * *(ushort *) ((nint) self + 24)) * 3;
        // Converts degrees to radians using 3.141592. Example: rot = 90 gives about 1.5708 rad, so
        // cos is about 0 and sin is 1.
        var cosValue = cos(rot * 3.141592f / 180f);
        var sinValue = sin(rot * 3.141592f / 180f);
        // The start is offset from (x, y) by ox scaled by cos and oy scaled by sin. With rot = 0
        // this is (x + ox, y).
        var rowX = x + cosValue * ox;
        var rowY = y + sinValue * oy;
        var srcSkip = (ushort) (BitMapGetWidth(source) * 3 - w * 3);
        var dstSkip = (ushort) (*(ushort *) ((nint) self + 24) * 3 - w * 3);
        for (var row = 0; row < h; row++)
        {
            var posX = rowX;
            var posY = rowY;
            for (var col = 0; col < w; col++)
            {
                // Only the destination is clipped, one pixel at a time: positions are truncated to
                // int and must lie inside this bitmap. The source is read without bounds checks.
                if ((int) posX >= 0 && (int) posY >= 0 && (int) posX < *(ushort *) ((nint) self + 24) && (int) posY < *(ushort *) ((nint) self + 26) && *(int *) ((nint) source + 32) != (*srcPtr | *(srcPtr + 1) << 8 | *(srcPtr + 2) << 16))
                {
                    // The destination address is recomputed for every plotted pixel, because
                    // rotated positions do not follow memory order.
                    dstPtr = (byte *) *(int *) ((nint) self + 20) + ((int) posX + (int) posY * *(ushort *) ((nint) self + 24)) * 3;
                    *dstPtr = *srcPtr;
                    *(dstPtr + 1) = *(srcPtr + 1);
                    *(dstPtr + 2) = *(srcPtr + 2);
                }
                srcPtr += 3;
                // One step along a source row moves (cos, sin) in the destination: one pixel right
                // when rot = 0.
                posX += cosValue;
                posY += sinValue;
            }
            srcPtr += srcSkip;
            // One step down the source moves the row start by (sin, -cos). With rot = 0,
            // successive source rows go to destination rows with smaller y, so the block lands
            // flipped vertically around the start point.
            rowX += sinValue;
            rowY -= cosValue;
        }
        return 1;
    }
    /// <summary>
    /// Computes arc cosine in double precision and narrows to float. Inputs outside [-1, 1] follow
    /// the double overload's result.
    /// </summary>
    public static float acosf(float _X)
    {
        var result = (float) acos((double) _X);
        return result;
    }
    /// <summary>
    /// Square root computed through the double-returning sqrt and narrowed to float; D3DXVec3Length
    /// uses it.
    /// </summary>
    public static float sqrtf(float _X)
    {
        var result = (float) sqrt(_X);
        return result;
    }
    public static float acos(float _X)
    {
        var result = acosf(_X);
        return result;
    }
    /// <summary>
    /// The default vector constructor leaves the three floats as they were. Later code must write
    /// them before reading.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DXVECTOR3* Vector3Ctor(D3DXVECTOR3* self)
    {
        return self;
    }
    /// <summary>
    /// Copies the raw 16-bit half-float value; no conversion takes place.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DXFLOAT16* Float16Ctor(D3DXFLOAT16* self, D3DXFLOAT16* source)
    {
        *(ushort *) self = *(ushort *) source;
        return self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DXVECTOR3* Vector3Ctor(D3DXVECTOR3* self, float x, float y, float z)
    {
        *(float *) self = x;
        *(float *) ((nint) self + 4) = y;
        *(float *) ((nint) self + 8) = z;
        return self;
    }
    /// <summary>
    /// Adds other into self component by component and returns self, so calls can be chained.
    /// </summary>
    public static unsafe D3DXVECTOR3* Vector3AddAssign(D3DXVECTOR3* self, D3DXVECTOR3* other)
    {
        *(float *) self += *(float *) other;
        *(float *) ((nint) self + 4) += *(float *) ((nint) other + 4);
        *(float *) ((nint) self + 8) += *(float *) ((nint) other + 8);
        return self;
    }
    /// <summary>
    /// Writes self + other into result and returns result; self is not changed. result may be the
    /// same vector as self, because each sum is computed before Vector3Ctor writes.
    /// </summary>
    public static unsafe D3DXVECTOR3* Vector3Add(D3DXVECTOR3* self, D3DXVECTOR3* result, D3DXVECTOR3* other)
    {
        Vector3Ctor(result, *(float *) self + *(float *) other, *(float *) ((nint) self + 4) + *(float *) ((nint) other + 4), *(float *) ((nint) self + 8) + *(float *) ((nint) other + 8));
        return result;
    }
    /// <summary>
    /// Writes self - other into result. Like Vector3Add, all three differences are computed before
    /// any are stored.
    /// </summary>
    public static unsafe D3DXVECTOR3* Vector3Subtract(D3DXVECTOR3* self, D3DXVECTOR3* result, D3DXVECTOR3* other)
    {
        Vector3Ctor(result, *(float *) self - *(float *) other, *(float *) ((nint) self + 4) - *(float *) ((nint) other + 4), *(float *) ((nint) self + 8) - *(float *) ((nint) other + 8));
        return result;
    }
    /// <summary>
    /// Writes self scaled by scale into result.
    /// </summary>
    public static unsafe D3DXVECTOR3* Vector3Multiply(D3DXVECTOR3* self, D3DXVECTOR3* result, float scale)
    {
        Vector3Ctor(result, *(float *) self * scale, *(float *) ((nint) self + 4) * scale, *(float *) ((nint) self + 8) * scale);
        return result;
    }
    /// <summary>
    /// Writes f * v into self, the form for a scalar on the left, and returns self.
    /// </summary>
    public static unsafe D3DXVECTOR3* Vector3ScalarMultiply(D3DXVECTOR3* self, float f, D3DXVECTOR3* v)
    {
        Vector3Ctor(self, f * *(float *) v, f * *(float *) ((nint) v + 4), f * *(float *) ((nint) v + 8));
        return self;
    }
    /// <summary>
    /// Euclidean length: (3, 4, 0) gives sqrt(9 + 16) = 5.
    /// </summary>
    public static unsafe float D3DXVec3Length(D3DXVECTOR3* pV)
    {
        var result = sqrtf(*(float *) pV * *(float *) pV + *(float *) ((nint) pV + 4) * *(float *) ((nint) pV + 4) + *(float *) ((nint) pV + 8) * *(float *) ((nint) pV + 8));
        return result;
    }
    public static unsafe float D3DXVec3Dot(D3DXVECTOR3* pV1, D3DXVECTOR3* pV2)
    {
        var result = *(float *) pV1 * *(float *) pV2 + *(float *) ((nint) pV1 + 4) * *(float *) ((nint) pV2 + 4) + *(float *) ((nint) pV1 + 8) * *(float *) ((nint) pV2 + 8);
        return result;
    }
    /// <summary>
    /// Copies the directory part of a null-terminated path into DirName, keeping the trailing
    /// separator. Both '\' and '/' count as separators. Example: "a\b.x" gives "a\". A path without
    /// a separator gives an empty string. DirName must have room for the prefix and its terminator.
    /// </summary>
    public static unsafe void CutDirName(sbyte* FileName, sbyte* DirName)
    {
        var i = 0;
        while (*(sbyte *) ((nint) FileName + i) != 0)
        {
            i++;
        }
        // Steps back from the last character until it reaches a separator or falls off the front;
        // i ends on the separator's index, or on -1.
        while (true)
        {
            i--;
            if (i < 0)
            {
                break;
            }
            if (*(sbyte *) ((nint) FileName + i) == 92 || *(sbyte *) ((nint) FileName + i) == 47)
            {
                break;
            }
        }
        // i becomes the length of the prefix including the separator. The terminator goes there
        // first, then the prefix is copied backwards. For "a\b.x", i = 2, so DirName[2] = 0 and
        // then characters 1 and 0 are copied.
        i++;
        *(sbyte *) ((nint) DirName + i) = 0;
        for (i--; i >= 0; i--)
        {
            *(sbyte *) ((nint) DirName + i) = *(sbyte *) ((nint) FileName + i);
        }
    }
    /// <summary>
    /// Returns false only when all three components are exactly 0, so any non-zero component, even
    /// a tiny one, gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CheckVec3(D3DXVECTOR3* v)
    {
        if (*(float *) v == 0f && *(float *) ((nint) v + 4) == 0f && *(float *) ((nint) v + 8) == 0f)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns false when the vectors are exactly equal in all components; true means they differ.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CheckVec3(D3DXVECTOR3* v1, D3DXVECTOR3* v2)
    {
        if (*(float *) v1 == *(float *) v2 && *(float *) ((nint) v1 + 4) == *(float *) ((nint) v2 + 4) && *(float *) ((nint) v1 + 8) == *(float *) ((nint) v2 + 8))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Dot product of the plane normal with (pos - planePos). Positive means the point is on the
    /// side the normal points to, zero means it is on the plane. The value is a true distance only
    /// when the normal has length 1. Example: normal (0, 1, 0), plane through the origin, point (5,
    /// 3, 2) gives 3.
    /// </summary>
    public static unsafe float CheckPlanePos(D3DXVECTOR3* pPos, D3DXVECTOR3* pPlanePos, D3DXVECTOR3* pPlaneNormal)
    {
        var result = *(float *) pPlaneNormal * (*(float *) pPos - *(float *) pPlanePos) + *(float *) ((nint) pPlaneNormal + 4) * (*(float *) ((nint) pPos + 4) - *(float *) ((nint) pPlanePos + 4)) + *(float *) ((nint) pPlaneNormal + 8) * (*(float *) ((nint) pPos + 8) - *(float *) ((nint) pPlanePos + 8));
        return result;
    }
    /// <summary>
    /// Ratio of two dot products with the same normal. If pPosVec is perpendicular to the normal,
    /// the divisor is 0 and float division gives infinity or NaN.
    /// </summary>
    public static unsafe float PointPlane(D3DXVECTOR3* pPlaneNormal, D3DXVECTOR3* pSrcVec, D3DXVECTOR3* pPosVec)
    {
        var result = D3DXVec3Dot(pPlaneNormal, pSrcVec) / D3DXVec3Dot(pPlaneNormal, pPosVec);
        return result;
    }
    /// <summary>
    /// True when pVec2 lies inside the cube of half-size Size centred on pVec1, borders included.
    /// Example: pVec1 = (0, 0, 0), Size = 1 accepts (1, -1, 0.5) and rejects (1.1, 0, 0).
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CheckBox(D3DXVECTOR3* pVec1, D3DXVECTOR3* pVec2, float Size)
    {
        if (*(float *) pVec1 + Size >= *(float *) pVec2 && *(float *) pVec1 - Size <= *(float *) pVec2 && *(float *) ((nint) pVec1 + 4) + Size >= *(float *) ((nint) pVec2 + 4) && *(float *) ((nint) pVec1 + 4) - Size <= *(float *) ((nint) pVec2 + 4) && *(float *) ((nint) pVec1 + 8) + Size >= *(float *) ((nint) pVec2 + 8) && *(float *) ((nint) pVec1 + 8) - Size <= *(float *) ((nint) pVec2 + 8))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Converts the radian angle from VecRotateRadian to degrees; 57.295776 is 180 / pi.
    /// </summary>
    public static unsafe float VecRotateDegree(D3DXVECTOR3* pVec1, D3DXVECTOR3* pVec2)
    {
        var result = VecRotateRadian(pVec1, pVec2) * 57.295776f;
        return result;
    }
    /// <summary>
    /// Passes Mode straight to Win32 ShowCursor, which raises the display counter for non-zero and
    /// lowers it for zero. The cursor shows only while the counter is non-negative, so calls must
    /// be balanced.
    /// </summary>
    public static unsafe void CWindowShowCursor(CWindow* self, int Mode)
    {
        ShowCursor(Mode);
    }
    /// <summary>
    /// Base message handler. WM_DESTROY (2) posts a quit message. WM_ACTIVATEAPP (28) stores wParam
    /// at +44, which is non-zero while the application is active. WM_IME_NOTIFY (642) is swallowed.
    /// Every other message goes to DefWindowProcA.
    /// </summary>
    public static unsafe int CWindowProc(CWindow* self, HWND__* hWnd, uint msg, uint wParam, int lParam)
    {
        var message = msg;
        int result;
        switch (message)
        {
            case 2u:
                PostQuitMessage(0);
                return 0;
            case 28u:
                *(int *) ((nint) self + 44) = (int) wParam;
                return 0;
            case 642u:
                return 0;
            default:
                result = DefWindowProcA(hWnd, msg, wParam, lParam);
                break;
        }
        return result;
    }
    /// <summary>
    /// Needs a window handle at +4 and returns 0 without one. The title pointer is stored at +8 as
    /// given, not copied, before SetWindowTextA runs. Returns 1 only when SetWindowTextA succeeds.
    /// </summary>
    public static unsafe int CWindowSetTitle(CWindow* self, sbyte* title)
    {
        if (*(int *) ((nint) self + 4) == 0)
        {
            return 0;
        }
        *(int *) ((nint) self + 8) = (int) title;
        if (SetWindowTextA((HWND__*) *(int *) ((nint) self + 4), title) == 0)
        {
            return 0;
        }
        return 1;
    }
    /// <summary>
    /// Returns the address of the device-caps block kept inside the object at +116; the caller
    /// reads it in place.
    /// </summary>
    public static unsafe _D3DCAPS9* DirectGraphicsGetCaps(DirectGraphics* self)
    {
        var caps = (_D3DCAPS9*) ((nint) self + 116);
        return caps;
    }
    /// <summary>
    /// Returns the address of the surface description stored inside the object at +436.
    /// </summary>
    public static unsafe _D3DSURFACE_DESC* DirectGraphicsGetSurfaceDesc(DirectGraphics* self)
    {
        var desc = (_D3DSURFACE_DESC*) ((nint) self + 436);
        return desc;
    }
    /// <summary>
    /// Width at +468 and height at +470 are 16-bit values stored beside the surface description.
    /// </summary>
    public static unsafe ushort DirectGraphicsGetWidth(DirectGraphics* self)
    {
        var width = *(ushort *) ((nint) self + 468);
        return width;
    }
    public static unsafe ushort DirectGraphicsGetHeight(DirectGraphics* self)
    {
        var height = *(ushort *) ((nint) self + 470);
        return height;
    }
    /// <summary>
    /// Frame delta written by DirectGraphicsUpdateFrameTime; update code elsewhere passes it as the
    /// speed for animations and easing.
    /// </summary>
    public static unsafe float DirectGraphicsGetDeltaTime(DirectGraphics* self)
    {
        var delta = *(float *) ((nint) self + 492);
        return delta;
    }
    /// <summary>
    /// The byte fps is widened into the 16-bit field at +488, which DirectGraphicsUpdateFrameTime
    /// divides into 1000 ms.
    /// </summary>
    public static unsafe void DirectGraphicsSetFps(DirectGraphics* self, byte fps)
    {
        *(short *) ((nint) self + 488) = fps;
    }
    /// <summary>
    /// Pad count at +4680, just past the sixteen 272-byte pad state blocks that start at +328.
    /// </summary>
    public static unsafe ushort DirectInputGetPadCount(DirectInput* self)
    {
        var count = *(ushort *) ((nint) self + 4680);
        return count;
    }
    /// <summary>
    /// The pad's device pointer sits at +264 + PadNo * 4, and its 272-byte state block (the
    /// DIJOYSTATE2 size) at +328 + PadNo * 272. The X axis is the block's first int. An absent pad
    /// reads as 0. PadNo must be below 16.
    /// </summary>
    public static unsafe int DirectInputGetPadX(DirectInput* self, byte PadNo)
    {
        int result;
        if (*(int *) ((nint) self + 264 + PadNo * 4) != 0)
        {
            result = *(int *) ((nint) self + 328 + PadNo * 272);
        }
        else
        {
            result = 0;
        }
        return result;
    }
    /// <summary>
    /// Same lookup as DirectInputGetPadX; the Y axis is the second int of the block.
    /// </summary>
    public static unsafe int DirectInputGetPadY(DirectInput* self, byte PadNo)
    {
        int result;
        if (*(int *) ((nint) self + 264 + PadNo * 4) != 0)
        {
            result = *(int *) ((nint) self + 328 + PadNo * 272 + 4);
        }
        else
        {
            result = 0;
        }
        return result;
    }
    /// <summary>
    /// A view is destroyed as its base object.
    /// </summary>
    public static unsafe void CViewDtor(CView* self)
    {
        CObjectDtor((CObject*) self);
    }
    /// <summary>
    /// The application object is a DirectGraphics at the same address, so running it runs the
    /// graphics main loop.
    /// </summary>
    public static unsafe int AppliRun(Appli* self)
    {
        return DirectGraphicsRun((DirectGraphics*) self);
    }
    /// <summary>
    /// Escape on WM_KEYDOWN (256, key 27) and menu command 40006 on WM_COMMAND (273) both post a
    /// quit message. The message still goes on to DirectGraphicsProc, and from there to the default
    /// handler.
    /// </summary>
    public static unsafe int AppliProc(Appli* self, HWND__* hWnd, uint msg, uint wParam, int lParam)
    {
        switch (msg)
        {
            case 256u:
                if ((ushort) (wParam & 65535u) == 27)
                {
                    PostQuitMessage(0);
                }
                break;
            case 273u:
                if ((ushort) (wParam & 65535u) == 40006)
                {
                    PostQuitMessage(0);
                }
                break;
        }
        return DirectGraphicsProc((DirectGraphics*) self, hWnd, msg, wParam, lParam);
    }
    /// <summary>
    /// Leaves the two floats as they were; callers fill them in.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DXVECTOR2* Vector2Ctor(D3DXVECTOR2* self)
    {
        return self;
    }
    /// <summary>
    /// Leaves the sixteen floats as they were; D3DXMatrixIdentity or another writer must fill them
    /// before use.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DXMATRIX* MatrixCtor(D3DXMATRIX* self)
    {
        return self;
    }
    /// <summary>
    /// The 4x4 float matrix is stored row by row. The diagonal sits at byte offsets 0, 20, 40 and
    /// 60 (every fifth float), which get 1; the other twelve get 0.
    /// </summary>
    public static unsafe D3DXMATRIX* D3DXMatrixIdentity(D3DXMATRIX* pOut)
    {
        *(float *) ((nint) pOut + 56) = 0f;
        *(float *) ((nint) pOut + 52) = 0f;
        *(float *) ((nint) pOut + 48) = 0f;
        *(float *) ((nint) pOut + 44) = 0f;
        *(float *) ((nint) pOut + 36) = 0f;
        *(float *) ((nint) pOut + 32) = 0f;
        *(float *) ((nint) pOut + 28) = 0f;
        *(float *) ((nint) pOut + 24) = 0f;
        *(float *) ((nint) pOut + 16) = 0f;
        *(float *) ((nint) pOut + 12) = 0f;
        *(float *) ((nint) pOut + 8) = 0f;
        *(float *) ((nint) pOut + 4) = 0f;
        *(float *) ((nint) pOut + 60) = 1f;
        *(float *) ((nint) pOut + 40) = 1f;
        *(float *) ((nint) pOut + 20) = 1f;
        *(float *) pOut = 1f;
        return pOut;
    }
    /// <summary>
    /// These five lifecycle hooks do nothing and report success. Returning true lets the caller's
    /// setup or teardown continue.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DirectGraphicsOnCreate(DirectGraphics* self)
    {
        return true;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DirectGraphicsOnInit(DirectGraphics* self)
    {
        return true;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DirectGraphicsOnRestore(DirectGraphics* self)
    {
        return true;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DirectGraphicsOnInvalidate(DirectGraphics* self)
    {
        return true;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DirectGraphicsOnDestroy(DirectGraphics* self)
    {
        return true;
    }
    /// <summary>
    /// Updates the frame delta from the wall clock. Returns 0 when too little time has passed, -1
    /// after a long gap, and 1 otherwise. nowTime, lastTime and lastFrameTime are shared module
    /// fields, so all DirectGraphics objects share one clock.
    /// </summary>
    public static unsafe int DirectGraphicsUpdateFrameTime(DirectGraphics* self)
    {
        // Target frame length in milliseconds. Example: fps 60 gives 16.67 ms. An elapsed time of
        // 33 ms then gives a delta of 33 / 16.67 / 2 = 0.99.
        var frameTime = 1000f / *(ushort*) ((nint) self + 488);
        lastTime = nowTime;
        nowTime = timeGetTime();
        *(float *) ((nint) self + 492) = (nowTime - lastTime) / frameTime / 2f;
        // The delta is capped at 2.5 so one long stall cannot make animations jump far ahead. A
        // delta of 0.01 or less returns 0 before lastFrameTime is touched, but the small delta is
        // still stored.
        if (*(float *) ((nint) self + 492) > 2.5f)
        {
            *(float *) ((nint) self + 492) = 2.5f;
        }
        else if (*(float *) ((nint) self + 492) <= 0.01f)
        {
            return 0;
        }
        int result;
        // A gap of more than one frame plus 30 ms returns -1. Example at 60 fps: more than 46.67
        // ms. Both branches record the current time as the last frame time.
        if (nowTime - lastFrameTime > frameTime + 30f)
        {
            lastFrameTime = nowTime;
            result = -1;
        }
        else
        {
            lastFrameTime = nowTime;
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// Packs the color as ARGB with the top (alpha) byte set to all ones. Example: r = 255, g =
    /// 128, b = 0 gives 0xFFFF8000.
    /// </summary>
    public static unsafe void DirectGraphicsSetClearColor(DirectGraphics* self, byte r, byte g, byte b)
    {
        *(int *) ((nint) self + 484) = (r & 255) << 16 | -16777216 | (g & 255) << 8 | (b & 255);
    }
    /// <summary>
    /// Draws one texture sprite in its own Begin/End pair. Translation and centre are first
    /// multiplied in place by the scale factors at +472 (x) and +476 (y), so the caller's vectors
    /// are changed. Calling again with the same vectors scales them twice.
    /// </summary>
    public static unsafe void DirectGraphicsDrawSprite(DirectGraphics* self, IDirect3DTexture9* pTexture, tagRECT* pSrc, D3DXVECTOR2* pScal, D3DXVECTOR2* pCenter, float Rot, D3DXVECTOR2* pTrans, uint Color)
    {
        *(float *) pTrans *= *(float*) ((nint) self + 472);
        *(float *) ((nint) pTrans + 4) *= *(float*) ((nint) self + 476);
        *(float *) pCenter *= *(float*) ((nint) self + 472);
        *(float *) ((nint) pCenter + 4) *= *(float*) ((nint) self + 476);
        D3DXMATRIX transform;
        D3DXMatrixTransformation2D(&transform, null, 0f, pScal, pCenter, Rot, pTrans);
        // Begin flag 16 is D3DXSPRITE_ALPHABLEND. The 2D transform built above is set before the
        // draw so it applies to this sprite only.
        ID3DXSpriteBegin((ID3DXSprite*) *(int *) ((nint) self + 112), 16u);
        ID3DXSpriteSetTransform((ID3DXSprite*) *(int *) ((nint) self + 112), &transform);
        ID3DXSpriteDraw((ID3DXSprite*) *(int *) ((nint) self + 112), pTexture, pSrc, null, null, Color);
        ID3DXSpriteEnd((ID3DXSprite*) *(int *) ((nint) self + 112));
    }
    /// <summary>
    /// Only the position part at the start of the vertex is run through its (empty) constructor.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe CUSTOMVERTEX* CustomVertexCtor(CUSTOMVERTEX* self)
    {
        Vector3Ctor((D3DXVECTOR3*) self);
        return self;
    }
    /// <summary>
    /// Handles menu commands sent with WM_COMMAND (273): 40001 toggles full screen and 40009 to
    /// 40012 set the window sizes shown. Every message, handled or not, then goes to CWindowProc.
    /// </summary>
    public static unsafe int DirectGraphicsProc(DirectGraphics* self, HWND__* hWnd, uint msg, uint wParam, int lParam)
    {
        if (msg != 273u)
        {
            return CWindowProc((CWindow*) self, hWnd, msg, wParam, lParam);
        }
        switch (wParam & 65535u)
        {
            case 40001u:
                DirectGraphicsChangeFullScreen(self);
                break;
            case 40009u:
                DirectGraphicsSetWindowSize(self, 320, 240);
                break;
            case 40010u:
                DirectGraphicsSetWindowSize(self, 640, 480);
                break;
            case 40011u:
                DirectGraphicsSetWindowSize(self, 800, 600);
                break;
            case 40012u:
                DirectGraphicsSetWindowSize(self, 1024, 768);
                break;
        }
        return CWindowProc((CWindow*) self, hWnd, msg, wParam, lParam);
    }
    /// <summary>
    /// Writes the negated vector into result.
    /// </summary>
    public static unsafe D3DXVECTOR3* Vector3Negate(D3DXVECTOR3* self, D3DXVECTOR3* result)
    {
        Vector3Ctor(result, -*(float *) self, -*(float *) ((nint) self + 4), -*(float *) ((nint) self + 8));
        return result;
    }
    /// <summary>
    /// Exact float comparison of all three components. Returns 1 or 0, not a bool, and NaN
    /// components always compare unequal.
    /// </summary>
    public static unsafe int Vector3Equals(D3DXVECTOR3* self, D3DXVECTOR3* other)
    {
        int result;
        if (*(float *) self == *(float *) other && *(float *) ((nint) self + 4) == *(float *) ((nint) other + 4) && *(float *) ((nint) self + 8) == *(float *) ((nint) other + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }
    /// <summary>
    /// The object's world matrix is stored at +4 and is reset to identity here.
    /// </summary>
    public static unsafe void CObjectResetMatrix(CObject* self)
    {
        D3DXMatrixIdentity((D3DXMATRIX *) ((nint) self + 4));
    }
    /// <summary>
    /// Inverts the matrix at +4 into pOut. D3DXMatrixInverse returns null when the matrix cannot be
    /// inverted.
    /// </summary>
    public static unsafe D3DXMATRIX * CObjectGetInverse(CObject* self, D3DXMATRIX* pOut)
    {
        return D3DXMatrixInverse(pOut, null, (D3DXMATRIX *) ((nint) self + 4));
    }
    /// <summary>
    /// CObjectGetFront writes the front vector into pOut, and D3DXVec3Normalize then normalizes
    /// pOut in place.
    /// </summary>
    public static unsafe D3DXVECTOR3* CObjectGetNormal(CObject* self, D3DXVECTOR3* pOut)
    {
        return D3DXVec3Normalize(pOut, CObjectGetFront(self, pOut));
    }
    /// <summary>
    /// The mesh pointer at +132 is drawn with the matrix at +68, not the one at +4 that
    /// CObjectResetMatrix resets.
    /// </summary>
    public static unsafe void CObjectDraw(CObject* self, IDirect3DDevice9* lpD3DDev)
    {
        CD3DMeshDraw((CD3DMesh *) *(int *) ((nint) self + 132), lpD3DDev, 0, (D3DXMATRIX *) ((nint) self + 68));
    }
    /// <summary>
    /// Builds a left-handed perspective matrix at +200. Fov is in degrees and the aspect is w / h.
    /// Example: 45 degrees at 640x480 gives 0.785 rad and aspect 1.333.
    /// </summary>
    public static unsafe void CViewSetProjection(CView* self, float Fov, ushort w, ushort h, float zn, float zf)
    {
        D3DXMatrixPerspectiveFovLH((D3DXMATRIX *) ((nint) self + 200), Fov * ((float) System.Math.PI / 180f), (float) w / (float) h, zn, zf);
    }
    /// <summary>
    /// Leaves the four floats as they were.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DXCOLOR* ColorCtor(D3DXCOLOR* self)
    {
        return self;
    }
    /// <summary>
    /// Multiplies by the reciprocal, so there is one division instead of three. A divisor of 0
    /// gives infinities, or NaN for zero components.
    /// </summary>
    public static unsafe D3DXVECTOR3* Vector3Divide(D3DXVECTOR3* self, D3DXVECTOR3* result, float divisor)
    {
        var inverse = 1f / divisor;
        Vector3Ctor(result, *(float *) self * inverse, *(float *) ((nint) self + 4) * inverse, *(float *) ((nint) self + 8) * inverse);
        return result;
    }
    /// <summary>
    /// Replaces self with self * other and returns self for chaining.
    /// </summary>
    public static unsafe D3DXMATRIX* MatrixMultiplyAssign(D3DXMATRIX* self, D3DXMATRIX* other)
    {
        D3DXMatrixMultiply(self, self, other);
        return self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DXCOLOR* ColorCtor(D3DXCOLOR* self, float r, float g, float b, float a)
    {
        *(float *) self = r;
        *(float *) ((nint) self + 4) = g;
        *(float *) ((nint) self + 8) = b;
        *(float *) ((nint) self + 12) = a;
        return self;
    }
    /// <summary>
    /// Each channel is clamped to [0, 1], scaled to 0 to 255 and rounded by adding 0.5 before
    /// truncation, then packed as alpha &lt;&lt; 24 | red &lt;&lt; 16 | green &lt;&lt; 8 | blue.
    /// Example: red 0.5 becomes 127.5 + 0.5 = 128. Values of 1 or more give 255 and values of 0 or
    /// less give 0.
    /// </summary>
    public static unsafe uint ColorToArgb(D3DXCOLOR* self)
    {
        uint red;
        if (*(float *) self >= 1f)
        {
            red = 255u;
        }
        else
        {
            int value;
            if (*(float *) self <= 0f)
            {
                value = 0;
            }
            else
            {
                value = (int) (uint) (*(float *) self * 255f + 0.5f);
            }
            red = (uint) value;
        }
        uint green;
        if (*(float *) ((nint) self + 4) >= 1f)
        {
            green = 255u;
        }
        else
        {
            int value;
            if (*(float *) ((nint) self + 4) <= 0f)
            {
                value = 0;
            }
            else
            {
                value = (int) (uint) (*(float *) ((nint) self + 4) * 255f + 0.5f);
            }
            green = (uint) value;
        }
        uint blue;
        if (*(float *) ((nint) self + 8) >= 1f)
        {
            blue = 255u;
        }
        else
        {
            int value;
            if (*(float *) ((nint) self + 8) <= 0f)
            {
                value = 0;
            }
            else
            {
                value = (int) (uint) (*(float *) ((nint) self + 8) * 255f + 0.5f);
            }
            blue = (uint) value;
        }
        uint alpha;
        if (*(float *) ((nint) self + 12) >= 1f)
        {
            alpha = 255u;
        }
        else
        {
            int value;
            if (*(float *) ((nint) self + 12) <= 0f)
            {
                value = 0;
            }
            else
            {
                value = (int) (uint) (*(float *) ((nint) self + 12) * 255f + 0.5f);
            }
            alpha = (uint) value;
        }
        var result = alpha << 24 | red << 16 | green << 8 | blue;
        return result;
    }
    /// <summary>
    /// Record of one owned buffer pointer (+0) and a 16-bit count (+4), both starting at zero so a
    /// release before loading does nothing.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3AData* D3ADataCtor(D3AData* self)
    {
        *(int *) self = 0;
        *(short *) ((nint) self + 4) = 0;
        return self;
    }
    public static unsafe void D3ADataDtor(D3AData* self)
    {
        D3ADataRelease(self);
    }
    /// <summary>
    /// Only runs the three vector constructors at +0, +12 and +24, which leave their contents as
    /// they were.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe _D3A_DATA* D3ADataStructCtor(_D3A_DATA* self)
    {
        Vector3Ctor((D3DXVECTOR3*) self);
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 12));
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 24));
        return self;
    }
    /// <summary>
    /// Deletes the buffer if present and nulls it, then always zeroes the count.
    /// </summary>
    public static unsafe void D3ADataRelease(D3AData* self)
    {
        if (*(int *) self != 0 && *(int *) self != 0)
        {
            delete((void*) *(int *) self);
            *(int *) self = 0;
        }
        *(short *) ((nint) self + 4) = 0;
    }
    /// <summary>
    /// Releases one node of an animation tree. Its data block at +20 goes first. Then the child
    /// nodes (count byte at +28, 36 bytes each, array at +32) are each released recursively before
    /// the array itself is deleted. Finally the node's own flag and counters are cleared.
    /// </summary>
    public static unsafe void D3DAnimetionRelease(D3DAnimetion* self)
    {
        D3ADataRelease((D3AData *) ((nint) self + 20));
        if (*(int *) ((nint) self + 32) != 0)
        {
            for (var i = 0; i < *(byte *) ((nint) self + 28); i++)
            {
                D3DAnimetionRelease((D3DAnimetion*) (*(int *) ((nint) self + 32) + i * 36));
            }
        }
        if (*(int *) ((nint) self + 32) != 0)
        {
            var children = (D3DAnimetion*) *(int *) ((nint) self + 32);
            if (children != null)
            {
                D3DAnimetionDelete(children, 3u);
            }
            *(int *) ((nint) self + 32) = 0;
        }
        *(sbyte *) self = 0;
        *(short *) ((nint) self + 16) = 0;
        *(sbyte *) ((nint) self + 28) = 0;
    }
    /// <summary>
    /// Record fields: +0 animation array with its count byte at +4, +8 mesh array with its count
    /// byte at +12, +13 a flag, and three more owned buffers at +16, +24 and +28. Everything starts
    /// null or zero so Release is safe right away.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DAnimetionEx* D3DAnimetionExCtor(D3DAnimetionEx* self)
    {
        *(int *) self = 0;
        *(int *) ((nint) self + 8) = 0;
        *(sbyte *) ((nint) self + 4) = 0;
        *(sbyte *) ((nint) self + 13) = 0;
        *(int *) ((nint) self + 16) = 0;
        *(sbyte *) ((nint) self + 12) = 0;
        *(int *) ((nint) self + 28) = 0;
        *(sbyte *) ((nint) self + 20) = 0;
        *(int *) ((nint) self + 24) = 0;
        return self;
    }
    public static unsafe void D3DAnimetionExDtor(D3DAnimetionEx* self)
    {
        D3DAnimetionExRelease(self);
    }
    /// <summary>
    /// Clears the flag first, then frees the three plain buffers. Each mesh (188 bytes apiece) is
    /// released before the mesh array is deleted. The same two-step order is then applied to the
    /// 36-byte animation entries. Every pointer is nulled, so a second call does nothing.
    /// </summary>
    public static unsafe void D3DAnimetionExRelease(D3DAnimetionEx* self)
    {
        *(sbyte *) ((nint) self + 13) = 0;
        if (*(int *) ((nint) self + 24) != 0)
        {
            delete((void*) *(int *) ((nint) self + 24));
            *(int *) ((nint) self + 24) = 0;
        }
        if (*(int *) ((nint) self + 16) != 0)
        {
            delete((void*) *(int *) ((nint) self + 16));
            *(int *) ((nint) self + 16) = 0;
        }
        if (*(int *) ((nint) self + 28) != 0)
        {
            delete((void*) *(int *) ((nint) self + 28));
            *(int *) ((nint) self + 28) = 0;
        }
        if (*(int *) ((nint) self + 8) != 0)
        {
            for (var i = 0; i < *(byte *) ((nint) self + 12); i++)
            {
                CD3DMeshExRelease((CD3DMeshEx*) (*(int *) ((nint) self + 8) + i * 188));
            }
        }
        if (*(int *) ((nint) self + 8) != 0)
        {
            var meshes = (CD3DMeshEx*) *(int *) ((nint) self + 8);
            if (meshes != null)
            {
                CD3DMeshExDelete(meshes, 3u);
            }
            *(int *) ((nint) self + 8) = 0;
        }
        if (*(int *) self != 0)
        {
            for (var j = 0; j < *(byte *) ((nint) self + 4); j++)
            {
                D3DAnimetionRelease((D3DAnimetion*) (*(int *) self + j * 36));
            }
        }
        if (*(int *) self != 0)
        {
            var animations = (D3DAnimetion*) *(int *) self;
            if (animations != null)
            {
                D3DAnimetionDelete(animations, 3u);
            }
            *(int *) self = 0;
        }
    }
    /// <summary>
    /// Renders animation entry No with the shared mesh array at +8. The matrix is passed by value,
    /// so the callee cannot change the caller's copy. No is not checked against the count at +4.
    /// </summary>
    public static unsafe void D3DAnimetionExRender(D3DAnimetionEx* self, IDirect3DDevice9* lpDev, byte No, float Time, D3DXMATRIX* lpMat)
    {
        D3DAnimetionRender((D3DAnimetion*) (*(int *) self + No * 36), lpDev, (CD3DMeshEx*) *(int *) ((nint) self + 8), Time, *lpMat);
    }
    /// <summary>
    /// Same entry lookup as D3DAnimetionExRender, passed to the Ex variant of the animation render.
    /// </summary>
    public static unsafe void D3DAnimetionExRenderEx(D3DAnimetionEx* self, IDirect3DDevice9* lpDev, byte No, float Time, D3DXMATRIX* lpMat)
    {
        D3DAnimetionRenderEx((D3DAnimetion*) (*(int *) self + No * 36), lpDev, (CD3DMeshEx*) *(int *) ((nint) self + 8), Time, *lpMat);
    }
    /// <summary>
    /// Master record fields: +0 pointer to an animation set, +4 a flag saying the master owns it,
    /// +6 count and +8 array of 8-byte data records, two owned buffers at +12 and +16, three floats
    /// at +20 to +28, two flags, and the speed at +36, which starts at 1.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DAnimetionMaster* D3DAnimetionMasterCtor(D3DAnimetionMaster* self)
    {
        *(int *) self = 0;
        *(sbyte *) ((nint) self + 4) = 0;
        *(short *) ((nint) self + 6) = 0;
        *(int *) ((nint) self + 8) = 0;
        *(int *) ((nint) self + 12) = 0;
        *(int *) ((nint) self + 16) = 0;
        *(float *) ((nint) self + 20) = 0f;
        *(float *) ((nint) self + 24) = 0f;
        *(float *) ((nint) self + 28) = 0f;
        *(sbyte *) ((nint) self + 32) = 0;
        *(sbyte *) ((nint) self + 33) = 0;
        *(float *) ((nint) self + 36) = 1f;
        return self;
    }
    public static unsafe void D3DAnimetionMasterDtor(D3DAnimetionMaster* self)
    {
        D3DAnimetionMasterRelease(self);
    }
    /// <summary>
    /// The animation set at +0 is released and deleted only when the ownership flag at +4 is set.
    /// Code that shares a set zeroes the pointer instead (see SystemMenuRelease). Afterwards each
    /// 8-byte data record is released, its array deleted, and the two extra buffers freed.
    /// </summary>
    public static unsafe void D3DAnimetionMasterRelease(D3DAnimetionMaster* self)
    {
        if (*(int *) self != 0 && *(byte *) ((nint) self + 4) != 0)
        {
            D3DAnimetionExRelease((D3DAnimetionEx*) *(int *) self);
            if (*(int *) self != 0)
            {
                var animation = (D3DAnimetionEx*) *(int *) self;
                if (animation != null)
                {
                    D3DAnimetionExDelete(animation, 1u);
                }
                *(int *) self = 0;
            }
            *(sbyte *) ((nint) self + 4) = 0;
        }
        // The loop relies on the count at +6 matching the array at +8; the count is only zeroed
        // after the array is gone.
        for (ushort index = 0; index < *(ushort *) ((nint) self + 6); index++)
        {
            D3ADataRelease((D3AData *) (*(int *) ((nint) self + 8) + index * 8));
        }
        if (*(int *) ((nint) self + 8) != 0)
        {
            var data = (D3AData*) *(int *) ((nint) self + 8);
            if (data != null)
            {
                D3ADataDelete(data, 3u);
            }
            *(int *) ((nint) self + 8) = 0;
        }
        if (*(int *) ((nint) self + 12) != 0)
        {
            delete((void*) *(int *) ((nint) self + 12));
            *(int *) ((nint) self + 12) = 0;
        }
        if (*(int *) ((nint) self + 16) != 0)
        {
            delete((void*) *(int *) ((nint) self + 16));
            *(int *) ((nint) self + 16) = 0;
        }
        *(short *) ((nint) self + 6) = 0;
    }
    /// <summary>
    /// Destroys the object, then frees its memory only when bit 1 of flags is set, so the same call
    /// can tear down an object whose storage belongs to someone else. Returns self either way.
    /// </summary>
    public static unsafe void* D3DAnimetionExDelete(D3DAnimetionEx* self, uint flags)
    {
        D3DAnimetionExDtor(self);
        if ((flags & 1) != 0u)
        {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Runs the three matrix constructors at +4, +68 and +132, which leave the matrices as they
    /// were.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe _D3A_BUFFER* D3ABufferCtor(_D3A_BUFFER* self)
    {
        MatrixCtor((D3DXMATRIX *) ((nint) self + 4));
        MatrixCtor((D3DXMATRIX *) ((nint) self + 68));
        MatrixCtor((D3DXMATRIX *) ((nint) self + 132));
        return self;
    }
    /// <summary>
    /// Copies the three floats of a plain D3D vector.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DXVECTOR3* Vector3Ctor(D3DXVECTOR3* self, _D3DVECTOR* source)
    {
        *(float *) self = *(float *) source;
        *(float *) ((nint) self + 4) = *(float *) ((nint) source + 4);
        *(float *) ((nint) self + 8) = *(float *) ((nint) source + 8);
        return self;
    }
    /// <summary>
    /// Zeroes all 104 bytes of the light, so every light property starts at zero until set.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe CD3DLight* CD3DLightCtor(CD3DLight* self)
    {
        memset(self, 0, 104u);
        return self;
    }
    public static unsafe void CD3DLightDtor(CD3DLight* self)
    {
        CD3DLightRelease(self);
    }
    public static unsafe void CD3DLightRelease(CD3DLight* self)
    {
    }
    /// <summary>
    /// The type goes in the first int; the byte is widened with no range check.
    /// </summary>
    public static unsafe void CD3DLightSetType(CD3DLight* self, byte bType)
    {
        *(int *) self = bType;
    }
    /// <summary>
    /// The inner cone angle is given in degrees and stored in radians at +96. Example: 30 gives
    /// about 0.5236. CD3DLightSetPhi does the same for the outer angle at +100.
    /// </summary>
    public static unsafe void CD3DLightSetTheta(CD3DLight* self, float fAng)
    {
        *(float *) ((nint) self + 96) = fAng * ((float) System.Math.PI / 180f);
    }
    public static unsafe void CD3DLightSetPhi(CD3DLight* self, float fAng)
    {
        *(float *) ((nint) self + 100) = fAng * ((float) System.Math.PI / 180f);
    }
    /// <summary>
    /// Integer power returned as a double. A negative exponent gives the integer result of PowInt,
    /// not a fraction.
    /// </summary>
    public static double pow(int _X, int _Y)
    {
        var result = PowInt(_X, _Y);
        return result;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DXVECTOR4* Vector4Ctor(D3DXVECTOR4* self)
    {
        return self;
    }
    public static unsafe void CD3DMeshDtor(CD3DMesh* self)
    {
        CD3DMeshRelease(self);
    }
    /// <summary>
    /// Exponentiation by squaring, using the bits of |_Y|. Example: 3^5, with exponent 101 in
    /// binary: power becomes 3, the base squares to 9 and then 81, and power becomes 3 * 81 = 243.
    /// Products beyond the int range wrap.
    /// </summary>
    public static int PowInt(int _X, int _Y)
    {
        uint exponent;
        if (_Y >= 0)
        {
            exponent = (uint) _Y;
        }
        else
        {
            exponent = (uint) (-_Y);
        }
        var power = 1;
        while (true)
        {
            if ((exponent & 1u) != 0u)
            {
                power *= _X;
            }
            exponent >>= 1;
            if (exponent == 0u)
            {
                break;
            }
            _X *= _X;
        }
        int result;
        if (_Y < 0)
        {
            // A negative exponent uses integer division, so the result is 1 or -1 only when power
            // is 1 or -1, and 0 otherwise. Example: 2^-1 gives 1 / 2 = 0. A power of 0 divides by
            // zero.
            result = 1 / power;
        }
        else
        {
            result = power;
        }
        return result;
    }
    /// <summary>
    /// The three floats are stored in x, y, z order from the start of the vector, so the vector's
    /// address can be used as a float array.
    /// </summary>
    public static unsafe float* Vector3ToFloatPtr(D3DXVECTOR3* self)
    {
        var values = (float*) self;
        return values;
    }
    /// <summary>
    /// In-place counterpart of Vector3Divide, also via the reciprocal.
    /// </summary>
    public static unsafe D3DXVECTOR3* Vector3DivideAssign(D3DXVECTOR3* self, float divisor)
    {
        var inverse = 1f / divisor;
        *(float *) self *= inverse;
        *(float *) ((nint) self + 4) *= inverse;
        *(float *) ((nint) self + 8) *= inverse;
        return self;
    }
    /// <summary>
    /// The mesh interface pointer is the first field of the mesh record.
    /// </summary>
    public static unsafe ID3DXMesh* CD3DMeshGetMesh(CD3DMesh* self)
    {
        var mesh = (ID3DXMesh*) *(int *) self;
        return mesh;
    }
    /// <summary>
    /// Five int fields start at zero; the three at +8, +12 and +16 are the buffers that
    /// D3DMeshCollisionRelease frees.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DMeshCollision* D3DMeshCollisionCtor(D3DMeshCollision* self)
    {
        *(int *) self = 0;
        *(int *) ((nint) self + 4) = 0;
        *(int *) ((nint) self + 8) = 0;
        *(int *) ((nint) self + 12) = 0;
        *(int *) ((nint) self + 16) = 0;
        return self;
    }
    public static unsafe void D3DMeshCollisionDtor(D3DMeshCollision* self)
    {
        D3DMeshCollisionRelease(self);
    }
    /// <summary>
    /// Deletes and nulls each of the three buffers. The fields at +0 and +4 are not touched here.
    /// </summary>
    public static unsafe void D3DMeshCollisionRelease(D3DMeshCollision* self)
    {
        if (*(int *) ((nint) self + 8) != 0)
        {
            delete((void*) *(int *) ((nint) self + 8));
            *(int *) ((nint) self + 8) = 0;
        }
        if (*(int *) ((nint) self + 12) != 0)
        {
            delete((void*) *(int *) ((nint) self + 12));
            *(int *) ((nint) self + 12) = 0;
        }
        if (*(int *) ((nint) self + 16) != 0)
        {
            delete((void*) *(int *) ((nint) self + 16));
            *(int *) ((nint) self + 16) = 0;
        }
    }
    /// <summary>
    /// Fields: +0 format pointer, +128 a flag set when the data comes from memory, and size and
    /// state fields at +4, +48 and +144. All start at zero so the destructor's checks see a clean
    /// state.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe CWaveFile* CWaveFileCtor(CWaveFile* self)
    {
        *(int *) self = 0;
        *(int *) ((nint) self + 4) = 0;
        *(int *) ((nint) self + 144) = 0;
        *(int *) ((nint) self + 48) = 0;
        *(int *) ((nint) self + 128) = 0;
        return self;
    }
    /// <summary>
    /// After closing, the format block at +0 is deleted only when the memory flag at +128 is clear.
    /// In memory mode the pointer came from the caller of CWaveFileOpenFromMemory and is not freed
    /// here.
    /// </summary>
    public static unsafe void CWaveFileDtor(CWaveFile* self)
    {
        CWaveFileClose(self);
        if (*(int *) ((nint) self + 128) == 0 && *(int *) self != 0)
        {
            delete((void*) *(int *) self);
            *(int *) self = 0;
        }
    }
    /// <summary>
    /// Points the reader at a caller-owned buffer: format at +0, total size at +140, start at +132
    /// and read position at +136 set to the start, and the memory flag at +128. All fields are set
    /// whatever dwFlags is. The result is 0 when dwFlags is 1 and a failing HRESULT otherwise.
    /// </summary>
    public static unsafe int CWaveFileOpenFromMemory(CWaveFile* self, byte* pbData, uint ulDataSize, tWAVEFORMATEX* pwfx, uint dwFlags)
    {
        *(int *) self = (int) pwfx;
        *(int *) ((nint) self + 140) = (int) ulDataSize;
        *(int *) ((nint) self + 132) = (int) pbData;
        *(int *) ((nint) self + 136) = *(int *) ((nint) self + 132);
        *(int *) ((nint) self + 128) = 1;
        int result;
        if (dwFlags != 1u)
        {
            result = -2147467263;
        }
        else
        {
            result = 0;
        }
        return result;
    }
    /// <summary>
    /// Returns the size field at +48; CWaveFileOpenFromMemory stores its size at +140, so this
    /// field stays as the constructor left it in memory mode.
    /// </summary>
    public static unsafe uint CWaveFileGetSize(CWaveFile* self)
    {
        var size = *(int *) ((nint) self + 48);
        return (uint) size;
    }
    public static unsafe tWAVEFORMATEX* CWaveFileGetFormat(CWaveFile* self)
    {
        var format = (tWAVEFORMATEX*) *(int *) self;
        return format;
    }
    public static unsafe IDirectSound* DirectSoundGetObject(DirectSound* self)
    {
        var sound = (IDirectSound*) *(int *) self;
        return sound;
    }
    /// <summary>
    /// Returns the address of the buffer slot, not the buffer, so callers can pass it where an
    /// interface pointer must be written or released.
    /// </summary>
    public static unsafe IDirectSoundBuffer8** DSoundBufferGetBuffer(DSoundBuffer* self)
    {
        var buffer = (IDirectSoundBuffer8 **) self;
        return buffer;
    }
    public static unsafe IDirectSound3DBuffer** DSoundBufferGet3DBuffer(DSoundBuffer* self)
    {
        var buffer = (IDirectSound3DBuffer **) ((nint) self + 4);
        return buffer;
    }
    /// <summary>
    /// The 3D flag is a byte at +8, after the buffer slot at +0 and the 3D buffer slot at +4.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DSoundBufferIs3D(DSoundBuffer* self)
    {
        var flag = *(byte *) ((nint) self + 8);
        return flag != 0;
    }
    /// <summary>
    /// All four fields start at zero; DirectSoundGetObject reads the first as the DirectSound
    /// interface.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe DirectSound* DirectSoundCtor(DirectSound* self)
    {
        *(int *) self = 0;
        *(int *) ((nint) self + 4) = 0;
        *(int *) ((nint) self + 8) = 0;
        *(int *) ((nint) self + 12) = 0;
        return self;
    }
    public static unsafe void DirectSoundDtor(DirectSound* self)
    {
        DirectSoundRelease(self);
    }
    public static unsafe void DSoundBufferDtor(DSoundBuffer* self)
    {
        DSoundBufferRelease(self);
    }
    /// <summary>
    /// Fields: +0 array of 44-byte sound buffers, +4 a flag, +8 the buffer count and +12 the next
    /// buffer to play, all starting at zero.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe DSoundBufferEX* DSoundBufferEXCtor(DSoundBufferEX* self)
    {
        *(int *) self = 0;
        *(sbyte *) ((nint) self + 4) = 0;
        *(int *) ((nint) self + 8) = 0;
        *(int *) ((nint) self + 12) = 0;
        return self;
    }
    public static unsafe void DSoundBufferEXDtor(DSoundBufferEX* self)
    {
        DSoundBufferEXRelease(self);
    }
    /// <summary>
    /// Releases the buffers counted from the field at +12 downwards and then deletes the array and
    /// nulls the pointer, so a second call skips both steps.
    /// </summary>
    public static unsafe void DSoundBufferEXRelease(DSoundBufferEX* self)
    {
        if (*(int *) self != 0)
        {
            for (var index = (short) (*(int *) ((nint) self + 12) - 1); index >= 0; index = (short) (index - 1))
            {
                DSoundBufferRelease((DSoundBuffer *) (*(int *) self + index * 44));
            }
        }
        if (*(int *) self != 0)
        {
            var buffers = (DSoundBuffer*) *(int *) self;
            if (buffers != null)
            {
                DSoundBufferDelete(buffers, 3u);
            }
            *(int *) self = 0;
        }
    }
    /// <summary>
    /// Applies the same minimum and maximum 3D distance to each of the count (+8) buffers.
    /// </summary>
    public static unsafe void DSoundBufferEXSetDistance(DSoundBufferEX* self, float Min, float Max)
    {
        for (var i = 0; i < *(int *) ((nint) self + 8); i++)
        {
            DSoundBufferSetDistance((DSoundBuffer *) (*(int *) self + i * 44), Min, Max);
        }
    }
    /// <summary>
    /// Plays the sound round-robin: the buffer at the next index is positioned and started, then
    /// the index advances and wraps at the count. With 4 buffers, successive calls use 0, 1, 2, 3,
    /// 0, so up to 4 copies can overlap. The count must be non-zero before the first call.
    /// </summary>
    public static unsafe void DSoundBufferEXPlay3D(DSoundBufferEX* self, float x, float y, float z, float SpeedX, float SpeedY, float SpeedZ)
    {
        DSoundBufferSetPosition((DSoundBuffer *) (*(int *) self + *(int *) ((nint) self + 12) * 44), x, y, z, SpeedX, SpeedY, SpeedZ);
        DSoundBufferPlay((DSoundBuffer *) (*(int *) self + *(int *) ((nint) self + 12) * 44), false);
        *(int *) ((nint) self + 12) = *(int *) ((nint) self + 12) + 1;
        if (*(int *) ((nint) self + 12) == *(int *) ((nint) self + 8))
        {
            *(int *) ((nint) self + 12) = 0;
        }
    }
    /// <summary>
    /// The DirectInput enumeration needs static callbacks, so these forward to whichever object is
    /// stored in enumDirectInput.
    /// </summary>
    public static unsafe int EnumJoysticksCallback(DIDEVICEINSTANCEA* pdidInstance, void* pContext)
    {
        var result = DirectInputEnumJoysticksCallback(enumDirectInput, pdidInstance, pContext);
        return result;
    }
    public static unsafe int EnumObjectsCallback(DIDEVICEOBJECTINSTANCEA* pdidoi, void* pContext)
    {
        return DirectInputEnumObjectsCallback(enumDirectInput, pdidoi, pContext);
    }
    /// <summary>
    /// Records itself as the target of the static enumeration callbacks, so only the most recently
    /// constructed input object receives them. Then it clears the device pointers, the 256-byte key
    /// state at +8, the sixteen pad blocks and the pad count.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe DirectInput* DirectInputCtor(DirectInput* self)
    {
        enumDirectInput = self;
        *(int *) self = 0;
        *(int *) ((nint) self + 4) = 0;
        memset((void*) ((nint) self + 8), 0, 256u);
        memset((void*) ((nint) self + 328), 0, 4352u);
        *(short *) ((nint) self + 4680) = 0;
        return self;
    }
    public static unsafe void DirectInputDtor(DirectInput* self)
    {
        DirectInputRelease(self);
    }
    /// <summary>
    /// The key state is a 256-byte array at +8 indexed by scan code. Only the high bit (128) is
    /// kept, which DirectInput sets while a key is down. Without a keyboard device at +4 every key
    /// reads as 0.
    /// </summary>
    public static unsafe byte DirectInputGetKey(DirectInput* self, byte KeyNo)
    {
        byte state;
        if (*(int *) ((nint) self + 4) != 0)
        {
            state = (byte) (*(byte *) ((nint) self + 8 + KeyNo) & 128);
        }
        else
        {
            state = 0;
        }
        return state;
    }
    /// <summary>
    /// Button bytes start 48 bytes into the pad's state block; ButtonNo is not range-checked. An
    /// absent pad reads as 0.
    /// </summary>
    public static unsafe byte DirectInputGetPadButton(DirectInput* self, byte PadNo, byte ButtonNo)
    {
        byte state;
        if (*(int *) ((nint) self + 264 + PadNo * 4) != 0)
        {
            state = *(byte *) ((nint) self + 328 + PadNo * 272 + 48 + ButtonNo);
        }
        else
        {
            state = 0;
        }
        return state;
    }
    /// <summary>
    /// The first hat value is 32 bytes into the pad's state block. An absent pad returns
    /// 0xFFFFFFFF, the value DirectInput uses for a centred hat.
    /// </summary>
    public static unsafe uint DirectInputGetPadPov(DirectInput* self, byte PadNo)
    {
        int pov;
        if (*(int *) ((nint) self + 264 + PadNo * 4) != 0)
        {
            pov = *(int *) ((nint) self + 328 + PadNo * 272 + 32);
        }
        else
        {
            pov = -1;
        }
        return (uint) pov;
    }
    /// <summary>
    /// Only the vector at +24 runs its (empty) constructor.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ANI_SCRIPT* AniScriptCtor(ANI_SCRIPT* self)
    {
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 24));
        return self;
    }
    /// <summary>
    /// Subtracts other from self in place and returns self.
    /// </summary>
    public static unsafe D3DXVECTOR3* Vector3SubtractAssign(D3DXVECTOR3* self, D3DXVECTOR3* other)
    {
        *(float *) self -= *(float *) other;
        *(float *) ((nint) self + 4) -= *(float *) ((nint) other + 4);
        *(float *) ((nint) self + 8) -= *(float *) ((nint) other + 8);
        return self;
    }
    /// <summary>
    /// Scales self in place and returns self.
    /// </summary>
    public static unsafe D3DXVECTOR3* Vector3MultiplyAssign(D3DXVECTOR3* self, float scale)
    {
        *(float *) self *= scale;
        *(float *) ((nint) self + 4) *= scale;
        *(float *) ((nint) self + 8) *= scale;
        return self;
    }
    /// <summary>
    /// The speed at +36 is overwritten on each call. The menus pass the frame delta here every
    /// frame before updating the animation.
    /// </summary>
    public static unsafe void D3DAnimetionMasterSetSpeed(D3DAnimetionMaster* self, float Speed)
    {
        *(float *) ((nint) self + 36) = Speed;
    }
    /// <summary>
    /// These list methods do nothing: Init reports success, and Update and the render passes draw
    /// nothing.
    /// </summary>
    public static unsafe void CListReset(CList* self)
    {
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CListInit(CList* self, SYSTEM_DATA* System, ColStage* Stage)
    {
        return true;
    }
    public static unsafe void CListUpdate(CList* self, SYSTEM_DATA* System, GAME_DATA* Game, CList* lpList, CList* lpEffect)
    {
    }
    public static unsafe void CListRender(CList* self, SYSTEM_DATA* System, GAME_DATA* Game, D3DXMATRIX* Mat, D3DXMATRIX* View)
    {
    }
    public static unsafe void CListRenderAlpha(CList* self, SYSTEM_DATA* System, GAME_DATA* Game, D3DXMATRIX* Mat, D3DXMATRIX* View)
    {
    }
    /// <summary>
    /// Runs the empty vector constructors at +172, +184 and +196 and the matrix constructor at
    /// +208, which leave them as they were.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe CHAR_DATA* CharDataCtor(CHAR_DATA* self)
    {
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 172));
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 184));
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 196));
        MatrixCtor((D3DXMATRIX *) ((nint) self + 208));
        return self;
    }
    /// <summary>
    /// Runs the empty constructors for the four matrices and two vectors at their offsets.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe COL_CHECK* ColCheckCtor(COL_CHECK* self)
    {
        MatrixCtor((D3DXMATRIX*) self);
        MatrixCtor((D3DXMATRIX *) ((nint) self + 64));
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 128));
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 140));
        MatrixCtor((D3DXMATRIX *) ((nint) self + 152));
        MatrixCtor((D3DXMATRIX *) ((nint) self + 216));
        return self;
    }
    /// <summary>
    /// Clears the fields at +520 and +548 (the target compared in CCharacterUpdateInput) first.
    /// Then it releases the owned list at +524, frees three buffers, releases the animation master
    /// at +192 and all sound banks. Each pointer is nulled, so a second call is harmless.
    /// </summary>
    public static unsafe void CCharacterRelease(CCharacter* self)
    {
        *(int *) ((nint) self + 520) = 0;
        *(int *) ((nint) self + 548) = 0;
        if (*(int *) ((nint) self + 524) != 0)
        {
            CListReleaseList((CList*) *(int *) ((nint) self + 524));
            *(int *) ((nint) self + 524) = 0;
        }
        if (*(int *) ((nint) self + 536) != 0)
        {
            delete((void*) *(int *) ((nint) self + 536));
            *(int *) ((nint) self + 536) = 0;
        }
        if (*(int *) ((nint) self + 540) != 0)
        {
            delete((void*) *(int *) ((nint) self + 540));
            *(int *) ((nint) self + 540) = 0;
        }
        if (*(int *) ((nint) self + 544) != 0)
        {
            delete((void*) *(int *) ((nint) self + 544));
            *(int *) ((nint) self + 544) = 0;
        }
        D3DAnimetionMasterRelease((D3DAnimetionMaster*) ((nint) self + 192));
        DSoundBufferEXRelease((DSoundBufferEX *) ((nint) self + 1776));
        DSoundBufferEXRelease((DSoundBufferEX *) ((nint) self + 1792));
        DSoundBufferEXRelease((DSoundBufferEX *) ((nint) self + 1808));
        DSoundBufferEXRelease((DSoundBufferEX *) ((nint) self + 1824));
        DSoundBufferEXRelease((DSoundBufferEX *) ((nint) self + 1872));
        DSoundBufferRelease((DSoundBuffer *) ((nint) self + 1888));
    }
    /// <summary>
    /// Fills this character's 20 button bytes at +1668 and 20 axis floats at +1688 according to the
    /// controller slot at +508. Slots 0 to 3 copy that player's block from the system data (20
    /// bytes at 172 + 20 * n, 80 bytes at 300 + 80 * n). Slots 4 to 9 leave the input as it was.
    /// Slots 10 to 13 generate CPU input.
    /// </summary>
    public static unsafe void CCharacterUpdateInput(CCharacter* self, SYSTEM_DATA* System)
    {
        switch (*(int *) ((nint) self + 508))
        {
            case 0:
                memcpy((void*) ((nint) self + 1668), (void*) ((nint) System + 172), 20u);
                memcpy((void*) ((nint) self + 1688), (void*) ((nint) System + 300), 80u);
                break;
            case 1:
                memcpy((void*) ((nint) self + 1668), (void*) ((nint) System + 192), 20u);
                memcpy((void*) ((nint) self + 1688), (void*) ((nint) System + 380), 80u);
                break;
            case 2:
                memcpy((void*) ((nint) self + 1668), (void*) ((nint) System + 212), 20u);
                memcpy((void*) ((nint) self + 1688), (void*) ((nint) System + 460), 80u);
                break;
            case 3:
                memcpy((void*) ((nint) self + 1668), (void*) ((nint) System + 232), 20u);
                memcpy((void*) ((nint) self + 1688), (void*) ((nint) System + 540), 80u);
                break;
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                break;
            case 10:
            case 11:
            case 12:
            case 13:
                // While bit 8 of the system flags at +1840 is set, the CPU's buttons and axes are
                // all cleared every frame.
                if ((*(int *) ((nint) System + 1840) & 8) != 0)
                {
                    memset((void*) ((nint) self + 1668), 0, 20u);
                    for (var i = 0; i < 20; i++)
                    {
                        *(float *) ((nint) self + 1688 + i * 4) = 0f;
                    }
                }
                else
                {
                    // cpuMoveTimer is a shared module field, so all CPU characters count down one
                    // timer. It falls by the frame delta at System + 28, and new input is chosen
                    // only once it drops below zero.
                    cpuMoveTimer -= *(float *) ((nint) System + 28);
                    if (0f > cpuMoveTimer)
                    {
                        cpuMoveTimer = 0f;
                        memset((void*) ((nint) self + 1668), 0, 20u);
                        for (var j = 0; j < 20; j++)
                        {
                            *(float *) ((nint) self + 1688 + j * 4) = 0f;
                        }
                        // choice is 0 to 999. The button bytes are cleared just before it is
                        // drawn, so each decision replaces the previous one.
                        var choice = rand() % 1000;
                        // When the target at +548 is the character itself, only bit 2 of byte
                        // +1675 is set. The timer is not reset on this path, so the decision
                        // repeats on the next frame.
                        if (*(int *) ((nint) self + 548) == (nint) self)
                        {
                            *(sbyte *) ((nint) self + 1675) |= 2;
                        }
                        else
                        {
                            if (cpuMode == 0)
                            {
                                // The ranges overlap and their ends are open, so one draw can set
                                // several buttons or none. Example: choice 150 sets bit 1 of +1670
                                // and of +1668, while choice 200 sets nothing in the first three
                                // tests.
                                if (choice < 200)
                                {
                                    *(sbyte *) ((nint) self + 1670) |= 1;
                                }
                                if (choice > 130 && choice < 270)
                                {
                                    *(sbyte *) ((nint) self + 1668) |= 1;
                                }
                                if (choice > 200 && choice < 400)
                                {
                                    *(sbyte *) ((nint) self + 1671) |= 1;
                                }
                                if (choice > 350 && choice < 450)
                                {
                                    *(sbyte *) ((nint) self + 1669) |= 1;
                                }
                                if (choice > 450 && choice < 550)
                                {
                                    *(sbyte *) ((nint) self + 1677) |= 2;
                                }
                                if (choice > 550 && choice < 700)
                                {
                                    // Both bits 2 and 8 of byte +1676 are set only when the field
                                    // at +504 is non-zero.
                                    if ((*(int *) ((nint) self + 504)) != 0)
                                    {
                                        *(sbyte *) ((nint) self + 1676) |= 2;
                                    }
                                    if ((*(int *) ((nint) self + 504)) != 0)
                                    {
                                        *(sbyte *) ((nint) self + 1676) |= 8;
                                    }
                                }
                                if (choice > 700 && choice < 800)
                                {
                                    *(sbyte *) ((nint) self + 1670) |= 16;
                                }
                                if (choice > 800 && choice < 900)
                                {
                                    *(sbyte *) ((nint) self + 1670) |= 16;
                                }
                                if (choice > 900 && choice < 1000)
                                {
                                    *(sbyte *) ((nint) self + 1675) |= 8;
                                }
                            }
                            // The next decision comes 0 to 79 delta units later.
                            cpuMoveTimer = rand() % 80;
                        }
                    }
                    // A separate shared timer drives firing. Each time it expires, one byte is
                    // assigned, not ORed: +1677 gets 2 for 40% of draws (0 to 39), +1681 gets 1
                    // for the next 40%, and +1680 gets 2 for the rest. The next shot comes 0 to 99
                    // units later.
                    cpuShotTimer -= *(float *) ((nint) System + 28);
                    if (0f > cpuShotTimer)
                    {
                        var choice = rand() % 100;
                        if (choice < 40)
                        {
                            *(sbyte *) ((nint) self + 1677) = 2;
                        }
                        else if (choice < 80)
                        {
                            *(sbyte *) ((nint) self + 1681) = 1;
                        }
                        else
                        {
                            *(sbyte *) ((nint) self + 1680) = 2;
                        }
                        cpuShotTimer = rand() % 100;
                    }
                }
                break;
        }
    }
    /// <summary>
    /// The solid pass draws the animation master only while the state at +20 is 2 to 5. Mode 0 is
    /// passed where the alpha pass uses 2.
    /// </summary>
    public static unsafe void CCharacterRender(CCharacter* self, SYSTEM_DATA* System, GAME_DATA* Game, D3DXMATRIX* Mat, D3DXMATRIX* View)
    {
        var state = *(int *) ((nint) self + 20);
        if (state >= 2 && state <= 5)
        {
            D3DAnimetionMasterRender((D3DAnimetionMaster*) ((nint) self + 192), (IDirect3DDevice9*) *(int *) ((nint) System + 4), View, 0u);
        }
    }
    /// <summary>
    /// The alpha pass draws the master for any non-zero state, then the owned list at +524 with the
    /// character matrix at +32.
    /// </summary>
    public static unsafe void CCharacterRenderAlpha(CCharacter* self, SYSTEM_DATA* System, GAME_DATA* Game, D3DXMATRIX* Mat, D3DXMATRIX* View)
    {
        if (*(int *) ((nint) self + 20) != 0)
        {
            D3DAnimetionMasterRender((D3DAnimetionMaster*) ((nint) self + 192), (IDirect3DDevice9*) *(int *) ((nint) System + 4), View, 2u);
        }
        CListRenderListAlpha((CList*) *(int *) ((nint) self + 524), System, Game, (D3DXMATRIX *) ((nint) self + 32), View);
    }
    public static unsafe void CCharacterPostUpdate(CCharacter* self, SYSTEM_DATA* System)
    {
    }
    public static unsafe void CFlushDtor(CFlush* self)
    {
        CListDtor((CList*) self);
    }
    /// <summary>
    /// All four parameter getters return 0.
    /// </summary>
    public static unsafe float CCharacterGetParamA(CCharacter* self)
    {
        var value = 0f;
        return value;
    }
    public static unsafe float CCharacterGetParamB(CCharacter* self)
    {
        var value = 0f;
        return value;
    }
    public static unsafe float CCharacterGetParamC(CCharacter* self)
    {
        var value = 0f;
        return value;
    }
    public static unsafe float CCharacterGetParamD(CCharacter* self)
    {
        var value = 0f;
        return value;
    }
    /// <summary>
    /// True when the script number is a damage script (7 to 10) or a move script (2 to 5). Example:
    /// 6 gives false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CCharacterIsActionScript(CCharacter* self, byte ScriptNo)
    {
        if (!CCharacterIsDamageScript(self, ScriptNo) && !CCharacterIsMoveScript(self, ScriptNo))
        {
            return false;
        }
        return true;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CCharacterIsDamageScript(CCharacter* self, byte ScriptNo)
    {
        int script = ScriptNo;
        if (script >= 7 && script <= 10)
        {
            return true;
        }
        return false;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CCharacterIsMoveScript(CCharacter* self, byte ScriptNo)
    {
        int script = ScriptNo;
        if (script >= 2 && script <= 5)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Unpacks an ARGB value into floats from 0 to 1 in r, g, b, a order. Each byte is multiplied
    /// by 0.003921569, which is 1 / 255. Example: a red byte of 0x80 gives about 0.502.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DXCOLOR* ColorCtor(D3DXCOLOR* self, uint argb)
    {
        var scale = 0.003921569f;
        *(float *) ((nint) self) = (float) scale * (byte)(argb >> 16);
        *(float *) ((nint) self + 4) = (float) scale * (byte)(argb >> 8);
        *(float *) ((nint) self + 8) = (float) scale * (byte)argb;
        *(float *) ((nint) self + 12) = (float) scale * (byte)(argb >> 24);
        return self;
    }
    /// <summary>
    /// Stores the four color components in R, G, B, A order.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe D3DCOLORVALUE_EX* ColorValueExCtor(D3DCOLORVALUE_EX* self, float R, float G, float B, float A)
    {
        *(float *) self = R;
        *(float *) ((nint) self + 4) = G;
        *(float *) ((nint) self + 8) = B;
        *(float *) ((nint) self + 12) = A;
        return self;
    }
    /// <summary>
    /// These frame hooks do nothing; Init and Release report success.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool D3DFrameInit(D3DFrame* self, SYSTEM_DATA* System)
    {
        return true;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool D3DFrameRelease(D3DFrame* self)
    {
        return true;
    }
    public static unsafe void D3DFrameUpdate(D3DFrame* self, SYSTEM_DATA* System)
    {
    }
    public static unsafe void D3DFrameRender(D3DFrame* self, SYSTEM_DATA* System)
    {
    }
    public static unsafe void D3DFrameRenderAlpha(D3DFrame* self, SYSTEM_DATA* System)
    {
    }
    public static unsafe void D3DFrameRenderText(D3DFrame* self, SYSTEM_DATA* System)
    {
    }
    /// <summary>
    /// Character-select screen logic for one frame. While the shared input delay at System + 1856
    /// is non-zero it only counts down. Otherwise every player's input moves one cursor across 23
    /// rows (+8240), each row holding a choice index (+8244 + row * 4) that wraps within that row's
    /// count byte (+7986 + row).
    /// </summary>
    public static unsafe void CCharSelectUpdate(CCharSelect* self, SYSTEM_DATA* System)
    {
        if (*(int *) ((nint) System + 1856) != 0)
        {
            *(int *) ((nint) System + 1856) = *(int *) ((nint) System + 1856) - 1;
        }
        else
        {
            // Each player has a 20-byte button block starting at System + 172. Bit 2 of byte 2 in
            // any of the four blocks moves the current row's choice down, and byte 3 moves it up.
            // Both wrap: with a count of 3, 0 goes to 2 and 2 goes to 0.
            if (((*(sbyte *) ((nint) System + 174) | *(sbyte *) ((nint) System + 194) | *(sbyte *) ((nint) System + 214) | *(sbyte *) ((nint) System + 234)) & 2) != 0)
            {
                *(int *) ((nint) self + 8244 + *(int *) ((nint) self + 8240) * 4) = *(int *) ((nint) self + 8244 + *(int *) ((nint) self + 8240) * 4) - 1;
                if (*(int *) ((nint) self + 8244 + *(int *) ((nint) self + 8240) * 4) < 0)
                {
                    *(int *) ((nint) self + 8244 + *(int *) ((nint) self + 8240) * 4) = *(byte *) ((nint) self + 7986 + *(int *) ((nint) self + 8240)) - 1;
                }
            }
            if (((*(sbyte *) ((nint) System + 175) | *(sbyte *) ((nint) System + 195) | *(sbyte *) ((nint) System + 215) | *(sbyte *) ((nint) System + 235)) & 2) != 0)
            {
                *(int *) ((nint) self + 8244 + *(int *) ((nint) self + 8240) * 4) = *(int *) ((nint) self + 8244 + *(int *) ((nint) self + 8240) * 4) + 1;
                if (*(int *) ((nint) self + 8244 + *(int *) ((nint) self + 8240) * 4) >= *(byte *) ((nint) self + 7986 + *(int *) ((nint) self + 8240)))
                {
                    *(int *) ((nint) self + 8244 + *(int *) ((nint) self + 8240) * 4) = 0;
                }
            }
            // Bytes 1 and 0 step the row cursor forward and back, wrapping between 0 and 22.
            if (((*(sbyte *) ((nint) System + 173) | *(sbyte *) ((nint) System + 193) | *(sbyte *) ((nint) System + 213) | *(sbyte *) ((nint) System + 233)) & 2) != 0)
            {
                *(int *) ((nint) self + 8240) = *(int *) ((nint) self + 8240) + 1;
                if (*(int *) ((nint) self + 8240) >= 23)
                {
                    *(int *) ((nint) self + 8240) = 0;
                }
            }
            if (((*(sbyte *) ((nint) System + 172) | *(sbyte *) ((nint) System + 192) | *(sbyte *) ((nint) System + 212) | *(sbyte *) ((nint) System + 232)) & 2) != 0)
            {
                *(int *) ((nint) self + 8240) = *(int *) ((nint) self + 8240) - 1;
                if (*(int *) ((nint) self + 8240) < 0)
                {
                    *(int *) ((nint) self + 8240) = 22;
                }
            }
            // Rows 1 to 20 come in pairs (1-2, 3-4, and so on). Whichever row of a pair is
            // selected, the even row's choice goes to +9072 and the odd row's to +9076. Example:
            // cursor 3 or 4 gives +9072 = choice[4] and +9076 = choice[3].
            if (*(int *) ((nint) self + 8240) > 0 && *(int *) ((nint) self + 8240) < 21)
            {
                if (*(int *) ((nint) self + 8240) % 2 != 0)
                {
                    *(int *) ((nint) self + 9072) = *(int *) ((nint) self + 8244 + (*(int *) ((nint) self + 8240) + 1) * 4);
                    *(int *) ((nint) self + 9076) = *(int *) ((nint) self + 8244 + *(int *) ((nint) self + 8240) * 4);
                }
                else
                {
                    *(int *) ((nint) self + 9072) = *(int *) ((nint) self + 8244 + *(int *) ((nint) self + 8240) * 4);
                    *(int *) ((nint) self + 9076) = *(int *) ((nint) self + 8244 + (*(int *) ((nint) self + 8240) - 1) * 4);
                }
            }
            // Bit 2 of bytes 7, 8 or 4 confirms. On row 21 it requests state 4 and on row 22 state
            // 1 through System + 1848; on other rows it does nothing.
            if (((*(sbyte *) ((nint) System + 179) | *(sbyte *) ((nint) System + 199) | *(sbyte *) ((nint) System + 219) | *(sbyte *) ((nint) System + 239)) & 2) != 0 || ((*(sbyte *) ((nint) System + 180) | *(sbyte *) ((nint) System + 200) | *(sbyte *) ((nint) System + 220) | *(sbyte *) ((nint) System + 240)) & 2) != 0 || ((*(sbyte *) ((nint) System + 176) | *(sbyte *) ((nint) System + 196) | *(sbyte *) ((nint) System + 216) | *(sbyte *) ((nint) System + 236)) & 2) != 0)
            {
                if (*(int *) ((nint) self + 8240) == 21)
                {
                    *(int *) ((nint) System + 1848) = 4;
                }
                if (*(int *) ((nint) self + 8240) == 22)
                {
                    *(int *) ((nint) System + 1848) = 1;
                }
            }
            // Whenever the requested state is 4, row 0's choice goes to System + 2920. Ten 12-byte
            // entries from System + 2924 are filled: the first int from choice[2i + 2], the middle
            // int with i for i < 4 and 10 otherwise, and the last from choice[2i + 1]. Example:
            // entry 0 takes choice[2] and choice[1].
            if (*(int *) ((nint) System + 1848) == 4)
            {
                *(int *) ((nint) System + 2920) = *(int *) ((nint) self + 8244);
                for (var i = 0; i < 10; i++)
                {
                    switch (i)
                    {
                        case 0:
                            *(int *) ((nint) System + 2924 + i * 12 + 4) = 0;
                            break;
                        case 1:
                            *(int *) ((nint) System + 2924 + i * 12 + 4) = 1;
                            break;
                        case 2:
                            *(int *) ((nint) System + 2924 + i * 12 + 4) = 2;
                            break;
                        case 3:
                            *(int *) ((nint) System + 2924 + i * 12 + 4) = 3;
                            break;
                        default:
                            *(int *) ((nint) System + 2924 + i * 12 + 4) = 10;
                            break;
                    }
                    *(int *) ((nint) System + 2924 + i * 12) = *(int *) ((nint) self + 8244 + (i * 2 + 2) * 4);
                    *(int *) ((nint) System + 2924 + i * 12 + 8) = *(int *) ((nint) self + 8244 + (i * 2 + 1) * 4);
                }
            }
        }
    }
    /// <summary>
    /// Applies the screen's light at +268 to the device at System + 4. The result, option, menu and
    /// title screens do the same with their own light offsets.
    /// </summary>
    public static unsafe void CCharSelectApplyLight(CCharSelect* self, SYSTEM_DATA* System)
    {
        CD3DLightApply((CD3DLight *) ((nint) self + 268), (IDirect3DDevice9*) *(int *) ((nint) System + 4));
    }
    /// <summary>
    /// Clears the loaded flag at +408 and always reports success; no resources are freed here.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CResultRelease(CResult* self)
    {
        if (*(byte *) ((nint) self + 408) != 0)
        {
            *(sbyte *) ((nint) self + 408) = 0;
        }
        return true;
    }
    /// <summary>
    /// Result-screen menu: a cursor from 1 to 3 that wraps both ways. Byte 0 moves it back and byte
    /// 1 forward, and the shared input delay applies as on the other screens.
    /// </summary>
    public static unsafe void CResultUpdate(CResult* self, SYSTEM_DATA* System)
    {
        if (*(int *) ((nint) System + 1856) != 0)
        {
            *(int *) ((nint) System + 1856) = *(int *) ((nint) System + 1856) - 1;
        }
        else
        {
            var cursor = *(int *) ((nint) self + 404);
            if (((*(sbyte *) ((nint) System + 172) | *(sbyte *) ((nint) System + 192) | *(sbyte *) ((nint) System + 212) | *(sbyte *) ((nint) System + 232)) & 2) != 0)
            {
                cursor--;
                if (cursor < 1)
                {
                    cursor = 3;
                }
            }
            if (((*(sbyte *) ((nint) System + 173) | *(sbyte *) ((nint) System + 193) | *(sbyte *) ((nint) System + 213) | *(sbyte *) ((nint) System + 233)) & 2) != 0)
            {
                cursor++;
                if (cursor > 3)
                {
                    cursor = 1;
                }
            }
            // Bit 2 of byte 4 confirms: item 1 requests state 4, and items 2 and 3 both request
            // -1.
            if (((*(sbyte *) ((nint) System + 176) | *(sbyte *) ((nint) System + 196) | *(sbyte *) ((nint) System + 216) | *(sbyte *) ((nint) System + 236)) & 2) != 0)
            {
                switch (cursor)
                {
                    case 1:
                        *(int *) ((nint) System + 1848) = 4;
                        break;
                    case 2:
                        *(int *) ((nint) System + 1848) = -1;
                        break;
                    case 3:
                        *(int *) ((nint) System + 1848) = -1;
                        break;
                }
            }
            // The cursor is written back only when it changed, and after the confirm check, so a
            // move and a confirm in one frame act on the new item.
            if (cursor != *(int *) ((nint) self + 404))
            {
                *(int *) ((nint) self + 404) = cursor;
            }
        }
    }
    public static unsafe void CResultRender(CResult* self, SYSTEM_DATA* System)
    {
    }
    public static unsafe void CResultApplyLight(CResult* self, SYSTEM_DATA* System)
    {
        CD3DLightApply((CD3DLight *) ((nint) self + 300), (IDirect3DDevice9*) *(int *) ((nint) System + 4));
    }
    /// <summary>
    /// Clears the loaded flag at +372 and always reports success.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool COptionRelease(COption* self)
    {
        if (*(byte *) ((nint) self + 372) != 0)
        {
            *(sbyte *) ((nint) self + 372) = 0;
        }
        return true;
    }
    /// <summary>
    /// Options screen with four rows (cursor +1744, 0 to 3). Each row has a choice index at +1748 +
    /// row * 4 that wraps within its count byte at +1697 + row. Bytes 2 and 3 change the choice and
    /// bytes 1 and 0 move between rows.
    /// </summary>
    public static unsafe void COptionUpdate(COption* self, SYSTEM_DATA* System)
    {
        if (*(int *) ((nint) System + 1856) != 0)
        {
            *(int *) ((nint) System + 1856) = *(int *) ((nint) System + 1856) - 1;
        }
        else
        {
            // Bit 2 of byte 4 requests state 1 at once, on any row.
            if (((*(sbyte *) ((nint) System + 176) | *(sbyte *) ((nint) System + 196) | *(sbyte *) ((nint) System + 216) | *(sbyte *) ((nint) System + 236)) & 2) != 0)
            {
                *(int *) ((nint) System + 1848) = 1;
            }
            if (((*(sbyte *) ((nint) System + 174) | *(sbyte *) ((nint) System + 194) | *(sbyte *) ((nint) System + 214) | *(sbyte *) ((nint) System + 234)) & 2) != 0)
            {
                *(int *) ((nint) self + 1748 + *(int *) ((nint) self + 1744) * 4) = *(int *) ((nint) self + 1748 + *(int *) ((nint) self + 1744) * 4) - 1;
                if (*(int *) ((nint) self + 1748 + *(int *) ((nint) self + 1744) * 4) < 0)
                {
                    *(int *) ((nint) self + 1748 + *(int *) ((nint) self + 1744) * 4) = *(byte *) ((nint) self + 1697 + *(int *) ((nint) self + 1744)) - 1;
                }
            }
            if (((*(sbyte *) ((nint) System + 175) | *(sbyte *) ((nint) System + 195) | *(sbyte *) ((nint) System + 215) | *(sbyte *) ((nint) System + 235)) & 2) != 0)
            {
                *(int *) ((nint) self + 1748 + *(int *) ((nint) self + 1744) * 4) = *(int *) ((nint) self + 1748 + *(int *) ((nint) self + 1744) * 4) + 1;
                if (*(int *) ((nint) self + 1748 + *(int *) ((nint) self + 1744) * 4) >= *(byte *) ((nint) self + 1697 + *(int *) ((nint) self + 1744)))
                {
                    *(int *) ((nint) self + 1748 + *(int *) ((nint) self + 1744) * 4) = 0;
                }
            }
            if (((*(sbyte *) ((nint) System + 173) | *(sbyte *) ((nint) System + 193) | *(sbyte *) ((nint) System + 213) | *(sbyte *) ((nint) System + 233)) & 2) != 0)
            {
                *(int *) ((nint) self + 1744) = *(int *) ((nint) self + 1744) + 1;
                if (*(int *) ((nint) self + 1744) >= 4)
                {
                    *(int *) ((nint) self + 1744) = 0;
                }
            }
            if (((*(sbyte *) ((nint) System + 172) | *(sbyte *) ((nint) System + 192) | *(sbyte *) ((nint) System + 212) | *(sbyte *) ((nint) System + 232)) & 2) != 0)
            {
                *(int *) ((nint) self + 1744) = *(int *) ((nint) self + 1744) - 1;
                if (*(int *) ((nint) self + 1744) < 0)
                {
                    *(int *) ((nint) self + 1744) = 3;
                }
            }
            // Bytes 7 or 8 request state 1 only when the cursor is on row 3.
            if (((*(sbyte *) ((nint) System + 179) | *(sbyte *) ((nint) System + 199) | *(sbyte *) ((nint) System + 219) | *(sbyte *) ((nint) System + 239)) & 2) != 0 || ((*(sbyte *) ((nint) System + 180) | *(sbyte *) ((nint) System + 200) | *(sbyte *) ((nint) System + 220) | *(sbyte *) ((nint) System + 240)) & 2) != 0)
            {
                if (*(int *) ((nint) self + 1744) == 3)
                {
                    *(int *) ((nint) System + 1848) = 1;
                }
            }
            // Whenever state 1 is requested, the settings are stored as system flags. Row 0's
            // choice sets bit 2 when it is 0 and clears it otherwise (the -3 mask); row 1 does the
            // same with bit 4 (the -5 mask).
            if (*(int *) ((nint) System + 1848) == 1)
            {
                if (0 == *(int *) ((nint) self + 1748))
                {
                    *(int *) ((nint) System + 1840) |= 2;
                }
                else
                {
                    *(int *) ((nint) System + 1840) &= -3;
                }
                if (0 == *(int *) ((nint) self + 1752))
                {
                    *(int *) ((nint) System + 1840) |= 4;
                }
                else
                {
                    *(int *) ((nint) System + 1840) &= -5;
                }
            }
        }
    }
    /// <summary>
    /// Draws the four option rows. Each has a label at x = 100 and, 21 pixels below it, a
    /// horizontal strip of up to ten 30-byte choice strings. The label starts 21 pixels below the
    /// previous value line, so the labels are at y = 51, 93, 135 and 177. The selected row's label
    /// and the selected choice get their own colors.
    /// </summary>
    public static unsafe void COptionRenderText(COption* self, SYSTEM_DATA* System)
    {
        int item;
        var lineY = 30;
        for (var i = 0; i < 4; i++)
        {
            var textX = 100;
            lineY += 21;
            if (i == *(int *) ((nint) self + 1744))
            {
                DirectGraphicsDrawText((DirectGraphics*) *(int *) System, textX, lineY, (sbyte*) ((nint) self + 373 + i * 30), (int) strlen((sbyte*) ((nint) self + 373 + i * 30)), 3372220415u);
            }
            else
            {
                DirectGraphicsDrawText((DirectGraphics*) *(int *) System, textX, lineY, (sbyte*) ((nint) self + 373 + i * 30), (int) strlen((sbyte*) ((nint) self + 373 + i * 30)), 3362022655u);
            }
            // Choices start at x = 130. Each entry's width is its byte at +1701 + row * 10 times
            // 15 pixels, and the target x subtracts the widths of every entry before the selected
            // one, so the selected entry lands at 130. Example: widths 4 and 6 with choice 2 gives
            // 130 - 60 - 90 = -20. The stored x at +1764 + row * 4 then moves 20% of the remaining
            // distance per unit of frame delta.
            textX += 30;
            lineY += 21;
            for (var j = 0; j < *(int *) ((nint) self + 1748 + i * 4); j++)
            {
                textX -= *(byte *) ((nint) self + 1701 + i * 10 + j) * 15;
            }
            *(float *) ((nint) self + 1764 + i * 4) -= (*(float *) ((nint) self + 1764 + i * 4) - textX) * 0.2f * *(float *) ((nint) System + 28);
            var offset = 0;
            // All ten entries are drawn one after another from the eased x, each shifted by the
            // widths of the entries before it. Only the selected choice on the cursor row is
            // highlighted.
            for (item = 0; item < 10; item++)
            {
                if (item == *(int *) ((nint) self + 1748 + *(int *) ((nint) self + 1744) * 4) && i == *(int *) ((nint) self + 1744))
                {
                    DirectGraphicsDrawText((DirectGraphics*) *(int *) System, (int) *(float *) ((nint) self + 1764 + i * 4) + offset, lineY, (sbyte*) ((nint) self + 497 + i * 300 + item * 30), (int) strlen((sbyte*) ((nint) self + 497 + i * 300 + item * 30)), 3368601855u);
                }
                else
                {
                    DirectGraphicsDrawText((DirectGraphics*) *(int *) System, (int) *(float *) ((nint) self + 1764 + i * 4) + offset, lineY, (sbyte*) ((nint) self + 497 + i * 300 + item * 30), (int) strlen((sbyte*) ((nint) self + 497 + i * 300 + item * 30)), 3362022655u);
                }
                offset += *(byte *) ((nint) self + 1701 + i * 10 + item) * 15;
            }
        }
    }
    public static unsafe void COptionApplyLight(COption* self, SYSTEM_DATA* System)
    {
        CD3DLightApply((CD3DLight *) ((nint) self + 268), (IDirect3DDevice9*) *(int *) ((nint) System + 4));
    }
    public static unsafe void CListRenderText(CList* self, SYSTEM_DATA* System, GAME_DATA* Game, D3DXMATRIX* Mat, D3DXMATRIX* View)
    {
    }
    /// <summary>
    /// Destroys the list, then frees its memory only when bit 1 of flags is set. Returns self.
    /// </summary>
    public static unsafe void* CListDelete(CList* self, uint flags)
    {
        CListDtor(self);
        if ((flags & 1) != 0u)
        {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Does nothing; the active flag is not stored.
    /// </summary>
    public static unsafe void CListSetActive(CList* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool IsTrue)
    {
    }
    /// <summary>
    /// Builds a square of side 2 * Val in the XY plane at z = 0 as four 24-byte vertices from +196:
    /// x, y and z floats, a color int, then u and v. The corners (-V, -V), (-V, V), (V, -V) and (V,
    /// V) get texture coordinates (0, 1), (0, 0), (1, 1) and (1, 0). Index / 1000 goes to +192, and
    /// the arguments are then passed to the list's init.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CCloudInit(CCloud* self, GAME_DATA* Game, D3DXMATRIX* pMat, D3DXVECTOR3* pVec, float Count, float Val, int Index)
    {
        *(float *) ((nint) self + 196) = -Val;
        *(float *) ((nint) self + 200) = -Val;
        *(float *) ((nint) self + 204) = 0f;
        *(float *) ((nint) self + 220) = -Val;
        *(float *) ((nint) self + 224) = Val;
        *(float *) ((nint) self + 228) = 0f;
        *(float *) ((nint) self + 244) = Val;
        *(float *) ((nint) self + 248) = -Val;
        *(float *) ((nint) self + 252) = 0f;
        *(float *) ((nint) self + 268) = Val;
        *(float *) ((nint) self + 272) = Val;
        *(float *) ((nint) self + 276) = 0f;
        *(int *) ((nint) self + 280) = 1157627903;
        *(int *) ((nint) self + 256) = 1157627903;
        *(int *) ((nint) self + 232) = 1157627903;
        *(int *) ((nint) self + 208) = 1157627903;
        *(float *) ((nint) self + 212) = 0f;
        *(float *) ((nint) self + 216) = 1f;
        *(float *) ((nint) self + 236) = 0f;
        *(float *) ((nint) self + 240) = 0f;
        *(float *) ((nint) self + 260) = 1f;
        *(float *) ((nint) self + 264) = 1f;
        *(float *) ((nint) self + 284) = 1f;
        *(float *) ((nint) self + 288) = 0f;
        *(float *) ((nint) self + 192) = Index / 1000f;
        return CListInit((CList*) self, Game, pMat, pVec, Count, Val, Index);
    }
    /// <summary>
    /// Same quad as CCloudInit, but four bytes later (vertices from +200), with Index / 1000 at
    /// +196 and the int 5 at +192.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CFlushInit(CFlush* self, GAME_DATA* Game, D3DXMATRIX* pMat, D3DXVECTOR3* pVec, float Count, float Val, int Index)
    {
        *(float *) ((nint) self + 200) = -Val;
        *(float *) ((nint) self + 204) = -Val;
        *(float *) ((nint) self + 208) = 0f;
        *(float *) ((nint) self + 224) = -Val;
        *(float *) ((nint) self + 228) = Val;
        *(float *) ((nint) self + 232) = 0f;
        *(float *) ((nint) self + 248) = Val;
        *(float *) ((nint) self + 252) = -Val;
        *(float *) ((nint) self + 256) = 0f;
        *(float *) ((nint) self + 272) = Val;
        *(float *) ((nint) self + 276) = Val;
        *(float *) ((nint) self + 280) = 0f;
        *(int *) ((nint) self + 284) = 1157627903;
        *(int *) ((nint) self + 260) = 1157627903;
        *(int *) ((nint) self + 236) = 1157627903;
        *(int *) ((nint) self + 212) = 1157627903;
        *(float *) ((nint) self + 216) = 0f;
        *(float *) ((nint) self + 220) = 1f;
        *(float *) ((nint) self + 240) = 0f;
        *(float *) ((nint) self + 244) = 0f;
        *(float *) ((nint) self + 264) = 1f;
        *(float *) ((nint) self + 268) = 1f;
        *(float *) ((nint) self + 288) = 1f;
        *(float *) ((nint) self + 292) = 0f;
        *(float *) ((nint) self + 196) = Index / 1000f;
        *(int *) ((nint) self + 192) = 5;
        return CListInit((CList*) self, Game, pMat, pVec, Count, Val, Index);
    }
    /// <summary>
    /// The quad lies in the XZ plane: x runs from -Val to Val and z from 0 to -2 * Val, so it
    /// stretches forward from the origin instead of being centred on it. The int at +192 is 4.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CFlush2Init(CFlush2* self, GAME_DATA* Game, D3DXMATRIX* pMat, D3DXVECTOR3* pVec, float Count, float Val, int Index)
    {
        *(float *) ((nint) self + 200) = -Val;
        *(float *) ((nint) self + 204) = 0f;
        *(float *) ((nint) self + 208) = -Val * 2f;
        *(float *) ((nint) self + 224) = -Val;
        *(float *) ((nint) self + 228) = 0f;
        *(float *) ((nint) self + 232) = 0f;
        *(float *) ((nint) self + 248) = Val;
        *(float *) ((nint) self + 252) = 0f;
        *(float *) ((nint) self + 256) = -Val * 2f;
        *(float *) ((nint) self + 272) = Val;
        *(float *) ((nint) self + 276) = 0f;
        *(float *) ((nint) self + 280) = 0f;
        *(int *) ((nint) self + 284) = 1157627903;
        *(int *) ((nint) self + 260) = 1157627903;
        *(int *) ((nint) self + 236) = 1157627903;
        *(int *) ((nint) self + 212) = 1157627903;
        *(float *) ((nint) self + 216) = 0f;
        *(float *) ((nint) self + 220) = 1f;
        *(float *) ((nint) self + 240) = 0f;
        *(float *) ((nint) self + 244) = 0f;
        *(float *) ((nint) self + 264) = 1f;
        *(float *) ((nint) self + 268) = 1f;
        *(float *) ((nint) self + 288) = 1f;
        *(float *) ((nint) self + 292) = 0f;
        *(float *) ((nint) self + 196) = Index / 1000f;
        *(int *) ((nint) self + 192) = 4;
        return CListInit((CList*) self, Game, pMat, pVec, Count, Val, Index);
    }
    /// <summary>
    /// Same centred XY quad as CFlushInit, with the int 6 at +192.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CHitInit(CHit* self, GAME_DATA* Game, D3DXMATRIX* pMat, D3DXVECTOR3* pVec, float Count, float Val, int Index)
    {
        *(float *) ((nint) self + 200) = -Val;
        *(float *) ((nint) self + 204) = -Val;
        *(float *) ((nint) self + 208) = 0f;
        *(float *) ((nint) self + 224) = -Val;
        *(float *) ((nint) self + 228) = Val;
        *(float *) ((nint) self + 232) = 0f;
        *(float *) ((nint) self + 248) = Val;
        *(float *) ((nint) self + 252) = -Val;
        *(float *) ((nint) self + 256) = 0f;
        *(float *) ((nint) self + 272) = Val;
        *(float *) ((nint) self + 276) = Val;
        *(float *) ((nint) self + 280) = 0f;
        *(int *) ((nint) self + 284) = 1157627903;
        *(int *) ((nint) self + 260) = 1157627903;
        *(int *) ((nint) self + 236) = 1157627903;
        *(int *) ((nint) self + 212) = 1157627903;
        *(float *) ((nint) self + 216) = 0f;
        *(float *) ((nint) self + 220) = 1f;
        *(float *) ((nint) self + 240) = 0f;
        *(float *) ((nint) self + 244) = 0f;
        *(float *) ((nint) self + 264) = 1f;
        *(float *) ((nint) self + 268) = 1f;
        *(float *) ((nint) self + 288) = 1f;
        *(float *) ((nint) self + 292) = 0f;
        *(float *) ((nint) self + 196) = Index / 1000f;
        *(int *) ((nint) self + 192) = 6;
        return CListInit((CList*) self, Game, pMat, pVec, Count, Val, Index);
    }
    /// <summary>
    /// Builds the same quad as CHitInit, then overwrites the int at +192 with 8. It returns true
    /// whatever CHitInit returned.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CHit2Init(CHit2* self, GAME_DATA* Game, D3DXMATRIX* pMat, D3DXVECTOR3* pVec, float Count, float Val, int Index)
    {
        CHitInit((CHit*) self, Game, pMat, pVec, Count, Val, Index);
        *(int *) ((nint) self + 192) = 8;
        return true;
    }
    /// <summary>
    /// Points the quad's texture coordinates at frame No of a sprite sheet with columns at +292 and
    /// rows at +296, read left to right and then top to bottom. Example: 4x4 and No = 6 gives
    /// column 2 and row 1, so u runs from 0.5 to 0.75 and v from 0.25 to 0.5. A frame count beyond
    /// columns * rows gives v above 1.
    /// </summary>
    public static unsafe void CExplodeSetFrame(CExplode* self, GAME_DATA* Game, int No)
    {
        var column = No % *(int *) ((nint) self + 292);
        var row = No / *(int *) ((nint) self + 292);
        float cellWidth = 1f / *(int *) ((nint) self + 292);
        float cellHeight = 1f / *(int *) ((nint) self + 296);
        *(float *) ((nint) self + 212) = cellWidth * column;
        *(float *) ((nint) self + 216) = cellHeight * (row + 1);
        *(float *) ((nint) self + 236) = cellWidth * column;
        *(float *) ((nint) self + 240) = cellHeight * row;
        *(float *) ((nint) self + 260) = cellWidth * (column + 1);
        *(float *) ((nint) self + 264) = cellHeight * (row + 1);
        *(float *) ((nint) self + 284) = cellWidth * (column + 1);
        *(float *) ((nint) self + 288) = cellHeight * row;
    }
    /// <summary>
    /// Same XZ-plane quad shape as CFlush2Init, but with vertices from +192 and every color set to
    /// -1 (all bits on). No type or index value is written before the list's init.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CBeamRifleInit(CBeamRifle* self, GAME_DATA* Game, D3DXMATRIX* pMat, D3DXVECTOR3* pVec, float Count, float Val, int Index)
    {
        var size = Val;
        *(float *) ((nint) self + 192) = -size;
        *(float *) ((nint) self + 196) = 0f;
        *(float *) ((nint) self + 200) = 0f;
        *(float *) ((nint) self + 216) = -size;
        *(float *) ((nint) self + 220) = 0f;
        *(float *) ((nint) self + 224) = -size * 2f;
        *(float *) ((nint) self + 240) = size;
        *(float *) ((nint) self + 244) = 0f;
        *(float *) ((nint) self + 248) = 0f;
        *(float *) ((nint) self + 264) = size;
        *(float *) ((nint) self + 268) = 0f;
        *(float *) ((nint) self + 272) = -size * 2f;
        *(int *) ((nint) self + 276) = -1;
        *(int *) ((nint) self + 252) = -1;
        *(int *) ((nint) self + 228) = -1;
        *(int *) ((nint) self + 204) = -1;
        *(float *) ((nint) self + 208) = 0f;
        *(float *) ((nint) self + 212) = 1f;
        *(float *) ((nint) self + 232) = 0f;
        *(float *) ((nint) self + 236) = 0f;
        *(float *) ((nint) self + 256) = 1f;
        *(float *) ((nint) self + 260) = 1f;
        *(float *) ((nint) self + 280) = 1f;
        *(float *) ((nint) self + 284) = 0f;
        return CListInit((CList*) self, Game, pMat, pVec, Count, Val, Index);
    }
    public static unsafe void CHitDtor(CHit* self)
    {
        CListDtor((CList*) self);
    }
    /// <summary>
    /// Game data holds a sound bank at +4; its constructor and destructor only forward to that
    /// bank.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe GAME_DATA* GameDataCtor(GAME_DATA* self)
    {
        DSoundBufferEXCtor((DSoundBufferEX *) ((nint) self + 4));
        return self;
    }
    public static unsafe void GameDataDtor(GAME_DATA* self)
    {
        DSoundBufferEXDtor((DSoundBufferEX *) ((nint) self + 4));
    }
    /// <summary>
    /// Only the animation set at +10508 is torn down here.
    /// </summary>
    public static unsafe void CDataMasterDtor(CDATA_MASTER* self)
    {
        D3DAnimetionExDtor((D3DAnimetionEx *) ((nint) self + 10508));
    }
    /// <summary>
    /// Destroys the stage, then frees its memory only when bit 1 of flags is set.
    /// </summary>
    public static unsafe void* ColStageDelete(ColStage* self, uint flags)
    {
        ColStageDtor(self);
        if ((flags & 1) != 0u)
        {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Draws the stage mesh (stage record at +24, mesh at +52, matrix at +252), then each of the
    /// count (+8) characters whose pointers start at +28. Each character gets its own matrix at +32
    /// as both the model and view argument.
    /// </summary>
    public static unsafe void GameMainRender(GameMain* self, SYSTEM_DATA* System)
    {
        CD3DMeshDraw((CD3DMesh *) (*(int *) ((nint) self + 24) + 52), (IDirect3DDevice9*) *(int *) ((nint) System + 4), 0, (D3DXMATRIX *) (*(int *) ((nint) self + 24) + 252));
        for (var i = 0; i < *(int *) ((nint) self + 8); i++)
        {
            var character = *(int *) ((nint) self + 28 + i * 4);
            CCharacterRender((CCharacter*) character, System, (GAME_DATA*) *(int *) ((nint) self + 4), (D3DXMATRIX *) (character + 32), (D3DXMATRIX *) (character + 32));
        }
    }
    public static unsafe void GameMainApplyLight(GameMain* self, SYSTEM_DATA* System)
    {
        CD3DLightApply((CD3DLight *) (*(int *) ((nint) self + 24) + 136), (IDirect3DDevice9*) *(int *) ((nint) System + 4));
    }
    /// <summary>
    /// Runs only when the loaded flag at +488 is set. The animation-set pointer of each master at
    /// +36 and +76 is zeroed before release, because both share the set at +4 that is released
    /// afterwards; otherwise the shared set would be freed more than once.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool SystemMenuRelease(SystemMenu* self)
    {
        if (*(byte *) ((nint) self + 488) != 0)
        {
            *(int *) ((nint) self + 36) = 0;
            D3DAnimetionMasterRelease((D3DAnimetionMaster*) ((nint) self + 36));
            *(int *) ((nint) self + 76) = 0;
            D3DAnimetionMasterRelease((D3DAnimetionMaster*) ((nint) self + 76));
            D3DAnimetionExRelease((D3DAnimetionEx*) ((nint) self + 4));
            *(sbyte *) ((nint) self + 488) = 0;
        }
        return true;
    }
    /// <summary>
    /// Title-menu cursor from 1 to 3 that wraps both ways. Bytes 7, 8 or 4 confirm: item 1 requests
    /// state 2, item 2 state 3 and item 3 state -1.
    /// </summary>
    public static unsafe void SystemMenuUpdate(SystemMenu* self, SYSTEM_DATA* System)
    {
        if (*(int *) ((nint) System + 1856) != 0)
        {
            *(int *) ((nint) System + 1856) = *(int *) ((nint) System + 1856) - 1;
        }
        else
        {
            var cursor = *(int *) ((nint) self + 484);
            if (((*(sbyte *) ((nint) System + 172) | *(sbyte *) ((nint) System + 192) | *(sbyte *) ((nint) System + 212) | *(sbyte *) ((nint) System + 232)) & 2) != 0)
            {
                cursor--;
                if (cursor < 1)
                {
                    cursor = 3;
                }
            }
            if (((*(sbyte *) ((nint) System + 173) | *(sbyte *) ((nint) System + 193) | *(sbyte *) ((nint) System + 213) | *(sbyte *) ((nint) System + 233)) & 2) != 0)
            {
                cursor++;
                if (cursor > 3)
                {
                    cursor = 1;
                }
            }
            if (((*(sbyte *) ((nint) System + 179) | *(sbyte *) ((nint) System + 199) | *(sbyte *) ((nint) System + 219) | *(sbyte *) ((nint) System + 239)) & 2) != 0 || ((*(sbyte *) ((nint) System + 180) | *(sbyte *) ((nint) System + 200) | *(sbyte *) ((nint) System + 220) | *(sbyte *) ((nint) System + 240)) & 2) != 0 || ((*(sbyte *) ((nint) System + 176) | *(sbyte *) ((nint) System + 196) | *(sbyte *) ((nint) System + 216) | *(sbyte *) ((nint) System + 236)) & 2) != 0)
            {
                switch (cursor)
                {
                    case 1:
                        *(int *) ((nint) System + 1848) = 2;
                        break;
                    case 2:
                        *(int *) ((nint) System + 1848) = 3;
                        break;
                    case 3:
                        *(int *) ((nint) System + 1848) = -1;
                        break;
                }
            }
            // When the cursor moves, the second master is sent to time cursor * 10 (20 for item 2)
            // with the other values shown, so the highlight animation follows the selection.
            if (cursor != *(int *) ((nint) self + 484))
            {
                D3DAnimetionMasterSetAnimetion((D3DAnimetionMaster*) ((nint) self + 76), 1u, cursor * 10f, 7f, 5);
                *(int *) ((nint) self + 484) = cursor;
            }
            // Both masters get the frame delta as their speed and are advanced every frame the
            // input delay is not active.
            D3DAnimetionMasterSetSpeed((D3DAnimetionMaster*) ((nint) self + 36), *(float *) ((nint) System + 28));
            D3DAnimetionMasterUpdate((D3DAnimetionMaster*) ((nint) self + 36), null);
            D3DAnimetionMasterSetSpeed((D3DAnimetionMaster*) ((nint) self + 76), *(float *) ((nint) System + 28));
            D3DAnimetionMasterUpdate((D3DAnimetionMaster*) ((nint) self + 76), null);
        }
    }
    /// <summary>
    /// Renders both menu masters with no matrix and mode 0.
    /// </summary>
    public static unsafe void SystemMenuRender(SystemMenu* self, SYSTEM_DATA* System)
    {
        D3DAnimetionMasterRender((D3DAnimetionMaster*) ((nint) self + 36), (IDirect3DDevice9*) *(int *) ((nint) System + 4), null, 0u);
        D3DAnimetionMasterRender((D3DAnimetionMaster*) ((nint) self + 76), (IDirect3DDevice9*) *(int *) ((nint) System + 4), null, 0u);
    }
    public static unsafe void SystemMenuApplyLight(SystemMenu* self, SYSTEM_DATA* System)
    {
        CD3DLightApply((CD3DLight *) ((nint) self + 380), (IDirect3DDevice9*) *(int *) ((nint) System + 4));
    }
    /// <summary>
    /// Releases the title animation master only when the loaded flag at +412 is set, then clears
    /// the flag; always reports success.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool OPRelease(OP* self)
    {
        if (*(byte *) ((nint) self + 412) != 0)
        {
            D3DAnimetionMasterRelease((D3DAnimetionMaster*) ((nint) self + 4));
            *(sbyte *) ((nint) self + 412) = 0;
        }
        return true;
    }
    /// <summary>
    /// Opening sequence: any player's bit 2 on button bytes 4 to 14 skips ahead. The master is
    /// retargeted to 10 past the float at +24, which is the master's own field at +20. When the
    /// animation update returns -2, state 1 is requested.
    /// </summary>
    public static unsafe void OPUpdate(OP* self, SYSTEM_DATA* System)
    {
        if (*(int *) ((nint) System + 1856) != 0)
        {
            *(int *) ((nint) System + 1856) = *(int *) ((nint) System + 1856) - 1;
        }
        else
        {
            var pressed = 0;
            // Bytes i, i + 20, i + 40 and i + 60 from System + 172 are the same button in each
            // player's 20-byte block.
            for (var i = 4; i <= 14; i++)
            {
                if (((*(sbyte *) ((nint) System + 172 + i) | *(sbyte *) ((nint) System + 172 + (i + 20)) | *(sbyte *) ((nint) System + 172 + (i + 40)) | *(sbyte *) ((nint) System + 172 + (i + 60))) & 2) != 0)
                {
                    pressed = 1;
                }
            }
            if (pressed != 0)
            {
                D3DAnimetionMasterSetAnimetion((D3DAnimetionMaster*) ((nint) self + 4), 1u, *(float *) ((nint) self + 24) + 10f, 10f, 4);
            }
            D3DAnimetionMasterSetSpeed((D3DAnimetionMaster*) ((nint) self + 4), *(float *) ((nint) System + 28));
            if (D3DAnimetionMasterUpdate((D3DAnimetionMaster*) ((nint) self + 4), null) == -2)
            {
                *(int *) ((nint) System + 1848) = 1;
            }
        }
    }
    public static unsafe void OPRender(OP* self, SYSTEM_DATA* System)
    {
        D3DAnimetionMasterRender((D3DAnimetionMaster*) ((nint) self + 4), (IDirect3DDevice9*) *(int *) ((nint) System + 4), null, 0u);
    }
    public static unsafe void OPApplyLight(OP* self, SYSTEM_DATA* System)
    {
        CD3DLightApply((CD3DLight *) ((nint) self + 308), (IDirect3DDevice9*) *(int *) ((nint) System + 4));
    }
    /// <summary>
    /// Runs the empty constructors for the matrix at +12 and the vectors at +76, +88 and +100.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe STAGE_DATA* StageDataCtor(STAGE_DATA* self)
    {
        MatrixCtor((D3DXMATRIX *) ((nint) self + 12));
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 76));
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 88));
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 100));
        return self;
    }
    /// <summary>
    /// Releases each collision record (20 bytes apiece, count byte at +8) before deleting their
    /// array, then frees the buffer at +4, the mesh at +52 and the animation master at +12. Every
    /// pointer is nulled, so a second call is harmless.
    /// </summary>
    public static unsafe void ColStageRelease(ColStage* self)
    {
        if (*(int *) self != 0)
        {
            for (short index = 0; index < *(byte *) ((nint) self + 8); index = (short) (index + 1))
            {
                D3DMeshCollisionRelease((D3DMeshCollision *) (*(int *) self + index * 20));
            }
            if (*(int *) self != 0)
            {
                var collisions = (D3DMeshCollision*) *(int *) self;
                if (collisions != null)
                {
                    D3DMeshCollisionDelete(collisions, 3u);
                }
                *(int *) self = 0;
            }
        }
        if (*(int *) ((nint) self + 4) != 0)
        {
            delete((void*) *(int *) ((nint) self + 4));
            *(int *) ((nint) self + 4) = 0;
        }
        CD3DMeshRelease((CD3DMesh *) ((nint) self + 52));
        D3DAnimetionMasterRelease((D3DAnimetionMaster*) ((nint) self + 12));
    }
    /// <summary>
    /// Advances the stage animation by the frame delta; the master is updated with the matrix at
    /// +252, the one GameMainRender draws the stage mesh with.
    /// </summary>
    public static unsafe void ColStageUpdate(ColStage* self, SYSTEM_DATA* System)
    {
        D3DAnimetionMasterSetSpeed((D3DAnimetionMaster*) ((nint) self + 12), *(float *) ((nint) System + 28));
        D3DAnimetionMasterUpdate((D3DAnimetionMaster*) ((nint) self + 12), (D3DXMATRIX *) ((nint) self + 252));
    }
}
