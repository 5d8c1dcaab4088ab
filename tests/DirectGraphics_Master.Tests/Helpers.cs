[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Shared helpers: arena strings and 24-bit bitmaps with pixels as 0x00RRGGBB.
internal static unsafe class Helpers
{
    public static sbyte* Str(string text)
    {
        var bytes = System.Text.Encoding.ASCII.GetBytes(text + "\0");
        var str = (sbyte*) Module.malloc((uint) bytes.Length);
        System.Runtime.InteropServices.Marshal.Copy(bytes, 0, (nint) str, bytes.Length);
        return str;
    }
    public static BitMap* Bmp(int w, int h, byte bits = 24)
    {
        var bmp = Module.BitMapCtor((BitMap*) Module.malloc(36u));
        Module.BitMapCreate(bmp, (ushort) w, (ushort) h, bits);
        return bmp;
    }
    public static BitMap* Fill(int w, int h, int rgb)
    {
        var bmp = Bmp(w, h);
        for (var y = 0; y < h; y++)
        {
            for (var x = 0; x < w; x++)
            {
                Set(bmp, x, y, rgb);
            }
        }
        return bmp;
    }
    public static void Set(BitMap* bmp, int x, int y, int rgb)
    {
        var p = Module.BitMapGetBits(bmp) + (y * Module.BitMapGetWidth(bmp) + x) * 3;
        p[0] = (byte) rgb;
        p[1] = (byte) (rgb >> 8);
        p[2] = (byte) (rgb >> 16);
    }
    public static int Get(BitMap* bmp, int x, int y)
    {
        var p = Module.BitMapGetBits(bmp) + (y * Module.BitMapGetWidth(bmp) + x) * 3;
        return p[0] | p[1] << 8 | p[2] << 16;
    }
    public static float FloatAt(void* p, int offset)
    {
        return *(float*) ((nint) p + offset);
    }
    public static int IntAt(void* p, int offset)
    {
        return *(int*) ((nint) p + offset);
    }
    public static string Dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dgm_tests");
    public static string Write(string name, string text)
    {
        System.IO.Directory.CreateDirectory(Dir);
        System.IO.File.WriteAllText(System.IO.Path.Combine(Dir, name), text);
        return System.IO.Path.Combine(Dir, name);
    }
    // a DirectGraphics with its device, sprite and font, 640x480, no window
    public static DirectGraphics* Graphics()
    {
        var graphics = (DirectGraphics*) Module.malloc(516u);
        Module.memset(graphics, 0, 516u);
        Module.DirectGraphicsInitDevice(graphics, 640, 480);
        Module.FrameDraws.Clear();
        return graphics;
    }
    public static IDirect3DDevice9* Device(DirectGraphics* graphics)
    {
        return (IDirect3DDevice9*) IntAt(graphics, 52);
    }
    // an Appli as the start makes it, fed by InputLine instead of standard input, with an empty queue
    public static Appli* Appli()
    {
        Module.InputFromStandardInput = false;
        Module.InputLine("");
        var appli = Module.AppliCtor((Appli*) Module.malloc(516u));
        Xunit.Assert.True(Module.AppliInit(appli, Module.GetModuleHandleA(null), Str("Test")));
        tagMSG msg;
        while (Module.PeekMessageA(&msg, null, 0u, 0u, 1u) != 0)
        {
        }
        return appli;
    }
    // the main loop on a thread of its own: its answer, or a failure after 10 seconds
    public static int Run(Appli* appli)
    {
        var result = -99;
        var thread = new System.Threading.Thread(() => result = Module.AppliRun(appli)) { IsBackground = true };
        thread.Start();
        Xunit.Assert.True(thread.Join(10000), "the main loop did not end");
        return result;
    }
    public static string Output(System.Action action)
    {
        var output = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return output.ToString();
    }
}
