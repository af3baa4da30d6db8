using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.AuditTrailManagement
{
    /// <summary>
    /// Load Audit trail configuration settings service
    /// </summary>
    internal class LoadAuditTrailConfigurationSettingsService
        : ILoadConfigurationService<AuditTrailConfigurationSettings>
    {
        #region Constants
        /// <summary>
        /// Audit trail configuration settings name
        /// </summary>
        public static readonly string AuditTrailConfigurationSettings = "AuditTrailConfigurationSettings";
        #endregion

        #region Fields

        /// <summary>
        /// Data Access logger
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Provides audit trail configuration settings from system configuration
        /// </summary>
        private readonly ILoadSystemConfigurationService<AuditTrailConfigurationSettings> _systemConfigurationLoadService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of <see cref="LoadAuditTrailConfigurationSettingsService"/>.
        /// </summary>
        /// <param name="logFactoryService">Log factory service</param>
        /// <param name="systemConfigurationLoadService">Provides audit trail configuration settings from system configuration</param>
        /// <exception cref="ArgumentNullException">Thrown when the <paramref name="logFactoryService"/> is null 
        /// or <paramref name="systemConfigurationLoadService"/> is null</exception>
        public LoadAuditTrailConfigurationSettingsService(ILogFactoryService logFactoryService,
            ILoadSystemConfigurationService<AuditTrailConfigurationSettings> systemConfigurationLoadService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Implementation of ILoadConfigurationService<AuditTrailConfigurationSettings>

        /// <summary>
        /// Loads audit trail configuration setting from configuration
        /// </summary>
        /// <returns>Loaded settings</returns>
        public AuditTrailConfigurationSettings Load()
        {
            try
            {
                // The settings are read from the system configuration under a fixed component
                // signature and the name AuditTrailConfigurationSettings; the save service writes
                // under the same pair.
                return _systemConfigurationLoadService.Load(Signatures.ComponentSystemConfiguration,
                    AuditTrailConfigurationSettings);
            }
            catch (Exception e)
            {
                // Any failure is swallowed and a new settings object is returned, so callers
                // always get settings and never an exception from this method.
                _logger.Error(e, "Failure while loading SystemConfiguration AuditTrailConfigurationSetting. Returning default values.");
                return new AuditTrailConfigurationSettings();
            }
        }

        /// <summary>
        /// Loads audit trail configuration setting from configuration asynchronously
        /// </summary>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Loaded settings</returns>
        public async Task<AuditTrailConfigurationSettings> LoadAsync(CancellationToken cancellationToken)
        {
            try
            {
                AuditTrailConfigurationSettings loadedValue =
                    await _systemConfigurationLoadService.LoadAsync(Signatures.ComponentSystemConfiguration,
                        AuditTrailConfigurationSettings, cancellationToken);
                return loadedValue;
            }
            catch (Exception e)
            {
                // Like Load, every failure, including cancellation, falls back to a new default
                // settings object instead of propagating.
                _logger.Error(e, "Failure while loading SystemConfiguration AuditTrailConfigurationSetting. Returning default values.");
                return new AuditTrailConfigurationSettings();                
            }

        }
        #endregion
    }
}
