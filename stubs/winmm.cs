// Stand-in for winmm.dll: the millisecond clock.
internal partial class Module
{
    public static uint timeGetTime()
    {
        return (uint) System.Environment.TickCount64;
    }
}
internal partial class Module
{
    public static uint timeBeginPeriod(uint p0)
    {
        return 0u;
    }
    public static uint timeEndPeriod(uint p0)
    {
        return 0u;
    }
}
// The multimedia file calls, on real RIFF files: an HMMIO is a handle in the arena. MMCKINFO: +0 ckid,
// +4 cksize, +8 fccType, +12 dwDataOffset, +16 dwFlags.
internal partial class Module
{
    static System.Collections.Generic.Dictionary<int, System.IO.FileStream> MmioFiles = new System.Collections.Generic.Dictionary<int, System.IO.FileStream>();

    // reading only
    public static unsafe HMMIO__ * mmioOpenA(sbyte* p0, _MMIOINFO* p1, uint p2)
    {
        try
        {
            var stream = System.IO.File.OpenRead(new string(p0));
            var hmmio = (HMMIO__*) malloc(4u);
            MmioFiles[(int) hmmio] = stream;
            return hmmio;
        }
        catch (System.Exception)
        {
            return null;
        }
    }
    public static unsafe uint mmioClose(HMMIO__* p0, uint p1)
    {
        if (!MmioFiles.Remove((int) p0, out var stream))
        {
            return 258u;
        }
        stream.Dispose();
        free(p0);
        return 0u;
    }
    public static unsafe int mmioRead(HMMIO__* p0, sbyte* p1, int p2)
    {
        return MmioFiles[(int) p0].Read(new System.Span<byte>(p1, p2));
    }
    public static unsafe int mmioSeek(HMMIO__* p0, int p1, int p2)
    {
        return (int) MmioFiles[(int) p0].Seek(p1, (System.IO.SeekOrigin) p2);
    }
    // into the next chunk inside the parent: any, or with the id of p1 (MMIO_FINDCHUNK 0x10), or a RIFF chunk
    // of p1's form type (MMIO_FINDRIFF 0x20); MMIOERR_CHUNKNOTFOUND (265) when there is none
    public static unsafe uint mmioDescend(HMMIO__* p0, _MMCKINFO* p1, _MMCKINFO* p2, uint p3)
    {
        var stream = MmioFiles[(int) p0];
        var end = p2 != null ? *(uint *) ((nint) p2 + 12) + *(uint *) ((nint) p2 + 4) : stream.Length;
        var header = stackalloc uint[3];
        var wanted = (p3 & 32u) != 0u ? 1179011410u : *(uint *) p1;
        while (stream.Position + 8 <= end && stream.Read(new System.Span<byte>(header, 8)) == 8)
        {
            var form = header[0] == 1179011410u || header[0] == 1414744396u;
            if (form && stream.Read(new System.Span<byte>(header + 2, 4)) != 4)
            {
                break;
            }
            if ((p3 & 48u) == 0u || header[0] == wanted && ((p3 & 32u) == 0u || header[2] == *(uint *) ((nint) p1 + 8)))
            {
                *(uint *) p1 = header[0];
                *(uint *) ((nint) p1 + 4) = header[1];
                *(uint *) ((nint) p1 + 8) = form ? header[2] : 0u;
                *(uint *) ((nint) p1 + 12) = (uint) stream.Position - (form ? 4u : 0u);
                *(uint *) ((nint) p1 + 16) = 0u;
                return 0u;
            }
            stream.Position += (header[1] + 1u & ~1u) - (form ? 4u : 0u);
        }
        return 265u;
    }
    // past the end of the chunk
    public static unsafe uint mmioAscend(HMMIO__* p0, _MMCKINFO* p1, uint p2)
    {
        MmioFiles[(int) p0].Position = *(uint *) ((nint) p1 + 12) + (*(uint *) ((nint) p1 + 4) + 1u & ~1u);
        return 0u;
    }
}
