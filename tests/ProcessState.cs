using System;
using System.IO;
using BepInEx.Logging;
using RWX64LL.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RWX64LL.Tests;

/// <summary>
/// Saves the process-wide state that the tests change (PATH, the working directory, Globals.mls and
/// the console) and puts it back after each test; gives each test a fresh folder and the log text.
/// </summary>
public abstract class ProcessState : IDisposable
{
    private readonly string _path = Environment.GetEnvironmentVariable("PATH");
    private readonly string _workingDirectory = Directory.GetCurrentDirectory();
    private readonly ManualLogSource _mls = Globals.mls;
    private readonly TextWriter _console = Console.Out;
    protected readonly StringWriter Log = new StringWriter();
    protected readonly string Dir = Directory.CreateTempSubdirectory().FullName;

    protected ProcessState()
    {
        Console.SetOut(Log);
        Globals.mls = new ManualLogSource("test");
    }

    protected string MakeDir(string relative)
    {
        return Directory.CreateDirectory(Path.Combine(Dir, relative)).FullName;
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("PATH", _path);
        Directory.SetCurrentDirectory(_workingDirectory);
        Globals.mls = _mls;
        Console.SetOut(_console);
        Directory.Delete(Dir, true);
    }
}
