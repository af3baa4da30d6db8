/*
 * Registers the audiology test management contracts with the container passed to Register, mapping
 * each interface to its implementation. Most registrations live per lifetime scope, and only the
 * norm area providers are singletons. Some interfaces are registered more than once under
 * different keys. The detail deserializer is keyed by two serializer path signatures. The result
 * text, detail information and instrument information providers are keyed per test type signature,
 * and the result text provider's key is a pair of the factory default settings signature and that
 * test type signature.
 */
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.IoC.Contracts.Services;
using System;
using QuareVel.JALROVEX.Services.AudiologyTestManagement.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;
using QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Dpoae;
using QuareVel.JALROVEX.Services.AudiologyTestManagement.Dpoae;
using QuareVel.JALROVEX.Services.AudiologyTestManagement.Common;
using QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr.NormArea;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;
using QuareVel.JALROVEX.Services.AudiologyTestManagement.Assr;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement;
/// <summary>
/// Static and internal, holding no state, so each call to Register repeats the same sequence of
/// registrations against the service it is handed.
/// </summary>
internal static class DependencyRegistrationAudiologyTestManagement
{
    /// <summary>
    /// Only records registrations on the given service; nothing here creates or resolves an
    /// implementation, so their constructor dependencies are not needed at this point.
    /// </summary>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // A null service throws ArgumentNullException before the first registration call, so
        // nothing is registered.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Unkeyed registrations: one implementation per interface. With lifetime scope, each scope
        // gets its own instance, so state held by these services does not cross scopes.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISelectLatestTestInformationService, LatestTestSelectionService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDetailTestNameService, DetailTestNameService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAsagTestResultService, AsagTestResultConverterService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertTestTypeService, TestTypeConverterService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertTestObjectService, TestObjectConverterService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertTestTypeSignatureService, TestTypeSignatureConverterService>();

        // The same deserializer is registered under two serializer path keys, so a keyed lookup
        // with either signature yields AsagTestDetailDeserializationService.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeserializeTestDetailDataService, AsagTestDetailDeserializationService>(Signatures.SerializerPathFlashDataWithTestDetails);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeserializeTestDetailDataService, AsagTestDetailDeserializationService>(Signatures.SerializerPathFlashDataWithAudiologyTests);

        #region AccuScreen Generation 3

        // For every AccuScreen generation 3 signature, three providers are registered keyed by
        // that signature, so a lookup keyed by a signature from this list finds these
        // implementations.
        foreach (var testTypeSignature in TestTypeSignatures.AccuScreen3TestTypeSignatures)
        {
            // Unlike the two lines below, which use the signature alone as key, this key is a
            // tuple of the factory default settings signature and the test type signature; a
            // lookup must build the same pair to match.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailResultTextService, AsagTestDetailResultTextProviderService>((Signatures.FactoryDefaultSettings, testTypeSignature));
            // Keyed by the plain test type signature, as is the instrument provider on the next
            // line.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailInformationService, AsagTestDetailInformationProviderService>(testTypeSignature);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestInstrumentInformationService, AsagTestDeviceInformationProviderService>(testTypeSignature);
        }

        #endregion AccuScreen Generation 3

        #region Path

        // Same three keyed providers as the loop above, repeated for each signature in
        // CybeVoTypeSignatures, with the result text key again paired with the factory default
        // settings signature.
        foreach (var testTypeSignature in TestTypeSignatures.CybeVoTypeSignatures)
        {
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailResultTextService, AsagTestDetailResultTextProviderService>((Signatures.FactoryDefaultSettings, testTypeSignature));
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailInformationService, AsagTestDetailInformationProviderService>(testTypeSignature);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestInstrumentInformationService, AsagTestDeviceInformationProviderService>(testTypeSignature);
        }

        #endregion Path

        #region Generic

        //ABR
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAbrStimulusTypeService, AbrStimulusTypeProviderService>();

        //ABR screen detail information
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailResultTextService, AsagTestDetailResultTextProviderService>((Signatures.FactoryDefaultSettings, TestTypeSignatures.TestAlgoAbrScreening));
        // The ABR screening algorithm signature is not covered by either loop above, so the same
        // three keyed providers are registered for it one by one, again with the paired key for
        // result text.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailInformationService, AsagTestDetailInformationProviderService>(TestTypeSignatures.TestAlgoAbrScreening);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestInstrumentInformationService, AsagTestDeviceInformationProviderService>(TestTypeSignatures.TestAlgoAbrScreening);
        // Unkeyed, for the reports' common test information, which reads the instrument of any test.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestInstrumentInformationService, AsagTestDeviceInformationProviderService>();

        #endregion Generic

        #region Common

        #region Common Options

        // The option providers from here to the end are registered once each and without a key.
        // All of them use lifetime scope except the norm area group, which are singletons.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideLeakCheckOptionService, LeakCheckOptionProviderService>();

        #endregion Common Options

        #region Dpoae Options

        // DPOAE options: the overall pass criterion, the SNR criterion and the test setting detail
        // each get a scoped provider of their own.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDpoaeOverallPassCriterionService, DpoaeOverallPassCriterionProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSnrCriterionService, SnrCriterionProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDpoaeTestSettingDetailService, DpoaeTestSettingDetailProviderService>();

        #endregion Dpoae Options

        #region Options

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCalibrationResultStatusService, CalibrationResultStatusProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePresetCategoryService, PresetCategoryProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePresetStatusOptionService, PresetStatusOptionsProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMainsFrequencyOptionService, MainsFrequencyOptionProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideStimulusDuringPauseOptionService, StimulusDuringPauseOptionsProviderService>();

        #region ABR

        // ABR options follow the same unkeyed, lifetime scoped pattern as the general options
        // above.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAbrAutoStartOptionService, AbrAutoStartOptionProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAgeGroupService, AgeGroupProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAbrLevelService, AbrLevelProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAbrStimulusPolarityService, AbrStimulusPolarityTypeProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideInterstimulusIntervalService, InterstimulusProviderService>();

        #region Norm Area

        // By Device Factory Settings => shared instance for complete ASAG context
        typeRegistrationService.TryRegisterTypeAsSingleton<IProvideNormAreaAgeGroupService, NormAreaAgeGroupProviderService>();

        // As singletons, these norm area services are shared by every resolver of the container,
        // so any state they hold lasts as long as the container and is seen by all scopes.
        typeRegistrationService.TryRegisterTypeAsSingleton<IProvideFirmwareNormAreaService, FirmwareNormAreaProviderService>();
        typeRegistrationService.TryRegisterTypeAsSingleton<ICreateNormAreaSetsByFirmwareDataService, CreateNormAreaSetsByFirmwareDataService>();

        // Registered as a singleton like the firmware norm area services above it, so every
        // consumer of IProvideAbrNormAreaService gets the same StandardNormAreasProviderService
        // instance.
        typeRegistrationService.TryRegisterTypeAsSingleton<IProvideAbrNormAreaService, StandardNormAreasProviderService>();

        #endregion Norm Area

        #endregion ABR

        #region ASSR

        // ASSR option providers return to lifetime scope, with one unkeyed registration per
        // interface.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAssrLevelOptionService, AssrLevelOptionProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAssrPassCriterionOptionService, AssrPassCriterionOptionProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAssrAutoStartOptionService, AssrAutoStartOptionProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAssrMeasuringTimeOptionService, AssrMeasuringTimeOptionProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAssrTestSettingService, AssrTestSettingProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAssrStimulusBandWidthService, AssrStimulusBandWidthProviderService>();

        #endregion ASSR

        #endregion Options
        #endregion Common
    }
}
