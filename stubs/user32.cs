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
    public static unsafe void PostQuitMessage(int p0)
    {
        PostMessageA(null, 18u, (uint) p0, 0);
    }
    // WM_CLOSE destroys the window
    public static unsafe int DefWindowProcA(HWND__* p0, uint p1, uint p2, int p3)
    {
        if (p1 == 16u)
        {
            DestroyWindow(p0);
        }
        return 0;
    }
    public static unsafe int PeekMessageA(tagMSG* p0, HWND__* p1, uint p2, uint p3, uint p4)
    {
        lock (MessageQueue)
        {
            if (MessageQueue.Count == 0)
            {
                return 0;
            }
            var message = (p4 & 1u) != 0u ? MessageQueue.Dequeue() : MessageQueue.Peek();
            memset(p0, 0, 28u);
            for (var i = 0; i < 4; i++)
            {
                *(int *) ((nint) p0 + i * 4) = message[i];
            }
            *(uint *) ((nint) p0 + 16) = timeGetTime();
            return 1;
        }
    }
    public static unsafe int TranslateMessage(tagMSG* p0)
    {
        return 0;
    }
    public static unsafe int DispatchMessageA(tagMSG* p0)
    {
        if (!WindowProcs.TryGetValue(*(int *) p0, out var proc))
        {
            return 0;
        }
        return ((delegate*<HWND__*, uint, uint, int, int>) proc)((HWND__*) *(int *) p0, *(uint *) ((nint) p0 + 4), *(uint *) ((nint) p0 + 8), *(int *) ((nint) p0 + 12));
    }
    // tagWNDCLASSEXA: the 32-bit layout, but lpfnWndProc at +8 is 8 bytes wide (a code address does not fit 4):
    // +44 lpszClassName
    public static unsafe ushort RegisterClassExA(tagWNDCLASSEXA* p0)
    {
        WindowClasses[new string((sbyte*) *(int *) ((nint) p0 + 44))] = *(nint *) ((nint) p0 + 8);
        return (ushort) WindowClasses.Count;
    }
    public static unsafe int AdjustWindowRect(tagRECT* p0, uint p1, int p2)
    {
        return 1;
    }
    public static unsafe HWND__ * CreateWindowExA(uint p0, sbyte* p1, sbyte* p2, uint p3, int p4, int p5, int p6, int p7, HWND__* p8, HMENU__* p9, HINSTANCE__* p10, void* p11)
    {
        if (!WindowClasses.TryGetValue(new string(p1), out var proc))
        {
            return null;
        }
        var hWnd = (HWND__*) malloc(16u);
        *(uint *) hWnd = p3;
        *(int *) ((nint) hWnd + 4) = p6;
        *(int *) ((nint) hWnd + 8) = p7;
        *(int *) ((nint) hWnd + 12) = (int) StandInString(p2);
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
    public static unsafe int DestroyWindow(HWND__* p0)
    {
        if (!WindowProcs.Remove((int) p0, out var proc))
        {
            return 0;
        }
        ((delegate*<HWND__*, uint, uint, int, int>) proc)(p0, 2u, 0u, 0);
        return 1;
    }
    public static unsafe int SetWindowTextA(HWND__* p0, sbyte* p1)
    {
        free((void*) *(int *) ((nint) p0 + 12));
        *(int *) ((nint) p0 + 12) = (int) StandInString(p1);
        return 1;
    }
    // GWL_STYLE (-16) only
    public static unsafe int SetWindowLongA(HWND__* p0, int p1, int p2)
    {
        var old = *(int *) p0;
        *(int *) p0 = p2;
        return old;
    }
    // SWP_NOSIZE (1) keeps the size
    public static unsafe int SetWindowPos(HWND__* p0, HWND__* p1, int p2, int p3, int p4, int p5, uint p6)
    {
        if ((p6 & 1u) == 0u)
        {
            *(int *) ((nint) p0 + 4) = p4;
            *(int *) ((nint) p0 + 8) = p5;
        }
        WindowPrint(p0);
        return 1;
    }
    public static int ShowCursor(int p0)
    {
        CursorCount += p0 != 0 ? 1 : -1;
        return CursorCount;
    }
    public static unsafe int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3)
    {
        System.Console.Error.Write(new string(p2) + ": " + new string(p1) + "\n");
        return 1;
    }
}
