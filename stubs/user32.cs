// Stand-in for user32.dll: windows on no display, their message queue, and the person at the keyboard read
// from standard input by a reader thread (README): each line is the set of keys held until the next line;
// a key going down posts WM_KEYDOWN; "menu N" posts WM_COMMAND N, "close" WM_CLOSE, as does the end of input.
// A window is {+0 style, +4 width, +8 height, +12 title}; it has no frame, so its client area is its size.
// "window "<title>" <w>x<h> windowed|fullscreen" is printed when a window is made and at SetWindowPos
// (resized, or switched by a style from SetWindowLongA: WS_POPUP is full screen).
internal partial class Module
{
    static System.Collections.Generic.Queue<int[]> MessageQueue = new System.Collections.Generic.Queue<int[]>();
    static System.Collections.Generic.Dictionary<string, nint> WindowClasses = new System.Collections.Generic.Dictionary<string, nint>();
    static System.Collections.Generic.Dictionary<int, nint> WindowProcs = new System.Collections.Generic.Dictionary<int, nint>();
    static int CursorCount;
    static unsafe HWND__* InputWindow;
    // false: no reader thread; tests hand lines to InputLine themselves
    public static bool InputFromStandardInput = true;
    public static volatile System.Collections.Generic.HashSet<string> InputHeld = new System.Collections.Generic.HashSet<string>();
    // how often the keyboard has been read: a line holds until the game has read it (at most half a second),
    // so that lines that come together are each seen
    static volatile int InputPolls;

    // one line of input: the keys held from now on, or a command
    public static unsafe void InputLine(string line)
    {
        var words = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "menu" && uint.TryParse(words[1], out var command))
        {
            PostMessageA(InputWindow, 273u, command, 0);
            return;
        }
        if (words.Length == 1 && words[0] == "close")
        {
            PostMessageA(InputWindow, 16u, 0u, 0);
            return;
        }
        var held = new System.Collections.Generic.HashSet<string>(words);
        foreach (var word in words)
        {
            if (InputVirtualKey(word) != 0 && !InputHeld.Contains(word))
            {
                PostMessageA(InputWindow, 256u, (uint) InputVirtualKey(word), 0);
            }
        }
        InputHeld = held;
    }
    static int InputVirtualKey(string word)
    {
        if (word.Length == 1 && (word[0] >= 'A' && word[0] <= 'Z' || word[0] >= '0' && word[0] <= '9'))
        {
            return word[0];
        }
        switch (word)
        {
            case "RETURN":
                return 13;
            case "ESCAPE":
                return 27;
            case "SPACE":
                return 32;
            case "LEFT":
                return 37;
            case "UP":
                return 38;
            case "RIGHT":
                return 39;
            case "DOWN":
                return 40;
        }
        return 0;
    }
    static unsafe void InputRead()
    {
        string line;
        while ((line = System.Console.In.ReadLine()) != null)
        {
            InputLine(line);
            var polls = InputPolls;
            for (var waited = 0; waited < 500 && InputPolls < polls + 2; waited++)
            {
                System.Threading.Thread.Sleep(1);
            }
        }
        InputHeld = new System.Collections.Generic.HashSet<string>();
        PostMessageA(InputWindow, 16u, 0u, 0);
    }
    static unsafe void WindowPrint(HWND__* hWnd)
    {
        System.Console.Out.Write("window \"" + new string((sbyte*) *(int *) ((nint) hWnd + 12)) + "\" " + *(int *) ((nint) hWnd + 4) + "x" + *(int *) ((nint) hWnd + 8) + ((*(uint *) hWnd & 2147483648u) != 0u ? " fullscreen" : " windowed") + "\n");
    }
    public static unsafe int PostMessageA(HWND__* hWnd, uint msg, uint wParam, int lParam)
    {
        lock (MessageQueue)
        {
            MessageQueue.Enqueue(new int[] { (int) hWnd, (int) msg, (int) wParam, lParam });
        }
        return 1;
    }
    public static unsafe void PostQuitMessage(int nExitCode)
    {
        PostMessageA(null, 18u, (uint) nExitCode, 0);
    }
    // WM_CLOSE destroys the window
    public static unsafe int DefWindowProcA(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        if (Msg == 16u)
        {
            DestroyWindow(hWnd);
        }
        return 0;
    }
    public static unsafe int PeekMessageA(tagMSG* lpMsg, HWND__* hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg)
    {
        lock (MessageQueue)
        {
            if (MessageQueue.Count == 0)
            {
                return 0;
            }
            var message = (wRemoveMsg & 1u) != 0u ? MessageQueue.Dequeue() : MessageQueue.Peek();
            memset(lpMsg, 0, 28u);
            for (var i = 0; i < 4; i++)
            {
                *(int *) ((nint) lpMsg + i * 4) = message[i];
            }
            *(uint *) ((nint) lpMsg + 16) = timeGetTime();
            return 1;
        }
    }
    public static unsafe int TranslateMessage(tagMSG* lpMsg)
    {
        return 0;
    }
    public static unsafe int DispatchMessageA(tagMSG* lpMsg)
    {
        if (!WindowProcs.TryGetValue(*(int *) lpMsg, out var proc))
        {
            return 0;
        }
        return ((delegate*<HWND__*, uint, uint, int, int>) proc)((HWND__*) *(int *) lpMsg, *(uint *) ((nint) lpMsg + 4), *(uint *) ((nint) lpMsg + 8), *(int *) ((nint) lpMsg + 12));
    }
    // tagWNDCLASSEXA: the 32-bit layout, but lpfnWndProc at +8 is 8 bytes wide (a code address does not fit 4):
    // +44 lpszClassName
    public static unsafe ushort RegisterClassExA(tagWNDCLASSEXA* lpWndClass)
    {
        WindowClasses[new string((sbyte*) *(int *) ((nint) lpWndClass + 44))] = *(nint *) ((nint) lpWndClass + 8);
        return (ushort) WindowClasses.Count;
    }
    public static unsafe int AdjustWindowRect(tagRECT* lpRect, uint dwStyle, int bMenu)
    {
        return 1;
    }
    public static unsafe HWND__ * CreateWindowExA(uint dwExStyle, sbyte* lpClassName, sbyte* lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, HWND__* hWndParent, HMENU__* hMenu, HINSTANCE__* hInstance, void* lpParam)
    {
        if (!WindowClasses.TryGetValue(new string(lpClassName), out var proc))
        {
            return null;
        }
        var hWnd = (HWND__*) malloc(16u);
        *(uint *) hWnd = dwStyle;
        *(int *) ((nint) hWnd + 4) = nWidth;
        *(int *) ((nint) hWnd + 8) = nHeight;
        *(int *) ((nint) hWnd + 12) = (int) StandInString(lpWindowName);
        WindowProcs[(int) hWnd] = proc;
        WindowPrint(hWnd);
        var first = InputWindow == null;
        InputWindow = hWnd;
        if (first && InputFromStandardInput)
        {
            new System.Threading.Thread(InputRead) { IsBackground = true }.Start();
        }
        return hWnd;
    }
    // sends WM_DESTROY
    public static unsafe int DestroyWindow(HWND__* hWnd)
    {
        if (!WindowProcs.Remove((int) hWnd, out var proc))
        {
            return 0;
        }
        ((delegate*<HWND__*, uint, uint, int, int>) proc)(hWnd, 2u, 0u, 0);
        return 1;
    }
    public static unsafe int SetWindowTextA(HWND__* hWnd, sbyte* lpString)
    {
        free((void*) *(int *) ((nint) hWnd + 12));
        *(int *) ((nint) hWnd + 12) = (int) StandInString(lpString);
        return 1;
    }
    // GWL_STYLE (-16) only
    public static unsafe int SetWindowLongA(HWND__* hWnd, int nIndex, int dwNewLong)
    {
        var old = *(int *) hWnd;
        *(int *) hWnd = dwNewLong;
        return old;
    }
    // SWP_NOSIZE (1) keeps the size
    public static unsafe int SetWindowPos(HWND__* hWnd, HWND__* hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags)
    {
        if ((uFlags & 1u) == 0u)
        {
            *(int *) ((nint) hWnd + 4) = cx;
            *(int *) ((nint) hWnd + 8) = cy;
        }
        WindowPrint(hWnd);
        return 1;
    }
    public static int ShowCursor(int bShow)
    {
        CursorCount += bShow != 0 ? 1 : -1;
        return CursorCount;
    }
    public static unsafe int MessageBoxA(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
    {
        System.Console.Error.Write(new string(lpCaption) + ": " + new string(lpText) + "\n");
        return 1;
    }
}
