using Xunit;

public unsafe class SceneTests
{
    static Appli* appli;
    static SYSTEM_DATA* system;

    // scene No as the scene manager makes it, taking input at once
    static byte* Scene(int No)
    {
        if (appli == null)
        {
            appli = Helpers.Appli();
            system = (SYSTEM_DATA*) Helpers.IntAt(appli, 504);
        }
        Module.AppliSetScene(appli, No);
        *(int*) ((nint) system + 1856) = 0;
        return (byte*) Helpers.IntAt(appli, 508);
    }
    // the buttons going down on pad 0 this frame (pad 1 for buttons past 19)
    static void Press(params int[] buttons)
    {
        Module.memset((byte*) system + 172, 0, 80u);
        foreach (var button in buttons)
        {
            *((byte*) system + 172 + button) = 3;
        }
    }
    static int Next => Helpers.IntAt(system, 1848);

    [Fact]
    public void EveryScenesIgnoresInputWhileWaiting()
    {
        for (var no = 0; no <= 5; no++)
        {
            Scene(no);
            *(int*) ((nint) system + 1856) = 2;
            Module.InputLine("Z A S");
            Module.AppliUpdate(appli);
            Module.InputLine("");
            Assert.Equal(no, Next);
            Assert.Equal(1, Helpers.IntAt(system, 1856));
        }
    }

    [Fact]
    public void TheOpeningMovesOnAndEndsInTheTitle()
    {
        var op = Scene(0);
        var master = (D3DAnimetionMaster*) (op + 4);
        Press(14 + 20);
        *(float*) ((nint) system + 28) = 5f;
        Module.OPUpdate((OP*) op, system);
        Assert.Equal(new[] { 1, 4 }, new int[] { op[4 + 32], op[4 + 33] });
        Assert.Equal(10f, Helpers.FloatAt(op, 4 + 24));
        Press();
        for (var i = 0; i < 3; i++)
        {
            Module.OPUpdate((OP*) op, system);
        }
        Assert.Equal(0, Next);
        Module.OPUpdate((OP*) op, system);
        Assert.Equal(1, Next);
        Press(15);
        Scene(0);
        Module.OPUpdate((OP*) Helpers.IntAt(appli, 508), system);
        Assert.Equal(0, ((byte*) Helpers.IntAt(appli, 508))[4 + 32]);
    }

    [Fact]
    public void TheTitleCursorWrapsMovesItsMasterAndConfirms()
    {
        var menu = Scene(1);
        Press(0);
        Module.SystemMenuUpdate((SystemMenu*) menu, system);
        Assert.Equal(3, Helpers.IntAt(menu, 484));
        Assert.Equal(30f, Helpers.FloatAt(menu, 76 + 24));
        Press(1);
        Module.SystemMenuUpdate((SystemMenu*) menu, system);
        Assert.Equal(1, Helpers.IntAt(menu, 484));
        var confirms = new[] { 4, 7, 8 };
        for (var item = 1; item <= 3; item++)
        {
            *(int*) ((nint) system + 1848) = 1;
            *(int*) (menu + 484) = item;
            Press(confirms[item - 1] + 20);
            Module.SystemMenuUpdate((SystemMenu*) menu, system);
            Assert.Equal(new[] { 2, 3, -1 }[item - 1], Next);
        }
    }

    [Fact]
    public void OptionRowsAndChoicesWrapAndSetTheFlags()
    {
        var option = Scene(3);
        *(int*) ((nint) system + 1840) = 2;
        Press(0);
        Module.COptionUpdate((COption*) option, system);
        Assert.Equal(3, Helpers.IntAt(option, 1744));
        Press(7);
        Module.COptionUpdate((COption*) option, system);
        Assert.Equal(1, Next);
        *(int*) ((nint) system + 1848) = 3;
        foreach (var button in new[] { 1, 2, 1, 3, 8 })
        {
            Press(button);
            Module.COptionUpdate((COption*) option, system);
        }
        Assert.Equal(new[] { 1, 1, 1, 3 }, new[] { Helpers.IntAt(option, 1744), Helpers.IntAt(option, 1748), Helpers.IntAt(option, 1752), Next });
        *(float*) ((nint) system + 28) = 0f;
        Module.FrameDraws.Clear();
        Module.COptionRenderText((COption*) option, system);
        Assert.Equal("text 100 51 c86464ff BGM", Module.FrameDraws[0]);
        Assert.Equal("text 100 93 c8ffffff SE", Module.FrameDraws[3]);
        Assert.Equal("text 130 114 c86464ff ON", Module.FrameDraws[4]);
        Assert.Equal("text 175 114 c8c8c8ff OFF", Module.FrameDraws[5]);
        Assert.Equal("text 130 156 c86464ff EASY", Module.FrameDraws[7]);
        Press(4);
        Module.COptionUpdate((COption*) option, system);
        Assert.Equal(new[] { 1, 0 }, new[] { Next, Helpers.IntAt(system, 1840) });
    }

    [Fact]
    public void TheCharacterSelectWrapsStartsTheBattleAndGoesBack()
    {
        var select = Scene(2);
        Press(0);
        Module.CCharSelectUpdate((CCharSelect*) select, system);
        Assert.Equal(22, Helpers.IntAt(select, 8240));
        Press(7);
        Module.CCharSelectUpdate((CCharSelect*) select, system);
        Assert.Equal(1, Next);
        *(int*) ((nint) system + 1848) = 2;
        Press(1);
        Module.CCharSelectUpdate((CCharSelect*) select, system);
        Assert.Equal(0, Helpers.IntAt(select, 8240));
        *(int*) (select + 8240) = 3;
        Press(2);
        Module.CCharSelectUpdate((CCharSelect*) select, system);
        Assert.Equal(1, Helpers.IntAt(select, 8244 + 3 * 4));
        Press(3);
        Module.CCharSelectUpdate((CCharSelect*) select, system);
        Assert.Equal(new[] { 0, 0 }, new[] { Helpers.IntAt(select, 8244 + 3 * 4), Helpers.IntAt(select, 8244 + 4 * 4) });
        *(int*) (select + 8240) = 21;
        Press(8);
        Module.CCharSelectUpdate((CCharSelect*) select, system);
        Assert.Equal(4, Next);
        var entries = new int[30];
        System.Runtime.InteropServices.Marshal.Copy((nint) system + 2924, entries, 0, 30);
        Assert.Equal(new[] { 1, 0, 0, 0, 1, 0 }, entries[0..6]);
        Assert.Equal(new[] { 1, 10, 1, 0, 10, 0 }, entries[12..18]);
    }

    [Fact]
    public void TheResultsCursorWrapsAndItsItemsGoOnOrQuit()
    {
        var result = Scene(5);
        Press(1 + 40);
        Module.CResultUpdate((CResult*) result, system);
        Assert.Equal(2, Helpers.IntAt(result, 404));
        for (var item = 1; item <= 3; item++)
        {
            *(int*) ((nint) system + 1848) = 5;
            *(int*) (result + 404) = item;
            Press(4);
            Module.CResultUpdate((CResult*) result, system);
            Assert.Equal(new[] { 4, -1, -1 }[item - 1], Next);
        }
        Press(0);
        Module.CResultUpdate((CResult*) result, system);
        Assert.Equal(2, Helpers.IntAt(result, 404));
    }
}
