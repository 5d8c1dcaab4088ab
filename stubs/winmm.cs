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
