/*
 * Wires the Bavaria Solronor data-exchange module into the container by mapping each contract
 * interface to its implementation in one static Register call. The calls fall into groups by the
 * extra argument they pass. Preset, seed, component-seed, initialization and preset-type services
 * pass Signatures.DataExchangeBavariaSolronor. The converter, formatter, evaluation, XML and
 * export services pass no argument. The job registrations at the end pass a job execution type or
 * a job name instead.
 */
using System;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Formatter;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.MessageHub;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Patients;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Tests;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Xml;
using QuareVel.DataExchange.BavariaSolronor.Services;
using QuareVel.DataExchange.BavariaSolronor.Services.Converter;
using QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;
using QuareVel.DataExchange.BavariaSolronor.Services.Converter.Tests;
using QuareVel.DataExchange.BavariaSolronor.Services.Customized;
using QuareVel.DataExchange.BavariaSolronor.Services.Jobs;
using QuareVel.DataExchange.BavariaSolronor.Services.MessageHub;
using QuareVel.DataExchange.BavariaSolronor.Services.Patients;
using QuareVel.DataExchange.BavariaSolronor.Services.Tests;
using QuareVel.DataExchange.BavariaSolronor.Services.Xml;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.FeatureManagement;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataExchange.BavariaSolronor
{
    /// <summary>
    /// Static holder with a single entry point, so the module is registered by calling Register
    /// with the host's registration service rather than by creating an instance.
    /// </summary>
    public static class DependencyRegistrationDataExchangeBavariaSolronorService
    {
        /// <summary>
        /// Performs every registration for this module in one pass and returns nothing, so the
        /// caller gets no result back from any single TryRegister call.
        /// </summary>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Checking here makes a null argument fail with ArgumentNullException naming the
            // parameter, rather than with a NullReferenceException from the first registration
            // call.
            if (typeRegistrationService is null) throw new ArgumentNullException(nameof(typeRegistrationService));

            #region Exchange Presets

            // The preset executor is registered with Signatures.DataExchangeBavariaSolronor, and
            // the same value is repeated on each seed, initialization and preset-type registration
            // below. All of these therefore share one argument value.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExecuteDataExchangePresetService,
                BavariaSolronorDataExchangePresetService>(Signatures.DataExchangeBavariaSolronor);

            #endregion

            #region Seed Service

            // Risk indicator seeds for this exchange are registered with the same signature
            // argument as the preset executor.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideRiskIndicatorSeedsService,
                BavariaSolronorRiskIndicatorSeedProviderService>(Signatures.DataExchangeBavariaSolronor);

            #endregion

            #region Component

            // Three component seed providers follow, one each for the common system configuration,
            // the patient management DTO configuration and the feature configuration. The generic
            // type argument of IProvideComponentSeedService is what tells them apart, since all
            // three pass the same signature argument.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<
                    CommonSystemConfiguration>,
                Services.Seeding.BavariaSolronorCommonSystemConfigurationComponentSeedProviderService
            >(Signatures.DataExchangeBavariaSolronor);

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<QuareVel.Dto.PatientManagement.DtoPatientManagementConfiguration>,
                Services.Seeding.BavariaSolronorDtoPatientManagementConfigurationComponentSeedProviderService>(Signatures.DataExchangeBavariaSolronor);

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<FeatureConfiguration>,
                Services.Seeding.BavariaSolronorFeatureConfigurationSeedComponentService>(Signatures.DataExchangeBavariaSolronor);

            #endregion 

            #region Initialization

            // Two initialization services follow, one for seed components and one for seed data.
            // Both bind to application-management contracts and pass the module signature.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.ApplicationManagement.Contracts.Services.IInitializeSeedComponentService,
                Services.Initialization.BavariaSolronorInitializeSeedComponentService>(Signatures.DataExchangeBavariaSolronor);

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.ApplicationManagement.Contracts.Services.IInitializeSeedDataService,
                QuareVel.DataExchange.BavariaSolronor.Services.Initialization.BavariaSolronorInitializeSeedDataService>(Signatures.DataExchangeBavariaSolronor);

            #endregion


            #region Exchange Services

            #region Converter

            // From here on, converters are registered without a signature argument, unlike the
            // preset and seed services above. Each binds one contract to one converter, covering
            // patient fields, consent, gender, risk indicators, ear and measurement types, test
            // records and screening outcomes.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorAdditionalDataService,
                BavariaSolronorAdditionalDataConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorBirthWeightService,
                BavariaSolronorBirthWeightConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorConsentStatusService,
                BavariaSolronorConsentStatusConverterService>();

            // This contract name carries no module prefix, unlike its neighbours. The registration
            // binds it to the Bavaria Solronor demographic converter.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertDemographicDataTypeService,
                BavariaSolronorDemographicDataTypeConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorGenderService,
                BavariaSolronorGenderConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorPatientService,
                BavariaSolronorPatientConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorRiskIndicatorsService,
                BavariaSolronorRiskIndicatorsConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorRiskIndicatorTypeService,
                BavariaSolronorRiskIndicatorTypeConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorRiskIndicatorValueService,
                BavariaSolronorRiskIndicatorValueConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorSiblingStateService,
                BavariaSolronorSiblingStateConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorEarTypeService,
                BavariaSolronorEarTypeConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorMeasurementTypeService,
                BavariaSolronorMeasurementTypeConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorMedicalRecordsPatientTestRecordTestService,
                BavariaSolronorMedicalRecordsPatientTestRecordTestConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorScreeningTestMissedService,
                BavariaSolronorScreeningTestMissedConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorScreeningTestRejectedService,
                BavariaSolronorScreeningTestRejectedService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorTestResultService,
                BavariaSolronorTestResultConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorMeasurementTypeTypeService,
                BavariaSolronorTestTypeTypeConverterService>();

            // The clinic number formatter and the data value provider are registered inside the
            // converter group, although their contracts are a formatter and a provider interface.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFormatBavariaSolronorClinicNumber,
                BavariaSolronorClinicNumberFormatService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideBavariaSolronorDataValueService,
                BavariaSolronorDataValueConverterService>();

            // Patient export message creation uses a contract and an implementation whose names
            // carry no module prefix.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreatePatientExportMessageService,
                CreatePatientExportMessageService>();

            #endregion


            // The screening state evaluator, the expiration evaluator, the export summary text
            // provider and the screening test check follow. Like the converters, they pass no
            // signature argument.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateBavariaSolronorPatientScreeningStateService,
                BavariaSolronorBavariaSolronorPatientScreeningStateEvaluationService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluatePatientScreeningExpiredService,
                BavariaSolronorPatientScreeningExpirationEvaluationService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePatientExportSummaryText,
                PatientExportSummaryTextProviderService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateIsBavariaSolronorScreeningTestService,
                BavariaSolronorScreeningTestEvaluationService>();

            // Serialization and validation of the XML export data are registered as two separate
            // contracts, each with its own implementation type.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISerializeBavariaSolronorExportDataService,
                BavariaSolronorXmlSerializationService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidateBavariaSolronorXmlDataService,
                BavariaSolronorXmlValidationService>();

            // The remaining exchange contracts cover converting a patient together with tests,
            // exporting, creating the export data, and storing it through
            // BavariaSolronorFileStoreService.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertBavariaSolronorPatientWithTestsService,
                BavariaSolronorConvertPatientWithTestsService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExportBavariaSolronorDataService,
                BavariaSolronorDataExportService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateBavariaSolronorExportDataService,
                BavariaSolronorExportDataCreationService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IStoreBavariaSolronorDataService,
                BavariaSolronorFileStoreService>();

            #endregion 

            #region Customized

            // Supported preset types are registered with the module signature, matching the preset
            // executor registered at the top of the method.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSupportedDataExchangePresetTypesService, BavariaSolronorSupportedDataExchangePresetTypesProviderService>(Signatures.DataExchangeBavariaSolronor);

            // The same job implementation is registered under IProvideAsyncJobService twice with
            // different arguments. This first call passes JobExecutionType.ApplicationMaintenance.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, ReplaceExistingCustomizedWithSolronorBavariaMrnService>(JobExecutionType.ApplicationMaintenance);
            // The second call passes the ReplaceSolronorMedicalRecordNumberJob value defined on
            // the implementation class itself. The registration argument therefore comes from the
            // same class that is being registered.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, ReplaceExistingCustomizedWithSolronorBavariaMrnService>(ReplaceExistingCustomizedWithSolronorBavariaMrnService.ReplaceSolronorMedicalRecordNumberJob);

            #endregion
        }
    }
}
