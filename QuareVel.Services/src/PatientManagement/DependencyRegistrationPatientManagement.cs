/*
 * Registers the patient-management service implementations with the supplied type registration
 * service, one interface-to-implementation pair per call. Medical record number registrations are
 * handed to their own registrar first. The rest follow in groups: validation and formatting,
 * patient information aggregates, configuration load and save pairs, seeding, deletion, screening
 * information, contacts, audiology tests, work lists, data exchange, and contact, race and nursery
 * types. Every registration uses lifetime scope except the selected-patient-ids provider, which is
 * the only singleton. Several interfaces receive more than one implementation, and each of those
 * registrations passes its own key argument.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.ContactTypes;
using QuareVel.PatientManagement.Contracts.Services.DataExchange;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Contracts.Services.Migration;
using QuareVel.PatientManagement.Contracts.Services.NurseryTypes;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest.PatientAudiologyTestComment;
using QuareVel.PatientManagement.Contracts.Services.PatientComment;
using QuareVel.PatientManagement.Contracts.Services.PatientContact;
using QuareVel.PatientManagement.Contracts.Services.PatientContact.PatientContactAddress;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Contracts.Services.PatientStatusInformation;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;
using QuareVel.PatientManagement.Contracts.Services.WorkLists;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.PatientManagement.Services;
using QuareVel.PatientManagement.Services.ContactTypes;
using QuareVel.PatientManagement.Services.DataExchange;
using QuareVel.PatientManagement.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Services.Migration;
using QuareVel.PatientManagement.Services.NurseryTypes;
using QuareVel.PatientManagement.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Services.PatientAudiologyTest.PatientAudiologyTestComment;
using QuareVel.PatientManagement.Services.PatientComment;
using QuareVel.PatientManagement.Services.PatientContact;
using QuareVel.PatientManagement.Services.PatientContact.PatientContactAddress;
using QuareVel.PatientManagement.Services.PatientManagementConfigurations;
using QuareVel.PatientManagement.Services.PatientRiskIndicators;
using QuareVel.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Services.PatientStatusInformation;
using QuareVel.PatientManagement.Services.RaceType;
using QuareVel.PatientManagement.Services.ResourceTranslations;
using QuareVel.PatientManagement.Services.Seeding;
using QuareVel.PatientManagement.Services.WorkLists;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.PatientManagement.Contracts.Services.Patients;
using QuareVel.PatientManagement.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Services.Patients;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Holds no state. Register is its only member and performs every registration in a fixed
    /// order.
    /// </summary>
    internal static class DependencyRegistrationPatientManagement
    {
        /// <summary>
        /// Checks the argument and then issues each registration in sequence. Nothing returned from
        /// the registration calls is inspected, so the method completes the same way whether or not
        /// a given pair was taken.
        /// </summary>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // The guard runs before any registration, so a null argument throws
            // ArgumentNullException without leaving a partial set of registrations behind.
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            // Medical record number services come from a separate registrar and are registered
            // ahead of everything else. The normalization service and the medical record number
            // configuration load and save services are still registered further down in this
            // method, not there.
            DependencyRegistrationMedicalRecordNumberServices.Register(typeRegistrationService);

            // Core patient services, each registered with one implementation, no key and lifetime
            // scope: address and contact validation, patient type detection, address formatting,
            // patient creation and medical record number normalization.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidateContactAddress, ContactAddressValidationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidateContactInformationService, PatientContactInformationValidationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDetectPatientTypeService, PatientTypeDetectionService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFormatAddressDataService, AddressFormattingService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreatePatientService, PatientFactoryService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMedicalRecordNumberNormalizationService, MedicalRecordNumberNormalizationService>();
            // This message-id provider is keyed by the patient-management category id. The race
            // type and nursery type groups below register two more implementations of the same
            // interface, each with its own category id as the key argument. All three are
            // therefore registered against a single interface and differ only in implementation
            // and key.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, PatientManagementMessageIdInformationService>(PatientManagementMessageIds.CategoryId);

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadMissingPatientIdsService, LoadMissingPatientIdsService>();

            // Patient Information DTO - Aggregate Service
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddDtoPatientInformationService, DtoPatientInformationAddService>();
            // Alongside the add service, the aggregate group registers summary, load and save
            // services for the patient information DTO. It also registers the service that adds a
            // patient together with its screening information.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDtoPatientInformationSummary, DtoPatientInformationSummaryProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadDtoPatientInformationService, DtoPatientInformationLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveDtoPatientInformationService, DtoPatientInformationSaveService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddPatientWithScreeningInformationService, AddPatientWitScreeningInformationService>();

            // Resource Translations
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITranslatePatientFieldNumberToNameService, TranslatePatientFieldNumberToNameService>();

            // Migration
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMigrateTrackingPatientService, ExtendTrackingPatientInformationMigrationService>();
            // Both migration services are unkeyed lifetime-scope registrations, one for tracking
            // patient information and one for patient screening information.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMigratePatientScreeningInformationService, PatientScreeningInformationMigrationService>();

            // Patient Settings
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<DtoPatientManagementConfiguration>, LoadDtoPatientManagementConfigurationService>();
            // Configuration services are registered as load and save pairs through the generic
            // configuration interfaces. Each closed generic, such as
            // ILoadConfigurationService<PatientManagementConfiguration>, is a distinct interface
            // type, so the pairs do not compete with each other even though they share the open
            // generic.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<DtoPatientManagementConfiguration>, SaveDtoPatientManagementConfigurationService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<PatientManagementConfiguration>, LoadPatientManagementConfigurationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<PatientManagementConfiguration>, SavePatientManagementConfigurationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<MedicalRecordNumberConfiguration>, LoadMedicalRecordNumberConfigurationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<MedicalRecordNumberConfiguration>, SaveMedicalRecordNumberConfigurationService>();
            // The local patient field configuration set is registered on the load side only. The
            // tracking field set, list view set and QR/bar code configuration that follow each get
            // both a loader and a saver.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<LocalPatientFieldConfigurationSet>, LoadLocalPatientFieldConfigurationSetService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<TrackingPatientFieldConfigurationSet>, LoadTrackingPatientFieldConfigurationSetService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<TrackingPatientFieldConfigurationSet>, SaveTrackingPatientFieldConfigurationSetService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<PatientListViewConfigurationSet>, LoadPatientListViewConfigurationSetService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<PatientListViewConfigurationSet>, SavePatientListViewConfigurationSetService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<PatientManagementQrBarCodeConfiguration>, LoadPatientManagementQrBarCodeConfigurationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<PatientManagementQrBarCodeConfiguration>, SavePatientManagementQrBarCodeConfigurationService>();


            // Seeding

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedComponentService, SeedAuditTrailConfigurationComponentService>(ServiceSignature.AuditTrailConfigurationComponentSeedService);
            // Like the audit trail seed just above, each seed component here implements the same
            // ISeedComponentService interface. They are distinguished only by their
            // ServiceSignature argument, and eight are registered in all.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedComponentService, SeedCommonSystemConfigurationComponentService>(ServiceSignature.CommonSystemConfigurationComponentSeedService);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedComponentService, SeedFeatureConfigurationComponentService>(ServiceSignature.FeatureConfigurationComponentSeedService);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedComponentService, SeedDtoPatientManagementConfigurationComponentService>(ServiceSignature.DtoPatientManagementConfigurationComponentSeedService);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedComponentService, SeedSiteFacilityManagementConfigurationComponentService>(ServiceSignature.SiteFacilityManagementConfigurationComponentSeedService);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedComponentService, SeedUserManagementConfigurationComponentService>(ServiceSignature.UserManagementConfigurationComponentSeedService);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedComponentService, SeedAlgoCommonSettingsComponentService>(ServiceSignature.AlgoCommonSettingsComponentSeedService);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedComponentService, SeedTrackingSystemConfigurationComponentService>(ServiceSignature.TrackingSystemConfigurationComponentSeedService);

            // Deletion
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientService, DeletePatientService>();

            // Patient screening information services, registered without keys: evaluate-all, load,
            // delete, save, single evaluation and clone.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateAllPatientScreeningInformationService, EvaluateAllPatientScreeningInformationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientScreeningInformationService, PatientScreeningInformationLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientScreeningInformationService, DeletePatientScreeningInformationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISavePatientScreeningInformationService, SavePatientScreeningInformationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluatePatientScreeningInformationService, PatientScreeningInformationEvaluationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IClonePatientScreeningInformationService, ClonePatientScreeningInformationService>();


            // Patient status information has only a delete service registered in this group.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientStatusInformationService, DeletePatientStatusInformationService>();


            // Patient Risk Indicators
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateOverallPatientRiskIndicatorService, OverallPatientRiskIndicatorEvaluationService>();


            // The overall patient comment evaluator sits beside the overall risk indicator
            // evaluator registered just above.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateOverallPatientCommentService, EvaluateOverallPatientCommentService>();

            // Patient contacts and their addresses, registered next, each get a load and a delete
            // service.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientContactService, LoadPatientContactService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientContactService, DeletePatientContactService>();


            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientContactAddressService, LoadPatientContactAddressService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientContactAddressService, DeletePatientContactAddressService>();

            // Audiology tests get load and delete services here. The deletion services for their
            // free-text and predefined comments follow after the combined test type evaluator.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientAudiologyTestService, LoadPatientAudiologyTestService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientAudiologyTestService, DeletePatientAudiologyTestService>();


            // Evaluate Combined Test Type Test Result
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateCombinedTestTypeTestResultService, EvaluateAepsTestResultService>(new ValueTuple<int, Guid>(34952, Signatures.FactoryDefaultSettings));


            // Free-text and predefined audiology test comments each have their own deletion
            // service, registered under separate interfaces.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientAudiologyTestFreeTextCommentService, DeletePatientAudiologyTestFreeTextCommentService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientAudiologyTestPredefinedCommentService, DeletePatientAudiologyTestPredefinedCommentService>();

            // Work Lists
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePatientWorkListService, PatientWorkListProviderService>();
            // The screening information factory is registered among the work list services, next
            // to the device import work list evaluator.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePatientScreeningInformationFactoryService, PatientScreeningInformationFactoryService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateDeviceImportWorkListService, EvaluateDeviceImportWorkListService>();

            // This is the one singleton registration in the method. The container creates a single
            // SelectedPatientIdsProviderService instance and shares it across all lifetime scopes,
            // instead of creating one per scope.
            typeRegistrationService.TryRegisterTypeAsSingleton<IProvideSelectedPatientIdsService, SelectedPatientIdsProviderService>();


            // Data Exchanges
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadAllExportPatientsAndTestsService, LoadAllExportPatientsAndTestsService>();
            // Export loading is split by selection mode (all, changed, selected), followed by the
            // export data loader and the service that tracks what has been exported.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadChangedExportPatientsAndTestsService, LoadChangedExportPatientsAndTestsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadSelectedExportPatientsAndTestsService, LoadSelectedPatientsAndTestsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadExportDataService, LoadExportDataService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITrackExportedPatientAndTestsService, ExportedPatientAndTestsTrackingService>();

            // Patient Contact Types
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadDtoContactTypeService, LoadDtoContactTypeService>();

            // Race Type
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, PatientManagementRaceTypeMessageIdInformationService>(PatientManagementRaceTypeMessageIds.CategoryId);
            // Race type save and load services are unkeyed. The data seeder and the seed provider
            // that follow are keyed, the first by a ServiceSignature and the second by a
            // tracking-system signature.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveRaceTypeService, SaveRaceTypeService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadRaceTypeListService, LoadRaceTypeService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedDataService, SeedRaceTypesService>(ServiceSignature.RaceTypeDataSeedingService);
            // This seed provider is the only registration in the method keyed by a tracking-system
            // signature.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideRaceTypeSeedService, AustraliaRaceTypeSeedProviderService>(Signatures.TrackingSystemAustraliaQueensland);

            // Nursery Type

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, PatientManagementNurseryTypeMessageIdInformationService>(PatientManagementNurseryTypeMessageIds.CategoryId);
            // Nursery types get load, save and delete services, registered after their keyed
            // message-id provider.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadNurseryTypeService, LoadNurseryTypeService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveNurseryTypeService, SaveNurseryTypeService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteNurseryTypeService, DeleteNurseryTypeService>();
        }
    }
}
