// Stand-in for kernel32.dll: files on the real file system, handed out as small handle numbers
// (INVALID_HANDLE_VALUE when a file cannot be opened), and the module handle.
internal partial class Module
{
    static unsafe HINSTANCE__* ModuleHandle;

    static System.Collections.Generic.Dictionary<int, System.IO.FileStream> FileHandles = new System.Collections.Generic.Dictionary<int, System.IO.FileStream>();
    static int FileHandleNext = 4;

    public static unsafe void* CreateFileA(sbyte* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6)
    {
        var access = (p1 & 2147483648u) != 0u ? System.IO.FileAccess.Read : (System.IO.FileAccess) 0;
        if ((p1 & 1073741824u) != 0u)
        {
            access |= System.IO.FileAccess.Write;
        }
        // CREATE_ALWAYS (2) or OPEN_EXISTING (3), the two that the program asks for
        var mode = p4 == 2u ? System.IO.FileMode.Create : System.IO.FileMode.Open;
        try
        {
            var stream = new System.IO.FileStream(new string(p0), mode, access, (System.IO.FileShare) (p2 & 3u));
            var handle = FileHandleNext;
            FileHandleNext += 4;
            FileHandles[handle] = stream;
            return (void*) handle;
        }
        catch (System.Exception)
        {
            return (void*) -1;
        }
    }
    public static unsafe uint GetFileSize(void* p0, uint* p1)
    {
        if (!FileHandles.TryGetValue((int) p0, out var stream))
        {
            return uint.MaxValue;
        }
        if (p1 != null)
        {
            *p1 = (uint) (stream.Length >> 32);
        }
        return (uint) stream.Length;
    }
    public static unsafe int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4)
    {
        if (!FileHandles.TryGetValue((int) p0, out var stream))
        {
            return 0;
        }
        try
        {
            var read = (uint) stream.Read(new System.Span<byte>(p1, (int) p2));
            if (p3 != null)
            {
                *p3 = read;
            }
            return 1;
        }
        catch (System.Exception)
        {
            return 0;
        }
    }
    public static unsafe int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4)
    {
        if (!FileHandles.TryGetValue((int) p0, out var stream))
        {
            return 0;
        }
        try
        {
            stream.Write(new System.ReadOnlySpan<byte>(p1, (int) p2));
            if (p3 != null)
            {
                *p3 = p2;
            }
            return 1;
        }
        catch (System.Exception)
        {
            return 0;
        }
    }
    public static unsafe int CloseHandle(void* p0)
    {
        if (!FileHandles.Remove((int) p0, out var stream))
        {
            return 0;
        }
        stream.Dispose();
        return 1;
    }
    public static unsafe sbyte * lstrcpyA(sbyte* p0, sbyte* p1)
    {
        memcpy(p0, p1, strlen(p1) + 1);
        return p0;
    }
    // copies at most p2 - 1 characters and always ends the copy
    public static unsafe sbyte * lstrcpynA(sbyte* p0, sbyte* p1, int p2)
    {
        var i = 0;
        for (; i < p2 - 1 && p1[i] != 0; i++)
        {
            p0[i] = p1[i];
        }
        if (p2 > 0)
        {
            p0[i] = 0;
        }
        return p0;
    }
    public static unsafe HINSTANCE__ * GetModuleHandleA(sbyte* p0)
    {
        if (ModuleHandle == null)
        {
            ModuleHandle = (HINSTANCE__*) malloc(4u);
        }
        return ModuleHandle;
    }
}
