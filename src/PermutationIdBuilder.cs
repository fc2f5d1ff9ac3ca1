/// <summary>
/// Appends "-" and VersionInfo.Version: "P" becomes "P-" plus the version.
/// </summary>
internal static class PermutationIdBuilder
{
    public static string ToPermutationId(string permutationId)
    {
        return permutationId + "-" + VersionInfo.Version;
    }
}
