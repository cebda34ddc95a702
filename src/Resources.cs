/*
 * Opens the embedded .wav sounds: each property calls Get, which asks the executing assembly for
 * the manifest resource PipBoy3000.Resources.<name>.wav, so every read gives a new stream.
 */
using System.IO;
using System.Reflection;

namespace PipBoy3000;

// The sounds that Main plays, embedded from Resources/*.wav (silent placeholders).
internal static class Resources
{
    internal static Stream ui_pipboy_clampon => Get("ui_pipboy_clampon");
    internal static Stream ui_pipboy_access_down => Get("ui_pipboy_access_down");
    internal static Stream ui_pipboy_highlight => Get("ui_pipboy_highlight");
    internal static Stream ui_vats_ready => Get("ui_vats_ready");
    internal static Stream ui_pipboy_light_on => Get("ui_pipboy_light_on");
    internal static Stream ui_pipboy_light_off => Get("ui_pipboy_light_off");
    /// <summary>
    /// A name with no matching resource gives null.
    /// </summary>
    private static Stream Get(string name) =>
        Assembly.GetExecutingAssembly().GetManifestResourceStream($"PipBoy3000.Resources.{name}.wav");
}
