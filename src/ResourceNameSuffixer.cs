/// <summary>
/// Appends an underscore and the fixed suffix, so "x" with the suffix "abc" gives "x_abc".
/// </summary>
internal class ResourceNameSuffixer : IStringTransform
{
    private readonly string suffix;

    public ResourceNameSuffixer(string suffix)
    {
        this.suffix = suffix;
    }

    string IStringTransform.Transform(string value)
    {
        return value + "_" + suffix;
    }
}
