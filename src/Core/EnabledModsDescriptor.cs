/*
 * Reads the enabled-mods list once, at construction, and turns each line into a plugins folder
 * path. Only folders that exist are kept. A line starting with [WORKSHOP], in any case, holds a
 * workshop mod path after the prefix. Any other line is a folder name under the game's local mods
 * directory. Missing folders are logged as warnings and skipped, so Mods can hold fewer entries
 * than the file has lines.
 */
using System.IO;
using System.Collections.Generic;
using System;

namespace RWX64LL.Core;

public class EnabledModsDescriptor
{
    private string _filePath;
    public record ModData
    {
        public readonly bool IsLocalMod; 
        public readonly string Path;

        public ModData(string path, bool isLocalMod)
        {
            IsLocalMod = isLocalMod;
            Path = path;
            Globals.mls.LogDebug($"Added mod: {Path}, isLocalMod={IsLocalMod}");
        }
    }

    /// <summary>
    /// Filled by LoadFile in file order, with each path ending in "/plugins/".
    /// </summary>
    public List<ModData> Mods = new List<ModData>();

    public EnabledModsDescriptor(string filePath)
    {
        _filePath = filePath;
        LoadFile();
    }

    private void LoadFile()
    {
        if (string.IsNullOrEmpty(_filePath))
            throw new InvalidOperationException("FilePath cannot be null");

        if (!File.Exists(_filePath))
            throw new IOException($"File: {_filePath} missing");

        string[] modList = File.ReadAllLines(_filePath);
        foreach (var mod in modList)
        {
            if (mod.StartsWith("[WORKSHOP]", StringComparison.InvariantCultureIgnoreCase))
            {
                // 10 is the length of "[WORKSHOP]". For example, "[WORKSHOP]D:/w/123" becomes
                // "D:/w/123/plugins/".
                var pathToWorkshopMod = mod.Substring(10, mod.Length - 10) + "/plugins/";

                if (!Directory.Exists(pathToWorkshopMod))
                {
                    Globals.mls.LogWarning("enabled-mod describing non-existing steam mod: " + pathToWorkshopMod);
                    continue;
                }
                Mods.Add(new ModData(pathToWorkshopMod, false));
            }
            else
            {
                // The path is relative, so it resolves against the process's current directory.
                var pathToLocalMod = "RainWorld_Data/StreamingAssets/mods/" + mod + "/plugins/";

                if (!Directory.Exists(pathToLocalMod))
                {
                    Globals.mls.LogWarning("enabled-mod describing non-existing local mod: " + pathToLocalMod);
                    continue;
                }
                Mods.Add(new ModData(pathToLocalMod, true));
            }
        }
    }
}
