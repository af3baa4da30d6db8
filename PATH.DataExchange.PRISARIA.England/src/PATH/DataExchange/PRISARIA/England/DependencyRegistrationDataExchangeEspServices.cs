/*
 * Registers this module's service implementations with the IoC container through one static call
 * that receives the platform's type registration service. Every mapping uses lifetime-scope
 * lifetime and binds a contract interface to an implementation. The unkeyed registrations are the
 * module's own services for communication, configuration, import, export and tracking. The keyed
 * registrations add this module's implementations of shared platform contracts. Their keys are the
 * DataExchangeEsp, TrackingSystemPrisariaUk or ComponentTrackingSystemEsp signature, a tracking
 * option, a tag data type, or a (component signature, test type signature) tuple. Callers must
 * pass the same key to get one of these implementations.
 */
using System;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;
using PATH.DataExchange.PRISARIA.England.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Services.Communication;
using QuareVel.IoC.Contracts.Services;
using QuareVel.DataExchangeManagement.Services;
using PATH.DataExchange.PRISARIA.England.Services;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Database;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Services.Import;
using PATH.DataExchange.PRISARIA.England.Services.Database;
using PATH.DataExchange.PRISARIA.England.Services.Export.ExportDataTracking;
using PATH.DataExchange.PRISARIA.England.Services.Export;
using PATH.DataExchange.PRISARIA.England.Model.Configuration;
using QuareVel.TagManagement.Contracts.Services.PredefinedTags;
using PATH.DataExchange.PRISARIA.England.Services.Customized;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.SystemConfigurationManagement.Model;
using PATH.DataExchange.PRISARIA.England.Services.Seeding;
using QuareVel.Dto.PatientManagement;
using QuareVel.UserManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.TestViewer.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.FeatureManagement;
using QuareVel.ApplicationManagement.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Services.Initialization;
using PATH.DataExchange.PRISARIA.England.Services.UserManagement;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DeviceConfigurationSynchronization.Services.Patients;
using QuareVel.TrackingManagement.Contracts;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.Configuration;
using PATH.DataExchange.PRISARIA.England.Services.Validation;

namespace PATH.DataExchange.PRISARIA.England
{
    /// <summary>
    /// The dependency registration class.
    /// </summary>
    public class DependencyRegistrationDataExchangeEspServices
    {
        /// <summary>
        /// Registers the specified type instances.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service.</param>
        /// <exception cref="ArgumentNullException">typeRegistrationService</exception>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null service throws ArgumentNullException before any mapping is made, so this
            // method never leaves the container partly filled by its own calls.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // These are message-level services for dumping, uploading results, downloading
            // configuration, serializing and deserializing S4H messages, and checking
            // communication settings. They are unkeyed, so each is resolved by its interface
            // alone.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDumpS4HMessageService, DumpS4HMessageService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUploadS4HTestResultService, S4HTestResultUploadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IReceiveS4HConfigurationService, S4HConfigurationDownloadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISerializeS4HMessageService, S4HMessageSerializationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeserializeS4HMessageService, S4HMessageDeserializationService>();
            // HtmExtractExceptionService is an internal class, so code outside this assembly can
            // only reach it through the interface mapped here.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExtractHtmlFromExceptionService, HtmExtractExceptionService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidateS4HCommunicationSettingsService, S4HCommunicationSettingsVerificationService>();

            // This is the only communication contract registered with a key here, the
            // DataExchangeEsp signature. A consumer gets S4HExecuteDataExchangePresetService by
            // asking for IExecuteDataExchangePresetService with that signature.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExecuteDataExchangePresetService, S4HExecuteDataExchangePresetService>(key: QuareVel.Signatures.DataExchangeEsp);

            // These are unkeyed providers of configuration, manufacturer id, facility, site and
            // patient data. The site contract is served by LocalS4HSitesLoadingService rather than
            // by a class named after the contract.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideS4HConfigurationService, S4HConfigurationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideS4HManufacturerIdService, S4HManufacturerProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideFacilityManagementService, FacilityManagementService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSiteManagementService, LocalS4HSitesLoadingService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePatientManagementService, PatientManagementService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideS4HCommunicationClientService, S4HCommunicationClientService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEspXmlValidationService, EspXmlValidationService>();

            // These are the export-side contracts for test export, record creation for patient
            // types and test exports, test ids and the tracking manager. All of them are unkeyed.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideS4HTestExportService, S4HTestExportService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateS4HPatientTypeRecord, CreateS4HPatientTypeRecord>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateS4HTestExportRecordService, S4HTestExportRecordService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IS4HTestIdProviderService, S4HTestIdProviderService>();
            // The tracking manager has one unkeyed mapping, while the ITrackS4HDataExchangeService
            // implementations that follow are keyed.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideS4HDataExchangeTrackingManagerService, S4HDataExchangeTrackingManager>();

            // Four implementations share ITrackS4HDataExchangeService and differ only by their
            // S4HDataTrackingOptions key. For example, asking with S4HDataTrackingOptions.Report
            // yields TrackDataExchangeByReportService, and asking with AuditTrail yields
            // TrackDataExchangeByAuditTrailService. Because the keys differ, all four
            // registrations coexist. An option value not listed here has no mapping from this
            // method.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITrackS4HDataExchangeService, TrackDataExchangeByAuditTrailService>(key: S4HDataTrackingOptions.AuditTrail);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITrackS4HDataExchangeService, TrackDataExchangeByMessageHubService>(key: S4HDataTrackingOptions.MessageHub);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITrackS4HDataExchangeService, TrackDataExchangeByReportService>(key: S4HDataTrackingOptions.Report);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITrackS4HDataExchangeService, TrackFailedDataExchangeByTestTagService>(key: S4HDataTrackingOptions.TestTags);
            
            // These import services for configuration, instruments, risk indicators, site data and
            // users are unkeyed.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideS4HConfigurationImportService, S4HConfigurationImportService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideS4HInstrumentImportService, S4HInstrumentImportService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IImportS4HRiskIndicatorsService, S4HRiskIndicatorsImportService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideS4HSiteDataImportService, S4HSiteDataImportService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideS4HImportUsersService, S4HUserImportServiceService>();

            // The seed and raw-data providers below are keyed to the TrackingSystemPrisariaUk
            // signature. They are picked only when that tracking system is active and stay
            // separate from the implementations of other systems.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePredefinedTagSeedsService, S4HPredefinedTagSeedProviderService>(key: QuareVel.Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDataExchangeTestImageRawDataService, DataExchangeEspTestImageRawDataProviderService>(key: QuareVel.Signatures.TrackingSystemPrisariaUk);

            // Each component seed provider closes IProvideComponentSeedService<T> over one
            // configuration type, so T and the key together select the provider. For example,
            // IProvideComponentSeedService<FeatureConfiguration> with TrackingSystemPrisariaUk
            // yields S4HFeatureConfigurationSeedComponentService.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<CommonSystemConfiguration>, S4HCommonSystemConfigurationComponentSeedProviderService>(key: QuareVel.Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<DtoPatientManagementConfiguration>, S4HDtoPatientManagementConfigurationComponentSeedProviderService>(key: QuareVel.Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<UserManagementConfiguration>, S4HUserManagementConfigurationComponentSeedProviderService>(key: QuareVel.Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<AlgoCommonSettings>, S4HAlgoCommonSettingsComponentSeedProviderService>(key: QuareVel.Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<AbrScreeningWpfTestViewerSettings>, AbrScreeningWpfTestViewerComponentSeedProviderService>(key: QuareVel.Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<AlgoAbrWpfTestViewerConfiguration>, AlgoAbrScreeningWpfTestViewerComponentSeedProviderService>(key: QuareVel.Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<AuditTrailConfigurationSettings>, S4HAuditTrailConfigurationComponentSeedProviderService>(key: QuareVel.Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<FeatureConfiguration>, S4HFeatureConfigurationSeedComponentService>(key: QuareVel.Signatures.TrackingSystemPrisariaUk);
            
            // The seed initializers and the profile hierarchy seed provider pass the
            // TrackingSystemPrisariaUk signature as their first argument instead of naming it as
            // key.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IInitializeSeedComponentService, S4HInitializeSeedComponentService>(QuareVel.Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IInitializeSeedDataService, S4HInitializeSeedDataService>(QuareVel.Signatures.TrackingSystemPrisariaUk);

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUserProfileHierarchyLevelSeedsService, S4HUserProfileHierarchyLevelsSeedProviderServices>(QuareVel.Signatures.TrackingSystemPrisariaUk);
            // From here on the key switches to ComponentTrackingSystemEsp. That key selects the
            // ESP variants of shared component services such as administrator checks, test and
            // result naming, QA patients, device configuration and user seeds.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyActiveAdministrativeUserAccountService, S4HActiveAdministrativeUserAccountVerificationService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestTypeName, S4HTestTypeNameService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);
            
            // S4HTestTypeNameService is also registered unkeyed as its own concrete type. Code can
            // therefore resolve the class directly as well as through the keyed
            // IProvideTestTypeName mapping. These are two separate registrations.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<S4HTestTypeNameService, S4HTestTypeNameService>();
            
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestNameService, S4HTestNameService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);
            
            // S4HTestNameService uses the same dual registration: keyed as
            // IProvideAudiologyTestNameService and unkeyed as its own class.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<S4HTestNameService, S4HTestNameService>();
            
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestResultTextService, S4HAudiologyTestResultTextService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);

            // Detail result text is keyed by a tuple of the ESP component signature and one test
            // type signature, with one registration per AccuScreen3 test type. A lookup must
            // supply both parts. A test type absent from AccuScreen3TestTypeSignatures,
            // CybeVoTypeSignatures and TestAlgoAbrScreening gets no mapping from this method.
            foreach (var accuScreen3TestTypeSignature in TestTypeSignatures.AccuScreen3TestTypeSignatures)
            {
                typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailResultTextService, S4HAsagTestDetailResultTextProviderService>(key: (QuareVel.Signatures.ComponentTrackingSystemEsp, accuScreen3TestTypeSignature));
            }
            
            // Cybevo types get the same per-type tuple keys and the same provider as the
            // AccuScreen3 loop.
            foreach (var cybeVoTypeSignature in TestTypeSignatures.CybeVoTypeSignatures)
            {
                typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailResultTextService, S4HAsagTestDetailResultTextProviderService>(key: (QuareVel.Signatures.ComponentTrackingSystemEsp, cybeVoTypeSignature));
            }
            
            // Algo ABR screening is a single signature, so it gets one tuple key and the same
            // provider without a loop.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailResultTextService, S4HAsagTestDetailResultTextProviderService>(key: (QuareVel.Signatures.ComponentTrackingSystemEsp, TestTypeSignatures.TestAlgoAbrScreening));
            
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTrackingRelatedPatientsService, S4HQaPatientsProviderService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCommonTrackingSystemInformationService, S4HCommonTrackingSystemInformationService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCommonDeviceConfigurationService, S4HCommonDeviceConfigurationProviderService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUserProfileSeedsService, S4HUserProfileSeedProviderService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUserSeedService, S4HUserSeedProviderService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);
            // Patient summaries and diagnosis package creation are unkeyed. The package service
            // zips named text parts and returns them with their content-type signature.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideS4HPatientSummary, S4HPatientSummaryProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateAdditionalDataDiagnosisPackageService, CreateAdditionalDataDiagnosisPackageService>();
            // Supported preset types are keyed by the ESP component signature like the other
            // component services.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSupportedDataExchangePresetTypesService, S4HSupportedDataExchangePresetTypesProviderService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);
            // This registration is keyed by a tag data type signature from this module's
            // S4HSignatures rather than by a component signature. It is selected when saving
            // additional tag data of that type.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveAdditionalTagDataService, SaveS4HAdditionalTagDataService>(key: PATH.DataExchange.PRISARIA.England.Model.S4HSignatures.S4HAdditionalTransferInformationTagDataType);
            // Validation of device configuration content is keyed by the ESP component signature,
            // alongside the other component services.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidateConfigurationDataExchangeContentService, ValidateS4HDeviceConfigurationEntitiesService>(key: QuareVel.Signatures.ComponentTrackingSystemEsp);
        }
    }
}
