/*
 * Serves a fixed tracking-system configuration built in memory from a given ID instead of loading
 * one. It answers both the plain configuration contract and the capabilities contract.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.TrackingManagement
{
    public class AuxLoadTrackingSystemConfigurationService : ILoadConfigurationService<TrackingSystemConfiguration>, ILoadConfigurationService<SystemConfigurationCapabilitiesTrackingSystem>
    {
        /// <summary>
        /// Built once in the constructor and returned as the same instance by every Load call.
        /// </summary>
        private readonly TrackingSystemConfiguration _configuration;

        /// <summary>
        /// A null ID is accepted and simply stored in the configuration.
        /// </summary>
        public AuxLoadTrackingSystemConfigurationService(Guid? trackingSystemConfigurationId)
        {
            _configuration = new TrackingSystemConfiguration
            {
                TrackingSystemConfigurationId = trackingSystemConfigurationId
            };
        }

        public TrackingSystemConfiguration Load()
        {
            return _configuration;
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through the capabilities
        /// contract. Each call wraps the shared configuration in a new capabilities object.
        /// </summary>
        SystemConfigurationCapabilitiesTrackingSystem ILoadConfigurationService<SystemConfigurationCapabilitiesTrackingSystem>.Load()
        {
            return new SystemConfigurationCapabilitiesTrackingSystem(_configuration);
        }
    }
}
