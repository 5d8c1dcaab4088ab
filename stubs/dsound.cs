// Stand-in for dsound.dll: DirectSound 8 on no sound device. Buffers keep their bytes and their state and
// play nothing. IDirectSoundBuffer8 {+0 references, +4 data (+0 its references, then the bytes), +8 size,
// +12 flags, +16 playing, +20 looping, +24 play position, +28 its IDirectSound3DBuffer when DSBCAPS_CTRL3D};
// IDirectSound3DBuffer {+0 references, +4 position, +16 velocity, +28 min distance, +32 max distance}.
internal partial class Module
{
    public static readonly unsafe _GUID* IID_IDirectSound3DBuffer = StandInGuid(0x279AFA86u);

    public static unsafe int DirectSoundCreate8(_GUID* pcGuidDevice, IDirectSound8** ppDS8, IUnknown* pUnkOuter)
    {
        *ppDS8 = (IDirectSound8*) StandInObject(8u);
        return 0;
    }
    public static unsafe int IDirectSound8SetCooperativeLevel(IDirectSound8* self, HWND__* hwnd, uint dwLevel)
    {
        *(uint *) ((nint) self + 4) = dwLevel;
        return 0;
    }
    public static unsafe uint IDirectSound8Release(IDirectSound8* self)
    {
        return (uint) StandInRelease(self);
    }
    static unsafe IDirectSoundBuffer8* StandInSoundBuffer(int* data, uint size, uint flags)
    {
        var buffer = (IDirectSoundBuffer8*) StandInObject(32u);
        *data = *data + 1;
        *(int *) ((nint) buffer + 4) = (int) data;
        *(uint *) ((nint) buffer + 8) = size;
        *(uint *) ((nint) buffer + 12) = flags;
        if ((flags & 16u) != 0u)
        {
            *(int *) ((nint) buffer + 28) = (int) StandInObject(36u);
            *(float *) (*(int *) ((nint) buffer + 28) + 28) = 1f;
            *(float *) (*(int *) ((nint) buffer + 28) + 32) = 1000000000f;
        }
        return buffer;
    }
    // DSBUFFERDESC: +0 size, +4 flags, +8 bytes, +16 format
    public static unsafe int IDirectSound8CreateSoundBuffer(IDirectSound8* self, DSBUFFERDESC* pcDSBufferDesc, IDirectSoundBuffer8** ppDSBuffer, IUnknown* pUnkOuter)
    {
        var size = *(uint *) ((nint) pcDSBufferDesc + 8);
        // A zero size is refused, so a primary buffer cannot be made here, since DirectSound
        // requires size 0 and no format for one.
        if (size == 0u || *(int *) ((nint) pcDSBufferDesc + 16) == 0)
        {
            return -2147024809;
        }
        var data = (int*) malloc(size + 4u);
        memset(data, 0, size + 4u);
        *ppDSBuffer = StandInSoundBuffer(data, size, *(uint *) ((nint) pcDSBufferDesc + 4));
        return 0;
    }
    // a buffer on the same bytes
    public static unsafe int IDirectSound8DuplicateSoundBuffer(IDirectSound8* self, IDirectSoundBuffer8* pDSBufferOriginal, IDirectSoundBuffer8** ppDSBufferDuplicate)
    {
        *ppDSBufferDuplicate = StandInSoundBuffer((int*) *(int *) ((nint) pDSBufferOriginal + 4), *(uint *) ((nint) pDSBufferOriginal + 8), *(uint *) ((nint) pDSBufferOriginal + 12));
        return 0;
    }
    // IID_IDirectSound3DBuffer, for a buffer made with DSBCAPS_CTRL3D
    public static unsafe int IDirectSoundBuffer8QueryInterface(IDirectSoundBuffer8* self, _GUID* riid, void** ppvObject)
    {
        if (riid != IID_IDirectSound3DBuffer || *(int *) ((nint) self + 28) == 0)
        {
            *ppvObject = null;
            return -2147467262;
        }
        *(int *) *(int *) ((nint) self + 28) = *(int *) *(int *) ((nint) self + 28) + 1;
        *ppvObject = (void*) *(int *) ((nint) self + 28);
        return 0;
    }
    public static unsafe int IDirectSoundBuffer8Lock(IDirectSoundBuffer8* self, uint dwOffset, uint dwBytes, void** ppvAudioPtr1, uint* pdwAudioBytes1, void** ppvAudioPtr2, uint* pdwAudioBytes2, uint dwFlags)
    {
        // DSBLOCK_ENTIREBUFFER is ignored, and the lock never wraps round to the start of the
        // buffer as DirectSound's does. The part past the end is cut off and the second pointer is
        // always null.
        var size = *(uint *) ((nint) self + 8);
        if (dwOffset >= size)
        {
            return -2147024809;
        }
        *ppvAudioPtr1 = (void*) (*(int *) ((nint) self + 4) + 4 + dwOffset);
        *pdwAudioBytes1 = dwBytes < size - dwOffset ? dwBytes : size - dwOffset;
        if (ppvAudioPtr2 != null)
        {
            *ppvAudioPtr2 = null;
            *pdwAudioBytes2 = 0u;
        }
        return 0;
    }
    public static unsafe int IDirectSoundBuffer8Unlock(IDirectSoundBuffer8* self, void* pvAudioPtr1, uint dwAudioBytes1, void* pvAudioPtr2, uint dwAudioBytes2)
    {
        return 0;
    }
    // DSBPLAY_LOOPING (1)
    public static unsafe int IDirectSoundBuffer8Play(IDirectSoundBuffer8* self, uint dwReserved1, uint dwPriority, uint dwFlags)
    {
        *(int *) ((nint) self + 16) = 1;
        *(int *) ((nint) self + 20) = (int) (dwFlags & 1u);
        // Nothing plays and the position never moves, so a buffer played without looping stays
        // marked as playing until Stop, where DirectSound stops it at its end.
        return 0;
    }
    public static unsafe int IDirectSoundBuffer8Stop(IDirectSoundBuffer8* self)
    {
        *(int *) ((nint) self + 16) = 0;
        return 0;
    }
    public static unsafe int IDirectSoundBuffer8SetCurrentPosition(IDirectSoundBuffer8* self, uint dwNewPosition)
    {
        *(uint *) ((nint) self + 24) = dwNewPosition;
        return 0;
    }
    // the bytes go with the last buffer on them, the 3D buffer with its last reference
    public static unsafe uint IDirectSoundBuffer8Release(IDirectSoundBuffer8* self)
    {
        if (*(int *) self == 1)
        {
            var data = (int*) *(int *) ((nint) self + 4);
            *data = *data - 1;
            if (*data == 0)
            {
                free(data);
            }
            if (*(int *) ((nint) self + 28) != 0)
            {
                StandInRelease((void*) *(int *) ((nint) self + 28));
            }
        }
        return (uint) StandInRelease(self);
    }
    public static unsafe int IDirectSound3DBufferSetPosition(IDirectSound3DBuffer* self, float x, float y, float z, uint dwApply)
    {
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 4), x, y, z);
        return 0;
    }
    public static unsafe int IDirectSound3DBufferSetVelocity(IDirectSound3DBuffer* self, float x, float y, float z, uint dwApply)
    {
        Vector3Ctor((D3DXVECTOR3*) ((nint) self + 16), x, y, z);
        return 0;
    }
    public static unsafe int IDirectSound3DBufferSetMinDistance(IDirectSound3DBuffer* self, float flMinDistance, uint dwApply)
    {
        *(float *) ((nint) self + 28) = flMinDistance;
        return 0;
    }
    public static unsafe int IDirectSound3DBufferSetMaxDistance(IDirectSound3DBuffer* self, float flMaxDistance, uint dwApply)
    {
        *(float *) ((nint) self + 32) = flMaxDistance;
        return 0;
    }
    public static unsafe uint IDirectSound3DBufferRelease(IDirectSound3DBuffer* self)
    {
        return (uint) StandInRelease(self);
    }
}
