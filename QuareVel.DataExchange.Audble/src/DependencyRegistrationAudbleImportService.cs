/*
 * Registers the Audble data exchange services with the type registration service so they can be
 * resolved later. The preset executor is registered against a signature, and everything it relies
 * on from this module is registered without one: the value converters, the XML export service, the
 * UTC offset provider and the services that create patient and test model types. Calling Register
 * only records type mappings; nothing is built here. Instances come into being when the container
 * resolves an interface, which is when constructor dependencies such as the export service must
 * already be registered.
 */
using QuareVel.DataExchange.Audble.Contracts.Services;
using QuareVel.DataExchange.Audble.Services;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter.FromAudble;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter.ToAudble;
using QuareVel.DataExchange.Audble.Contracts.Services.Initialization;
using QuareVel.DataExchange.Audble.Services.Converter;
using QuareVel.DataExchange.Audble.Services.Converter.Initialization.Patients;
using QuareVel.DataExchange.Audble.Services.Converter.Initialization.Tests;
using QuareVel.DataExchange.Audble.Services.Converter.ToAudble;
using QuareVel.DataExchange.Audble.Services.Exporter;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataExchange.Audble;

/// <summary>
/// Static entry point that the host calls to add this module's services to its container.
/// </summary>
public static class DependencyRegistrationAudbleImportService
{
    /// <summary>
    /// Every mapping is added through TryRegisterTypeAsLifetimeScope. The lifetime and the
    /// behaviour on duplicate registrations are decided by that method, not here.
    /// </summary>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // The null check comes before any registration, so a null service causes an exception with
        // nothing registered.
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // This is the only registration given a signature argument, so the preset executor is
        // bound under Signatures.DataExchangeZalrorioAudble rather than as a plain interface
        // mapping.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExecuteDataExchangePresetService, AudbleExecuteDataExchangePresetService>(Signatures.DataExchangeZalrorioAudble);

            // The converters between Audble values and internal values for patients, ears, tests,
            // protocols, consent and screening types follow; the export service resolves them when
            // it runs.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertFromAudbleDataValueService, FromAudbleDataValueConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAudblePatientRecordService, AudblePatientRecordConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertToAudblePatientRiskFactorService, AudblePatientRiskFactorConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAudbleGenderValueService, AudbleGenderValueConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAudbleNicuStatusService, AudbleNicuStatusConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAudiologyTestInformationToAudbleService, AudiologyTestInformationToAudbleConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertScreeningMethodTypeService, ScreeningMethodTypeConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAudbleScreeningApplicationTypeService, AudbleScreeningApplicationTypeConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAudbleLeftEarTestResultService, AudbleLeftEarTestResultConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAudbleRightEarTestResultService, AudbleRightEarTestResultConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAudbleProtocolTypeService, AudbleProtocolTypeConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAudbleEarTypeService, AudbleEarTypeConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAudbleEarScreeningStateValueService, AudbleEarScreeningStateValueConverterService>();
            // The export service is the constructor dependency that
            // AudbleExecuteDataExchangePresetService delegates the actual export to, so removing
            // this line breaks resolving the preset executor.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExportAudbleDataService, AudbleXmlExportService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertScreeningConsentTypeService, AudbleScreeningConsentTypeConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertConsentStatusType, AudbleConsentTypeConverterService>();
            // The UTC offset provider is registered alongside the converters and reports the local
            // time zone offset for a given date time.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUtcTimeOffsetService, UtcTimeOffsetProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertToAudbleDataValueService, DataValueToAudbleConverterService>();

        // The services that create patient and test model types come from the Initialization
        // namespaces and form a separate group from the value converters above.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreatePatientModelTypeService, PatientModelTypeCreationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateABaerPatientModelType, ABaerPatientModelTypeCreationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateAdamPatientModelType, AdamPatientModelTypeCreationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateA5PatientExtension, A5PatientExtensionsCreationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateEs3PatientExtensionModelType, Es3PatientExtensionModelTypeCreationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateTestModelType, TestModelTypeCreationService>();
    }
}
