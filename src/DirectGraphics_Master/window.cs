// The window and DirectGraphics: its Direct3D device and its main loop.
// DirectGraphics: +4 window, +48 IDirect3D9*, +52 device, +56 D3DPRESENT_PARAMETERS (+88 windowed),
// +112 ID3DXSprite*, +116 caps, +420 ID3DXFont*, +436 back buffer description, +468/+470 size,
// +472/+476 2D scale, +484 clear colour, +488 fps, +492 frame speed.
internal partial class Module
{
    // DirectGraphics::InitDirect3D: Direct3D and its device for the window at +4, the size and a 2D scale of 1,
    // the sprite and the font
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DirectGraphicsInitDevice(DirectGraphics* self, ushort Width, ushort Height)
    {
        *(int *) ((nint) self + 48) = (int) Direct3DCreate9(32u);
        if (*(int *) ((nint) self + 48) == 0)
        {
            return false;
        }
        IDirect3D9GetDeviceCaps((IDirect3D9*) *(int *) ((nint) self + 48), 0u, 1, (_D3DCAPS9*) ((nint) self + 116));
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
        if (IDirect3D9CreateDevice((IDirect3D9*) *(int *) ((nint) self + 48), 0u, 1, (HWND__*) *(int *) ((nint) self + 4), 64u, (_D3DPRESENT_PARAMETERS_*) ((nint) self + 56), &device) < 0)
        {
            return false;
        }
        *(int *) ((nint) self + 52) = (int) device;
        IDirect3DSurface9* surface;
        IDirect3DDevice9GetBackBuffer(device, 0u, 0u, 0, &surface);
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
        D3DXCreateFontIndirectA(device, &desc, &font);
        *(int *) ((nint) self + 420) = (int) font;
        return DirectGraphicsOnInit(self);
    }
    // DirectGraphics::ReleaseDirect3D
    public static unsafe void DirectGraphicsRelease(DirectGraphics* self)
    {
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
