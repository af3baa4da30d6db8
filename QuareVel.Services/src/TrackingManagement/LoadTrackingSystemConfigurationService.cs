/*
 * Loads the tracking-system configuration from the system configuration store. It also wraps that
 * configuration in a capabilities object when one is requested through the second configuration
 * contract.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.TrackingManagement
{
    internal class LoadTrackingSystemConfigurationService : ILoadConfigurationService<TrackingSystemConfiguration>, ILoadConfigurationService<SystemConfigurationCapabilitiesTrackingSystem>
    {
        /// <summary>
        /// This setting name and the component ID below form the lookup key. Both are static and
        /// assignable, so a change affects every instance.
        /// </summary>
        internal static string ConfigurationSettingTrackingSystem = "TrackingSystem";
        internal static Guid TrackingSystemComponentId = Signatures.ConfigurationComponentIdSystemConfiguration;

        private readonly ILoadSystemConfigurationService<TrackingSystemConfiguration> _systemConfigurationLoadService;        

        public LoadTrackingSystemConfigurationService(ILoadSystemConfigurationService<TrackingSystemConfiguration> systemConfigurationLoadService)
        {
            _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
        }

        public TrackingSystemConfiguration Load()
        {
            // Delegates the whole lookup to the system configuration service; this method adds no
            // caching or checks.
            var dto = _systemConfigurationLoadService.Load(TrackingSystemComponentId, ConfigurationSettingTrackingSystem);
            return dto;
        }

        /// <summary>
        /// Explicit interface implementation that calls the public Load, so each request reads the
        /// configuration afresh before wrapping it.
        /// </summary>
        SystemConfigurationCapabilitiesTrackingSystem ILoadConfigurationService<SystemConfigurationCapabilitiesTrackingSystem>.Load()
        {
            var trackingSystem = Load();
            return new SystemConfigurationCapabilitiesTrackingSystem(trackingSystem);
        }
    }
}
