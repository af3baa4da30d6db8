namespace PATH.DataExchange.PRISARIA.England.Contracts.Services;

/// <summary>
/// Describes a service to get the S4H getting config files and pure tablet configs from EspSettings instance.
/// </summary>
public interface IProvideS4HConfigurationService
{
    /// <summary>
    /// Gets an S4H config setting with given settings identifier.
    /// </summary>
    /// <param name="settingId">The settings identifier.</param>
    /// <returns>The configuration option if found.</returns>
    QuareVel.DataExchange.PRISARIA.Contracts.Model.EspConfigurationSetting GetSetting(Guid settingId);

    /// <summary>
    /// Gets the last S4H plugin config.
    /// </summary>
    /// <returns>The config with all options.</returns>
    PATH.DataExchange.PRISARIA.England.Model.Configuration.S4HDataExchangePluginOptions GetOptions();
}
