/*
 * Reads the feature configuration from system configuration, under the component signature and the
 * FeatureConfigurationSettings key, in a sync and an async form. Failures never reach the caller:
 * any exception is logged, and a newly constructed FeatureConfiguration with its default values is
 * returned instead.
 */
namespace QuareVel.FeatureManagement;

using System;

using Configuration.Contracts.Services;

using Constants = Constants;
using Logger.Contracts.Services;
using Signatures = Signatures;
using SystemSettingsContracts = SystemConfigurationManagement.Contracts;

internal class LoadFeatureConfigurationService : ILoadConfigurationService<FeatureConfiguration>
{
    /// <summary>
    /// SaveFeatureConfigurationService writes under this same key, so both services address one
    /// stored entry.
    /// </summary>
    public static readonly string FeatureConfigurationConfigurationSettings = "FeatureConfigurationSettings";

    private readonly ILogger _logger;
    private readonly SystemSettingsContracts.Services.ILoadSystemConfigurationService<FeatureConfiguration> _systemConfigurationLoadService;

    public LoadFeatureConfigurationService(
        ILogFactoryService logFactoryService, 
        SystemSettingsContracts.Services.ILoadSystemConfigurationService<FeatureConfiguration> systemConfigurationLoadService)
    {
        // The log factory is checked first, then the load service, so with both null the exception
        // names logFactoryService.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public FeatureConfiguration Load()
    {
        try
        {
            return _systemConfigurationLoadService.Load(Signatures.ComponentSystemConfiguration, FeatureConfigurationConfigurationSettings);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while loading Feature Configuration. Returning default values.");
            // A fresh default object is returned on every failure, and callers cannot tell it
            // apart from a stored configuration.
            return new FeatureConfiguration();
        }
    }

    public async System.Threading.Tasks.Task<FeatureConfiguration> LoadAsync(System.Threading.CancellationToken cancellationToken)
    {
        try
        {
            return await _systemConfigurationLoadService.LoadAsync(
                Signatures.ComponentSystemConfiguration, FeatureConfigurationConfigurationSettings, cancellationToken);
        }
        catch (Exception ex)
        {
            // catch (Exception) also catches OperationCanceledException, so a cancelled load
            // returns defaults instead of passing the cancellation on.
            _logger.Error(ex, "Failure while loading Feature Configuration. Returning default values. (async)");
            return new FeatureConfiguration();
        }
    }
}
