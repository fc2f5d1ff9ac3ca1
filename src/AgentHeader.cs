/*
 * Decodes a byte block into an AgentHeader holding a permutation id, product name and version, an
 * embedded-license flag and a revision. Parse walks the block with one shared offset that
 * ReadString advances, so the five reads must stay in this order. The properties only wrap their
 * fields, and the constructor sets them through those properties.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

/// <summary>
/// Header record: five length-prefixed UTF-8 strings in the order permutation id, product name,
/// product version, include-embedded-license flag, permutation revision.
/// </summary>
internal sealed class AgentHeader
{
    private string permutationId;

    private string productName;

    private string productVersion;

    private bool includeEmbeddedLicense;

    private int permutationRevision;

    public AgentHeader(string permutationId, string productName, string productVersion, bool includeEmbeddedLicense, int permutationRevision)
    {
        PermutationId = permutationId;
        ProductName = productName;
        ProductVersion = productVersion;
        IncludeEmbeddedLicense = includeEmbeddedLicense;
        PermutationRevision = permutationRevision;
    }

    public string PermutationId
    {
        get
        {
            return permutationId;
        }

        set
        {
            permutationId = value;
        }
    }

    public string ProductName
    {
        get
        {
            return productName;
        }

        set
        {
            productName = value;
        }
    }

    public string ProductVersion
    {
        get
        {
            return productVersion;
        }

        set
        {
            productVersion = value;
        }
    }

    public bool IncludeEmbeddedLicense
    {
        get
        {
            return includeEmbeddedLicense;
        }

        set
        {
            includeEmbeddedLicense = value;
        }
    }

    public int PermutationRevision
    {
        get
        {
            return permutationRevision;
        }

        set
        {
            permutationRevision = value;
        }
    }

    /// <summary>
    /// Bytes after the fifth string are ignored. A revision too large for int, such as
    /// "3000000000", makes int.Parse throw OverflowException.
    /// </summary>
    public static AgentHeader Parse(byte[] data)
    {
        int offset = 0;
        string permutationIdText = ReadString(data, ref offset);
        string productNameText = ReadString(data, ref offset);
        string productVersionText = ReadString(data, ref offset);
        string includeEmbeddedLicenseText = ReadString(data, ref offset);
        string permutationRevisionText = ReadString(data, ref offset);
        // The flag must be "True" or "False"; the revision takes plain digits only, no sign or
        // whitespace, e.g. "12".
        return new AgentHeader(permutationIdText, productNameText, productVersionText, bool.Parse(includeEmbeddedLicenseText), int.Parse(permutationRevisionText, NumberStyles.None, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Each string is one length byte (0 to 255 bytes of UTF-8, not characters) followed by that
    /// many bytes. For example, at offset 0 the bytes 03 61 62 63 give "abc" and move the offset to
    /// 4. Data that ends early throws from the indexer or from GetString.
    /// </summary>
    private static string ReadString(byte[] data, ref int offset)
    {
        int length = data[offset];
        string value = Encoding.UTF8.GetString(data, offset + 1, length);
        offset = offset + (length + 1);
        return value;
    }
}
