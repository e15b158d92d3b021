/*
 * Checks how the loader manager edits the process PATH. Adding a path appends it after a semicolon
 * unless it already occurs as a case-sensitive substring. Adding a list stops at the first path
 * that is already there. Removing deletes the first occurrence and the separator after it.
 */
using System;
using RWX64LL.Embedded;
using Xunit;

namespace RWX64LL.Tests;

public class LibraryLoaderManagerTests : ProcessState
{
    private static LibraryLoaderManager Manager => LibraryLoaderManager.Instance;

    private static string CurrentPath => Environment.GetEnvironmentVariable("PATH");

    [Fact]
    public void AddLibrarySearchPath_AppendsThePathOnce()
    {
        var path = CurrentPath;

        Assert.True(Manager.AddLibrarySearchPath("/mods/a/x86_64"));
        Assert.False(Manager.AddLibrarySearchPath("/mods/a/x86_64"));
        Assert.Equal(path + ";/mods/a/x86_64", CurrentPath);
    }

    [Fact]
    public void AddLibrarySearchPath_TestsPresenceAsAnOrdinalSubstring()
    {
        Environment.SetEnvironmentVariable("PATH", "/mods/abc");

        // "/mods/ab" is a substring of "/mods/abc", so it counts as present, while upper-case
        // "/MODS/abc" is added.
        Assert.False(Manager.AddLibrarySearchPath("/mods/ab"));
        Assert.True(Manager.AddLibrarySearchPath("/MODS/abc"));
        Assert.Equal("/mods/abc;/MODS/abc", CurrentPath);
    }

    [Fact]
    public void AddLibrarySearchPaths_StopsAtTheFirstPathAlreadyPresent()
    {
        Environment.SetEnvironmentVariable("PATH", "/usr");

        Assert.True(Manager.AddLibrarySearchPaths(new[] { "/a", "/b" }));
        // "/c" is appended, then "/a" is found, so the call returns false and "/d" is never added.
        Assert.False(Manager.AddLibrarySearchPaths(new[] { "/c", "/a", "/d" }));
        Assert.Equal("/usr;/a;/b;/c", CurrentPath);
    }

    [Fact]
    public void RemoveLibrarySearchPath_RemovesTheFirstOccurrenceAndTheSeparatorAfterIt()
    {
        Environment.SetEnvironmentVariable("PATH", "/a;/B;/b;/c;/b");

        Assert.True(Manager.RemoveLibrarySearchPath("/b"));
        Assert.Equal("/a;/B;/c;/b", CurrentPath);
        Assert.True(Manager.RemoveLibrarySearchPath("/b"));
        // The last "/b" has no separator after it, so the semicolon before it stays.
        Assert.Equal("/a;/B;/c;", CurrentPath);
        Assert.False(Manager.RemoveLibrarySearchPath("/b"));
        Assert.Equal("/a;/B;/c;", CurrentPath);
    }
}
