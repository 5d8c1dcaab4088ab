// The window and DirectGraphics's main loop.
internal partial class Module
{
    // DirectGraphics::Run
    public static unsafe int afe(DirectGraphics* self)
    {
        throw new System.NotImplementedException();
    }
    // DirectGraphics::ChangeFullScreen
    public static unsafe void afg(DirectGraphics* self)
    {
        throw new System.NotImplementedException();
    }
    // DirectGraphics::SetWindowSize
    public static unsafe void afh(DirectGraphics* self, ushort Width, ushort Height)
    {
        throw new System.NotImplementedException();
    }
}
