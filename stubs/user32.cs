// Stand-in for user32.dll: one window on no display, its message queue and its title.
internal partial class Module
{
    static System.Collections.Generic.Queue<int[]> MessageQueue = new System.Collections.Generic.Queue<int[]>();
    static int CursorCount;

    public static unsafe void PostMessageA(HWND__* hWnd, uint msg, uint wParam, int lParam)
    {
        lock (MessageQueue)
        {
            MessageQueue.Enqueue(new int[] { (int) hWnd, (int) msg, (int) wParam, lParam });
        }
    }
    public static unsafe void PostQuitMessage(int p0)
    {
        PostMessageA(null, 18u, (uint) p0, 0);
    }
    public static unsafe int DefWindowProcA(HWND__* p0, uint p1, uint p2, int p3)
    {
        return 0;
    }
    public static unsafe int SetWindowTextA(HWND__* p0, sbyte* p1)
    {
        return 1;
    }
    public static int ShowCursor(int p0)
    {
        CursorCount += p0 != 0 ? 1 : -1;
        return CursorCount;
    }
}
