// The program's start.
internal partial class Module
{
    public static int Main()
    {
        throw new System.NotImplementedException();
    }
}
