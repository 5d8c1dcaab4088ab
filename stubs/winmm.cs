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
    public static uint timeBeginPeriod(uint uPeriod)
    {
        return 0u;
    }
    public static uint timeEndPeriod(uint uPeriod)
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
    public static unsafe HMMIO__ * mmioOpenA(sbyte* pszFileName, _MMIOINFO* pmmioinfo, uint fdwOpen)
    {
        try
        {
            var stream = System.IO.File.OpenRead(new string(pszFileName));
            var hmmio = (HMMIO__*) malloc(4u);
            MmioFiles[(int) hmmio] = stream;
            return hmmio;
        }
        catch (System.Exception)
        {
            return null;
        }
    }
    public static unsafe uint mmioClose(HMMIO__* hmmio, uint fuClose)
    {
        if (!MmioFiles.Remove((int) hmmio, out var stream))
        {
            return 258u;
        }
        stream.Dispose();
        free(hmmio);
        return 0u;
    }
    public static unsafe int mmioRead(HMMIO__* hmmio, sbyte* pch, int cch)
    {
        return MmioFiles[(int) hmmio].Read(new System.Span<byte>(pch, cch));
    }
    public static unsafe int mmioSeek(HMMIO__* hmmio, int lOffset, int iOrigin)
    {
        return (int) MmioFiles[(int) hmmio].Seek(lOffset, (System.IO.SeekOrigin) iOrigin);
    }
    // into the next chunk inside the parent: any, or with the id of pmmcki (MMIO_FINDCHUNK 0x10), or a RIFF chunk
    // of pmmcki's form type (MMIO_FINDRIFF 0x20); MMIOERR_CHUNKNOTFOUND (265) when there is none
    public static unsafe uint mmioDescend(HMMIO__* hmmio, _MMCKINFO* pmmcki, _MMCKINFO* pmmckiParent, uint fuDescend)
    {
        var stream = MmioFiles[(int) hmmio];
        var end = pmmckiParent != null ? *(uint *) ((nint) pmmckiParent + 12) + *(uint *) ((nint) pmmckiParent + 4) : stream.Length;
        var header = stackalloc uint[3];
        var wanted = (fuDescend & 32u) != 0u ? 1179011410u : *(uint *) pmmcki;
        while (stream.Position + 8 <= end && stream.Read(new System.Span<byte>(header, 8)) == 8)
        {
            var form = header[0] == 1179011410u || header[0] == 1414744396u;
            if (form && stream.Read(new System.Span<byte>(header + 2, 4)) != 4)
            {
                break;
            }
            if ((fuDescend & 48u) == 0u || header[0] == wanted && ((fuDescend & 32u) == 0u || header[2] == *(uint *) ((nint) pmmcki + 8)))
            {
                *(uint *) pmmcki = header[0];
                *(uint *) ((nint) pmmcki + 4) = header[1];
                *(uint *) ((nint) pmmcki + 8) = form ? header[2] : 0u;
                *(uint *) ((nint) pmmcki + 12) = (uint) stream.Position - (form ? 4u : 0u);
                *(uint *) ((nint) pmmcki + 16) = 0u;
                return 0u;
            }
            stream.Position += (header[1] + 1u & ~1u) - (form ? 4u : 0u);
        }
        return 265u;
    }
    // past the end of the chunk
    public static unsafe uint mmioAscend(HMMIO__* hmmio, _MMCKINFO* pmmcki, uint fuAscend)
    {
        MmioFiles[(int) hmmio].Position = *(uint *) ((nint) pmmcki + 12) + (*(uint *) ((nint) pmmcki + 4) + 1u & ~1u);
        return 0u;
    }
}
