using System.Collections.Generic;

namespace QuareVel.DataExchangeManagement.Services;
#region ***ZalrorioSupportedDataExchangePresetTypesProviderService**************************************************************
/// <summary>
/// A service to execute operations to get information about the Zalrorio data exchange formats
/// that are supported to be loaded.
/// </summary>
/// <seealso cref="IProvideSupportedDataExchangePresetTypesService" />
internal class ZalrorioSupportedDataExchangePresetTypesProviderService : IProvideSupportedDataExchangePresetTypesService
{
    #region fields
    /// <summary>
    /// Listed in no particular order. Get hands out this same instance on every call, so callers
    /// share one sequence and should treat it as read-only.
    /// </summary>
    private readonly IEnumerable<System.Guid> _supportedTypes =
    [
        Signatures.DataExchangeHiTrackCsv,
        Signatures.DataExchangeEsp,
        Signatures.DataExchangeOz7,
        Signatures.DataExchangeAnnaXimple,
        Signatures.DataExchangeZalrorioAudble
    ];
    #endregion

    #region methods
    #region public
    #region Get
    /// <summary>
    /// Gets the <see cref="IEnumerable{Guid}"/> information about the Zalrorio data exchange formats
    /// that are supported to be loaded.
    /// </summary>
    /// <returns>An <see cref="IEnumerable{Guid}"/> represents the supported data exchange byte signatures for Zalrorio.</returns>
    public IEnumerable<System.Guid> Get()
    {
        // Returns the shared field itself, not a copy.
        return _supportedTypes;
    }
    #endregion
    #endregion
    #endregion
}
#endregion
