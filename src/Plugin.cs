/*
 * Runs as a BepInEx plugin that, on Awake, reads the enabled mods and appends each mod's native
 * library folder for the current architecture to the process PATH. The logger is stored in Globals
 * first because the mod descriptor logs through it. Any exception during loading, such as a
 * missing enabledMods.txt, is logged rather than rethrown.
 */
using System;
using System.IO;
using BepInEx;
using RWX64LL.Core;
using RWX64LL.Embedded;

namespace RWX64LL;

[BepInPlugin(PLUGIN_GUID, PLUGIN_NAME, PLUGIN_VERSION)]
public class Plugin : BaseUnityPlugin
{
    public const string PLUGIN_GUID = "000rwx64ll";
    public const string PLUGIN_NAME = "Library Loader";
    public const string PLUGIN_VERSION = "1.2.0";

    public static bool Initialized;
    private EnabledModsDescriptor _enabledModsDescriptor;

    void Awake()
    {
        try
        {
            Globals.mls = Logger;
            Logger.LogInfo("Plugin Library Loader is loading!");

            AddModsToPath();
            
            Logger.LogInfo("Plugin Library Loader is loaded!");
        }
        catch (Exception err)
        {
            Logger.LogError(err.ToString());
        }
    }

    private void AddModsToPath()
    {
        _enabledModsDescriptor = new EnabledModsDescriptor("RainWorld_Data/StreamingAssets/enabledMods.txt");
        
        foreach (var mod in _enabledModsDescriptor.Mods)
        {
            // The folder depends on process bitness. For example, a mod at ".../Foo/plugins/"
            // gives ".../Foo/plugins/x86_64" in a 64-bit process and ".../Foo/plugins/x86"
            // otherwise. If that folder does not exist, it is skipped.
            if (Environment.Is64BitProcess)
            {
                var x64NativeLibs = Path.Combine(Path.GetDirectoryName(mod.Path), "x86_64");
                if (Directory.Exists(x64NativeLibs))
                {
                    Globals.mls.LogDebug("Adding x86_64 native lib dir to path: " + x64NativeLibs);
                    LibraryLoaderManager.Instance.AddLibrarySearchPath(x64NativeLibs);
                }
            }
            else
            {
                var x86NativeLibs = Path.Combine(Path.GetDirectoryName(mod.Path), "x86");
                if (Directory.Exists(x86NativeLibs))
                {
                    Globals.mls.LogDebug("Adding x86 native lib dir to path: " + x86NativeLibs);
                    LibraryLoaderManager.Instance.AddLibrarySearchPath(x86NativeLibs);
                }
            }
        }
    }
}
