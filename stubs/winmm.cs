// Stand-in for winmm.dll: the millisecond clock.
internal partial class Module
{
    public static uint timeGetTime()
    {
        return (uint) System.Environment.TickCount64;
    }
}
