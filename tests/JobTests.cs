/*
 * Drives the built PipBoy3000.dll end to end: Run feeds newline-separated input to Host.Main,
 * which turns each line into a key press or a just-pressed control plus one tick, and the tests
 * then search the console text that was written. The console streams, the current folder and
 * Game.Player are process-wide, so every run shares them.
 */
using GTA;
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class JobTests
{
    private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
    /// <summary>
    /// Four folders above the output folder; it holds src/ui_title_pipboy.png and is Run's default
    /// current folder.
    /// </summary>
    private static readonly string Root = Path.GetFullPath(Path.Combine(Bin, "../../../.."));
    private const string Light = "light Color [Green] at (0, 0, 0) range 15 intensity 1";

    /// <summary>
    /// An empty line parses as neither Keys nor Control, so it gives a tick with no input.
    /// </summary>
    private static string Run(string lines, string folder = null)
    {
        StringWriter screen = new();
        Console.SetIn(new StringReader(lines));
        Console.SetOut(screen);
        Directory.SetCurrentDirectory(folder ?? Root);
        Host.Main(new[] { Path.Combine(Bin, "PipBoy3000.dll") });
        return screen.ToString();
    }

    private static int Count(string screen, string text) => Regex.Matches(screen, Regex.Escape(text)).Count;

    [Fact]
    public void StartBuildsTheMenu()
    {
        string screen = Run("K\nJ\n");
        string banner = Regex.Match(screen, "menu (.*): PIP-BOY 3000").Groups[1].Value;
        Assert.Equal(File.ReadAllBytes(Root + "/src/ui_title_pipboy.png"), File.ReadAllBytes(banner));
        Assert.Contains(" > Health Status\n   Armor Status\n   Check current health stats.\n   [SelectWeapon] Pip-Boy Light\n", screen);
    }

    [Fact]
    public void KeysComeFromTheIniAndDefaultToKAndJ()
    {
        string folder = Directory.CreateDirectory(Path.GetTempPath() + Guid.NewGuid() + "/scripts").Parent.FullName;
        Assert.Contains("created", Run("K\n", folder));
        File.WriteAllText(folder + "/scripts/PipBoy3000.ini", "[Controls]\nEquipPipBoy=L\n");
        Assert.DoesNotContain("created", Run("K\n", folder));
        Assert.Contains("PIP-BOY 3000", Run("L\nJ\n", folder));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void EquipKeyAttachesTheDeviceAndRemovesItWithTheLightAndMenu()
    {
        string screen = Run("K\nJ\nSelectWeapon\n\nK\n\n");
        // Handles keep counting up across runs in one process, so the prop's name is read from the
        // output rather than fixed.
        string prop = Regex.Match(screen, @"(Prop \d+) created: prop_cs_cashenvelope at \(0, 0, 0\)").Groups[1].Value;
        Assert.Contains($"native SET_ENTITY_PROOFS({prop}, True, True, True, True, True, True, True, True)", screen);
        Assert.Contains($"native GET_PED_BONE_INDEX({Game.Player.Character.Handle}, 61007)", screen);
        // Bone 0 because Function.Call<T> returns default for GET_PED_BONE_INDEX.
        Assert.Contains($"{prop} attached to {Game.Player.Character} bone 0 offset (0.03, 0.005, 0.03) rotation (170, 0, 0)", screen);
        Assert.Contains(prop + " deleted", screen);
        Assert.Equal(1, Count(screen, Light));
        Assert.Equal(4, Count(screen, "PIP-BOY 3000"));
    }

    [Fact]
    public void MenuKeyOpensTheMenuOnlyWithTheDeviceAndCancelClosesIt()
    {
        // After K, J opens the menu and that tick prints it; on the FrontendCancel tick Process
        // hides it before printing, so the title shows once.
        Assert.Equal(1, Count(Run("J\nK\nJ\nFrontendCancel\n\n"), "PIP-BOY 3000"));
    }

    [Fact]
    public void HealthStatusShowsHealth()
    {
        Assert.Contains("subtitle Health: 200/200 (2500 ms)", Run("K\nJ\nFrontendAccept\n"));
    }

    [Fact]
    public void ArmorStatusShowsArmorReachedUpAround()
    {
        // With two items, FrontendUp from index 0 gives (0 + 2 - 1) % 2 = 1, which is Armor
        // Status, and Ped's Armor starts at 0.
        Assert.Contains("subtitle Armor: 0 (2500 ms)", Run("K\nJ\nFrontendUp\nFrontendAccept\n"));
    }

    [Fact]
    public void SelectWeaponTogglesTheLightOnlyWhileTheMenuIsOpen()
    {
        Assert.Equal(2, Count(Run("K\nJ\nSelectWeapon\n\nSelectWeapon\n\n"), Light));
        Assert.Equal(0, Count(Run("K\nSelectWeapon\n\nJ\nFrontendCancel\nSelectWeapon\n\n"), Light));
    }
}
