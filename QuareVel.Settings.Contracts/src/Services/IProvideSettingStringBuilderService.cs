namespace QuareVel.Settings.Contracts.Services;

/// <summary>
/// Reads and writes setting strings of the form "name=value;name=value", such as connection
/// strings.
/// </summary>
public interface IProvideSettingStringBuilderService
{
    /// <summary>
    /// Replaces the current settings with those parsed from the string.
    /// </summary>
    void Load(string settings);

    void Clear();

    /// <summary>
    /// Null when the setting is not there.
    /// </summary>
    string? this[string settingName] { get; set; }

    /// <summary>
    /// Returns the current settings as one setting string.
    /// </summary>
    string ToString();
}
