// DirectSound, wave files and sound buffers.
internal partial class Module
{
    // CWaveFile::Close
    public static unsafe int akz(CWaveFile* self)
    {
        throw new System.NotImplementedException();
    }
    // DirectSound::Release
    public static unsafe void alj(DirectSound* self)
    {
        throw new System.NotImplementedException();
    }
    // DSoundBuffer::Release
    public static unsafe void alr(DSoundBuffer* self)
    {
        throw new System.NotImplementedException();
    }
    // DSoundBuffer::`vector deleting destructor'
    public static unsafe void* ame(DSoundBuffer* self, uint flags)
    {
        throw new System.NotImplementedException();
    }
    // DSoundBuffer::SetDistance
    public static unsafe void aly(DSoundBuffer* self, float Min, float Max)
    {
        throw new System.NotImplementedException();
    }
    // DSoundBuffer::SetPosition
    public static unsafe void alx(DSoundBuffer* self, float x, float y, float z, float SpeedX, float SpeedY, float SpeedZ)
    {
        throw new System.NotImplementedException();
    }
    // DSoundBuffer::Play
    public static unsafe void alv(DSoundBuffer* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool Loop)
    {
        throw new System.NotImplementedException();
    }
}
