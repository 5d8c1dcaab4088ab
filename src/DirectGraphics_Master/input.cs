// DirectInput: the keyboard and the pads.
internal partial class Module
{
    // DirectInput::EnumJoysticksCallback
    public static unsafe int amn(DirectInput* self, DIDEVICEINSTANCEA* pdidInstance, void* pContext)
    {
        throw new System.NotImplementedException();
    }
    // DirectInput::EnumObjectsCallback
    public static unsafe int amo(DirectInput* self, DIDEVICEOBJECTINSTANCEA* pdidoi, void* pContext)
    {
        throw new System.NotImplementedException();
    }
    // DirectInput::Release
    public static unsafe void aml(DirectInput* self)
    {
        throw new System.NotImplementedException();
    }
}
