namespace QuareVel.Settings.Contracts.Services;

/// <summary>
/// Keeps values by setting name for the running application.
/// </summary>
public interface IProvideSettingsStorage
{
    bool TryStore<T>(string settingName, T value);

    /// <summary>
    /// Returns false, with value left at its default, when nothing is stored under the name.
    /// </summary>
    bool TryGet<T>(string settingName, out T? value);
}
