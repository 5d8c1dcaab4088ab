// The scenes' Inits.
// OP: +4 master, +308 light, +412 loaded. SystemMenu: +4 model, +36 background master, +76 cursor master,
// +380 light, +484 cursor, +488 loaded. CCharSelect: +268 light, +7986 choice counts [23], +8240 cursor,
// +8244 choices [23]. COption: +268 light, +372 loaded, +373 row names [4][30], +497 choice names [4][10][30],
// +1697 choice counts [4], +1701 choice widths in characters [4][10], +1744 row, +1748 choices [4],
// +1764 text x [4]. CResult: +300 light, +404 cursor, +408 loaded.
internal partial class Module
{
    // OP::Init: the opening's model, its animation 0 played once
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool OPInit(OP* self, SYSTEM_DATA* System)
    {
        D3DAnimetionMasterCtor((D3DAnimetionMaster*) ((nint) self + 4));
        // Every scene sets the same directional light, (0, -1, 1), at its own offset.
        CD3DLightSetDirectional((CD3DLight*) ((nint) self + 308), 0f, -1f, 1f);
        fixed (byte* name = "data/op.d3a\0"u8)
        {
            // The device comes from SYSTEM_DATA +4; when the load fails the flag at +412 is not
            // set.
            if (!D3DAnimetionMasterLoad((D3DAnimetionMaster*) ((nint) self + 4), (IDirect3DDevice9*) *(int *) ((nint) System + 4), (sbyte*) name))
            {
                return false;
            }
        }
        D3DAnimetionMasterSetAnimetion((D3DAnimetionMaster*) ((nint) self + 4), 0u, 0f, 0f, 4);
        *(byte *) ((nint) self + 412) = 1;
        return true;
    }
    // SystemMenu::Init: one model for both masters, the background playing animation 0 and the cursor
    // holding animation 1 at its item (frame 10 a item)
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool SystemMenuInit(SystemMenu* self, SYSTEM_DATA* System)
    {
        D3DAnimetionExCtor((D3DAnimetionEx*) ((nint) self + 4));
        D3DAnimetionMasterCtor((D3DAnimetionMaster*) ((nint) self + 36));
        D3DAnimetionMasterCtor((D3DAnimetionMaster*) ((nint) self + 76));
        CD3DLightSetDirectional((CD3DLight*) ((nint) self + 380), 0f, -1f, 1f);
        fixed (byte* name = "data/title.d3a\0"u8)
        {
            if (!D3DAnimetionExLoad((D3DAnimetionEx*) ((nint) self + 4), (IDirect3DDevice9*) *(int *) ((nint) System + 4), (sbyte*) name))
            {
                return false;
            }
        }
        // Both masters are made from the model at +4, so it has to be loaded before either Create.
        D3DAnimetionMasterCreate((D3DAnimetionMaster*) ((nint) self + 36), (D3DAnimetionEx*) ((nint) self + 4));
        D3DAnimetionMasterCreate((D3DAnimetionMaster*) ((nint) self + 76), (D3DAnimetionEx*) ((nint) self + 4));
        // The cursor starts at item 1, which is frame 10 of animation 1; the item itself is kept
        // at +484.
        D3DAnimetionMasterSetAnimetion((D3DAnimetionMaster*) ((nint) self + 76), 1u, 10f, 0f, 5);
        *(int *) ((nint) self + 484) = 1;
        *(byte *) ((nint) self + 488) = 1;
        return true;
    }
    // CCharSelect::Init: one stage; per player two teams and a character (0 takes no part, 1 the robot);
    // player 1 and the first CPU player take part, on teams 0 and 1
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CCharSelectInit(CCharSelect* self, SYSTEM_DATA* System)
    {
        CD3DLightSetDirectional((CD3DLight*) ((nint) self + 268), 0f, -1f, 1f);
        // All 23 counts become 2 first, so the single-option entries 0, 21 and 22 have to be
        // written after this fill.
        memset((void*) ((nint) self + 7986), 2, 23u);
        *(byte *) ((nint) self + 7986) = 1;
        *(byte *) ((nint) self + 7986 + 21) = 1;
        *(byte *) ((nint) self + 7986 + 22) = 1;
        *(int *) ((nint) self + 8244 + 2 * 4) = 1;
        *(int *) ((nint) self + 8244 + 10 * 4) = 1;
        *(int *) ((nint) self + 8244 + 9 * 4) = 1;
        return true;
    }
    // COption::Init: the table (a row name, then its choices), the rows 0 and 1 at the choices the flags
    // hold (bits 2 and 4: the first)
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool COptionInit(COption* self, SYSTEM_DATA* System)
    {
        CD3DLightSetDirectional((CD3DLight*) ((nint) self + 268), 0f, -1f, 1f);
        var row = 0;
        var column = 0;
        var length = 0;
        // '|' (124) ends a name and ';' (59) ends a row; every row, the last too, needs its ';' or
        // its count and x are never stored.
        fixed (byte* table = "BGM|ON|OFF;SE|ON|OFF;LEVEL|EASY|NORMAL|HARD;EXIT|RETURN;\0"u8)
        {
            // The table has to fit the arrays: at most 4 rows, 10 choices a row and 30 bytes a
            // name.
            for (var p = table; *p != 0; p++)
            {
                if (*p == 124 || *p == 59)
                {
                    // A row's own name gets no width; for "BGM|ON|OFF;" the widths are 3 and 4
                    // (length plus one) and the count is 2.
                    if (column > 0)
                    {
                        *(byte *) ((nint) self + 1701 + row * 10 + column - 1) = (byte) (length + 1);
                    }
                    column++;
                    length = 0;
                    if (*p == 59)
                    {
                        *(byte *) ((nint) self + 1697 + row) = (byte) (column - 1);
                        *(float *) ((nint) self + 1764 + row * 4) = 130f;
                        row++;
                        column = 0;
                    }
                }
                else
                {
                    *(byte *) ((nint) self + (column == 0 ? 373 + row * 30 : 497 + row * 300 + (column - 1) * 30) + length++) = *p;
                }
            }
        }
        *(int *) ((nint) self + 1748) = (*(int *) ((nint) System + 1840) & 2) != 0 ? 0 : 1;
        *(int *) ((nint) self + 1752) = (*(int *) ((nint) System + 1840) & 4) != 0 ? 0 : 1;
        *(byte *) ((nint) self + 372) = 1;
        return true;
    }
    /// <summary>
    /// CResult::Init: the light, the cursor at 1 and the loaded flag at +408; it never fails.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool CResultInit(CResult* self, SYSTEM_DATA* System)
    {
        CD3DLightSetDirectional((CD3DLight*) ((nint) self + 300), 0f, -1f, 1f);
        *(int *) ((nint) self + 404) = 1;
        *(byte *) ((nint) self + 408) = 1;
        return true;
    }
}
