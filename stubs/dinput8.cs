// Stand-in for dinput8.dll: the keyboard and four joysticks, read from the keys held on standard input
// (user32.cs): DirectInput key names without DIK_, and PAD1:UP ... PAD4:RIGHT (the stick) and PAD1:B0 ...
// PAD4:B15 (the buttons). A joystick's POV is centred unless InputPov says otherwise. A device is
// {+0 references, +4 0 keyboard or joystick 1-4, +8 acquired, +12 x range min, max, +20 y range min, max}.
internal partial class Module
{
    public static readonly unsafe _GUID* IID_IDirectInput8A = StandInGuid(0xBF798031u);
    public static readonly unsafe _GUID* GUID_SysKeyboard = StandInGuid(0x6F1D2B61u);
    public static readonly unsafe DIDATAFORMAT* c_dfDIKeyboard = (DIDATAFORMAT*) StandInGuid(1u);
    public static readonly unsafe DIDATAFORMAT* c_dfDIJoystick2 = (DIDATAFORMAT*) StandInGuid(2u);
    // each joystick's POV in hundredths of a degree, -1 centred
    public static int[] InputPov = { -1, -1, -1, -1 };

    static unsafe _GUID* StandInGuid(uint Data1)
    {
        var guid = (_GUID*) malloc(16u);
        memset(guid, 0, 16u);
        *(uint *) guid = Data1;
        return guid;
    }
    static int InputScanCode(string word)
    {
        var rows = new[] { "1234567890", "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM" };
        for (var row = 0; row < 4 && word.Length == 1; row++)
        {
            if (rows[row].IndexOf(word[0]) >= 0)
            {
                return new[] { 2, 16, 30, 44 }[row] + rows[row].IndexOf(word[0]);
            }
        }
        switch (word)
        {
            case "ESCAPE":
                return 1;
            case "RETURN":
                return 28;
            case "SPACE":
                return 57;
            case "UP":
                return 200;
            case "LEFT":
                return 203;
            case "RIGHT":
                return 205;
            case "DOWN":
                return 208;
        }
        return 0;
    }
    public static unsafe int DirectInput8Create(HINSTANCE__* hinst, uint dwVersion, _GUID* riidltf, void** ppvOut, IUnknown* punkOuter)
    {
        *ppvOut = StandInObject(4u);
        return 0;
    }
    public static unsafe uint IDirectInput8ARelease(IDirectInput8A* self)
    {
        return (uint) StandInRelease(self);
    }
    // GUID_SysKeyboard, or the instance of an enumerated joystick
    public static unsafe int IDirectInput8ACreateDevice(IDirectInput8A* self, _GUID* rguid, IDirectInputDevice8A** lplpDirectInputDevice, IUnknown* pUnkOuter)
    {
        var kind = *(uint *) rguid == *(uint *) GUID_SysKeyboard ? 0 : (int) *(uint *) rguid;
        if (kind < 0 || kind > 4)
        {
            return -2147221164;
        }
        var device = (IDirectInputDevice8A*) StandInObject(28u);
        *(int *) ((nint) device + 4) = kind;
        *(int *) ((nint) device + 16) = 65535;
        *(int *) ((nint) device + 24) = 65535;
        *lplpDirectInputDevice = device;
        return 0;
    }
    public static unsafe int IDirectInput8AEnumDevices(IDirectInput8A* self, uint dwDevType, delegate*<DIDEVICEINSTANCEA*, void*, int> lpCallback, void* pvRef, uint dwFlags)
    {
        // dwDevType and dwFlags are ignored and four joysticks are always reported, where
        // DirectInput lists only attached devices that match. Each instance's guidInstance starts
        // with its joystick number, which CreateDevice then takes as the device kind.
        var instance = stackalloc byte[580];
        for (var joystick = 1; joystick <= 4; joystick++)
        {
            memset(instance, 0, 580u);
            *(int *) instance = 580;
            *(int *) (instance + 4) = joystick;
            *(int *) (instance + 36) = 20;
            if (lpCallback((DIDEVICEINSTANCEA*) instance, pvRef) == 0)
            {
                break;
            }
        }
        return 0;
    }
    // the X and Y axes
    public static unsafe int IDirectInputDevice8AEnumObjects(IDirectInputDevice8A* self, delegate*<DIDEVICEOBJECTINSTANCEA*, void*, int> lpCallback, void* pvRef, uint dwFlags)
    {
        var instance = stackalloc byte[316];
        for (var axis = 0; axis < 2; axis++)
        {
            memset(instance, 0, 316u);
            *(int *) instance = 316;
            *(int *) (instance + 20) = axis * 4;
            *(int *) (instance + 24) = axis << 8 | 2;
            if (lpCallback((DIDEVICEOBJECTINSTANCEA*) instance, pvRef) == 0)
            {
                break;
            }
        }
        return 0;
    }
    // DIPROP_RANGE (4) of an axis, by its type (DIPH_BYID)
    public static unsafe int IDirectInputDevice8ASetProperty(IDirectInputDevice8A* self, _GUID* rguidProp, DIPROPHEADER* pdiph)
    {
        // Only DIPROP_RANGE is kept. Any other property gives E_NOTIMPL here, though DirectInput
        // supports others, such as the dead zone.
        if ((int) rguidProp != 4)
        {
            return -2147467263;
        }
        var axis = *(int *) ((nint) pdiph + 8) >> 8 & 65535;
        *(int *) ((nint) self + 12 + axis * 8) = *(int *) ((nint) pdiph + 16);
        *(int *) ((nint) self + 16 + axis * 8) = *(int *) ((nint) pdiph + 20);
        return 0;
    }
    public static unsafe int IDirectInputDevice8ASetDataFormat(IDirectInputDevice8A* self, DIDATAFORMAT* lpdf)
    {
        // The format is not kept: GetDeviceState lays out its data by the device kind alone, and
        // Acquire works with no format set, which DirectInput refuses.
        return 0;
    }
    public static unsafe int IDirectInputDevice8ASetCooperativeLevel(IDirectInputDevice8A* self, HWND__* hwnd, uint dwFlags)
    {
        return 0;
    }
    public static unsafe int IDirectInputDevice8AAcquire(IDirectInputDevice8A* self)
    {
        *(int *) ((nint) self + 8) = 1;
        return 0;
    }
    public static unsafe int IDirectInputDevice8AUnacquire(IDirectInputDevice8A* self)
    {
        *(int *) ((nint) self + 8) = 0;
        return 0;
    }
    public static unsafe int IDirectInputDevice8APoll(IDirectInputDevice8A* self)
    {
        return *(int *) ((nint) self + 8) != 0 ? 0 : -2147024884;
    }
    // the keyboard's 256 keys, or a joystick's DIJOYSTATE2; DIERR_NOTACQUIRED before Acquire
    public static unsafe int IDirectInputDevice8AGetDeviceState(IDirectInputDevice8A* self, uint cbData, void* lpvData)
    {
        if (*(int *) ((nint) self + 8) == 0)
        {
            return -2147024884;
        }
        var held = InputHeld;
        var kind = *(int *) ((nint) self + 4);
        memset(lpvData, 0, cbData);
        if (kind == 0)
        {
            InputPolls++;
            foreach (var word in held)
            {
                if (InputScanCode(word) != 0)
                {
                    *(byte *) ((nint) lpvData + InputScanCode(word)) = 128;
                }
            }
            return 0;
        }
        var pad = "PAD" + kind + ":";
        for (var axis = 0; axis < 2; axis++)
        {
            var min = *(int *) ((nint) self + 12 + axis * 8);
            var max = *(int *) ((nint) self + 16 + axis * 8);
            *(int *) ((nint) lpvData + axis * 4) = held.Contains(pad + (axis == 0 ? "LEFT" : "UP")) ? min : (held.Contains(pad + (axis == 0 ? "RIGHT" : "DOWN")) ? max : (min + max) / 2);
        }
        for (var i = 0; i < 4; i++)
        {
            *(int *) ((nint) lpvData + 32 + i * 4) = i == 0 ? InputPov[kind - 1] : -1;
        }
        for (var button = 0; button < 16; button++)
        {
            *(byte *) ((nint) lpvData + 48 + button) = (byte) (held.Contains(pad + "B" + button) ? 128 : 0);
        }
        return 0;
    }
    public static unsafe uint IDirectInputDevice8ARelease(IDirectInputDevice8A* self)
    {
        return (uint) StandInRelease(self);
    }
}
