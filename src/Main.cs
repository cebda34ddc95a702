/*
 * A game script that attaches a small prop to the player's left forearm on one configurable key
 * and opens a NativeUI menu reporting health and armor on another. The key handler creates or
 * deletes the prop and flips IsPipBoyAttached. The per-frame tick reads that flag to force menus
 * shut when nothing is attached. It also draws a green light at the prop while IsLight is set, and
 * plays a sound once when a menu opens and once when it closes. ParseSettings runs first in the
 * constructor because the key handler parses the stored key names on every press.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using NativeUI;
using System;
using System.Windows.Forms;
using System.Media;
using System.Reflection;
using System.Drawing;

public class Main : Script
{
    private UIMenu PipBoyMainMenu;
    private NativeUI.MenuPool MenuPool = new NativeUI.MenuPool();
    /// <summary>
    /// Toggled only while the menu is visible, and cleared on detach so the tick never draws at a
    /// deleted prop.
    /// </summary>
    private bool IsLight = false;
    /// <summary>
    /// Records that the opening sound has played, so the open and close sounds each play once per
    /// menu session rather than on every tick.
    /// </summary>
    private bool IsStartEndPlayed = false;
    private bool IsPipBoyAttached = false;
    /// <summary>
    /// Key names are kept as text and converted with Enum.Parse on each key press, so a name that
    /// is not a Keys member throws there, not at load.
    /// </summary>
    private string pipBoyEquipKey;
    private string pipBoyMenuKey;
    private ScriptSettings Config;
    private Prop PipBoy;
    public Main()
    {
        // Load Config
        ParseSettings();
        // Event Handlers
        Tick += OnTick;
        KeyDown += OnKeyDown;
        KeyUp += OnKeyUp;
        // Set MainMenu
        PipBoyMainMenu = new UIMenu("", "PIP-BOY 3000", new Point(0, 0));
        PipBoyMainMenu.SetBannerType(Sprite.WriteFileFromResources(Assembly.GetExecutingAssembly(), "PipBoy3000.ui_title_pipboy.png"));
        PipBoyMainMenu.Subtitle.Color = Color.FromArgb(255, 17, 199, 93);
        MenuPool.Add(PipBoyMainMenu);
        // Remove Music
        PipBoyMainMenu.AUDIO_LIBRARY = "";
        PipBoyMainMenu.MouseEdgeEnabled = false;
        // Menu Items & Options
        UIMenuItem HealthCheck = new UIMenuItem("Health Status", "Check current health stats.");
        UIMenuItem ArmorCheck = new UIMenuItem("Armor Status", "Check current armor stats.");
        // Adding Menu Items
        PipBoyMainMenu.AddItem(HealthCheck);
        PipBoyMainMenu.AddItem(ArmorCheck);
        // Registering Events
        PipBoyMainMenu.OnItemSelect += new ItemSelectEvent(PipBoyMainMenuEventHandler);
        // Instructional Buttons
        InstructionalButton PipBoyLight = new InstructionalButton(GTA.Control.SelectWeapon, "Pip-Boy Light");
        PipBoyMainMenu.AddInstructionalButton(PipBoyLight);
        // Tick Rate
        Interval = 1;
    }
    private void ParseSettings()
    {
        Config = ScriptSettings.Load(".\\scripts\\PipBoy3000.ini");
        // Missing entries fall back to K for equipping and J for the menu.
        pipBoyEquipKey = Config.GetValue("Controls", "EquipPipBoy", "K");
        pipBoyMenuKey = Config.GetValue("Controls", "PipBoyMenu", "J");
    }
    public void PipBoyMainMenuEventHandler(UIMenu sender, UIMenuItem item, int index)
    {
        // Indexes follow the order of the AddItem calls in the constructor: 0 is health and 1 is
        // armor.
        switch (index)
        {
            case 0:
                UI.ShowSubtitle("Health: " + Game.Player.Character.Health + "/" + Game.Player.Character.MaxHealth, 2500);
                break;
            case 1:
                // Unlike the health line, this one passes no duration.
                UI.ShowSubtitle("Armor: " + Game.Player.Character.Armor);
                break;
            default:
                break;
        }
    }
    private void OnTick(object sender, EventArgs e)
    {
        MenuPool.ProcessMenus();
        if (IsLight)
        {
            // PipBoy is set here because IsLight becomes true only while the menu is visible,
            // which requires attachment, and detaching clears it.
            World.DrawLightWithRange(PipBoy.Position, Color.Green, 15.0F, 1.0F);
        }
        if (PipBoyMainMenu.Visible == true && Game.IsControlJustPressed(0, GTA.Control.SelectWeapon) && IsLight == false)
        {
            SoundPlayer ui_pipboy_light_on = new SoundPlayer(PipBoy3000.Resources.ui_pipboy_light_on);
            ui_pipboy_light_on.Play();
            IsLight = true;
        }
        else if (PipBoyMainMenu.Visible == true && Game.IsControlJustPressed(0, GTA.Control.SelectWeapon) && IsLight == true)
        {
            SoundPlayer ui_pipboy_light_off = new SoundPlayer(PipBoy3000.Resources.ui_pipboy_light_off);
            ui_pipboy_light_off.Play();
            IsLight = false;
        }
        if (MenuPool.IsAnyMenuOpen() == true && IsStartEndPlayed == false)
        {
            SoundPlayer ui_pipboy_highlight = new SoundPlayer(PipBoy3000.Resources.ui_pipboy_highlight);
            ui_pipboy_highlight.Play();
            IsStartEndPlayed = true;
        }
        if (MenuPool.IsAnyMenuOpen() == false && IsStartEndPlayed == true)
        {
            SoundPlayer ui_vats_ready = new SoundPlayer(PipBoy3000.Resources.ui_vats_ready);
            ui_vats_ready.Play();
            IsStartEndPlayed = false;
        }
        if (IsPipBoyAttached == false)
        {
            // Closes menus on every tick without a prop, so the menu cannot stay open after
            // detaching.
            MenuPool.CloseAllMenus();
        }
    }
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        Keys pipBoyKey = (Keys)Enum.Parse(typeof(Keys), pipBoyEquipKey);
        if (e.KeyCode == pipBoyKey && IsPipBoyAttached == false)
        {
            SoundPlayer ui_pipboy_clampon = new SoundPlayer(PipBoy3000.Resources.ui_pipboy_clampon);
            ui_pipboy_clampon.Play();
            // The prop is spawned at the origin and then attached below; it is frozen, made
            // invincible and given every proof flag so it stays on the arm.
            PipBoy = World.CreateProp(new Model("prop_cs_cashenvelope"), Vector3.Zero, false, false);
            PipBoy.FreezePosition = true;
            PipBoy.IsInvincible = true;
            Function.Call(Hash.SET_ENTITY_PROOFS, PipBoy, true, true, true, true, true, true, true, true);
            // The offset and the 170° rotation about X are relative to the left forearm roll bone,
            // whose index is looked up on the player ped.
            PipBoy.AttachTo(Game.Player.Character, Function.Call<int>(Hash.GET_PED_BONE_INDEX, Game.Player.Character.Handle, (int)Bone.RB_L_ForeArmRoll), new Vector3(0.03f, 0.005f, 0.03f), new Vector3(170.0f, 0.0f, 0.0f));
            IsPipBoyAttached = true;
        }
        else if (e.KeyCode == pipBoyKey && IsPipBoyAttached == true)
        {
            SoundPlayer ui_pipboy_access_down = new SoundPlayer(PipBoy3000.Resources.ui_pipboy_access_down);
            ui_pipboy_access_down.Play();
            PipBoy.Delete();
            IsPipBoyAttached = false;
            IsLight = false;
        }
        // Menu Toggle
        Keys pipBoyMenuButton = (Keys)Enum.Parse(typeof(Keys), pipBoyMenuKey);
        // This key only opens the menu; it never hides it.
        if (e.KeyCode == pipBoyMenuButton && IsPipBoyAttached == true)
        {
            PipBoyMainMenu.Visible = true;
        }
    }
    private void OnKeyUp(object sender, KeyEventArgs e)
    {
    }
}
