// DirectSound, wave files and sound buffers.
// DirectSound: +0 IDirectSound8*. CWaveFile: +0 format, +4 HMMIO, +8 data chunk, +28 RIFF chunk, +48 data
// size, +128 read from memory, +132 data, +136 read position, +140 data size. DSoundBuffer (44 bytes):
// +0 IDirectSoundBuffer8*, +4 IDirectSound3DBuffer*, +8 3D. DSoundBufferEX: +0 buffers, +4 3D, +8 count,
// +12 the next to play.
internal partial class Module
{
    // DirectSound::Create: the device for the window
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DirectSoundCreate(DirectSound* self, HWND__* hWnd)
    {
        // A null device GUID selects the default playback device, and the interface is stored at
        // +0 only when creation succeeds.
        IDirectSound8* sound;
        if (DirectSoundCreate8(null, &sound, null) < 0)
        {
            return false;
        }
        *(int *) self = (int) sound;
        // Level 2 is DSSCL_PRIORITY, which also lets the program set the primary buffer's format.
        IDirectSound8SetCooperativeLevel(sound, hWnd, 2u);
        return true;
    }
    public static unsafe void DirectSoundRelease(DirectSound* self)
    {
        // Zero at +0 means there is no device, and clearing it after the release makes a second
        // call do nothing.
        if (*(int *) self != 0)
        {
            IDirectSound8Release((IDirectSound8*) *(int *) self);
            *(int *) self = 0;
        }
    }
    // CWaveFile::Open: a RIFF WAVE file for reading (WAVEFILE_READ 1): its format, and its data's size at +48
    public static unsafe int CWaveFileOpen(CWaveFile* self, sbyte* FileName, tWAVEFORMATEX* pwfx, uint dwFlags)
    {
        *(int *) ((nint) self + 128) = 0;
        *(int *) ((nint) self + 4) = (int) mmioOpenA(FileName, null, 65536u);
        // mmioOpenA gives null when the file can't be opened; 65536 is MMIO_ALLOCBUF (buffered
        // I/O), and the file is read-only by default. -2147467259 is E_FAIL (0x80004005).
        if (*(int *) ((nint) self + 4) == 0)
        {
            return -2147467259;
        }
        var hmmio = (HMMIO__*) *(int *) ((nint) self + 4);
        // Only the ids are set before the descents, because those are the only fields the searches
        // read: the form type at +36 (the fccType of the RIFF chunk info at +28) for
        // MMIO_FINDRIFF, and the format chunk's id for MMIO_FINDCHUNK.
        _MMCKINFO chunk;
        *(uint *) ((nint) self + 36) = 1163280727u;
        *(uint *) &chunk = 544501094u;
        // The RIFF chunk is searched from the file's start, with no parent, and then the format
        // chunk is searched inside it; if either search fails, the handle is closed and E_FAIL is
        // returned.
        if (mmioDescend(hmmio, (_MMCKINFO*) ((nint) self + 28), null, 32u) != 0u || mmioDescend(hmmio, &chunk, (_MMCKINFO*) ((nint) self + 28), 16u) != 0u)
        {
            CWaveFileClose(self);
            return -2147467259;
        }
        // Offset +4 of the chunk info is cksize. The format buffer is at least 18 bytes, the size
        // of WAVEFORMATEX, and is zeroed first: a 16-byte PCM format chunk gives 18 bytes, with
        // the last two, cbSize, left at 0.
        var size = *(uint *) ((nint) (&chunk) + 4) > 18u ? *(uint *) ((nint) (&chunk) + 4) : 18u;
        *(int *) self = (int) @new(size);
        memset((void*) *(int *) self, 0, size);
        // Exactly cksize bytes are read, and then mmioAscend steps past the chunk's end, including
        // its pad byte if there is one.
        mmioRead(hmmio, (sbyte*) *(int *) self, *(int *) ((nint) (&chunk) + 4));
        mmioAscend(hmmio, &chunk, 0u);
        // +40 is the RIFF chunk's dwDataOffset (offset 12 of its info at +28), and the extra 4
        // skips the form type. The search for the data chunk therefore starts again at the first
        // subchunk and finds it whether it lies before or after the format chunk.
        mmioSeek(hmmio, *(int *) ((nint) self + 40) + 4, 0);
        *(uint *) ((nint) self + 8) = 1635017060u;
        // On success the file stands at the first data byte, where CWaveFileRead reads from, and
        // the data chunk's cksize (+12) is copied to +48 as the data size.
        if (mmioDescend(hmmio, (_MMCKINFO*) ((nint) self + 8), (_MMCKINFO*) ((nint) self + 28), 16u) != 0u)
        {
            CWaveFileClose(self);
            return -2147467259;
        }
        *(int *) ((nint) self + 48) = *(int *) ((nint) self + 12);
        return 0;
    }
    // CWaveFile::Read: up to dwSizeToRead bytes of the data, from the file or from memory
    public static unsafe int CWaveFileRead(CWaveFile* self, byte* pBuffer, uint dwSizeToRead, uint* pdwSizeRead)
    {
        // A nonzero +128 selects reading from memory, where +132 is the data's start, +136 the
        // read position and +140 its size; Open clears this flag, so a file it opened is read
        // through mmio.
        if (*(int *) ((nint) self + 128) != 0)
        {
            // Bytes left = start + size - position. With data at 1000, 500 bytes long and the
            // position at 1300, 200 bytes are left, so a request for 256 copies 200 and moves the
            // position to 1500.
            var left = (uint) (*(int *) ((nint) self + 132) + *(int *) ((nint) self + 140) - *(int *) ((nint) self + 136));
            *pdwSizeRead = dwSizeToRead < left ? dwSizeToRead : left;
            memcpy(pBuffer, (void*) *(int *) ((nint) self + 136), *pdwSizeRead);
            *(int *) ((nint) self + 136) = *(int *) ((nint) self + 136) + (int) *pdwSizeRead;
            return 0;
        }
        *pdwSizeRead = (uint) mmioRead((HMMIO__*) *(int *) ((nint) self + 4), (sbyte*) pBuffer, (int) (dwSizeToRead < CWaveFileGetSize(self) ? dwSizeToRead : CWaveFileGetSize(self)));
        return 0;
    }
    public static unsafe int CWaveFileClose(CWaveFile* self)
    {
        // A zero handle means nothing is open, and zeroing it after closing makes a second Close
        // do nothing.
        if (*(int *) ((nint) self + 4) != 0)
        {
            mmioClose((HMMIO__*) *(int *) ((nint) self + 4), 0u);
            *(int *) ((nint) self + 4) = 0;
        }
        return 0;
    }
    // DSoundBuffer::Create: a buffer holding the wave's data, 3D (DSBCAPS_CTRL3D) when asked
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DSoundBufferCreate(DSoundBuffer* self, DirectSound* lpDS, CWaveFile* lpWave, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool Is3D)
    {
        // DSBUFFERDESC is 36 bytes: dwSize, dwFlags, dwBufferBytes, dwReserved, lpwfxFormat and a
        // 16-byte guid3DAlgorithm. Zeroing leaves the reserved field at 0 and the algorithm as
        // GUID_NULL, the default. The buffer is as long as the wave's data and takes its format.
        // DirectSound refuses DSBCAPS_CTRL3D for a format that is not mono, so a stereo wave made
        // 3D fails here and gives false.
        DSBUFFERDESC desc;
        memset(&desc, 0, 36u);
        *(int *) &desc = 36;
        *(uint *) ((nint) (&desc) + 4) = Is3D ? 16u : 0u;
        *(uint *) ((nint) (&desc) + 8) = CWaveFileGetSize(lpWave);
        *(int *) ((nint) (&desc) + 16) = (int) CWaveFileGetFormat(lpWave);
        IDirectSoundBuffer8* buffer;
        if (IDirectSound8CreateSoundBuffer((IDirectSound8*) DirectSoundGetObject(lpDS), &desc, &buffer, null) < 0)
        {
            return false;
        }
        void* data;
        uint size;
        uint read;
        // The whole buffer is locked from offset 0, so one region covers it and the second
        // region's pointers can be null. It is filled from the wave's current position, which is
        // the start of its data right after Open, and it is unlocked before it can be played.
        IDirectSoundBuffer8Lock(buffer, 0u, CWaveFileGetSize(lpWave), &data, &size, null, null, 0u);
        CWaveFileRead(lpWave, (byte*) data, size, &read);
        IDirectSoundBuffer8Unlock(buffer, data, size, null, 0u);
        // DSoundBufferSet takes over the interface, releasing whatever self held before.
        return DSoundBufferSet(self, buffer, Is3D);
    }
    // DSoundBuffer::Duplicate: a buffer on the same sound as another
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DSoundBufferDuplicate(DSoundBuffer* self, DirectSound* lpDS, DSoundBuffer* lpSource)
    {
        IDirectSoundBuffer8* buffer;
        // DuplicateSoundBuffer gives a second buffer on the source's memory without copying the
        // sound, and with its own play position, so both can sound at once; the source's 3D
        // setting is carried over.
        if (IDirectSound8DuplicateSoundBuffer((IDirectSound8*) DirectSoundGetObject(lpDS), (IDirectSoundBuffer8*) *(int *) DSoundBufferGetBuffer(lpSource), &buffer) < 0)
        {
            return false;
        }
        return DSoundBufferSet(self, buffer, DSoundBufferIs3D(lpSource));
    }
    // keeps the buffer and, when 3D, its 3D buffer
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DSoundBufferSet(DSoundBuffer* self, IDirectSoundBuffer8* lpBuffer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool Is3D)
    {
        // Releasing first lets a DSoundBuffer be set again without keeping its old interfaces.
        // lpBuffer is owned by self even when the 3D query below fails: +0 then holds the buffer,
        // +8 stays 0, and false is returned.
        DSoundBufferRelease(self);
        *(int *) self = (int) lpBuffer;
        if (Is3D)
        {
            IDirectSound3DBuffer* buffer3D;
            // The IDirectSound3DBuffer interface exists only for a buffer created with
            // DSBCAPS_CTRL3D.
            if (IDirectSoundBuffer8QueryInterface(lpBuffer, IID_IDirectSound3DBuffer, (void**) &buffer3D) < 0)
            {
                return false;
            }
            *(int *) ((nint) self + 4) = (int) buffer3D;
            *(byte *) ((nint) self + 8) = 1;
        }
        return true;
    }
    public static unsafe void DSoundBufferRelease(DSoundBuffer* self)
    {
        // The 3D interface is released before the buffer it was queried from. Each pointer is
        // zeroed and the 3D flag is cleared, so Release can be called any number of times.
        if (*(int *) ((nint) self + 4) != 0)
        {
            IDirectSound3DBufferRelease((IDirectSound3DBuffer*) *(int *) ((nint) self + 4));
            *(int *) ((nint) self + 4) = 0;
        }
        if (*(int *) self != 0)
        {
            IDirectSoundBuffer8Release((IDirectSoundBuffer8*) *(int *) self);
            *(int *) self = 0;
        }
        *(byte *) ((nint) self + 8) = 0;
    }
    public static unsafe void* DSoundBufferDelete(DSoundBuffer* self, uint flags)
    {
        // The element count is the int just before the first element. Elements are 44 bytes and
        // are destroyed last first: with a count of 3, those at +88, +44 and +0. Bit 0 of flags
        // also frees the block, which starts at the count, and the block's start is returned
        // either way.
        for (var i = *(int *) ((nint) self - 4) - 1; i >= 0; i--)
        {
            DSoundBufferDtor((DSoundBuffer*) ((nint) self + i * 44));
        }
        if ((flags & 1) != 0u)
        {
            delete((void*) ((nint) self - 4));
        }
        return (void*) ((nint) self - 4);
    }
    // DSoundBuffer::SetDistance: the 3D buffer's minimum and maximum distance
    public static unsafe void DSoundBufferSetDistance(DSoundBuffer* self, float Min, float Max)
    {
        // Buffers that are not 3D ignore this call. The trailing 0 is DS3D_IMMEDIATE, so each
        // setting takes effect at once instead of waiting for a commit.
        if (DSoundBufferIs3D(self))
        {
            IDirectSound3DBufferSetMinDistance((IDirectSound3DBuffer*) *(int *) DSoundBufferGet3DBuffer(self), Min, 0u);
            IDirectSound3DBufferSetMaxDistance((IDirectSound3DBuffer*) *(int *) DSoundBufferGet3DBuffer(self), Max, 0u);
        }
    }
    // DSoundBuffer::SetPosition: the 3D buffer's position and velocity
    public static unsafe void DSoundBufferSetPosition(DSoundBuffer* self, float x, float y, float z, float SpeedX, float SpeedY, float SpeedZ)
    {
        // As with SetDistance, this applies only to 3D buffers and takes effect at once;
        // DirectSound uses the velocity for its Doppler effect.
        if (DSoundBufferIs3D(self))
        {
            IDirectSound3DBufferSetPosition((IDirectSound3DBuffer*) *(int *) DSoundBufferGet3DBuffer(self), x, y, z, 0u);
            IDirectSound3DBufferSetVelocity((IDirectSound3DBuffer*) *(int *) DSoundBufferGet3DBuffer(self), SpeedX, SpeedY, SpeedZ, 0u);
        }
    }
    // DSoundBuffer::Play: from the start, once or looping
    public static unsafe void DSoundBufferPlay(DSoundBuffer* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool Loop)
    {
        // Stopping and rewinding first makes a buffer that is already playing start over instead
        // of carrying on; flag 1 is DSBPLAY_LOOPING.
        IDirectSoundBuffer8Stop((IDirectSoundBuffer8*) *(int *) DSoundBufferGetBuffer(self));
        IDirectSoundBuffer8SetCurrentPosition((IDirectSoundBuffer8*) *(int *) DSoundBufferGetBuffer(self), 0u);
        IDirectSoundBuffer8Play((IDirectSoundBuffer8*) *(int *) DSoundBufferGetBuffer(self), 0u, 0u, Loop ? 1u : 0u);
    }
    // DSoundBufferEX::Create: Count copies of the wave's sound, played in turn
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DSoundBufferEXCreate(DSoundBufferEX* self, DirectSound* lpDS, CWaveFile* lpWave, int Count, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool Is3D)
    {
        // The previous set is released first. The first buffer is created from the wave and the
        // others duplicate it, sharing its data, so the same sound can overlap itself up to Count
        // times, with +12 picking the next one. With Count 4, that is one create and three
        // duplicates.
        DSoundBufferEXRelease(self);
        *(int *) self = (int) NewArray(Count, 44u);
        *(byte *) ((nint) self + 4) = (byte) (Is3D ? 1 : 0);
        *(int *) ((nint) self + 8) = Count;
        *(int *) ((nint) self + 12) = 0;
        var made = DSoundBufferCreate((DSoundBuffer*) *(int *) self, lpDS, lpWave, Is3D);
        // The loop stops at the first failure, and then the whole set, including buffers already
        // made, is released and false is returned.
        for (var i = 1; i < Count && made; i++)
        {
            made = DSoundBufferDuplicate((DSoundBuffer*) (*(int *) self + i * 44), lpDS, (DSoundBuffer*) *(int *) self);
        }
        if (!made)
        {
            DSoundBufferEXRelease(self);
        }
        return made;
    }
}
