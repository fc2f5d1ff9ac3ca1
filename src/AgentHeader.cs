using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

/// <summary>
/// Header record: five length-prefixed UTF-8 strings in the order title, version, checksum,
/// enabled, priority.
/// </summary>
internal sealed class AgentHeader
{
    private string title;

    private string version;

    private string checksum;

    private bool isEnabled;

    private int priority;

    public AgentHeader(string title, string version, string checksum, bool isEnabled, int priority)
    {
        Title = title;
        Version = version;
        Checksum = checksum;
        IsEnabled = isEnabled;
        Priority = priority;
    }

    public string Title
    {
        get
        {
            return title;
        }

        set
        {
            title = value;
        }
    }

    public string Version
    {
        get
        {
            return version;
        }

        set
        {
            version = value;
        }
    }

    public string Checksum
    {
        get
        {
            return checksum;
        }

        set
        {
            checksum = value;
        }
    }

    public bool IsEnabled
    {
        get
        {
            return isEnabled;
        }

        set
        {
            isEnabled = value;
        }
    }

    public int Priority
    {
        get
        {
            return priority;
        }

        set
        {
            priority = value;
        }
    }

    /// <summary>
    /// Field order is fixed; reading them in another order misassigns every field after the change.
    /// </summary>
    public static AgentHeader Parse(byte[] data)
    {
        int offset = 0;
        string titleText = ReadString(data, ref offset);
        string versionText = ReadString(data, ref offset);
        string checksumText = ReadString(data, ref offset);
        string enabledText = ReadString(data, ref offset);
        string priorityText = ReadString(data, ref offset);
        // Enabled must be "True" or "False"; priority takes plain digits only, no sign or
        // whitespace, e.g. "12".
        return new AgentHeader(titleText, versionText, checksumText, bool.Parse(enabledText), int.Parse(priorityText, NumberStyles.None, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Each string is one length byte then that many UTF-8 bytes, so at most 255 bytes per field.
    /// </summary>
    private static string ReadString(byte[] data, ref int offset)
    {
        byte lengthByte = data[offset];
        int length = Convert.ToInt32(lengthByte);
        string value = Encoding.UTF8.GetString(data, offset + 1, length);
        // Moves past the prefix and body; e.g. length 3 at offset 0 leaves offset at 4.
        offset = offset + (length + 1);
        return value;
    }
}
