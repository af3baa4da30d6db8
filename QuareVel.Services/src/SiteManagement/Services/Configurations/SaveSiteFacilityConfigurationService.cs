using System.Linq;

namespace QuareVel.SiteManagement.Services.Configurations
{
    using System;
    using DataStore.Contracts.Model;
    using Model;
    using Configuration.Contracts.Services;
    using SystemConfigurationManagement.Contracts.Services;
    using Signature = QuareVel.Signatures;
    using Infrastructure;

    /// <summary>
    /// Class for saving the site and facility management configuration.
    /// </summary>
    /// <seealso cref="ISaveConfigurationService{T}" />
    public class SaveSiteFacilityConfigurationService : ISaveConfigurationService<SiteFacilityManagementConfiguration>
    {
        /// <summary>
        /// This key must match the one in LoadSiteFacilityConfigurationService so that load and
        /// save use the same stored entry.
        /// </summary>
        internal static readonly string ConfigurationSettingSiteFacilityManagement = "SiteFacilityManagementConfiguration";

        private readonly ISaveSystemConfigurationService<SiteFacilityManagementConfiguration> _systemConfigurationSaveService;
        private readonly IProvideMessageIdInformationService _siteAndFacilityMessageService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveSiteFacilityConfigurationService" /> class.
        /// </summary>
        /// <param name="systemConfigurationSaveService">The system configuration save service.</param>
        /// <param name="messageIdServices">The message identifier services.</param>
        /// <exception cref="ArgumentNullException">
        /// systemConfigurationSaveService
        /// or
        /// messageIdServices
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">messageIdServices</exception>
        public SaveSiteFacilityConfigurationService(ISaveSystemConfigurationService<SiteFacilityManagementConfiguration> systemConfigurationSaveService, IProvideMessageIdInformationService[] messageIdServices)
        {
            if (systemConfigurationSaveService == null) throw new ArgumentNullException(nameof(systemConfigurationSaveService));
            if (messageIdServices == null) throw new ArgumentNullException(nameof(messageIdServices));
            // The first service whose category matches the site management category is used; null
            // entries in the array are skipped.
            var messageIdService = messageIdServices.FirstOrDefault(x => x?.MessageCategoryId == SiteManagementMessageIds.CategoryId);

            _systemConfigurationSaveService = systemConfigurationSaveService;
            // With no service for this category, construction fails with
            // ArgumentOutOfRangeException rather than failing later on a save.
            _siteAndFacilityMessageService = messageIdService ?? throw new ArgumentOutOfRangeException(nameof(messageIdServices));
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <exception cref="DataStoreException">Failure while saving site and facility management configuration.</exception>
        public void Save(SiteFacilityManagementConfiguration configuration)
        {
            // Only the first item of the returned tuple is checked; false means the write failed,
            // and the other items are ignored.
            if (_systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signature.ComponentSiteFacilityManagement, ConfigurationSettingSiteFacilityManagement, configuration).Item1 == false)
            {
                // The message text is looked up first so the exception carries readable text
                // instead of a bare id.
                var failureMessage = _siteAndFacilityMessageService.GetMessageTextOrDefault(SiteManagementMessageIds.SaveSiteAndFacilityManagementConfigurationFailure, null);
                throw new DataStoreException(failureMessage);
            }
        }
    }
}
