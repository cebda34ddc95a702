// Small working replacement of the NativeUI menu library: menus drawn as lines on the console.
using GTA;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace NativeUI;

public delegate void ItemSelectEvent(UIMenu sender, UIMenuItem selectedItem, int index);

public class UIMenuItem(string text, string description)
{
    public string Text = text, Description = description;
}

public class InstructionalButton(Control control, string text)
{
    public Control Control = control;
    public string Text = text;
}

public class UIResText
{
    public string Caption;
    public Color Color;
}

public class UIMenu
{
    public UIResText Subtitle = new();
    public string AUDIO_LIBRARY;
    public bool MouseEdgeEnabled, Visible;
    public event ItemSelectEvent OnItemSelect;
    private string banner;
    private int index;
    private List<UIMenuItem> items = new();
    private List<InstructionalButton> buttons = new();
    /// <summary>
    /// Ignores title and offset, unlike NativeUI, which shows the title on the banner and places
    /// the menu at the offset.
    /// </summary>
    public UIMenu(string title, string subtitle, Point offset) => Subtitle.Caption = subtitle;
    public void SetBannerType(string pathToCustomSprite) => banner = pathToCustomSprite;
    public void AddItem(UIMenuItem item) => items.Add(item);
    public void AddInstructionalButton(InstructionalButton button) => buttons.Add(button);
    /// <summary>
    /// Unlike NativeUI, which draws the menu on screen and plays sounds, this only reads the
    /// frontend controls and prints the menu as text.
    /// </summary>
    internal void Process()
    {
        bool Pressed(Control control) => Game.IsControlJustPressed(0, control);
        if (Pressed(Control.FrontendUp)) index = (index + items.Count - 1) % items.Count;
        if (Pressed(Control.FrontendDown)) index = (index + 1) % items.Count;
        if (Pressed(Control.FrontendAccept)) OnItemSelect?.Invoke(this, items[index], index);
        if (Pressed(Control.FrontendCancel)) Visible = false;
        if (!Visible) return;
        Console.WriteLine($"menu {banner}: {Subtitle.Caption}");
        items.ForEach(item => Console.WriteLine((item == items[index] ? " > " : "   ") + item.Text));
        Console.WriteLine("   " + items[index].Description);
        buttons.ForEach(button => Console.WriteLine($"   [{button.Control}] {button.Text}"));
    }
}

public class MenuPool
{
    private List<UIMenu> menus = new();
    public void Add(UIMenu menu) => menus.Add(menu);
    public void ProcessMenus() => menus.FindAll(menu => menu.Visible).ForEach(menu => menu.Process());
    public bool IsAnyMenuOpen() => menus.Exists(menu => menu.Visible);
    public void CloseAllMenus() => menus.ForEach(menu => menu.Visible = false);
}

public static class Sprite
{
    public static string WriteFileFromResources(Assembly yourAssembly, string fullResourceName)
    {
        string path = Path.Combine(Path.GetTempPath(), fullResourceName);
        using (FileStream file = File.Create(path))
            yourAssembly.GetManifestResourceStream(fullResourceName).CopyTo(file);
        return path;
    }
}
