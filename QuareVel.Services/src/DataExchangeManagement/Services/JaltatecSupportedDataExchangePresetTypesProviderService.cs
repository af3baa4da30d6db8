using System.Collections.Generic;

namespace QuareVel.DataExchangeManagement.Services;
#region ***JaltatecSupportedDataExchangePresetTypesProviderService**************************************************************
/// <summary>
/// A service to execute operations to get information about the Jaltatec data exchange formats
/// that are supported to be loaded.
/// </summary>
/// <seealso cref="IProvideSupportedDataExchangePresetTypesService" />
internal class JaltatecSupportedDataExchangePresetTypesProviderService : IProvideSupportedDataExchangePresetTypesService
{
    #region fields
    /// <summary>
    /// The same as the Zalrorio list but without DataExchangeZalrorioAudble. Editing one brand's list
    /// leaves the others unchanged.
    /// </summary>
    private readonly IEnumerable<System.Guid> _supportedTypes =
    [
        Signatures.DataExchangeHiTrackCsv,
        Signatures.DataExchangeEsp,
        Signatures.DataExchangeOz7,
        Signatures.DataExchangeAnnaXimple
    ];
    #endregion

    #region methods
    #region public
    #region Get
    /// <summary>
    /// Gets the <see cref="IEnumerable{Guid}"/> information about the Jaltatec data exchange formats
    /// that are supported to be loaded.
    /// </summary>
    /// <returns>An <see cref="IEnumerable{Guid}"/> represents the supported data exchange byte signatures for Jaltatec.</returns>
    public IEnumerable<System.Guid> Get()
    {
        // Returns the shared field itself, so every caller sees the same sequence.
        return _supportedTypes;
    }
    #endregion
    #endregion
    #endregion
}
#endregion
