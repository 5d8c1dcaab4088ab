// The classes and Windows / DirectX types that the program names. They stay opaque: fields are read by
// byte offset in the original 32-bit layout; a size is given only where a value is copied or kept in a local.
internal struct ANI_SCRIPT { }
/// <summary>
/// Appli is empty and so one byte in C#, so it is only reached through a pointer to the 516 bytes
/// Main allocates. program.cs reads its window handle at +4, its caption at +8 and its device at
/// +52.
/// </summary>
internal struct Appli { }
internal struct BitMap { }
internal struct CBeamRifle { }
internal struct CCharSelect { }
internal struct CCharacter { }
internal struct CCloud { }
internal struct CD3DLight { }
internal struct CD3DMesh { }
internal struct CD3DMeshEx { }
internal struct CDATA_MASTER { }
internal struct CExplode { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
internal struct CFile { }
internal struct CFlush { }
internal struct CFlush2 { }
internal struct CHAR_DATA { }
internal struct CHit { }
internal struct CHit2 { }
internal struct CList { }
internal struct COL_CHECK { }
internal struct CObject { }
internal struct COption { }
internal struct CResult { }
internal struct CUSTOMVERTEX { }
/// <summary>
/// AppliInit allocates 264 bytes for a CView, and AppliRender hands the matrix at +200 to the
/// device as its projection. CObject functions take the same pointer, so a CView begins as a
/// CObject.
/// </summary>
internal struct CView { }
internal struct CWaveFile { }
internal struct CWindow { }
internal struct ColStage { }
internal struct D3AData { }
internal struct D3DAnimetion { }
internal struct D3DAnimetionEx { }
internal struct D3DAnimetionMaster { }
internal struct D3DCOLORVALUE_EX { }
/// <summary>
/// Every scene begins with an int, its scene number, which AppliReleaseScene switches on. Its size,
/// 72 to 9080 bytes, comes from the table in AppliSetScene.
/// </summary>
internal struct D3DFrame { }
internal struct D3DMeshCollision { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
internal struct D3DXCOLOR { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 2)]
internal struct D3DXFLOAT16 { }
/// <summary>
/// The 64 bytes are sixteen 4-byte floats. AppliRender keeps a view matrix in a local and passes
/// its address to SetTransform, so this size must stay.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 64)]
internal struct D3DXMATRIX { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
internal struct D3DXVECTOR2 { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
internal struct D3DXVECTOR3 { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
internal struct D3DXVECTOR4 { }
internal struct DIDATAFORMAT { }
internal struct DIDEVICEINSTANCEA { }
internal struct DIDEVICEOBJECTINSTANCEA { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
internal struct DIPROPRANGE { }
internal struct DIPROPHEADER { }
/// <summary>
/// 36 bytes holds because the format pointer takes 4 bytes, as in the 32-bit layout, ahead of the
/// 16-byte GUID.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 36)]
internal struct DSBUFFERDESC { }
internal struct DSoundBuffer { }
internal struct DSoundBufferEX { }
internal struct DirectGraphics { }
internal struct DirectInput { }
internal struct DirectSound { }
internal struct GAME_DATA { }
internal struct GameMain { }
internal struct HACCEL__ { }
internal struct HDC__ { }
internal struct HICON__ { }
internal struct HINSTANCE__ { }
internal struct HMENU__ { }
internal struct HMMIO__ { }
internal struct HRGN__ { }
internal struct HRSRC__ { }
internal struct HWND__ { }
internal struct ID3DXBaseMesh { }
internal struct ID3DXBuffer { }
internal struct ID3DXFont { }
internal struct ID3DXMesh { }
internal struct ID3DXSprite { }
internal struct IDirect3D9 { }
internal struct IDirectInput8A { }
internal struct IDirectInputDevice8A { }
internal struct IDirect3DDevice9 { }
internal struct IDirect3DSurface9 { }
internal struct IDirect3DTexture9 { }
internal struct IDirectSound { }
internal struct IDirectSound3DBuffer { }
internal struct IDirectSound8 { }
internal struct IDirectSoundBuffer8 { }
internal struct IUnknown { }
internal struct OP { }
internal struct STAGE_DATA { }
/// <summary>
/// AppliInit allocates 3044 bytes: +0 points back to the Appli, +4 holds the device, +28 the
/// frame's delta time, +1848 the scene asked for, +1852 the scene running, and +1856 the 10 frames
/// set at each switch.
/// </summary>
internal struct SYSTEM_DATA { }
internal struct SystemMenu { }
internal struct _D3A_BUFFER { }
internal struct _D3A_DATA { }
internal struct _D3DCAPS9 { }
internal struct _D3DLIGHT9 { }
internal struct _D3DMATERIAL9 { }
internal struct _D3DPRESENT_PARAMETERS_ { }
internal struct _D3DSURFACE_DESC { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
internal struct _D3DVECTOR { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 56)]
internal struct _D3DXFONT_DESCA { }
internal struct _D3DXIMAGE_INFO { }
internal struct _GUID { }
/// <summary>
/// Five 4-byte fields: chunk id, size, form type, data offset and flags.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 20)]
internal struct _MMCKINFO { }
internal struct _MMIOINFO { }
internal struct _OVERLAPPED { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct _iobuf { }
internal struct tWAVEFORMATEX { }
internal struct tagBITMAPINFO { }
/// <summary>
/// 28 bytes is the 32-bit MSG. PeekMessageA writes the window, message, wParam and lParam as four
/// ints, then the time at +16; the 8-byte point after it stays zero.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
internal struct tagMSG { }
internal struct tagPALETTEENTRY { }
/// <summary>
/// Four ints, left, top, right and bottom, in the order CreateRectRgn stores them.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
internal struct tagRECT { }
// 32-bit layout but for lpfnWndProc at +8, 8 bytes wide: a code address does not fit 4 bytes
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 52)]
internal struct tagWNDCLASSEXA { }
