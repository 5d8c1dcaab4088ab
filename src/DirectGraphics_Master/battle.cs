// The battle: GameMain with the stage, the characters and their effect lists.
// GameMain (72 bytes): +4 GAME_DATA*, +8 character count, +12 battle time, +24 ColStage*, +28 characters [10].
// ColStage (316 bytes): +0 collision meshes, +8 their count, +12 master, +52 mesh, +136 light, +252 matrix.
// CList (an effect, and CCharacter's base): +0 class number (1 CCloud, 2 CFlush, 3 CFlush2, 4 CHit, 5 CHit2,
// 6 CExplode, 7 CBeamRifle), +4 the next in its list, +8 GAME_DATA*, +20 state (0 ended), +32 matrix,
// +96 position, +108 count, +112 value, +116 index; an effect's four vertices (xyz, colour, uv: 24 bytes each)
// at +196 (CCloud, CExplode), +200 (CFlush, CFlush2, CHit, CHit2) or +192 (CBeamRifle).
// CCharacter (1932 bytes): +20 state, +32 world matrix, +192 master, +508 controller (0-3 pad, 10 CPU),
// +512 team, +516 character, +524 effect list, +548 target, +1668 buttons [20], +1688 hold times [20].
internal partial class Module
{
    // the battle time, in frame-speed units, after which the result follows
    const float GameMainBattleTime = 300f;

    // GameMain::Init: the stage, and a character for each SYSTEM_DATA entry with one (+2924: character,
    // controller, team), in a row; each targets the first character of another team, else itself
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool GameMainInit(GameMain* self, SYSTEM_DATA* System)
    {
        var device = (IDirect3DDevice9*) *(int *) ((nint) System + 4);
        *(int *) ((nint) self + 4) = (int) GameDataCtor((GAME_DATA*) @new(20u));
        var stage = (ColStage*) @new(316u);
        // Zeroed before any load: CD3DMeshLoad and the master's load release their fields first,
        // so those fields must read as empty.
        memset(stage, 0, 316u);
        D3DAnimetionMasterCtor((D3DAnimetionMaster*) ((nint) stage + 12));
        CD3DLightSetDirectional((CD3DLight*) ((nint) stage + 136), 0f, -1f, 1f);
        D3DXMatrixIdentity((D3DXMATRIX*) ((nint) stage + 252));
        *(int *) ((nint) self + 24) = (int) stage;
        // The stage is already stored at +24, so GameMainRelease frees it even when a load below
        // fails and false returns.
        fixed (byte* mesh = "data/stage.x\0"u8, model = "data/stage.d3a\0"u8)
        {
            if (!CD3DMeshLoad((CD3DMesh*) ((nint) stage + 52), device, (sbyte*) mesh) || !D3DAnimetionMasterLoad((D3DAnimetionMaster*) ((nint) stage + 12), device, (sbyte*) model))
            {
                return false;
            }
        }
        // There are ten slots of 12 bytes each. A zero character leaves the slot out and the array
        // packs the rest, so slot i and array index need not match.
        for (var i = 0; i < 10; i++)
        {
            var entry = (int*) ((nint) System + 2924 + i * 12);
            if (entry[0] == 0)
            {
                continue;
            }
            var character = (CCharacter*) @new(1932u);
            // Zeroed for the same reason as the stage: the master's load releases what it finds
            // first.
            memset(character, 0, 1932u);
            D3DAnimetionMasterCtor((D3DAnimetionMaster*) ((nint) character + 192));
            *(int *) ((nint) self + 28 + *(int *) ((nint) self + 8) * 4) = (int) character;
            *(int *) ((nint) self + 8) = *(int *) ((nint) self + 8) + 1;
            *(int *) ((nint) character + 508) = entry[1];
            *(int *) ((nint) character + 512) = entry[2];
            *(int *) ((nint) character + 516) = entry[0];
            // The count was raised just before, so the n-th character stands at x = 10n - 20: -10,
            // 0, 10 and 20 for four.
            D3DXMatrixTranslation((D3DXMATRIX*) ((nint) character + 32), *(int *) ((nint) self + 8) * 10f - 20f, 0f, 0f);
            // The character is stored and counted before Init, so GameMainRelease frees it if Init
            // fails.
            if (!CCharacterInit(character, System, stage))
            {
                return false;
            }
        }
        // Each character starts aimed at itself. b runs downward and the last match wins, so the
        // target is the lowest-index character of another team. With teams 0, 0, 1, both team-0
        // characters pick index 2, and index 2 picks index 0.
        for (var a = 0; a < *(int *) ((nint) self + 8); a++)
        {
            var character = *(int *) ((nint) self + 28 + a * 4);
            *(int *) (character + 548) = character;
            for (var b = *(int *) ((nint) self + 8) - 1; b >= 0; b--)
            {
                if (*(int *) (*(int *) ((nint) self + 28 + b * 4) + 512) != *(int *) (character + 512))
                {
                    *(int *) (character + 548) = *(int *) ((nint) self + 28 + b * 4);
                }
            }
        }
        return true;
    }
    // CCharacter::Init: its model; it stands (state 2)
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CCharacterInit(CCharacter* self, SYSTEM_DATA* System, ColStage* Stage)
    {
        *(int *) ((nint) self + 20) = 2;
        fixed (byte* model = "data/robot.d3a\0"u8)
        {
            return D3DAnimetionMasterLoad((D3DAnimetionMaster*) ((nint) self + 192), (IDirect3DDevice9*) *(int *) ((nint) System + 4), (sbyte*) model);
        }
    }
    // GameMain::Update: the stage, then each character's input and animation; the result after the battle time
    public static unsafe void GameMainUpdate(GameMain* self, SYSTEM_DATA* System)
    {
        // A nonzero count at System+1856 freezes the battle. It counts down one per call and
        // nothing else moves, not even the battle time.
        if (*(int *) ((nint) System + 1856) != 0)
        {
            *(int *) ((nint) System + 1856) = *(int *) ((nint) System + 1856) - 1;
        }
        else
        {
            ColStageUpdate((ColStage*) *(int *) ((nint) self + 24), System);
            for (var i = 0; i < *(int *) ((nint) self + 8); i++)
            {
                var character = (CCharacter*) *(int *) ((nint) self + 28 + i * 4);
                CCharacterUpdateInput(character, System);
                // The speed comes from System+28 every frame, the same unit the battle time grows
                // by.
                D3DAnimetionMasterSetSpeed((D3DAnimetionMaster*) ((nint) character + 192), *(float *) ((nint) System + 28));
                D3DAnimetionMasterUpdate((D3DAnimetionMaster*) ((nint) character + 192), null);
            }
            *(float *) ((nint) self + 12) += *(float *) ((nint) System + 28);
            // From 300 on, every call sets +1848 to 5, the result.
            if (*(float *) ((nint) self + 12) >= GameMainBattleTime)
            {
                *(int *) ((nint) System + 1848) = 5;
            }
        }
    }
    // GameMain::RenderAlpha: the characters' transparent parts and effects, at their matrices
    public static unsafe void GameMainRenderAlpha(GameMain* self, SYSTEM_DATA* System)
    {
        for (var i = 0; i < *(int *) ((nint) self + 8); i++)
        {
            var character = *(int *) ((nint) self + 28 + i * 4);
            // The character's world matrix goes in as both Mat and View.
            CCharacterRenderAlpha((CCharacter*) character, System, (GAME_DATA*) *(int *) ((nint) self + 4), (D3DXMATRIX*) (character + 32), (D3DXMATRIX*) (character + 32));
        }
    }
    // GameMain::Release: the characters, the stage and GAME_DATA
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool GameMainRelease(GameMain* self)
    {
        // Each character is released, then its block is deleted. The count then goes to 0, so a
        // second Release touches no character.
        for (var i = 0; i < *(int *) ((nint) self + 8); i++)
        {
            CCharacterRelease((CCharacter*) *(int *) ((nint) self + 28 + i * 4));
            delete((void*) *(int *) ((nint) self + 28 + i * 4));
        }
        *(int *) ((nint) self + 8) = 0;
        // The stage and GAME_DATA pointers are cleared after freeing, so a second Release frees
        // neither again.
        if (*(int *) ((nint) self + 24) != 0)
        {
            ColStageDelete((ColStage*) *(int *) ((nint) self + 24), 1u);
            *(int *) ((nint) self + 24) = 0;
        }
        if (*(int *) ((nint) self + 4) != 0)
        {
            GameDataDtor((GAME_DATA*) *(int *) ((nint) self + 4));
            delete((void*) *(int *) ((nint) self + 4));
            *(int *) ((nint) self + 4) = 0;
        }
        return true;
    }
    // CList::Init: the effect's game, matrix, position, count, value and index; the effect is live
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CListInit(CList* self, GAME_DATA* Game, D3DXMATRIX* pMat, D3DXVECTOR3* pVec, float Count, float Val, int Index)
    {
        *(int *) ((nint) self + 8) = (int) Game;
        // The matrix (64 bytes) and position (12) are copied, so the caller's may change
        // afterwards.
        memcpy((void*) ((nint) self + 32), pMat, 64u);
        memcpy((void*) ((nint) self + 96), pVec, 12u);
        *(float *) ((nint) self + 108) = Count;
        *(float *) ((nint) self + 112) = Val;
        *(int *) ((nint) self + 116) = Index;
        *(int *) ((nint) self + 20) = 1;
        return true;
    }
    // CList::~CList: the effect has ended
    public static unsafe void CListDtor(CList* self)
    {
        *(int *) ((nint) self + 20) = 0;
    }
    // CList::ReleaseList: deletes the effect and those after it in its list
    public static unsafe void CListReleaseList(CList* self)
    {
        while (self != null)
        {
            // The next link is read before the delete frees this node.
            var next = (CList*) *(int *) ((nint) self + 4);
            CListDelete(self, 1u);
            self = next;
        }
    }
    // CList::RenderListAlpha: each live effect in the list, its four vertices as a strip at its matrix, blended
    // by their alpha and unlit (D3DRS_LIGHTING 137, D3DRS_ALPHABLENDENABLE 27, D3DRS_SRCBLEND / DESTBLEND 19 / 20)
    public static unsafe void CListRenderListAlpha(CList* self, SYSTEM_DATA* System, GAME_DATA* Game, D3DXMATRIX* Mat, D3DXMATRIX* View)
    {
        var device = (IDirect3DDevice9*) *(int *) ((nint) System + 4);
        // Lighting goes off and blending on, with source alpha and inverse source alpha (5, 6), so
        // each vertex's own colour and alpha decide the look.
        IDirect3DDevice9SetRenderState(device, 137u, 0u);
        IDirect3DDevice9SetRenderState(device, 27u, 1u);
        IDirect3DDevice9SetRenderState(device, 19u, 5u);
        IDirect3DDevice9SetRenderState(device, 20u, 6u);
        // Ended effects (state 0) stay in the list and are only skipped; ReleaseList is what frees
        // them.
        for (; self != null; self = (CList*) *(int *) ((nint) self + 4))
        {
            if (*(int *) ((nint) self + 20) == 0)
            {
                continue;
            }
            int vertices;
            // The vertices sit at a different offset per class number; any number other than 1, 6
            // or 7 takes +200.
            switch (*(int *) self)
            {
                case 1:
                case 6:
                    vertices = 196;
                    break;
                case 7:
                    vertices = 192;
                    break;
                default:
                    vertices = 200;
                    break;
            }
            IDirect3DDevice9SetTransform(device, 256, (D3DXMATRIX*) ((nint) self + 32));
            // FVF 322 is XYZ | DIFFUSE | TEX1: 12 + 4 + 8 = 24 bytes, the stride passed below. No
            // texture is bound, so only the vertex colour shows.
            IDirect3DDevice9SetFVF(device, 322u);
            IDirect3DDevice9SetTexture(device, 0u, null);
            // A triangle strip (5) of 2 triangles uses four vertices.
            IDirect3DDevice9DrawPrimitiveUP(device, 5, 2u, (void*) ((nint) self + vertices), 24u);
        }
        // Blending goes off and lighting back on for what draws next; the blend factors stay as
        // set.
        IDirect3DDevice9SetRenderState(device, 27u, 0u);
        IDirect3DDevice9SetRenderState(device, 137u, 1u);
    }
    public static unsafe void ColStageDtor(ColStage* self)
    {
        ColStageRelease(self);
    }
    public static unsafe void* D3DMeshCollisionDelete(D3DMeshCollision* self, uint flags)
    {
        // Runs the destructors of the 20-byte elements in reverse, using the count stored at self
        // - 4 as NewArray does. Flag bit 0 also frees the block, whose start is returned.
        for (var i = *(int *) ((nint) self - 4) - 1; i >= 0; i--)
        {
            D3DMeshCollisionDtor((D3DMeshCollision*) ((nint) self + i * 20));
        }
        if ((flags & 1) != 0u)
        {
            delete((void*) ((nint) self - 4));
        }
        return (void*) ((nint) self - 4);
    }
}
