// DirectInput: the keyboard and the pads, and the pads' buttons that the scenes read.
// DirectInput: +0 IDirectInput8A*, +4 keyboard, +8 keys [256], +264 pads [16], +328 their DIJOYSTATE2 [16]
// (272 bytes: +0 x, +4 y, +32 POV, +48 buttons), +4680 pad count.
internal partial class Module
{
    // the keys that also drive pad 0's buttons 0-19: the arrows, then Z X C A S D Q W E V B N F G R T
    static readonly byte[] ButtonKeys = { 200, 208, 203, 205, 44, 45, 46, 30, 31, 32, 16, 17, 18, 47, 48, 49, 33, 34, 19, 20 };

    // DirectInput::Create: the keyboard and every joystick, for the window
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool DirectInputCreate(DirectInput* self, HINSTANCE__* hInstance, HWND__* hWnd)
    {
        IDirectInput8A* input;
        // 2048 is DirectInput version 0x0800.
        if (DirectInput8Create(hInstance, 2048u, IID_IDirectInput8A, (void**) &input, null) < 0)
        {
            return false;
        }
        *(int *) self = (int) input;
        IDirectInputDevice8A* keyboard;
        // A keyboard that fails to open is left out; Update skips a null one.
        if (IDirectInput8ACreateDevice(input, GUID_SysKeyboard, &keyboard, null) >= 0)
        {
            *(int *) ((nint) self + 4) = (int) keyboard;
            IDirectInputDevice8ASetDataFormat(keyboard, c_dfDIKeyboard);
            // 6 is DISCL_FOREGROUND | DISCL_NONEXCLUSIVE, giving input only while the window is
            // active, shared with other programs.
            IDirectInputDevice8ASetCooperativeLevel(keyboard, hWnd, 6u);
            IDirectInputDevice8AAcquire(keyboard);
        }
        // Class 4 lists game controllers, and flag 1 limits it to attached ones.
        IDirectInput8AEnumDevices(input, 4u, &EnumJoysticksCallback, hWnd, 1u);
        return true;
    }
    // DirectInput::EnumJoysticksCallback: a pad for the joystick, its axes from -1000 to 1000
    public static unsafe int DirectInputEnumJoysticksCallback(DirectInput* self, DIDEVICEINSTANCEA* pdidInstance, void* pContext)
    {
        IDirectInputDevice8A* device;
        // pdidInstance +4 is guidInstance, after dwSize. A joystick that fails is passed over with
        // DIENUM_CONTINUE (1).
        if (IDirectInput8ACreateDevice((IDirectInput8A*) *(int *) self, (_GUID*) ((nint) pdidInstance + 4), &device, null) < 0)
        {
            return 1;
        }
        *(int *) ((nint) self + 264 + *(ushort *) ((nint) self + 4680) * 4) = (int) device;
        IDirectInputDevice8ASetDataFormat(device, c_dfDIJoystick2);
        IDirectInputDevice8ASetCooperativeLevel(device, (HWND__*) pContext, 6u);
        // 3 picks the axes. The count is raised only after this, since EnumObjectsCallback finds
        // this device at index count.
        IDirectInputDevice8AEnumObjects(device, &EnumObjectsCallback, pContext, 3u);
        IDirectInputDevice8AAcquire(device);
        *(ushort *) ((nint) self + 4680) = (ushort) (*(ushort *) ((nint) self + 4680) + 1);
        // Enumeration stops once 16 pads fill the array.
        return *(ushort *) ((nint) self + 4680) < 16 ? 1 : 0;
    }
    // DirectInput::EnumObjectsCallback: the axis of the pad being made ranges from -1000 to 1000
    public static unsafe int DirectInputEnumObjectsCallback(DirectInput* self, DIDEVICEOBJECTINSTANCEA* pdidoi, void* pContext)
    {
        // DIPROPRANGE: size 24, header 16, the object's type id from pdidoi +24, and how 2 =
        // DIPH_BYID.
        DIPROPRANGE range;
        *(int *) &range = 24;
        *(int *) ((nint) (&range) + 4) = 16;
        *(int *) ((nint) (&range) + 8) = *(int *) ((nint) pdidoi + 24);
        *(int *) ((nint) (&range) + 12) = 2;
        *(int *) ((nint) (&range) + 16) = -1000;
        *(int *) ((nint) (&range) + 20) = 1000;
        var device = (IDirectInputDevice8A*) *(int *) ((nint) self + 264 + *(ushort *) ((nint) self + 4680) * 4);
        // 4 is DIPROP_RANGE; a failure stops the axis enumeration (0).
        if (IDirectInputDevice8ASetProperty(device, (_GUID*) 4, (DIPROPHEADER*) &range) < 0)
        {
            return 0;
        }
        return 1;
    }
    // DirectInput::Update: the keyboard's keys and the pads' states, acquiring again what was lost
    public static unsafe void DirectInputUpdate(DirectInput* self)
    {
        var keyboard = (IDirectInputDevice8A*) *(int *) ((nint) self + 4);
        // A failed read re-acquires for the next frame and clears the keys so that none stays
        // held.
        if (keyboard != null && IDirectInputDevice8AGetDeviceState(keyboard, 256u, (void*) ((nint) self + 8)) < 0)
        {
            IDirectInputDevice8AAcquire(keyboard);
            memset((void*) ((nint) self + 8), 0, 256u);
        }
        for (var i = 0; i < *(ushort *) ((nint) self + 4680); i++)
        {
            var device = (IDirectInputDevice8A*) *(int *) ((nint) self + 264 + i * 4);
            IDirectInputDevice8APoll(device);
            if (IDirectInputDevice8AGetDeviceState(device, 272u, (void*) ((nint) self + 328 + i * 272)) < 0)
            {
                IDirectInputDevice8AAcquire(device);
                memset((void*) ((nint) self + 328 + i * 272), 0, 272u);
                // POV bytes set to 255 read as 0xFFFFFFFF, the centred value, so a lost pad shows
                // no direction.
                memset((void*) ((nint) self + 328 + i * 272 + 32), 255, 16u);
            }
        }
    }
    public static unsafe void DirectInputRelease(DirectInput* self)
    {
        for (var i = 0; i < *(ushort *) ((nint) self + 4680); i++)
        {
            // Each device is unacquired before its release. Pointers and counts are zeroed so that
            // a second Release frees nothing again.
            IDirectInputDevice8AUnacquire((IDirectInputDevice8A*) *(int *) ((nint) self + 264 + i * 4));
            IDirectInputDevice8ARelease((IDirectInputDevice8A*) *(int *) ((nint) self + 264 + i * 4));
            *(int *) ((nint) self + 264 + i * 4) = 0;
        }
        *(short *) ((nint) self + 4680) = 0;
        if (*(int *) ((nint) self + 4) != 0)
        {
            IDirectInputDevice8AUnacquire((IDirectInputDevice8A*) *(int *) ((nint) self + 4));
            IDirectInputDevice8ARelease((IDirectInputDevice8A*) *(int *) ((nint) self + 4));
            *(int *) ((nint) self + 4) = 0;
        }
        if (*(int *) self != 0)
        {
            IDirectInput8ARelease((IDirectInput8A*) *(int *) self);
            *(int *) self = 0;
        }
    }
    // the pads' buttons for the scenes: +172 pads 0-3 x 20 bytes (1 held, 2 went down this frame), +300 how
    // long each has been held in frame-speed units (+28). Pad p is joystick p: its stick past half way or its
    // POV for buttons 0-3 (up, down, left, right), its buttons 0-15 for 4-19; the keyboard also drives pad 0.
    public static unsafe void SystemDataUpdateInput(SYSTEM_DATA* self, DirectInput* lpInput)
    {
        for (var pad = 0; pad < 4; pad++)
        {
            // The stick counts past ±500 of its ±1000 range.
            var x = DirectInputGetPadX(lpInput, (byte) pad);
            var y = DirectInputGetPadY(lpInput, (byte) pad);
            var pov = (int) DirectInputGetPadPov(lpInput, (byte) pad);
            // A centred POV has the low word 0xFFFF; otherwise it counts hundredths of a degree
            // clockwise from up.
            var centred = (pov & 65535) == 65535;
            for (var button = 0; button < 20; button++)
            {
                bool held;
                switch (button)
                {
                    case 0:
                        // Each direction takes a half circle without its edges: 4500 (up-right)
                        // holds up and right, while exactly 9000 is right only.
                        held = y < -500 || !centred && (pov > 27000 || pov < 9000);
                        break;
                    case 1:
                        held = y > 500 || !centred && pov > 9000 && pov < 27000;
                        break;
                    case 2:
                        held = x < -500 || !centred && pov > 18000;
                        break;
                    case 3:
                        held = x > 500 || !centred && pov > 0 && pov < 18000;
                        break;
                    default:
                        held = DirectInputGetPadButton(lpInput, (byte) pad, (byte) (button - 4)) != 0;
                        break;
                }
                // The keyboard adds to pad 0 and never overrides a held button.
                if (pad == 0 && DirectInputGetKey(lpInput, ButtonKeys[button]) != 0)
                {
                    held = true;
                }
                var state = (byte *) ((nint) self + 172 + pad * 20 + button);
                var time = (float *) ((nint) self + 300 + (pad * 20 + button) * 4);
                // State is 3 on the first held frame (held plus went down) and 1 after that;
                // letting go clears both state and time.
                if (held)
                {
                    *state = (byte) ((*state & 1) == 0 ? 3 : 1);
                    *time += *(float *) ((nint) self + 28);
                }
                else
                {
                    *state = 0;
                    *time = 0f;
                }
            }
        }
    }
}
