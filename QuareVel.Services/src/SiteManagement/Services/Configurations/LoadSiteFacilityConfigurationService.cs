using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.SiteManagement.Services.Configurations
{
    using System;
    using Model;
    using Configuration.Contracts.Services;
    using SystemConfigurationManagement.Contracts.Services;
    using Signature = QuareVel.Signatures;

    /// <summary>
    /// Class for loading the site and facility management configuration.
    /// </summary>
    /// <seealso cref="ILoadConfigurationService{T}" />
    public class LoadSiteFacilityConfigurationService : ILoadConfigurationService<SiteFacilityManagementConfiguration>
    {
        /// <summary>
        /// This key must match the one in SaveSiteFacilityConfigurationService, or saved settings
        /// will not be found on load.
        /// </summary>
        internal static readonly string ConfigurationSettingSiteFacilityManagement = "SiteFacilityManagementConfiguration";

        private readonly ILoadSystemConfigurationService<SiteFacilityManagementConfiguration> _systemConfigurationLoadService;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadSiteFacilityConfigurationService" /> class.
        /// </summary>
        /// <param name="systemConfigurationLoadService">The system configuration load service.</param>
        public LoadSiteFacilityConfigurationService(ILoadSystemConfigurationService<SiteFacilityManagementConfiguration> systemConfigurationLoadService)
        {
            _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
        }


        /// <summary>
        /// Loads the configuration.
        /// </summary>
        /// <returns>SiteFacilityManagementConfiguration.</returns>
        public SiteFacilityManagementConfiguration Load()
        {
            // May return whatever the system configuration service gives for a missing entry; this
            // method adds no default and no null check.
            return _systemConfigurationLoadService.Load(Signature.ComponentSiteFacilityManagement, ConfigurationSettingSiteFacilityManagement);
        }

        /// <summary>
        /// Load async.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A Task of SiteFacilityManagementConfiguration.</returns>
        public async Task<SiteFacilityManagementConfiguration> LoadAsync(CancellationToken cancellationToken)
        {
            // The token is passed through unchanged; this method adds no cancellation handling of
            // its own.
            return await _systemConfigurationLoadService.LoadAsync(Signature.ComponentSiteFacilityManagement, ConfigurationSettingSiteFacilityManagement, cancellationToken);
        }
    }
}
