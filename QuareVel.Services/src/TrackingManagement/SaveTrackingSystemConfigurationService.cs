/*
 * Wraps a generic system-configuration save service for the tracking-system setting. The
 * constructor takes that dependency, and Save forwards each configuration with the component id
 * and setting name taken from LoadTrackingSystemConfigurationService.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.TrackingManagement
{
    /// <summary>
    /// Stores the tracking-system setting under the same key the load service reads.
    /// </summary>
    internal class SaveTrackingSystemConfigurationService : ISaveConfigurationService<TrackingSystemConfiguration>
    {
        private readonly ISaveSystemConfigurationService<TrackingSystemConfiguration> _systemConfigurationSaveService;

        public SaveTrackingSystemConfigurationService(ISaveSystemConfigurationService<TrackingSystemConfiguration> systemConfigurationSaveService)
        {
            // The null check happens at construction, so Save can use the field without checking
            // it.
            _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
        }

        /// <summary>
        /// The configuration is passed on as given, with no check of its own, so a null value
        /// reaches the underlying service unchanged.
        /// </summary>
        public void Save(TrackingSystemConfiguration configuration)
        {
            // Adds the setting if missing, otherwise updates it.
            _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(LoadTrackingSystemConfigurationService.TrackingSystemComponentId, LoadTrackingSystemConfigurationService.ConfigurationSettingTrackingSystem, configuration);
        }
    }
}
