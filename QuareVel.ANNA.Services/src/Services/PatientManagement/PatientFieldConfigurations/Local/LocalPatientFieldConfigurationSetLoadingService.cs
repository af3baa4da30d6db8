using System;
using System.Linq;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Local;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Local
{
    /// <summary>
    /// The <see cref="ILoadLocalPatientFieldConfigurationSetService"/> implementation loading local patient
    /// field configuration set object instances from an external store object instance.
    /// </summary>
    internal class LocalPatientFieldConfigurationSetLoadingService : ILoadLocalPatientFieldConfigurationSetService
    {
        #region class fields

        private readonly ILogger _logger;
        private readonly ILoadConfigurationService<LocalPatientFieldConfigurationSet> _localSystemFieldConfigurationSetProviderService;
        private readonly IProvideLocalPatientFieldConfigurationSetService[] _localPatientFieldConfigurationServices;

        #endregion

        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalPatientFieldConfigurationSetLoadingService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The logging operations provider factory service object instance.</param>
        /// <param name="localSystemFieldConfigurationSetProviderService">The configuration service to read a patient field configuration set from the database.</param>
        /// <param name="localPatientFieldConfigurationServices">The patient field configuration set provider service object instances.</param>
        /// <exception cref="System.ArgumentNullException">An exception of type <see cref="System.ArgumentNullException"/> is thrown
        /// whenever one of the supplied parameters is <i>null</i>.</exception>
        public LocalPatientFieldConfigurationSetLoadingService(ILogFactoryService logFactoryService,
                                                               ILoadConfigurationService<LocalPatientFieldConfigurationSet> localSystemFieldConfigurationSetProviderService,
                                                               IProvideLocalPatientFieldConfigurationSetService[] localPatientFieldConfigurationServices)
        {
            // The logger factory is only needed to create the logger here, so it is checked but
            // not stored.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _localSystemFieldConfigurationSetProviderService = localSystemFieldConfigurationSetProviderService ?? throw new ArgumentNullException(nameof(localSystemFieldConfigurationSetProviderService));
            _localPatientFieldConfigurationServices = localPatientFieldConfigurationServices ?? throw new ArgumentNullException(nameof(localPatientFieldConfigurationServices));

            // All loading failures are logged under the shared logger name.
            _logger = logFactoryService.Create(Model.Constants.LoggerName);
        }

        #endregion

        #region exposed methods

        /// <inheritdoc />
        public LocalPatientFieldConfigurationSet GetOrDefault() => Load();

        /// <inheritdoc />
        public void Reset() { }

        #endregion

        #region internal methods

        /// <summary>
        /// Loads the stored set and, when it holds no field configurations, substitutes the
        /// provider whose signature marks the factory default settings. Any failure is logged and
        /// rethrown, so callers always see the original exception.
        /// </summary>
        private LocalPatientFieldConfigurationSet Load()
        {
            try
            {
                var localPatientFieldConfigurationSet = _localSystemFieldConfigurationSetProviderService.Load();

                // A null FieldConfigurations and an empty one are both treated as nothing stored,
                // because the null-conditional yields null and null is not equal to true.
                if (localPatientFieldConfigurationSet.FieldConfigurations?.Any() != true)
                {
                    // Every provider's Get is called once for the signature test and the matching
                    // provider is called a second time for the result. If no provider matches, the
                    // returned set is null rather than an empty set.
                    localPatientFieldConfigurationSet =
                        _localPatientFieldConfigurationServices
                            .FirstOrDefault(x => x?.Get().FieldConfigurationSetSignature == Signatures.FactoryDefaultSettings)?.Get();
                }

                return localPatientFieldConfigurationSet;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading tracking patient field configuration.");
                throw;
            }
        }

        #endregion
    }
}
