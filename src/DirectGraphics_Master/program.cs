// The program's start, the Appli's frame and the scene manager.
// Appli (516 bytes): a DirectGraphics, then +496 DirectInput*, +500 DirectSound*, +504 SYSTEM_DATA*,
// +508 the scene (a D3DFrame whose +0 is its scene number), +512 the camera (CView).
internal partial class Module
{
    // the start: the Appli with its window, device, input and sound, then its main loop
    public static unsafe int Main()
    {
        // AppliCtor zeroes all 516 bytes, so the pointers at +496 to +512 start null and
        // AppliRelease can run even after an Init that stopped partway.
        var appli = AppliCtor((Appli*) @new(516u));
        var result = 1;
        fixed (byte* name = "DirectGraphics_Master\0"u8)
        {
            // The 22-byte block holds the 21 characters of the name and its terminator. When Init
            // fails, the result stays 1 and the main loop never runs.
            if (AppliInit(appli, GetModuleHandleA(null), lstrcpyA((sbyte*) @new(22u), (sbyte*) name)))
            {
                result = AppliRun(appli);
            }
        }
        AppliRelease(appli);
        delete(appli);
        return result;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe Appli* AppliCtor(Appli* self)
    {
        memset(self, 0, 516u);
        return self;
    }
    // Appli::Init: a 640x480 window and its device, DirectInput, DirectSound, the camera, SYSTEM_DATA, rand
    // seeded by the time, 60 frames a second, and the opening
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool AppliInit(Appli* self, HINSTANCE__* hInstance, sbyte* Title)
    {
        // The Appli pointer is cast to CWindow and DirectGraphics, so both begin at its offset 0.
        // The || stops at the first failure, and returning here leaves input, sound, camera and
        // SYSTEM_DATA null.
        if (!CWindowCreate((CWindow*) self, hInstance, Title, 640, 480) || !DirectGraphicsOnCreate((DirectGraphics*) self) || !DirectGraphicsInitDevice((DirectGraphics*) self, 640, 480))
        {
            return false;
        }
        *(int *) ((nint) self + 496) = (int) DirectInputCtor((DirectInput*) @new(4684u));
        // +4 is the window handle; the same value goes to DirectSound, MessageBoxA and
        // DestroyWindow.
        DirectInputCreate((DirectInput*) *(int *) ((nint) self + 496), hInstance, (HWND__*) *(int *) ((nint) self + 4));
        *(int *) ((nint) self + 500) = (int) DirectSoundCtor((DirectSound*) @new(16u));
        DirectSoundCreate((DirectSound*) *(int *) ((nint) self + 500), (HWND__*) *(int *) ((nint) self + 4));
        var camera = (CView*) @new(264u);
        memset(camera, 0, 264u);
        CObjectResetMatrix((CObject*) camera);
        *(float *) ((nint) camera + 56) = 5f;
        *(float *) ((nint) camera + 60) = -30f;
        *(int *) ((nint) self + 512) = (int) camera;
        // SYSTEM_DATA is the block every scene receives: zeroed, its +0 points back to the Appli
        // and its +4 copies the device from +52, so it can only be made after InitDevice.
        var system = (SYSTEM_DATA*) @new(3044u);
        memset(system, 0, 3044u);
        *(int *) system = (int) self;
        *(int *) ((nint) system + 4) = *(int *) ((nint) self + 52);
        *(int *) ((nint) system + 1840) = 6;
        *(int *) ((nint) self + 504) = (int) system;
        srand((uint) time(null));
        DirectGraphicsSetFps((DirectGraphics*) self, 60);
        DirectGraphicsSetClearColor((DirectGraphics*) self, 0, 0, 64);
        // The first scene comes last, once SYSTEM_DATA and the camera exist. A scene that fails to
        // load destroys the window, but Init still returns true, so the run ends through the
        // window.
        AppliSetScene(self, 0);
        return true;
    }
    // Appli::Release: what Init made
    public static unsafe void AppliRelease(Appli* self)
    {
        // The scene goes first, while the SYSTEM_DATA and devices it was given still exist;
        // DirectGraphicsRelease comes last.
        AppliReleaseScene(self);
        // No check is needed here: SYSTEM_DATA is null only after a failed Init, and deleting null
        // does nothing.
        delete((void*) *(int *) ((nint) self + 504));
        if (*(int *) ((nint) self + 512) != 0)
        {
            CViewDtor((CView*) *(int *) ((nint) self + 512));
            delete((void*) *(int *) ((nint) self + 512));
        }
        if (*(int *) ((nint) self + 500) != 0)
        {
            DirectSoundDtor((DirectSound*) *(int *) ((nint) self + 500));
            delete((void*) *(int *) ((nint) self + 500));
        }
        if (*(int *) ((nint) self + 496) != 0)
        {
            DirectInputDtor((DirectInput*) *(int *) ((nint) self + 496));
            delete((void*) *(int *) ((nint) self + 496));
        }
        DirectGraphicsRelease((DirectGraphics*) self);
        // The 20 bytes are the five pointers +496 to +512, so a second call finds them null and
        // frees nothing twice.
        memset((void*) ((nint) self + 496), 0, 20u);
    }
    // releases and frees the scene
    public static unsafe void AppliReleaseScene(Appli* self)
    {
        var scene = (D3DFrame*) *(int *) ((nint) self + 508);
        if (scene == null)
        {
            return;
        }
        // The number at the scene's +0 picks its Release. 2 has no case here and, like any number
        // above 5, goes to D3DFrameRelease.
        switch (*(int *) scene)
        {
            case 0:
                OPRelease((OP*) scene);
                break;
            case 1:
                SystemMenuRelease((SystemMenu*) scene);
                break;
            case 3:
                COptionRelease((COption*) scene);
                break;
            case 4:
                GameMainRelease((GameMain*) scene);
                break;
            case 5:
                CResultRelease((CResult*) scene);
                break;
            default:
                D3DFrameRelease(scene);
                break;
        }
        // +508 is cleared after the free, so AppliSetScene and AppliRelease can call this again
        // without freeing the scene a second time.
        delete(scene);
        *(int *) ((nint) self + 508) = 0;
    }
    // the scene switch: the old scene released, scene No made and initialised; the scenes then ignore input
    // for 10 frames. A scene that cannot load ends the program.
    public static unsafe void AppliSetScene(Appli* self, int No)
    {
        var system = (SYSTEM_DATA*) *(int *) ((nint) self + 504);
        AppliReleaseScene(self);
        uint size;
        // Each scene's block size: for example, 2 gets 9080 bytes, while 5 and any other number
        // fall to the default 412.
        switch (No)
        {
            case 0:
                size = 416u;
                break;
            case 1:
                size = 492u;
                break;
            case 2:
                size = 9080u;
                break;
            case 3:
                size = 1780u;
                break;
            case 4:
                size = 72u;
                break;
            default:
                size = 412u;
                break;
        }
        var scene = (D3DFrame*) @new(size);
        // Each Init gets zeroed memory. The number at +0 is what AppliReleaseScene later switches
        // on, and +1848 and +1852 both become No, so AppliUpdate sees no switch pending.
        memset(scene, 0, size);
        *(int *) scene = No;
        *(int *) ((nint) self + 508) = (int) scene;
        *(int *) ((nint) system + 1848) = No;
        *(int *) ((nint) system + 1852) = No;
        *(int *) ((nint) system + 1856) = 10;
        bool loaded;
        switch (No)
        {
            case 0:
                loaded = OPInit((OP*) scene, system);
                break;
            case 1:
                loaded = SystemMenuInit((SystemMenu*) scene, system);
                break;
            case 2:
                loaded = CCharSelectInit((CCharSelect*) scene, system);
                break;
            case 3:
                loaded = COptionInit((COption*) scene, system);
                break;
            case 4:
                loaded = GameMainInit((GameMain*) scene, system);
                break;
            case 5:
                loaded = CResultInit((CResult*) scene, system);
                break;
            default:
                loaded = D3DFrameInit(scene, system);
                break;
        }
        // On failure the new scene stays at +508 and is freed later by AppliRelease. The caption
        // is the title at the Appli's +8.
        if (!loaded)
        {
            fixed (byte* text = "The scene's data could not be loaded.\0"u8)
            {
                MessageBoxA((HWND__*) *(int *) ((nint) self + 4), (sbyte*) text, (sbyte*) *(int *) ((nint) self + 8), 0u);
            }
            DestroyWindow((HWND__*) *(int *) ((nint) self + 4));
        }
    }
    // Appli::Update: the input, the scene's Update, then the scene switch when +1848 changed (-1 closes the window)
    public static unsafe void AppliUpdate(Appli* self)
    {
        var system = (SYSTEM_DATA*) *(int *) ((nint) self + 504);
        var scene = (D3DFrame*) *(int *) ((nint) self + 508);
        // DirectInput is polled and this frame's delta time is written to SYSTEM_DATA +28 before
        // SystemDataUpdateInput and the scene's Update run.
        DirectInputUpdate((DirectInput*) *(int *) ((nint) self + 496));
        *(float *) ((nint) system + 28) = DirectGraphicsGetDeltaTime((DirectGraphics*) self);
        SystemDataUpdateInput(system, (DirectInput*) *(int *) ((nint) self + 496));
        switch (*(int *) ((nint) system + 1852))
        {
            case 0:
                OPUpdate((OP*) scene, system);
                break;
            case 1:
                SystemMenuUpdate((SystemMenu*) scene, system);
                break;
            case 2:
                CCharSelectUpdate((CCharSelect*) scene, system);
                break;
            case 3:
                COptionUpdate((COption*) scene, system);
                break;
            case 4:
                GameMainUpdate((GameMain*) scene, system);
                break;
            case 5:
                CResultUpdate((CResult*) scene, system);
                break;
            default:
                D3DFrameUpdate(scene, system);
                break;
        }
        // The switch waits until the scene's Update has returned, since AppliSetScene frees that
        // scene. For example, scene 1 writes 4 to +1848; 4 differs from 1, so the menu is replaced
        // by a 72-byte GameMain.
        if (*(int *) ((nint) system + 1848) != *(int *) ((nint) system + 1852))
        {
            if (*(int *) ((nint) system + 1848) == -1)
            {
                // With -1 the scene is left in place, and AppliRelease frees it.
                DestroyWindow((HWND__*) *(int *) ((nint) self + 4));
            }
            else
            {
                AppliSetScene(self, *(int *) ((nint) system + 1848));
            }
        }
    }
    // Appli::Render: the camera (its projection from the window size, its view from its matrix), then the
    // scene's light, Render, RenderAlpha and RenderText
    public static unsafe void AppliRender(Appli* self)
    {
        var system = (SYSTEM_DATA*) *(int *) ((nint) self + 504);
        var scene = (D3DFrame*) *(int *) ((nint) self + 508);
        var camera = (CView*) *(int *) ((nint) self + 512);
        var device = (IDirect3DDevice9*) *(int *) ((nint) self + 52);
        D3DXMATRIX view;
        // The projection is rebuilt every frame from the current width and height, with angle 45
        // and clip planes 1 and 1000, so a resized window keeps its aspect.
        CViewSetProjection(camera, 45f, DirectGraphicsGetWidth((DirectGraphics*) self), DirectGraphicsGetHeight((DirectGraphics*) self), 1f, 1000f);
        // The view transform (2) is the inverse of the camera's matrix; the projection transform
        // (3) is the matrix at the camera's +200.
        CObjectGetInverse((CObject*) camera, &view);
        IDirect3DDevice9SetTransform(device, 2, &view);
        IDirect3DDevice9SetTransform(device, 3, (D3DXMATRIX*) ((nint) camera + 200));
        // There is no default: a number above 5 gets no light and no Render, and scenes 2 and 3
        // draw with the base D3DFrameRender.
        switch (*(int *) ((nint) system + 1852))
        {
            case 0:
                OPApplyLight((OP*) scene, system);
                OPRender((OP*) scene, system);
                break;
            case 1:
                SystemMenuApplyLight((SystemMenu*) scene, system);
                SystemMenuRender((SystemMenu*) scene, system);
                break;
            case 2:
                CCharSelectApplyLight((CCharSelect*) scene, system);
                D3DFrameRender(scene, system);
                break;
            case 3:
                COptionApplyLight((COption*) scene, system);
                D3DFrameRender(scene, system);
                break;
            case 4:
                GameMainApplyLight((GameMain*) scene, system);
                GameMainRender((GameMain*) scene, system);
                break;
            case 5:
                CResultApplyLight((CResult*) scene, system);
                CResultRender((CResult*) scene, system);
                break;
        }
        // Only GameMain has its own RenderAlpha and only COption its own RenderText; the other
        // scenes use the D3DFrame ones, always after the scene's Render.
        if (*(int *) ((nint) system + 1852) == 4)
        {
            GameMainRenderAlpha((GameMain*) scene, system);
        }
        else
        {
            D3DFrameRenderAlpha(scene, system);
        }
        if (*(int *) ((nint) system + 1852) == 3)
        {
            COptionRenderText((COption*) scene, system);
        }
        else
        {
            D3DFrameRenderText(scene, system);
        }
    }
}
