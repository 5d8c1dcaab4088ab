/*
 * Drives the whole application through scripted input lines, with Helpers.Run running the main
 * loop until it ends. The tests check that Escape, a menu command and a close request each end the
 * loop, and that window commands print and apply sizes and the fullscreen toggle. Further checks
 * cover mapping keyboard, stick, POV and pad buttons onto the pad buttons over successive updates,
 * and scene switching with its memory freed.
 */
using Xunit;

public unsafe class StartTests
{
    [Fact]
    public void EscMenuExitAndCloseEndTheMainLoop()
    {
        var appli = Helpers.Appli();
        Module.InputLine("ESCAPE");
        Assert.Equal(0, Helpers.Run(appli));
        Module.InputLine("");
        Module.InputLine("menu 40006");
        Assert.Equal(0, Helpers.Run(appli));
        Module.InputLine("close");
        Assert.Equal(0, Helpers.Run(appli));
        // The last close has already ended the loop, and DestroyWindow on that handle is expected
        // to return 0.
        Assert.Equal(0, Module.DestroyWindow((HWND__*) Helpers.IntAt(appli, 4)));
        Module.AppliRelease(appli);
    }

    [Fact]
    public void WindowCommandsSizeAndSwitchTheWindow()
    {
        var appli = Helpers.Appli();
        var graphics = (DirectGraphics*) appli;
        var output = Helpers.Output(() =>
        {
            Module.InputLine("menu 40009");
            Module.InputLine("menu 40012");
            Module.InputLine("menu 40001");
            Module.InputLine("menu 40001");
            Module.InputLine("ESCAPE");
            // Lines must be queued before Run, as the loop reads them in order and stops at
            // ESCAPE.
            Helpers.Run(appli);
        });
        // Menu 40001 given twice switches to fullscreen and then back, so the size stays 1024x768
        // both times.
        Assert.Equal("window \"Test\" 320x240 windowed\nwindow \"Test\" 1024x768 windowed\nwindow \"Test\" 1024x768 fullscreen\nwindow \"Test\" 1024x768 windowed\n", output);
        Assert.Equal(new[] { 1024, 768 }, new int[] { Module.DirectGraphicsGetWidth(graphics), Module.DirectGraphicsGetHeight(graphics) });
        Assert.Equal(new[] { 1.6f, 1.6f }, new[] { Helpers.FloatAt(appli, 472), Helpers.FloatAt(appli, 476) });
        Assert.Equal(768, Helpers.IntAt((void*) Helpers.IntAt(appli, 52), 12));
        // Message 28 with wParam 1 must set the flag at offset 44 to 1.
        Module.CWindowWndProc((HWND__*) Helpers.IntAt(appli, 4), 28u, 1u, 0);
        Assert.Equal(1, Helpers.IntAt(appli, 44));
        Assert.Equal(1, Module.CWindowSetTitle((CWindow*) appli, Helpers.Str("Renamed")));
        Assert.Equal("Renamed", new string((sbyte*) Helpers.IntAt((void*) Helpers.IntAt(appli, 4), 12)));
        Module.AppliRelease(appli);
    }

    [Fact]
    public void KeysSticksPovAndButtonsBecomeThePadsButtons()
    {
        var appli = Helpers.Appli();
        var system = (SYSTEM_DATA*) Helpers.IntAt(appli, 504);
        var input = (DirectInput*) Helpers.IntAt(appli, 496);
        *(float*) ((nint) system + 28) = 0.5f;
        var buttons = (byte*) system + 172;
        // PAD2 names pad index 1, as the pad queries below read pad 1 for LEFT and B3.
        Module.InputLine("Z PAD2:LEFT PAD2:B3");
        Module.InputPov[2] = 18000;
        Module.DirectInputUpdate(input);
        Module.SystemDataUpdateInput(system, input);
        // One input line sets four buttons to 3 on the first update, and buttons 40 and 0 stay at
        // 0.
        Assert.Equal(new byte[] { 3, 3, 3, 3, 0, 0 }, new[] { buttons[4], buttons[22], buttons[27], buttons[41], buttons[40], buttons[0] });
        Assert.Equal(0.5f, Helpers.FloatAt(system, 300 + 4 * 4));
        Assert.Equal(new[] { 4, 128, 128, -1000, 0, 18000 }, new int[] { Module.DirectInputGetPadCount(input), Module.DirectInputGetKey(input, 44), Module.DirectInputGetPadButton(input, 1, 3), Module.DirectInputGetPadX(input, 1), Module.DirectInputGetPadY(input, 1), (int) Module.DirectInputGetPadPov(input, 2) });
        Module.DirectInputUpdate(input);
        Module.SystemDataUpdateInput(system, input);
        // On the next update with the same input, the held button reads 1 instead of 3, and the
        // value at 316 has grown from 0.5 to 1.
        Assert.Equal(1, buttons[4]);
        Assert.Equal(1f, Helpers.FloatAt(system, 300 + 4 * 4));
        Module.InputLine("");
        Module.InputPov[2] = -1;
        Module.DirectInputUpdate(input);
        Module.SystemDataUpdateInput(system, input);
        // An empty line and POV -1 release everything, dropping the buttons and the value at 316
        // to 0.
        Assert.Equal(new byte[] { 0, 0, 0, 0 }, new[] { buttons[4], buttons[22], buttons[27], buttons[41] });
        Assert.Equal(0f, Helpers.FloatAt(system, 300 + 4 * 4));
        Module.AppliRelease(appli);
    }

    [Fact]
    public void TheSceneManagerSwitchesScenesAndEndsOnMinusOne()
    {
        var appli = Helpers.Appli();
        var system = (SYSTEM_DATA*) Helpers.IntAt(appli, 504);
        Assert.NotEqual(0, Helpers.IntAt((void*) Helpers.IntAt(appli, 500), 0));
        var before = Module.ArenaBlocks;
        *(int*) ((nint) system + 1848) = 3;
        Module.AppliUpdate(appli);
        Assert.Equal(new[] { 3, 3, 10 }, new[] { Helpers.IntAt((void*) Helpers.IntAt(appli, 508), 0), Helpers.IntAt(system, 1852), Helpers.IntAt(system, 1856) });
        *(int*) ((nint) system + 1848) = 0;
        Module.AppliUpdate(appli);
        // Switching to scene 0 must free every block scene 3 allocated.
        Assert.Equal(before, Module.ArenaBlocks);
        *(int*) ((nint) system + 1848) = -1;
        Module.AppliUpdate(appli);
        // A request of -1 ends the application, so Run returns 0 without queued input.
        Assert.Equal(0, Helpers.Run(appli));
        Module.AppliRelease(appli);
    }
}
