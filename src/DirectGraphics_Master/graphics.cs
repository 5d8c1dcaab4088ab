// Meshes, lights, text and the keyframe animation family.
internal partial class Module
{
    // CD3DMesh::Draw
    public static unsafe void ajs(CD3DMesh* self, IDirect3DDevice9* lpDev, byte Mode, D3DXMATRIX* lpMat)
    {
        throw new System.NotImplementedException();
    }
    // CD3DMesh::Release
    public static unsafe void ajr(CD3DMesh* self)
    {
        throw new System.NotImplementedException();
    }
    // CD3DMeshEx::Release
    public static unsafe void ajz(CD3DMeshEx* self)
    {
        throw new System.NotImplementedException();
    }
    // CD3DMeshEx::`vector deleting destructor'
    public static unsafe void* aih(CD3DMeshEx* self, uint flags)
    {
        throw new System.NotImplementedException();
    }
    // CD3DLight::Apply
    public static unsafe void ajl(CD3DLight* self, IDirect3DDevice9* lpDev)
    {
        throw new System.NotImplementedException();
    }
    // DirectGraphics::DrawText
    public static unsafe void afl(DirectGraphics* self, int x, int y, sbyte* str, int len, uint color)
    {
        throw new System.NotImplementedException();
    }
    // D3DAnimetion::Render
    public static unsafe void ahw(D3DAnimetion* self, IDirect3DDevice9* lpDev, CD3DMeshEx* lpMesh, float Time, D3DXMATRIX Mat)
    {
        throw new System.NotImplementedException();
    }
    // D3DAnimetion::RenderEx
    public static unsafe void ahx(D3DAnimetion* self, IDirect3DDevice9* lpDev, CD3DMeshEx* lpMesh, float Time, D3DXMATRIX Mat)
    {
        throw new System.NotImplementedException();
    }
    // D3DAnimetion::`vector deleting destructor'
    public static unsafe void* aht(D3DAnimetion* self, uint flags)
    {
        throw new System.NotImplementedException();
    }
    // D3AData::`vector deleting destructor'
    public static unsafe void* aip(D3AData* self, uint flags)
    {
        throw new System.NotImplementedException();
    }
    // D3DAnimetionMaster::SetAnimetion
    public static unsafe void ait(D3DAnimetionMaster* self, uint No, float Frame, float Blend, byte Mode)
    {
        throw new System.NotImplementedException();
    }
    // D3DAnimetionMaster::Update
    public static unsafe int aiu(D3DAnimetionMaster* self, D3DXMATRIX* pMat)
    {
        throw new System.NotImplementedException();
    }
    // D3DAnimetionMaster::Render
    public static unsafe void aix(D3DAnimetionMaster* self, IDirect3DDevice9* lpDev, D3DXMATRIX* pMat, uint Pass)
    {
        throw new System.NotImplementedException();
    }
}
