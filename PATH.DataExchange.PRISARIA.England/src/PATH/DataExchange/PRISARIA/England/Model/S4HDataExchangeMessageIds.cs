/*
 * Fixed GUIDs that identify the S4H message category and each configuration error message.
 */
namespace PATH.DataExchange.PRISARIA.England.Model;

/// <summary>
/// All used Guids for s4h data exchange messages.
/// </summary>
public static class S4HDataExchangeMessageIds
{
    /// <summary>
    /// Each property is expression-bodied, so every read parses the string again and returns a new
    /// Guid. Guid is a value type, so these values still compare equal.
    /// </summary>
    public static Guid CategoryId => new("9A91F598-BBB4-4893-A8D8-7F4A127AB1BB");
    public static Guid ConfigurationSiteIdentifierMissing => new("3E1B9874-5B0E-4DF6-81A3-790A9409B858");
    public static Guid ConfigurationRemoteAddressMissing => new("A04C276B-489E-4A63-8F30-958E433D2F85");
    public static Guid ConfigurationInvalidUserProfileId => new("0CD196F1-58AD-47C0-9610-1C049F82BAFF");
    public static Guid ConfigurationMissingUserProfile => new("4548252C-5A58-40E4-AC77-C089D839DF27");
    public static Guid ConfigurationMissingManufacturerId => new("3F1B505B-DABD-4072-A17E-A2708E26EC4C");
}
