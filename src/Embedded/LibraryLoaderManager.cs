using System;

namespace RWX64LL.Embedded;

public class LibraryLoaderManager
{
    public static LibraryLoaderManager Instance => lazy.Value;

    private LibraryLoaderManager() { }
    private static readonly Lazy<LibraryLoaderManager> lazy = new Lazy<LibraryLoaderManager>(() => new LibraryLoaderManager());


    public bool AddLibrarySearchPath(string path)
    {
        return AddLibrarySearchPathHighLevel(path);
    }

    public bool AddLibrarySearchPaths(string[] paths)
    {
        return AddLibrarySearchPathsHighLevel(paths);
    }

    public bool RemoveLibrarySearchPath(string path)
    {
        return RemoveLibrarySearchPathHighLevel(path);
    }

    private bool AddLibrarySearchPathHighLevel(string path)
    {
        string currentPath = Environment.GetEnvironmentVariable("PATH");
        if (currentPath is null)
            throw new Exception("Could not retrieve system PATH");

        // This is an ordinal substring test, so a path that is a prefix of an entry already in
        // PATH counts as present and is skipped.
        if (currentPath.Contains(path))
            return false;

        // Only the process's own PATH changes, which affects later native library loads in this
        // process alone. The new entry goes last, so earlier PATH entries win on a name clash.
        Environment.SetEnvironmentVariable("PATH", currentPath + ";" + path);
        return true;
    }

    /// <summary>
    /// Add all library search paths to environment variable PATH
    /// </summary>
    /// <returns>True if all paths were added, or false if any path failed to be added.</returns>
    private bool AddLibrarySearchPathsHighLevel(string[] paths)
    {
        foreach (var path in paths)
        {
            // This stops at the first path that is already present, so the paths after it are
            // never added.
            if (!AddLibrarySearchPathHighLevel(path))
                return false;
        }
        return true;
    }

    private bool RemoveLibrarySearchPathHighLevel(string path)
    {
        string currentPath = Environment.GetEnvironmentVariable("PATH");
        if (currentPath is null)
            throw new Exception("Could not retrieve system PATH");

        if (!currentPath.Contains(path))
            return false;

        // The match here is ordinal, like the Contains check above. Only the
        // first occurrence is removed.
        int start = currentPath.IndexOf(path, StringComparison.Ordinal);
        string temp = currentPath.Remove(start, path.Length);

        // This drops the ';' that followed the removed entry, e.g. "a;b;c" minus "b" leaves
        // "a;;c", which becomes "a;c".
        if (temp.Length > start && temp[start] == ';') 
            temp = temp.Remove(start, 1);

        Environment.SetEnvironmentVariable("PATH", temp);
        return true;
    }
}
