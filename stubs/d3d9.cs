// Stand-in for d3d9.dll: a renderer that draws nothing. The device keeps its state and, at Present, prints
// the frame's draws when they differ from the last frame printed ("frame <n>", then a line a draw), pacing
// Present to a 60 Hz display. Objects live in the arena, +0 their reference count:
// IDirect3DDevice9 {+4 window, +8 width, +12 height, +16 windowed, +20 in scene, +24 FVF, +28 texture,
// +32 light 0 enabled, +36 world, +100 view, +164 projection, +228 light 0 (D3DLIGHT9), +332 material,
// +400 render states [256], +1424 frames presented}; IDirect3DSurface9 {+4 width, +8 height}.
internal partial class Module
{
    public static System.Collections.Generic.List<string> FrameDraws = new System.Collections.Generic.List<string>();
    static System.Collections.Generic.List<string> FramePrinted = new System.Collections.Generic.List<string>();
    static long FrameVsync;

    public static unsafe void* StandInObject(uint size)
    {
        var self = malloc(size);
        memset(self, 0, size);
        *(int *) self = 1;
        return self;
    }
    public static unsafe int StandInRelease(void* self)
    {
        *(int *) self = *(int *) self - 1;
        var count = *(int *) self;
        if (count == 0)
        {
            free(self);
        }
        return count;
    }
    public static unsafe sbyte* StandInString(sbyte* text)
    {
        var copy = (sbyte*) malloc(strlen(text) + 1);
        lstrcpyA(copy, text);
        return copy;
    }
    public static unsafe string StandInAt(IDirect3DDevice9* self, int count)
    {
        var world = (float*) ((nint) self + 36);
        var at = "";
        for (var i = 0; i < count; i++)
        {
            at += " " + (world[12 + i] + 0f).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
        }
        return at;
    }
    /// <summary>
    /// SDKVersion is ignored and creation always succeeds here, unlike d3d9, which returns null
    /// when the version does not match D3D_SDK_VERSION.
    /// </summary>
    public static unsafe IDirect3D9* Direct3DCreate9(uint SDKVersion)
    {
        return (IDirect3D9*) StandInObject(4u);
    }
    public static unsafe uint IDirect3D9Release(IDirect3D9* self)
    {
        return (uint) StandInRelease(self);
    }
    /// <summary>
    /// Only the device type and the adapter are filled in and every capability reads as zero,
    /// unlike d3d9, which reports the adapter's real capabilities.
    /// </summary>
    public static unsafe int IDirect3D9GetDeviceCaps(IDirect3D9* self, uint Adapter, int DeviceType, _D3DCAPS9* pCaps)
    {
        memset(pCaps, 0, 304u);
        *(int *) pCaps = DeviceType;
        *(uint *) ((nint) pCaps + 4) = Adapter;
        return 0;
    }
    public static unsafe int IDirect3D9CreateDevice(IDirect3D9* self, uint Adapter, int DeviceType, HWND__* hFocusWindow, uint BehaviorFlags, _D3DPRESENT_PARAMETERS_* pPresentationParameters, IDirect3DDevice9** ppReturnedDeviceInterface)
    {
        var device = (IDirect3DDevice9*) StandInObject(1428u);
        *(int *) ((nint) device + 4) = (int) hFocusWindow;
        D3DXMatrixIdentity((D3DXMATRIX*) ((nint) device + 36));
        D3DXMatrixIdentity((D3DXMATRIX*) ((nint) device + 100));
        D3DXMatrixIdentity((D3DXMATRIX*) ((nint) device + 164));
        *ppReturnedDeviceInterface = device;
        return IDirect3DDevice9Reset(device, pPresentationParameters);
    }
    public static unsafe uint IDirect3DDevice9Release(IDirect3DDevice9* self)
    {
        return (uint) StandInRelease(self);
    }
    /// <summary>
    /// Only the width, height and windowed flag are taken and success is always returned, where a
    /// real device checks the parameters and can fail.
    /// </summary>
    public static unsafe int IDirect3DDevice9Reset(IDirect3DDevice9* self, _D3DPRESENT_PARAMETERS_* pPresentationParameters)
    {
        *(int *) ((nint) self + 8) = *(int *) pPresentationParameters;
        *(int *) ((nint) self + 12) = *(int *) ((nint) pPresentationParameters + 4);
        *(int *) ((nint) self + 16) = *(int *) ((nint) pPresentationParameters + 32);
        return 0;
    }
    /// <summary>
    /// Each call makes a new surface, where d3d9 hands back the device's same back buffer with its
    /// reference count raised.
    /// </summary>
    public static unsafe int IDirect3DDevice9GetBackBuffer(IDirect3DDevice9* self, uint iSwapChain, uint iBackBuffer, int Type, IDirect3DSurface9** ppBackBuffer)
    {
        *ppBackBuffer = (IDirect3DSurface9*) StandInObject(12u);
        *(int *) ((nint) (*ppBackBuffer) + 4) = *(int *) ((nint) self + 8);
        *(int *) ((nint) (*ppBackBuffer) + 8) = *(int *) ((nint) self + 12);
        return 0;
    }
    // D3DFMT_X8R8G8B8, D3DRTYPE_SURFACE, D3DUSAGE_RENDERTARGET, D3DPOOL_DEFAULT, no multisampling
    public static unsafe int IDirect3DSurface9GetDesc(IDirect3DSurface9* self, _D3DSURFACE_DESC* pDesc)
    {
        memset(pDesc, 0, 32u);
        *(int *) pDesc = 22;
        *(int *) ((nint) pDesc + 4) = 1;
        *(int *) ((nint) pDesc + 8) = 1;
        *(int *) ((nint) pDesc + 24) = *(int *) ((nint) self + 4);
        *(int *) ((nint) pDesc + 28) = *(int *) ((nint) self + 8);
        return 0;
    }
    public static unsafe uint IDirect3DSurface9Release(IDirect3DSurface9* self)
    {
        return (uint) StandInRelease(self);
    }
    public static unsafe int IDirect3DDevice9Clear(IDirect3DDevice9* self, uint Count, void* pRects, uint Flags, uint Color, float Z, uint Stencil)
    {
        return 0;
    }
    public static unsafe int IDirect3DDevice9BeginScene(IDirect3DDevice9* self)
    {
        *(int *) ((nint) self + 20) = 1;
        return 0;
    }
    public static unsafe int IDirect3DDevice9EndScene(IDirect3DDevice9* self)
    {
        *(int *) ((nint) self + 20) = 0;
        return 0;
    }
    public static unsafe int IDirect3DDevice9Present(IDirect3DDevice9* self, tagRECT* pSourceRect, tagRECT* pDestRect, HWND__* hDestWindowOverride, void* pDirtyRegion)
    {
        *(int *) ((nint) self + 1424) = *(int *) ((nint) self + 1424) + 1;
        if (!System.Linq.Enumerable.SequenceEqual(FrameDraws, FramePrinted))
        {
            System.Console.Out.Write("frame " + *(int *) ((nint) self + 1424) + "\n");
            foreach (var draw in FrameDraws)
            {
                System.Console.Out.Write(draw + "\n");
            }
            FramePrinted = new System.Collections.Generic.List<string>(FrameDraws);
        }
        FrameDraws.Clear();
        var now = System.Diagnostics.Stopwatch.GetTimestamp();
        if (FrameVsync > now)
        {
            System.Threading.Thread.Sleep((int) ((FrameVsync - now) * 1000 / System.Diagnostics.Stopwatch.Frequency));
        }
        FrameVsync = System.Math.Max(FrameVsync, now) + System.Diagnostics.Stopwatch.Frequency / 60;
        return 0;
    }
    // D3DTS_VIEW 2, D3DTS_PROJECTION 3, D3DTS_WORLD 256
    public static unsafe int IDirect3DDevice9SetTransform(IDirect3DDevice9* self, int State, D3DXMATRIX* pMatrix)
    {
        memcpy((void*) ((nint) self + (State == 256 ? 36 : (State == 2 ? 100 : 164))), pMatrix, 64u);
        return 0;
    }
    public static unsafe int IDirect3DDevice9SetLight(IDirect3DDevice9* self, uint Index, _D3DLIGHT9* pLight)
    {
        // Lights other than index 0 are dropped in this stub, while d3d9 keeps a light at every
        // index.
        if (Index == 0u)
        {
            memcpy((void*) ((nint) self + 228), pLight, 104u);
        }
        return 0;
    }
    public static unsafe int IDirect3DDevice9LightEnable(IDirect3DDevice9* self, uint Index, int Enable)
    {
        if (Index == 0u)
        {
            *(int *) ((nint) self + 32) = Enable;
        }
        return 0;
    }
    public static unsafe int IDirect3DDevice9SetRenderState(IDirect3DDevice9* self, uint State, uint Value)
    {
        *(uint *) ((nint) self + 400 + (State & 255u) * 4) = Value;
        return 0;
    }
    public static unsafe int IDirect3DDevice9SetMaterial(IDirect3DDevice9* self, _D3DMATERIAL9* pMaterial)
    {
        memcpy((void*) ((nint) self + 332), pMaterial, 68u);
        return 0;
    }
    public static unsafe int IDirect3DDevice9SetTexture(IDirect3DDevice9* self, uint Stage, IDirect3DTexture9* pTexture)
    {
        *(int *) ((nint) self + 28) = (int) pTexture;
        return 0;
    }
    public static unsafe int IDirect3DDevice9SetFVF(IDirect3DDevice9* self, uint FVF)
    {
        *(uint *) ((nint) self + 24) = FVF;
        return 0;
    }
    public static unsafe int IDirect3DDevice9DrawPrimitiveUP(IDirect3DDevice9* self, int PrimitiveType, uint PrimitiveCount, void* pVertexStreamZeroData, uint VertexStreamZeroStride)
    {
        FrameDraws.Add("primitive " + PrimitiveCount + " at" + StandInAt(self, 3));
        return 0;
    }
}
