/*
 * Loads the data exchange favourite system configuration by handing two fixed signatures, a
 * component id and a configuration id, to a generic system configuration load service, and returns
 * its result.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using System;

namespace QuareVel.DataExchangeManagement.Services;
#region ***LoadDataExchangeFavoriteSystemConfigurationService***************************************************
internal class LoadDataExchangeFavoriteSystemConfigurationService
    : ILoadConfigurationService<DataExchangeFavoriteSystemConfiguration>
{
    #region fields
    private readonly ILoadSystemConfigurationService<DataExchangeFavoriteSystemConfiguration> _systemConfigurationLoadService;
    #endregion

    #region constructors
    /// <summary>
    /// The only dependency is the system configuration loader; a null one throws at construction
    /// rather than on the first Load.
    /// </summary>
    public LoadDataExchangeFavoriteSystemConfigurationService(ILoadSystemConfigurationService<DataExchangeFavoriteSystemConfiguration> systemConfigurationLoadService)
    {
        _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
    }
    #endregion

    #region methods
    #region public
    #region Load
    public DataExchangeFavoriteSystemConfiguration Load()
    {
        // Both keys are constants, so every call asks the load service for the same entry.
        DataExchangeFavoriteSystemConfiguration? result = _systemConfigurationLoadService.Load(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.DataExchangeFavoriteSystemConfiguration);

        // The loaded value is returned as is, and no default object is built here.
        return result;
    }
    #endregion
    #endregion
    #endregion
}
#endregion
