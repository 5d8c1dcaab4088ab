// The window and DirectGraphics: its Direct3D device and its main loop.
// DirectGraphics: +4 window, +48 IDirect3D9*, +52 device, +56 D3DPRESENT_PARAMETERS (+88 windowed),
// +112 ID3DXSprite*, +116 caps, +420 ID3DXFont*, +436 back buffer description, +468/+470 size,
// +472/+476 2D scale, +484 clear colour, +488 fps, +492 frame speed.
internal partial class Module
{
    // the window that the window procedure serves
    static unsafe CWindow* WindowObject;

    // the window procedure: the window's messages go to the Appli
    public static unsafe int CWindowWndProc(HWND__* hWnd, uint msg, uint wParam, int lParam)
    {
        // Every message goes to the window set last by CWindowCreate, used as the Appli.
        return AppliProc((Appli*) WindowObject, hWnd, msg, wParam, lParam);
    }
    // CWindow::Create: registers the window class (named as the title) and makes the window, whose client
    // area is Width x Height; +4 the window, +8 the title, +12 the instance
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CWindowCreate(CWindow* self, HINSTANCE__* hInstance, sbyte* Title, ushort Width, ushort Height)
    {
        // Set before CreateWindowExA, which already sends messages such as WM_CREATE through the
        // procedure.
        WindowObject = self;
        tagWNDCLASSEXA wc;
        memset(&wc, 0, 52u);
        *(int *) &wc = 52;
        *(int *) ((nint) (&wc) + 4) = 3;
        *(nint *) ((nint) (&wc) + 8) = (nint) (delegate*<HWND__*, uint, uint, int, int>) &CWindowWndProc;
        *(int *) ((nint) (&wc) + 24) = (int) hInstance;
        *(int *) ((nint) (&wc) + 44) = (int) Title;
        RegisterClassExA(&wc);
        tagRECT rect;
        *(int *) &rect = 0;
        *(int *) ((nint) (&rect) + 4) = 0;
        *(int *) ((nint) (&rect) + 8) = Width;
        *(int *) ((nint) (&rect) + 12) = Height;
        // 282001408 is WS_OVERLAPPEDWINDOW | WS_VISIBLE; the rect grows by the frame, its left and
        // top going negative, so the window's size is right minus left and bottom minus top.
        AdjustWindowRect(&rect, 282001408u, 0);
        *(int *) ((nint) self + 4) = (int) CreateWindowExA(0u, Title, Title, 282001408u, 0, 0, *(int *) ((nint) (&rect) + 8) - *(int *) &rect, *(int *) ((nint) (&rect) + 12) - *(int *) ((nint) (&rect) + 4), null, null, hInstance, null);
        *(int *) ((nint) self + 8) = (int) Title;
        *(int *) ((nint) self + 12) = (int) hInstance;
        return *(int *) ((nint) self + 4) != 0;
    }
    // DirectGraphics::InitDirect3D: Direct3D and its device for the window at +4, the size and a 2D scale of 1,
    // the sprite and the font
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DirectGraphicsInitDevice(DirectGraphics* self, ushort Width, ushort Height)
    {
        *(int *) ((nint) self + 48) = (int) Direct3DCreate9(32u);
        // 32 is D3D_SDK_VERSION; without Direct3D nothing else is made.
        if (*(int *) ((nint) self + 48) == 0)
        {
            return false;
        }
        // The caps of adapter 0 on the HAL device (type 1).
        IDirect3D9GetDeviceCaps((IDirect3D9*) *(int *) ((nint) self + 48), 0u, 1, (_D3DCAPS9*) ((nint) self + 116));
        // Width x Height, X8R8G8B8, one back buffer, discarded, windowed, a 16-bit depth buffer
        memset((void*) ((nint) self + 56), 0, 56u);
        *(int *) ((nint) self + 56) = Width;
        *(int *) ((nint) self + 60) = Height;
        *(int *) ((nint) self + 64) = 22;
        *(int *) ((nint) self + 68) = 1;
        *(int *) ((nint) self + 80) = 1;
        *(int *) ((nint) self + 84) = *(int *) ((nint) self + 4);
        *(int *) ((nint) self + 88) = 1;
        *(int *) ((nint) self + 92) = 1;
        *(int *) ((nint) self + 96) = 80;
        IDirect3DDevice9* device;
        // 64 is D3DCREATE_SOFTWARE_VERTEXPROCESSING.
        if (IDirect3D9CreateDevice((IDirect3D9*) *(int *) ((nint) self + 48), 0u, 1, (HWND__*) *(int *) ((nint) self + 4), 64u, (_D3DPRESENT_PARAMETERS_*) ((nint) self + 56), &device) < 0)
        {
            return false;
        }
        *(int *) ((nint) self + 52) = (int) device;
        IDirect3DSurface9* surface;
        IDirect3DDevice9GetBackBuffer(device, 0u, 0u, 0, &surface);
        // The back buffer's own description is read, since Direct3D may size it itself (a width or
        // height of 0 in windowed mode takes the client area).
        IDirect3DSurface9GetDesc(surface, (_D3DSURFACE_DESC*) ((nint) self + 436));
        IDirect3DSurface9Release(surface);
        *(ushort *) ((nint) self + 468) = Width;
        *(ushort *) ((nint) self + 470) = Height;
        *(float *) ((nint) self + 472) = 1f;
        *(float *) ((nint) self + 476) = 1f;
        ID3DXSprite* sprite;
        D3DXCreateSprite(device, &sprite);
        *(int *) ((nint) self + 112) = (int) sprite;
        _D3DXFONT_DESCA desc;
        memset(&desc, 0, 56u);
        *(int *) &desc = 16;
        *(int *) ((nint) (&desc) + 8) = 400;
        *(int *) ((nint) (&desc) + 12) = 1;
        *(byte *) ((nint) (&desc) + 20) = 1;
        ID3DXFont* font;
        // A font 16 pixels high, of normal weight (400), with one mip level and DEFAULT_CHARSET
        // (1).
        D3DXCreateFontIndirectA(device, &desc, &font);
        *(int *) ((nint) self + 420) = (int) font;
        // OnInit comes last, so it sees the device, the sprite and the font.
        return DirectGraphicsOnInit(self);
    }
    // DirectGraphics::ReleaseDirect3D
    public static unsafe void DirectGraphicsRelease(DirectGraphics* self)
    {
        // OnDestroy runs while the device still exists; then everything goes in reverse order of
        // creation, each pointer cleared so a second call does nothing.
        DirectGraphicsOnDestroy(self);
        if (*(int *) ((nint) self + 420) != 0)
        {
            ID3DXFontRelease((ID3DXFont*) *(int *) ((nint) self + 420));
            *(int *) ((nint) self + 420) = 0;
        }
        if (*(int *) ((nint) self + 112) != 0)
        {
            ID3DXSpriteRelease((ID3DXSprite*) *(int *) ((nint) self + 112));
            *(int *) ((nint) self + 112) = 0;
        }
        if (*(int *) ((nint) self + 52) != 0)
        {
            IDirect3DDevice9Release((IDirect3DDevice9*) *(int *) ((nint) self + 52));
            *(int *) ((nint) self + 52) = 0;
        }
        if (*(int *) ((nint) self + 48) != 0)
        {
            IDirect3D9Release((IDirect3D9*) *(int *) ((nint) self + 48));
            *(int *) ((nint) self + 48) = 0;
        }
    }
    // DirectGraphics::Reset: the device again with the present parameters at +56, and its back buffer
    public static unsafe void DirectGraphicsReset(DirectGraphics* self)
    {
        // Resources in the default pool have to be let go before IDirect3DDevice9::Reset; if Reset
        // fails, OnRestore is not called and the description at +436 stays as it was.
        DirectGraphicsOnInvalidate(self);
        if (IDirect3DDevice9Reset((IDirect3DDevice9*) *(int *) ((nint) self + 52), (_D3DPRESENT_PARAMETERS_*) ((nint) self + 56)) < 0)
        {
            return;
        }
        IDirect3DSurface9* surface;
        IDirect3DDevice9GetBackBuffer((IDirect3DDevice9*) *(int *) ((nint) self + 52), 0u, 0u, 0, &surface);
        IDirect3DSurface9GetDesc(surface, (_D3DSURFACE_DESC*) ((nint) self + 436));
        IDirect3DSurface9Release(surface);
        DirectGraphicsOnRestore(self);
    }
    // DirectGraphics::Run: the messages, and between them a frame whenever one is due: the Appli's update,
    // then the scene drawn; ends with WM_QUIT's wParam
    public static unsafe int DirectGraphicsRun(DirectGraphics* self)
    {
        tagMSG msg;
        // A 1 ms timer resolution for the frame timing, undone by timeEndPeriod on leaving.
        timeBeginPeriod(1u);
        while (true)
        {
            if (PeekMessageA(&msg, null, 0u, 0u, 1u) != 0)
            {
                // 18 is WM_QUIT, which is never dispatched.
                if (*(uint *) ((nint) (&msg) + 4) == 18u)
                {
                    break;
                }
                TranslateMessage(&msg);
                DispatchMessageA(&msg);
            }
            else if (DirectGraphicsUpdateFrameTime(self) != 0)
            {
                // A frame is made only when no message is waiting and one is due.
                AppliUpdate((Appli*) self);
                var device = (IDirect3DDevice9*) *(int *) ((nint) self + 52);
                // Flags 3 clear the target and the depth buffer, to the colour at +484 and a depth
                // of 1.
                IDirect3DDevice9Clear(device, 0u, null, 3u, (uint) *(int *) ((nint) self + 484), 1f, 0u);
                IDirect3DDevice9BeginScene(device);
                AppliRender((Appli*) self);
                IDirect3DDevice9EndScene(device);
                IDirect3DDevice9Present(device, null, null, null, null);
            }
        }
        timeEndPeriod(1u);
        return *(int *) ((nint) (&msg) + 8);
    }
    // DirectGraphics::ChangeFullScreen: windowed and full screen in turn, at the same size
    public static unsafe void DirectGraphicsChangeFullScreen(DirectGraphics* self)
    {
        *(int *) ((nint) self + 88) = *(int *) ((nint) self + 88) != 0 ? 0 : 1;
        // -1879048192 is WS_POPUP | WS_VISIBLE for full screen; the windowed style is the one
        // CWindowCreate uses.
        var style = *(int *) ((nint) self + 88) != 0 ? 282001408 : -1879048192;
        SetWindowLongA((HWND__*) *(int *) ((nint) self + 4), -16, style);
        // The device is reset with the toggled Windowed flag before the window is sized.
        DirectGraphicsReset(self);
        tagRECT rect;
        *(int *) &rect = 0;
        *(int *) ((nint) (&rect) + 4) = 0;
        *(int *) ((nint) (&rect) + 8) = DirectGraphicsGetWidth(self);
        *(int *) ((nint) (&rect) + 12) = DirectGraphicsGetHeight(self);
        AdjustWindowRect(&rect, (uint) style, 0);
        // 38 is SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED; the frame change makes the new style
        // take effect.
        SetWindowPos((HWND__*) *(int *) ((nint) self + 4), null, 0, 0, *(int *) ((nint) (&rect) + 8) - *(int *) &rect, *(int *) ((nint) (&rect) + 12) - *(int *) ((nint) (&rect) + 4), 38u);
    }
    // DirectGraphics::SetWindowSize: the window and the back buffer at the size, the 2D scale against the
    // 640x480 that the game is drawn for
    public static unsafe void DirectGraphicsSetWindowSize(DirectGraphics* self, ushort Width, ushort Height)
    {
        *(ushort *) ((nint) self + 468) = Width;
        *(ushort *) ((nint) self + 470) = Height;
        *(float *) ((nint) self + 472) = Width / 640f;
        *(float *) ((nint) self + 476) = Height / 480f;
        *(int *) ((nint) self + 56) = Width;
        *(int *) ((nint) self + 60) = Height;
        // With the scale above, 1280x960 gives 2.0 by 2.0 and 800x600 gives 1.25 by 1.25; the back
        // buffer takes the new size in this Reset.
        DirectGraphicsReset(self);
        tagRECT rect;
        *(int *) &rect = 0;
        *(int *) ((nint) (&rect) + 4) = 0;
        *(int *) ((nint) (&rect) + 8) = Width;
        *(int *) ((nint) (&rect) + 12) = Height;
        AdjustWindowRect(&rect, 282001408u, 0);
        // 6 is SWP_NOMOVE | SWP_NOZORDER.
        SetWindowPos((HWND__*) *(int *) ((nint) self + 4), null, 0, 0, *(int *) ((nint) (&rect) + 8) - *(int *) &rect, *(int *) ((nint) (&rect) + 12) - *(int *) ((nint) (&rect) + 4), 6u);
    }
}
