using System.Collections.Generic;

namespace QuareVel.DataExchangeManagement.Services;
#region ***PathSupportedDataExchangePresetTypesProviderService**************************************************************
/// <summary>
/// A service to execute operations to get information about the default data exchange formats
/// that are supported to be loaded.
/// </summary>
/// <seealso cref="IProvideSupportedDataExchangePresetTypesService" />
internal class PathSupportedDataExchangePresetTypesProviderService : IProvideSupportedDataExchangePresetTypesService
{
    #region fields
    /// <summary>
    /// The default branding supports a single format, and that one format is also supported by the
    /// Zalrorio and Jaltatec lists.
    /// </summary>
    private readonly IEnumerable<System.Guid> _supportedTypes =
    [
        Signatures.DataExchangeAnnaXimple
    ];
    #endregion

    #region methods
    #region public
    #region Get
    /// <summary>
    /// Gets the <see cref="IEnumerable{Guid}"/> information about the default data exchange formats
    /// that are supported to be loaded.
    /// </summary>
    /// <returns>An <see cref="IEnumerable{Guid}"/> represents the supported data exchange byte signatures for the default branding.</returns>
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
