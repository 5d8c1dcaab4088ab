// The framework's missing members: statics, geometry helpers, CObject.
internal partial class Module
{
    // DirectGraphics::UpdateFrameTime: the time of the call before
    public static uint lastTime;
    // DirectGraphics::UpdateFrameTime: the time of this call
    public static uint nowTime;
    // DirectGraphics::UpdateFrameTime: the time of the last frame
    public static uint lastFrameTime;
    // the DirectInput that EnumJoysticksCallback and EnumObjectsCallback serve
    public static unsafe DirectInput* enumDirectInput;
    // CCharacter::UpdateInput: frames until the CPU's next move
    public static float cpuMoveTimer;
    // CCharacter::UpdateInput: frames until the CPU's next shot
    public static float cpuShotTimer;
    // CCharacter::UpdateInput: the CPU mode (0 = active)
    public static int cpuMode;

    /// <summary>
    /// Returns the angle between the two vectors in radians, 0 to pi. Both are normalised so that
    /// their dot product is the cosine.
    /// </summary>
    public static unsafe float VecRotateRadian(D3DXVECTOR3* pVec1, D3DXVECTOR3* pVec2)
    {
        D3DXVECTOR3 v1;
        D3DXVECTOR3 v2;
        D3DXVec3Normalize(&v1, pVec1);
        D3DXVec3Normalize(&v2, pVec2);
        return acosf(D3DXVec3Dot(&v1, &v2));
    }
    // CObject::GetFront: the object's facing (z) axis from its matrix at +4
    public static unsafe D3DXVECTOR3* CObjectGetFront(CObject* self, D3DXVECTOR3* pOut)
    {
        // +36 to +44 are _31 _32 _33 of the matrix at +4 (4 + 2 × 16 = 36), its third row.
        Vector3Ctor(pOut, *(float *) ((nint) self + 36), *(float *) ((nint) self + 40), *(float *) ((nint) self + 44));
        return pOut;
    }
    // CObject::~CObject: lets go of the mesh it draws
    public static unsafe void CObjectDtor(CObject* self)
    {
        *(int *) ((nint) self + 132) = 0;
    }
}
