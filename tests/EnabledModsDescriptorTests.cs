/*
 * Checks that the enabled-mods reader turns each listed name into a plugins folder under the
 * game's StreamingAssets mods folder, and each line tagged workshop into a plugins folder under
 * the absolute path that follows the tag. Folders that don't exist are dropped with a log line. A
 * null, empty or missing list path throws.
 */
using System;
using System.IO;
using RWX64LL.Core;
using Xunit;

namespace RWX64LL.Tests;

public class EnabledModsDescriptorTests : ProcessState
{
    [Fact]
    public void Mods_NamesLocalAndWorkshopFolders_AndSkipsMissingOnes()
    {
        // The list file and the local mod folders are named relative, so the test folder becomes
        // the working directory.
        Directory.SetCurrentDirectory(Dir);
        MakeDir("RainWorld_Data/StreamingAssets/mods/local/plugins");
        MakeDir("workshop/plugins");
        // The tag matches in any case: the upper-case "[WORKSHOP]" line is still logged as a steam
        // mod.
        File.WriteAllLines("enabledMods.txt", new[]
        {
            "local", "[workshop]" + Path.Combine(Dir, "workshop"), "gone", "[WORKSHOP]" + Path.Combine(Dir, "gone")
        });

        var mods = new EnabledModsDescriptor("enabledMods.txt").Mods;

        // Results keep the file's order, and the bool is true only for the local mod.
        Assert.Equal(new[]
        {
            new EnabledModsDescriptor.ModData("RainWorld_Data/StreamingAssets/mods/local/plugins/", true),
            new EnabledModsDescriptor.ModData(Path.Combine(Dir, "workshop") + "/plugins/", false)
        }, mods);
        Assert.Contains("non-existing local mod: RainWorld_Data/StreamingAssets/mods/gone/plugins/", Log.ToString());
        Assert.Contains("non-existing steam mod: " + Path.Combine(Dir, "gone") + "/plugins/", Log.ToString());
    }

    [Fact]
    public void FilePath_NullEmptyOrMissing_Throws()
    {
        Assert.Throws<InvalidOperationException>(() => new EnabledModsDescriptor(null));
        Assert.Throws<InvalidOperationException>(() => new EnabledModsDescriptor(""));
        Assert.Throws<IOException>(() => new EnabledModsDescriptor(Path.Combine(Dir, "enabledMods.txt")));
    }
}
