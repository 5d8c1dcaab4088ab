using Xunit;

public unsafe class FrameworkTests
{
    [Fact]
    public void CFileOpensWritesReadsAndCloses()
    {
        var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dgm_cfile.bin");
        var file = Module.CFileCtor((CFile*) Module.malloc(12u));
        Assert.True(Module.CFileOpenWrite(file, Helpers.Str(path), 0) != null);
        var data = stackalloc byte[] { 1, 2, 3, 4, 5 };
        uint count;
        Assert.Equal(1, Module.WriteFile((void*) Helpers.IntAt(file, 0), data, 5u, &count, null));
        Assert.Equal(1, Module.CFileClose(file));
        Assert.Equal(0, Helpers.IntAt(file, 0));
        Assert.True(Module.CFileOpenRead(file, Helpers.Str(path), 0) != null);
        Assert.Equal(5, Helpers.IntAt(file, 8));
        var read = stackalloc byte[8];
        Assert.Equal(1, Module.ReadFile((void*) Helpers.IntAt(file, 0), read, 8u, &count, null));
        Assert.Equal(5u, count);
        Assert.Equal(5, read[4]);
        Module.CFileDtor(file);
        Assert.Equal(0, Helpers.IntAt(file, 0));
        Assert.True(Module.CFileOpenWrite(file, Helpers.Str(path), 1) != null);
        Assert.Equal(0, Helpers.IntAt(file, 8));
        System.IO.File.Delete(path + ".txt");
        Assert.True(Module.CFileOpenWrite(file, Helpers.Str(path + ".txt"), 1) != null);
        Module.CFileClose(file);
        Assert.True(Module.CFileOpenRead(file, Helpers.Str(path + ".missing"), 0) == null);
        Assert.Equal(0, Module.CFileClose(file));
    }

    [Fact]
    public void VectorOperators()
    {
        D3DXVECTOR3 a, b, r;
        Module.Vector3Ctor(&a, 1f, 2f, 3f);
        Module.Vector3Ctor(&b, 4f, 6f, 8f);
        var v = (float*) &r;
        Module.Vector3Add(&a, &r, &b);
        Assert.Equal(new[] { 5f, 8f, 11f }, new[] { v[0], v[1], v[2] });
        Module.Vector3Subtract(&a, &r, &b);
        Assert.Equal(new[] { -3f, -4f, -5f }, new[] { v[0], v[1], v[2] });
        Module.Vector3Divide(&b, &r, 2f);
        Assert.Equal(new[] { 2f, 3f, 4f }, new[] { v[0], v[1], v[2] });
        Module.Vector3Negate(Module.Vector3Multiply(&a, &r, 2f), &r);
        Assert.Equal(new[] { -2f, -4f, -6f }, new[] { v[0], v[1], v[2] });
        Module.Vector3SubtractAssign(Module.Vector3AddAssign(&r, &b), &a);
        Module.Vector3DivideAssign(Module.Vector3MultiplyAssign(&r, 4f), 2f);
        Assert.Equal(new[] { 2f, 0f, -2f }, new[] { v[0], v[1], v[2] });
        Module.Vector3ScalarMultiply(&r, 3f, &a);
        Assert.Equal(new[] { 3f, 6f, 9f }, new[] { v[0], v[1], v[2] });
        Assert.Equal(1, Module.Vector3Equals(&r, Module.Vector3Multiply(&a, &b, 3f)));
        Assert.Equal(0, Module.Vector3Equals(&r, &a));
        Assert.Equal(42f, Module.D3DXVec3Dot(&a, &b));
        Assert.Equal(10f, Module.D3DXVec3Length(Module.Vector3Ctor(&r, 6f, 0f, 8f)));
    }

    [Fact]
    public void MatrixOperatorsAndTheObjectsInverseAndNormal()
    {
        var obj = (CObject*) Module.malloc(136u);
        Module.CObjectResetMatrix(obj);
        *(float*) ((nint) obj + 52) = 1f;
        *(float*) ((nint) obj + 56) = 2f;
        D3DXMATRIX inverse;
        Module.CObjectGetInverse(obj, &inverse);
        Module.MatrixMultiplyAssign(&inverse, (D3DXMATRIX*) ((nint) obj + 4));
        D3DXMATRIX identity;
        Module.D3DXMatrixIdentity(&identity);
        for (var i = 0; i < 16; i++)
        {
            Assert.Equal(((float*) &identity)[i], ((float*) &inverse)[i], 5);
        }
        *(float*) ((nint) obj + 36) = 3f;
        *(float*) ((nint) obj + 44) = 4f;
        D3DXVECTOR3 normal;
        Module.CObjectGetNormal(obj, &normal);
        Assert.Equal(new[] { 0.6f, 0f, 0.8f }, new[] { Helpers.FloatAt(&normal, 0), Helpers.FloatAt(&normal, 4), Helpers.FloatAt(&normal, 8) });
        *(float*) ((nint) obj + 44) = 0f;
        *(float*) ((nint) obj + 24) = 0f;
        Assert.True(Module.CObjectGetInverse(obj, &inverse) == null);
    }

    [Fact]
    public void ViewProjectionFromTheWindowSize()
    {
        var view = (CView*) Module.malloc(264u);
        Module.CViewSetProjection(view, 90f, 640, 480, 1f, 101f);
        Assert.Equal(0.75f, Helpers.FloatAt(view, 200), 5);
        Assert.Equal(1f, Helpers.FloatAt(view, 220), 5);
        Assert.Equal(1.01f, Helpers.FloatAt(view, 240), 5);
        Assert.Equal(1f, Helpers.FloatAt(view, 244));
        Assert.Equal(-1.01f, Helpers.FloatAt(view, 256), 5);
        Assert.Equal(0f, Helpers.FloatAt(view, 260));
    }

    [Fact]
    public void ColourConversions()
    {
        D3DXCOLOR c;
        Assert.Equal(0xFFFF0080u, Module.ColorToArgb(Module.ColorCtor(&c, 1.5f, -0.2f, 0.5f, 1f)));
        Assert.Equal(0u, Module.ColorToArgb(Module.ColorCtor(&c, 0f, 0f, 0f, 0f)));
        Module.ColorCtor(&c, 0x80FF4020u);
        Assert.Equal(1f, Helpers.FloatAt(&c, 0));
        Assert.Equal(128f / 255f, Helpers.FloatAt(&c, 12), 5);
        Assert.Equal(0x80FF4020u, Module.ColorToArgb(&c));
    }

    [Fact]
    public void GeometryHelpers()
    {
        D3DXVECTOR3 a, b, n;
        Assert.False(Module.CheckVec3(Module.Vector3Ctor(&a, 0f, 0f, 0f)));
        Assert.True(Module.CheckVec3(Module.Vector3Ctor(&a, 0f, 0f, 1f)));
        Assert.False(Module.CheckVec3(&a, Module.Vector3Ctor(&b, 0f, 0f, 1f)));
        Assert.True(Module.CheckVec3(&a, Module.Vector3Ctor(&b, 0f, 1f, 1f)));
        Module.Vector3Ctor(&n, 0f, 1f, 0f);
        Assert.Equal(-1f, Module.CheckPlanePos(&a, &b, &n));
        Assert.Equal(1f, Module.CheckPlanePos(&b, &a, &n));
        Assert.Equal(0.5f, Module.PointPlane(&n, &b, Module.Vector3Ctor(&a, 5f, 2f, 0f)));
        Assert.True(Module.CheckBox(&a, Module.Vector3Ctor(&b, 5.5f, 1.5f, 0.5f), 0.5f));
        Assert.False(Module.CheckBox(&a, Module.Vector3Ctor(&b, 5.5f, 1.5f, 0.6f), 0.5f));
        Assert.Equal(90f, Module.VecRotateDegree(Module.Vector3Ctor(&a, 3f, 0f, 0f), &n), 3);
        Assert.Equal(45f, Module.VecRotateDegree(Module.Vector3Ctor(&b, 2f, 2f, 0f), &n), 3);
    }

    [Fact]
    public void CutDirNameAndPowInt()
    {
        var dir = stackalloc sbyte[32];
        Module.CutDirName(Helpers.Str("data/model\\a.d3a"), dir);
        Assert.Equal("data/model\\", new string(dir));
        Module.CutDirName(Helpers.Str("a.x"), dir);
        Assert.Equal("", new string(dir));
        Assert.Equal(1024, Module.PowInt(2, 10));
        Assert.Equal(-27.0, Module.pow(-3, 3));
        Assert.Equal(0, Module.PowInt(2, -1));
        Assert.Equal(1, Module.PowInt(1, -3));
    }

    [Fact]
    public void UpdateFrameTimeAnswersTooSoonOnTimeAndLate()
    {
        var graphics = (DirectGraphics*) Module.malloc(500u);
        Module.DirectGraphicsSetFps(graphics, 60);
        Module.DirectGraphicsUpdateFrameTime(graphics);
        var answer = 1;
        for (var i = 0; i < 20 && answer != 0; i++)
        {
            answer = Module.DirectGraphicsUpdateFrameTime(graphics);
        }
        Assert.Equal(0, answer);
        System.Threading.Thread.Sleep(5);
        Assert.Equal(1, Module.DirectGraphicsUpdateFrameTime(graphics));
        Assert.InRange(Module.DirectGraphicsGetDeltaTime(graphics), 0.1f, 2.5f);
        System.Threading.Thread.Sleep(100);
        Assert.Equal(-1, Module.DirectGraphicsUpdateFrameTime(graphics));
        Assert.Equal(2.5f, Module.DirectGraphicsGetDeltaTime(graphics));
    }
}
