// Stand-in for gdi32.dll (and the DC calls of user32): device contexts are pixel surfaces in the arena,
// regions are lists of rectangles. A DC is {+0 width, +4 height, +8 pixels (0x00RRGGBB ints, rows top down)};
// GetDC(null) is the screen (1024x768). A region is {+0 rectangle count, +4 tagRECT array}.
internal partial class Module
{
    static unsafe HDC__* ScreenDC;

    public static unsafe HDC__* DCCreate(int w, int h)
    {
        var dc = (HDC__*) malloc(12u);
        *(int *) dc = w;
        *(int *) ((nint) dc + 4) = h;
        *(int *) ((nint) dc + 8) = (int) malloc((uint) (w * h * 4));
        memset((void*) *(int *) ((nint) dc + 8), 0, (uint) (w * h * 4));
        return dc;
    }
    public static unsafe HDC__ * GetDC(HWND__* hWnd)
    {
        if (ScreenDC == null)
        {
            ScreenDC = DCCreate(1024, 768);
        }
        return ScreenDC;
    }
    public static unsafe int ReleaseDC(HWND__* hWnd, HDC__* hDC)
    {
        return 1;
    }
    public static unsafe HRGN__* CreateRectRgn(int x1, int y1, int x2, int y2)
    {
        var region = (HRGN__*) malloc(8u);
        *(int *) region = 0;
        *(int *) ((nint) region + 4) = 0;
        if (x1 < x2 && y1 < y2)
        {
            var rect = (int*) malloc(16u);
            rect[0] = x1;
            rect[1] = y1;
            rect[2] = x2;
            rect[3] = y2;
            *(int *) region = 1;
            *(int *) ((nint) region + 4) = (int) rect;
        }
        return region;
    }
    // only RGN_OR (2): the rectangles of both
    public static unsafe int CombineRgn(HRGN__* hrgnDst, HRGN__* hrgnSrc1, HRGN__* hrgnSrc2, int iMode)
    {
        var count1 = *(int *) hrgnSrc1;
        var count2 = *(int *) hrgnSrc2;
        var rects = (byte*) malloc((uint) ((count1 + count2) * 16));
        memcpy(rects, (void*) *(int *) ((nint) hrgnSrc1 + 4), (uint) (count1 * 16));
        memcpy(rects + count1 * 16, (void*) *(int *) ((nint) hrgnSrc2 + 4), (uint) (count2 * 16));
        free((void*) *(int *) ((nint) hrgnDst + 4));
        *(int *) hrgnDst = count1 + count2;
        *(int *) ((nint) hrgnDst + 4) = (int) rects;
        return *(int *) hrgnDst == 0 ? 1 : (*(int *) hrgnDst == 1 ? 2 : 3);
    }
    public static unsafe int DeleteObject(void * ho)
    {
        if (ho == null)
        {
            return 0;
        }
        free((void*) *(int *) ((nint) ho + 4));
        free(ho);
        return 1;
    }
    // copies the source rectangle of a DIB onto the destination rectangle, scaling it, mirrored where the
    // signs of the sizes differ; rows of a DIB are 4-byte aligned and bottom-up when its height is positive
    public static unsafe int StretchDIBits(HDC__* hdc, int xDest, int yDest, int DestWidth, int DestHeight, int xSrc, int ySrc, int SrcWidth, int SrcHeight, void* lpBits, tagBITMAPINFO* lpbmi, uint iUsage, uint rop)
    {
        var width = *(int *) ((nint) lpbmi + 4);
        var height = *(int *) ((nint) lpbmi + 8);
        var pixelBytes = *(ushort *) ((nint) lpbmi + 14) >> 3;
        var pitch = (width * pixelBytes + 3) & ~3;
        var dw = DestWidth < 0 ? -DestWidth : DestWidth;
        var dh = DestHeight < 0 ? -DestHeight : DestHeight;
        var left = DestWidth < 0 ? xDest + DestWidth + 1 : xDest;
        var top = DestHeight < 0 ? yDest + DestHeight + 1 : yDest;
        var flipX = (DestWidth < 0) != (SrcWidth < 0);
        var flipY = (DestHeight < 0) != (SrcHeight < 0);
        var sw = SrcWidth < 0 ? -SrcWidth : SrcWidth;
        var sh = SrcHeight < 0 ? -SrcHeight : SrcHeight;
        var pixels = (int*) *(int *) ((nint) hdc + 8);
        for (var j = 0; j < dh; j++)
        {
            var y = top + j;
            if (y < 0 || y >= *(int *) ((nint) hdc + 4))
            {
                continue;
            }
            var v = (flipY ? dh - 1 - j : j) * sh / dh;
            var row = height > 0 ? ySrc + sh - 1 - v : ySrc + v;
            if (row < 0 || row >= (height > 0 ? height : -height))
            {
                continue;
            }
            for (var i = 0; i < dw; i++)
            {
                var x = left + i;
                var column = xSrc + (flipX ? dw - 1 - i : i) * sw / dw;
                if (x < 0 || x >= *(int *) hdc || column < 0 || column >= width)
                {
                    continue;
                }
                var source = (byte*) lpBits + row * pitch + column * pixelBytes;
                pixels[y * *(int *) hdc + x] = *(source + 2) << 16 | *(source + 1) << 8 | *source;
            }
        }
        return dh;
    }
}
