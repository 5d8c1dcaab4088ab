// The battle: the stage, the characters and their effect lists.
internal partial class Module
{
    // CList::Init
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool aqf(CList* self, GAME_DATA* Game, D3DXMATRIX* pMat, D3DXVECTOR3* pVec, float Count, float Val, int Index)
    {
        throw new System.NotImplementedException();
    }
    // CList::~CList
    public static unsafe void aqe(CList* self)
    {
        throw new System.NotImplementedException();
    }
    // CList::ReleaseList
    public static unsafe void aqj(CList* self)
    {
        throw new System.NotImplementedException();
    }
    // CList::RenderListAlpha
    public static unsafe void aqq(CList* self, SYSTEM_DATA* System, GAME_DATA* Game, D3DXMATRIX* Mat, D3DXMATRIX* View)
    {
        throw new System.NotImplementedException();
    }
    // ColStage::~ColStage
    public static unsafe void ati(ColStage* self)
    {
        throw new System.NotImplementedException();
    }
    // D3DMeshCollision::`vector deleting destructor'
    public static unsafe void* atk(D3DMeshCollision* self, uint flags)
    {
        throw new System.NotImplementedException();
    }
}
