using System;
using System.IO;
using System.Reflection;

namespace RWX64LL.Example;

/// <summary>
/// Does the host's part: in the game, BepInEx creates the plug-in and Unity calls its private Awake
/// once, by name, with the game's folder as the working directory.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Directory.SetCurrentDirectory(args[0]);
        typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Plugin(), null);
        Console.WriteLine(Environment.GetEnvironmentVariable("PATH"));
    }
}
