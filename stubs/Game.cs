// Plain stand-in for the game and ScriptHookVDotNet's v2 API: the console is the game's screen.
using GTA.Math;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace GTA;

public static class Host
{
    // Per line: a Keys name is pressed or a Control name just pressed, then a tick.
    public static void Main(string[] args)
    {
        List<Script> scripts = new();
        foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
            if (type.IsSubclassOf(typeof(Script))) scripts.Add((Script)Activator.CreateInstance(type));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Enum.TryParse(line, out Keys key)) scripts.ForEach(script => script.Press(new KeyEventArgs(key)));
            else if (Enum.TryParse(line, out Control control)) Game.JustPressed = control;
            scripts.ForEach(script => script.RaiseTick());
            Game.JustPressed = null;
        }
    }
}

public abstract class Script
{
    public event EventHandler Tick;
    public event KeyEventHandler KeyDown, KeyUp;
    public int Interval;
    internal void Press(KeyEventArgs e)
    {
        KeyDown?.Invoke(this, e);
        KeyUp?.Invoke(this, e);
    }
    internal void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);
}

public class ScriptSettings
{
    private Dictionary<string, string> values = new();
    public static ScriptSettings Load(string filename)
    {
        ScriptSettings settings = new();
        string section = "";
        foreach (string line in File.Exists(filename) ? File.ReadAllLines(filename) : new string[0])
        {
            string[] pair = line.Split(new[] { '=' }, 2);
            if (line.StartsWith("[")) section = line.Trim('[', ']');
            else if (pair.Length == 2) settings.values[section + "/" + pair[0].Trim()] = pair[1].Trim();
        }
        return settings;
    }
    public string GetValue(string section, string name, string defaultvalue)
        => values.TryGetValue(section + "/" + name, out string value) ? value : defaultvalue;
}

public enum Control { SelectWeapon, FrontendUp, FrontendDown, FrontendAccept, FrontendCancel }
public enum Bone { RB_L_ForeArmRoll = 61007 }

public static class Game
{
    internal static Control? JustPressed;
    public static Player Player = new();
    /// <summary>
    /// Ignores inputGroup and only checks the control named on the current input line, unlike
    /// ScriptHookVDotNet, which asks the game about that input group.
    /// </summary>
    public static bool IsControlJustPressed(int inputGroup, Control control) => JustPressed == control;
}

public class Player
{
    public Ped Character = new();
}

public class Entity
{
    private static int count;
    public int Handle = ++count;
    public Vector3 Position;
    public bool FreezePosition, IsInvincible;
    /// <summary>
    /// Only prints; unlike the game, nothing is attached.
    /// </summary>
    public void AttachTo(Entity entity, int boneIndex, Vector3 offset, Vector3 rotation) =>
        Console.WriteLine($"{this} attached to {entity} bone {boneIndex} offset {offset} rotation {rotation}");
    public void Delete() => Console.WriteLine(this + " deleted");
    public override string ToString() => $"{GetType().Name} {Handle}";
}

public class Ped : Entity
{
    public int Health = 200, MaxHealth = 200, Armor;
}

public class Prop : Entity { }

public record struct Model(string Name);

public static class World
{
    /// <summary>
    /// Ignores dynamic and placeOnGround and only prints the prop, unlike ScriptHookVDotNet, which
    /// spawns the model in the world.
    /// </summary>
    public static Prop CreateProp(Model model, Vector3 position, bool dynamic, bool placeOnGround)
    {
        Prop prop = new() { Position = position };
        Console.WriteLine($"{prop} created: {model.Name} at {position}");
        return prop;
    }
    public static void DrawLightWithRange(Vector3 position, Color color, float range, float intensity) =>
        Console.WriteLine($"light {color} at {position} range {range} intensity {intensity}");
}

public static class UI
{
    public static void ShowSubtitle(string message) => ShowSubtitle(message, 2500);
    public static void ShowSubtitle(string message, int duration) => Console.WriteLine($"subtitle {message} ({duration} ms)");
}
