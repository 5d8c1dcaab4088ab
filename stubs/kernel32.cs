// Stand-in for kernel32.dll: files on the real file system, handed out as small handle numbers
// (INVALID_HANDLE_VALUE when a file cannot be opened), and the module handle.
internal partial class Module
{
    static unsafe HINSTANCE__* ModuleHandle;

    static System.Collections.Generic.Dictionary<int, System.IO.FileStream> FileHandles = new System.Collections.Generic.Dictionary<int, System.IO.FileStream>();
    static int FileHandleNext = 4;

    /// <summary>
    /// Any disposition but CREATE_ALWAYS opens an existing file here, where Windows creates one for
    /// OPEN_ALWAYS or CREATE_NEW and truncates for TRUNCATE_EXISTING. Attributes, security and
    /// template are ignored.
    /// </summary>
    public static unsafe void* CreateFileA(sbyte* lpFileName, uint dwDesiredAccess, uint dwShareMode, _SECURITY_ATTRIBUTES* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile)
    {
        var access = (dwDesiredAccess & 2147483648u) != 0u ? System.IO.FileAccess.Read : 0;
        if ((dwDesiredAccess & 1073741824u) != 0u)
        {
            access |= System.IO.FileAccess.Write;
        }
        // CREATE_ALWAYS (2) or OPEN_EXISTING (3), the two that the program asks for
        var mode = dwCreationDisposition == 2u ? System.IO.FileMode.Create : System.IO.FileMode.Open;
        try
        {
            var stream = new System.IO.FileStream(new string(lpFileName), mode, access, (System.IO.FileShare) (dwShareMode & 3u));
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
    public static unsafe uint GetFileSize(void* hFile, uint* lpFileSizeHigh)
    {
        if (!FileHandles.TryGetValue((int) hFile, out var stream))
        {
            return uint.MaxValue;
        }
        if (lpFileSizeHigh != null)
        {
            *lpFileSizeHigh = (uint) (stream.Length >> 32);
        }
        return (uint) stream.Length;
    }
    public static unsafe int ReadFile(void* hFile, void* lpBuffer, uint nNumberOfBytesToRead, uint* lpNumberOfBytesRead, _OVERLAPPED* lpOverlapped)
    {
        if (!FileHandles.TryGetValue((int) hFile, out var stream))
        {
            return 0;
        }
        try
        {
            var read = (uint) stream.Read(new System.Span<byte>(lpBuffer, (int) nNumberOfBytesToRead));
            if (lpNumberOfBytesRead != null)
            {
                *lpNumberOfBytesRead = read;
            }
            return 1;
        }
        catch (System.Exception)
        {
            return 0;
        }
    }
    public static unsafe int WriteFile(void* hFile, void* lpBuffer, uint nNumberOfBytesToWrite, uint* lpNumberOfBytesWritten, _OVERLAPPED* lpOverlapped)
    {
        if (!FileHandles.TryGetValue((int) hFile, out var stream))
        {
            return 0;
        }
        try
        {
            stream.Write(new System.ReadOnlySpan<byte>(lpBuffer, (int) nNumberOfBytesToWrite));
            if (lpNumberOfBytesWritten != null)
            {
                *lpNumberOfBytesWritten = nNumberOfBytesToWrite;
            }
            return 1;
        }
        catch (System.Exception)
        {
            return 0;
        }
    }
    public static unsafe int CloseHandle(void* hObject)
    {
        if (!FileHandles.Remove((int) hObject, out var stream))
        {
            return 0;
        }
        stream.Dispose();
        return 1;
    }
    public static unsafe sbyte * lstrcpyA(sbyte* lpString1, sbyte* lpString2)
    {
        memcpy(lpString1, lpString2, strlen(lpString2) + 1);
        return lpString1;
    }
    // copies at most iMaxLength - 1 characters and always ends the copy
    public static unsafe sbyte * lstrcpynA(sbyte* lpString1, sbyte* lpString2, int iMaxLength)
    {
        var i = 0;
        for (; i < iMaxLength - 1 && lpString2[i] != 0; i++)
        {
            lpString1[i] = lpString2[i];
        }
        if (iMaxLength > 0)
        {
            lpString1[i] = 0;
        }
        return lpString1;
    }
    /// <summary>
    /// Any module name, even one not loaded, gives the same four-byte block here; Windows gives
    /// null for a module that is not loaded.
    /// </summary>
    public static unsafe HINSTANCE__ * GetModuleHandleA(sbyte* lpModuleName)
    {
        if (ModuleHandle == null)
        {
            ModuleHandle = (HINSTANCE__*) malloc(4u);
        }
        return ModuleHandle;
    }
}
