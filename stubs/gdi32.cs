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
    public static unsafe HDC__ * GetDC(HWND__* p0)
    {
        if (ScreenDC == null)
        {
            ScreenDC = DCCreate(1024, 768);
        }
        return ScreenDC;
    }
    public static unsafe int ReleaseDC(HWND__* p0, HDC__* p1)
    {
        return 1;
    }
    public static unsafe HRGN__* CreateRectRgn(int p0, int p1, int p2, int p3)
    {
        var region = (HRGN__*) malloc(8u);
        *(int *) region = 0;
        *(int *) ((nint) region + 4) = 0;
        if (p0 < p2 && p1 < p3)
        {
            var rect = (int*) malloc(16u);
            rect[0] = p0;
            rect[1] = p1;
            rect[2] = p2;
            rect[3] = p3;
            *(int *) region = 1;
            *(int *) ((nint) region + 4) = (int) rect;
        }
        return region;
    }
    // only RGN_OR (2): the rectangles of both
    public static unsafe int CombineRgn(HRGN__* p0, HRGN__* p1, HRGN__* p2, int p3)
    {
        var count1 = *(int *) p1;
        var count2 = *(int *) p2;
        var rects = (byte*) malloc((uint) ((count1 + count2) * 16));
        memcpy(rects, (void*) *(int *) ((nint) p1 + 4), (uint) (count1 * 16));
        memcpy(rects + count1 * 16, (void*) *(int *) ((nint) p2 + 4), (uint) (count2 * 16));
        free((void*) *(int *) ((nint) p0 + 4));
        *(int *) p0 = count1 + count2;
        *(int *) ((nint) p0 + 4) = (int) rects;
        return *(int *) p0 == 0 ? 1 : (*(int *) p0 == 1 ? 2 : 3);
    }
    public static unsafe int DeleteObject(void * p0)
    {
        if (p0 == null)
        {
            return 0;
        }
        free((void*) *(int *) ((nint) p0 + 4));
        free(p0);
        return 1;
    }
    // copies the source rectangle of a DIB onto the destination rectangle, scaling it, mirrored where the
    // signs of the sizes differ; rows of a DIB are 4-byte aligned and bottom-up when its height is positive
    public static unsafe int StretchDIBits(HDC__* p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, void* p9, tagBITMAPINFO* p10, uint p11, uint p12)
    {
        var width = *(int *) ((nint) p10 + 4);
        var height = *(int *) ((nint) p10 + 8);
        var pixelBytes = *(ushort *) ((nint) p10 + 14) >> 3;
        var pitch = (width * pixelBytes + 3) & ~3;
        var dw = p3 < 0 ? -p3 : p3;
        var dh = p4 < 0 ? -p4 : p4;
        var left = p3 < 0 ? p1 + p3 + 1 : p1;
        var top = p4 < 0 ? p2 + p4 + 1 : p2;
        var flipX = (p3 < 0) != (p7 < 0);
        var flipY = (p4 < 0) != (p8 < 0);
        var sw = p7 < 0 ? -p7 : p7;
        var sh = p8 < 0 ? -p8 : p8;
        var pixels = (int*) *(int *) ((nint) p0 + 8);
        for (var j = 0; j < dh; j++)
        {
            var y = top + j;
            if (y < 0 || y >= *(int *) ((nint) p0 + 4))
            {
                continue;
            }
            var v = (flipY ? dh - 1 - j : j) * sh / dh;
            var row = height > 0 ? p6 + sh - 1 - v : p6 + v;
            if (row < 0 || row >= (height > 0 ? height : -height))
            {
                continue;
            }
            for (var i = 0; i < dw; i++)
            {
                var x = left + i;
                var column = p5 + (flipX ? dw - 1 - i : i) * sw / dw;
                if (x < 0 || x >= *(int *) p0 || column < 0 || column >= width)
                {
                    continue;
                }
                var source = (byte*) p9 + row * pitch + column * pixelBytes;
                pixels[y * *(int *) p0 + x] = *(source + 2) << 16 | *(source + 1) << 8 | *source;
            }
        }
        return dh;
    }
}
