using Xunit;

public unsafe class BitMapTests
{
    [Fact]
    public void CreateFillsTheBitmapInfoHeader()
    {
        var bmp = Helpers.Bmp(5, 3);
        var header = (byte*) Helpers.IntAt(bmp, 16);
        Assert.Equal(new[] { 40, 5, 3 }, new[] { *(int*) header, *(int*) (header + 4), *(int*) (header + 8) });
        Assert.Equal(1, *(short*) (header + 12));
        Assert.Equal(24, *(short*) (header + 14));
        Assert.Equal(0, *(int*) (header + 16));
    }

    [Fact]
    public void BltCopiesAndSkipsTheColourKey()
    {
        var dst = Helpers.Fill(4, 4, 0x000000);
        var src = Helpers.Fill(2, 2, 0x102030);
        Helpers.Set(src, 1, 1, 0x00FF00);
        Assert.Equal(1, Module.BitMapBlt(dst, src, 1, 1, 2, 2, 0, 0));
        Assert.Equal(0x102030, Helpers.Get(dst, 1, 1));
        Assert.Equal(0x00FF00, Helpers.Get(dst, 2, 2));
        Assert.Equal(0, Helpers.Get(dst, 3, 3));
        var keyed = Helpers.Fill(4, 4, 0x000000);
        Module.BitMapSetColorKey(src, 0x00FF00);
        Module.BitMapBlt(keyed, src, 1, 1, 2, 2, 0, 0);
        Assert.Equal(0x102030, Helpers.Get(keyed, 2, 1));
        Assert.Equal(0, Helpers.Get(keyed, 2, 2));
    }

    [Fact]
    public void BltClipsAtTheEdges()
    {
        var dst = Helpers.Fill(3, 3, 0);
        var src = Helpers.Bmp(3, 3);
        for (var i = 0; i < 9; i++)
        {
            Helpers.Set(src, i % 3, i / 3, i + 1);
        }
        Module.BitMapBlt(dst, src, -1, -1, 3, 3, 0, 0);
        Assert.Equal(5, Helpers.Get(dst, 0, 0));
        Assert.Equal(9, Helpers.Get(dst, 1, 1));
        Assert.Equal(0, Helpers.Get(dst, 2, 2));
        Module.BitMapBlt(dst, src, 2, 2, 3, 3, 0, 0);
        Assert.Equal(1, Helpers.Get(dst, 2, 2));
        Assert.Equal(0, Helpers.Get(dst, 2, 0));
        Assert.Equal(1, Module.BitMapBlt(dst, src, 4, 0, 3, 3, 0, 0));
        Assert.Equal(0, Helpers.Get(dst, 2, 0));
    }

    [Fact]
    public void OnlyTwentyFourBitBitmapsAreDrawnOn()
    {
        var other = Helpers.Bmp(2, 2, 32);
        var bmp = Helpers.Bmp(2, 2);
        Assert.Equal(0, Module.BitMapBlt(other, bmp, 0, 0, 2, 2, 0, 0));
        Assert.Equal(0, Module.BitMapBlt(bmp, other, 0, 0, 2, 2, 0, 0));
        Assert.Equal(0, Module.BitMapAlphaBlt(bmp, other, 0, 0, 2, 2, 0, 0, 50));
        Assert.Equal(0, Module.BitMapSepiaBlt(other, bmp, 0, 0, 2, 2, 0, 0));
        Assert.Equal(0, Module.BitMapGrayBlt(bmp, other, 0, 0, 2, 2, 0, 0));
        Assert.Equal(0, Module.BitMapBlurBlt(other, bmp, 0, 0, 2, 2, 0, 0));
        Assert.Equal(0, Module.BitMapRotateBlt(bmp, other, 0, 0, 2, 2, 0, 0, 0f, 0, 0));
    }

    [Fact]
    public void AlphaBltBlendsUpToOneHundredAndAddsPastIt()
    {
        var dst = Helpers.Fill(2, 1, 0x804000);
        var src = Helpers.Fill(2, 1, 0x0040C8);
        Module.BitMapAlphaBlt(dst, src, 0, 0, 1, 1, 0, 0, 25);
        Assert.Equal(0x604032, Helpers.Get(dst, 0, 0));
        Module.BitMapAlphaBlt(dst, src, 1, 0, 1, 1, 0, 0, 150);
        Assert.Equal(0x8080C8, Helpers.Get(dst, 1, 0));
        var bright = Helpers.Fill(1, 1, 0xF0F0F0);
        Module.BitMapAlphaBlt(bright, bright, 0, 0, 1, 1, 0, 0, 101);
        Assert.Equal(0xFFFFFF, Helpers.Get(bright, 0, 0));
        Module.BitMapSetColorKey(src, 0x0040C8);
        Module.BitMapAlphaBlt(dst, src, 0, 0, 1, 1, 0, 0, 50);
        Module.BitMapAlphaBlt(dst, src, 1, 0, 1, 1, 0, 0, 150);
        Assert.Equal(0x604032, Helpers.Get(dst, 0, 0));
        Assert.Equal(0x8080C8, Helpers.Get(dst, 1, 0));
    }

    [Fact]
    public void SepiaAndGrayUseTheLuminance()
    {
        var src = Helpers.Fill(1, 1, 0xFFFFFF);
        var sepia = Helpers.Fill(1, 1, 0);
        Module.BitMapSepiaBlt(sepia, src, 0, 0, 1, 1, 0, 0);
        Assert.Equal(239 << 16 | 199 << 8 | 144, Helpers.Get(sepia, 0, 0));
        var gray = Helpers.Fill(1, 1, 0);
        Module.BitMapGrayBlt(gray, Helpers.Fill(1, 1, 0x0000FF), 0, 0, 1, 1, 0, 0);
        Assert.Equal(29 * 0x010101, Helpers.Get(gray, 0, 0));
    }

    [Fact]
    public void BlurBltAveragesTheNineNeighboursInsideABorder()
    {
        var src = Helpers.Fill(3, 3, 0);
        Helpers.Set(src, 1, 1, 0x5A5A5A);
        var dst = Helpers.Fill(3, 3, 0x010101);
        Module.BitMapBlurBlt(dst, src, 0, 0, 3, 3, 0, 0);
        Assert.Equal(0x0A0A0A, Helpers.Get(dst, 1, 1));
        Assert.Equal(0x010101, Helpers.Get(dst, 0, 0));
        Assert.Equal(0x010101, Helpers.Get(dst, 2, 2));
    }

    [Fact]
    public void RotateBltTurnsTheSourceAroundItsOrigin()
    {
        var src = Helpers.Bmp(2, 1);
        Helpers.Set(src, 0, 0, 1);
        Helpers.Set(src, 1, 0, 2);
        var dst = Helpers.Fill(3, 3, 0);
        Module.BitMapRotateBlt(dst, src, 1, 1, 2, 1, 0, 0, 90f, 0, 0);
        Assert.Equal(1, Helpers.Get(dst, 1, 1));
        Assert.Equal(2, Helpers.Get(dst, 1, 2));
        Assert.Equal(0, Helpers.Get(dst, 2, 1));
        var edge = Helpers.Fill(3, 2, 0);
        Module.BitMapRotateBlt(edge, Helpers.Fill(3, 1, 7), 1, 0, 3, 1, 0, 0, 0f, 0, 0);
        Assert.Equal(7, Helpers.Get(edge, 2, 0));
        Assert.Equal(0, Helpers.Get(edge, 0, 1));
    }

    [Fact]
    public void FlipsMirrorTheRowsAndTheColumns()
    {
        var bmp = Helpers.Bmp(2, 3);
        for (var i = 0; i < 6; i++)
        {
            Helpers.Set(bmp, i % 2, i / 2, i);
        }
        Assert.Equal(1, Module.BitMapFlipVertical(bmp));
        Assert.Equal(new[] { 4, 5, 2, 3, 0, 1 }, new[] { Helpers.Get(bmp, 0, 0), Helpers.Get(bmp, 1, 0), Helpers.Get(bmp, 0, 1), Helpers.Get(bmp, 1, 1), Helpers.Get(bmp, 0, 2), Helpers.Get(bmp, 1, 2) });
        Assert.Equal(1, Module.BitMapFlipHorizontal(bmp));
        Assert.Equal(new[] { 5, 4, 3, 2, 1, 0 }, new[] { Helpers.Get(bmp, 0, 0), Helpers.Get(bmp, 1, 0), Helpers.Get(bmp, 0, 1), Helpers.Get(bmp, 1, 1), Helpers.Get(bmp, 0, 2), Helpers.Get(bmp, 1, 2) });
    }

    [Fact]
    public void CreateRegionCoversExactlyTheOtherPixels()
    {
        var bmp = Helpers.Fill(4, 2, 0x00FF00);
        Helpers.Set(bmp, 0, 0, 1);
        Helpers.Set(bmp, 1, 0, 1);
        Helpers.Set(bmp, 3, 0, 1);
        Helpers.Set(bmp, 2, 1, 1);
        Module.BitMapSetColorKey(bmp, 0x00FF00);
        var region = Module.BitMapCreateRegion(bmp);
        var covered = new System.Collections.Generic.List<(int, int)>();
        var rects = (int*) Helpers.IntAt(region, 4);
        for (var r = 0; r < Helpers.IntAt(region, 0); r++)
        {
            for (var y = rects[r * 4 + 1]; y < rects[r * 4 + 3]; y++)
            {
                for (var x = rects[r * 4]; x < rects[r * 4 + 2]; x++)
                {
                    covered.Add((x, y));
                }
            }
        }
        covered.Sort();
        Assert.Equal(new[] { (0, 0), (1, 0), (2, 1), (3, 0) }, covered);
    }

    [Fact]
    public void DrawPutsThePictureOnADeviceContext()
    {
        var bmp = Helpers.Bmp(4, 2);
        for (var i = 0; i < 8; i++)
        {
            Helpers.Set(bmp, i % 4, i / 4, 0x100000 * i + 7);
        }
        var dc = Module.GetDC(null);
        Module.BitMapDraw(bmp, dc, 10, 20, 8, 2, 0, 0, 4, 2, 0xCC0020u);
        var pixels = (int*) Helpers.IntAt(dc, 8);
        var width = Helpers.IntAt(dc, 0);
        Assert.Equal(7, pixels[20 * width + 10]);
        Assert.Equal(7, pixels[20 * width + 11]);
        Assert.Equal(0x300007, pixels[20 * width + 17]);
        Assert.Equal(0x400007, pixels[21 * width + 10]);
        Assert.Equal(0x700007, pixels[21 * width + 17]);
        Module.ReleaseDC(null, dc);
    }
}
