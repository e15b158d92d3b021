/*
 * Holds one log source shared process-wide; tests replace it per test.
 */
using BepInEx.Logging;

namespace RWX64LL.Core;

public static class Globals
{
    public static ManualLogSource mls;
}
