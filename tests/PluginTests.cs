/*
 * Runs the example host against a fresh game folder. With a mod list, it checks that each enabled
 * mod's existing plugins/x86_64 folder is appended to PATH and logged. Without a list, it checks
 * that the IOException is logged and PATH is left unchanged.
 */
using System;
using System.IO;
using RWX64LL.Example;
using Xunit;

namespace RWX64LL.Tests;

public class PluginTests : ProcessState
{
    [Fact]
    public void Start_AddsTheNativeFolderOfEachEnabledModToPath()
    {
        MakeDir("RainWorld_Data/StreamingAssets/mods/a/plugins/x86_64");
        MakeDir("RainWorld_Data/StreamingAssets/mods/b/plugins");
        var workshop = MakeDir("workshop/c/plugins/x86_64");
        File.WriteAllLines(Path.Combine(Dir, "RainWorld_Data/StreamingAssets/enabledMods.txt"),
            new[] { "a", "b", "missing", "[WORKSHOP]" + Path.Combine(Dir, "workshop/c") });

        Program.Main(new[] { Dir });

        // Mod b lacks x86_64 and "missing" doesn't exist, so only a and c are added, in list
        // order.
        Assert.EndsWith(";RainWorld_Data/StreamingAssets/mods/a/plugins/x86_64;" + workshop,
            Environment.GetEnvironmentVariable("PATH"));
        Assert.Contains("[Debug:Library Loader] Adding x86_64 native lib dir to path: " + workshop, Log.ToString());
    }

    [Fact]
    public void Start_WithoutEnabledModsList_LogsTheErrorAndLeavesPathAlone()
    {
        var path = Environment.GetEnvironmentVariable("PATH");

        Program.Main(new[] { Dir });

        Assert.Contains("[Error:Library Loader] System.IO.IOException", Log.ToString());
        Assert.Equal(path, Environment.GetEnvironmentVariable("PATH"));
    }
}
