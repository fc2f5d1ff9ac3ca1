/// <summary>
/// Holds a fixed four-part version string and an execution name.
/// </summary>
internal static class VersionInfo
    {
    public const string Version = "4.1.2080.28";
    }

internal static class ExecutionNames
    {
    public const string Execute = "Execute";
    }
