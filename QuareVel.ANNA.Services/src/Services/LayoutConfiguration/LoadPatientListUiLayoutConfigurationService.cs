using System;
using QuareVel.ANNA.Dto.LayoutConfiguration;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.ANNA.Services.Services.LayoutConfiguration
{
    /// <summary>
    /// This service class provides functionality related to retrieving and reading current patient list ui layout
    /// configuration. 
    /// </summary>
    internal class LoadPatientListUiLayoutConfigurationService : ILoadConfigurationService<PatientListUiLayoutConfiguration>
    {
        #region class fields

        /// <summary>
        /// The setting key is fixed in Load, so this loader only ever reads the patient list layout
        /// setting.
        /// </summary>
        private readonly ILoadSystemConfigurationService<PatientListUiLayoutConfiguration> _systemConfigurationLoadService;
        
        #endregion

        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadPatientListUiLayoutConfigurationService"/> class.
        /// </summary>
        /// <param name="systemConfigurationLoadService">The service to load patient list layout ui information.</param>
        /// <exception cref="System.ArgumentNullException">An exception of type <see cref="System.ArgumentNullException"/> is thrown
        /// whenever one of the supplied parameters is <i>null</i>.</exception>
        public LoadPatientListUiLayoutConfigurationService(ILoadSystemConfigurationService<PatientListUiLayoutConfiguration> systemConfigurationLoadService)
        {
            // A null loader is rejected here, so Load never has to check for it.
            _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
        }

        #endregion

        #region ILoadConfigurationService<PatientListUiLayoutConfiguration>

        /// <inheritdoc />
        public PatientListUiLayoutConfiguration Load() => _systemConfigurationLoadService.Load(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingPatientListUiLayoutConfiguration);

        #endregion
    }
}
