/*
 * Registers the patient management services of this module with the container. These are seed
 * providers for each configuration type, two pairs of seed initializers keyed by tracking-system
 * signature, and the patient summary service. Every registration uses lifetime scope. All of them
 * except the summary service carry a signature, so several implementations of one interface can
 * coexist, told apart by that key.
 */
using QuareVel.ANNA.Services.PatientManagement.PatientInfos;
using QuareVel.ANNA.Services.PatientManagement.Seeding;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.FeatureManagement;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.ANNA.Services.PatientManagement;

/// <summary>
/// Provides functionality to compose (register) all type implementations of the <c>QuareVel.ANNA.Services</c> module.
/// </summary>
internal static class DependencyRegistrationPatientManagementServices
{
    /// <summary>
    /// Registers all type implementations of the <c>QuareVel.ANNA.Services</c> module.
    /// </summary>
    /// <remarks>
    /// A non existing type registration service instance will raise a <see cref="T:System.ArgumentNullException"/>.
    /// </remarks>
    /// <exception cref="T:System.ArgumentNullException"/>
    /// <param name="typeRegistrationService">A type registration service instance.</param>
    public static void Register(
        ITypeRegistrationService typeRegistrationService)
    {
        // Fails before any registration is made, so a null service never leaves the container half
        // populated.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Each seed provider is registered under FactoryDefaultSettings. The shown initializers
        // pass that same signature when they run component seeds, so both sides must stay in step
        // if either changes.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IProvideComponentSeedService<CommonSystemConfiguration>,
                FactoryDefaultCommonSystemConfigurationComponentSeedProviderService>(
                Signatures.FactoryDefaultSettings);

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IProvideComponentSeedService<FeatureConfiguration>,
                FactoryDefaultFeatureConfigurationComponentService>(Signatures
                .FactoryDefaultSettings);

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IProvideComponentSeedService<DtoPatientManagementConfiguration>,
                FactoryDefaultDtoPatientManagementConfigurationComponentSeedProviderService>(
                Signatures.FactoryDefaultSettings);

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IProvideComponentSeedService<SiteFacilityManagementConfiguration>,
                FactoryDefaultSiteFacilityManagementConfigurationComponentSeedProviderService>(
                Signatures.FactoryDefaultSettings);

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IProvideComponentSeedService<UserManagementConfiguration>,
                FactoryDefaultUserManagementConfigurationComponentSeedProviderService>(
                Signatures.FactoryDefaultSettings);

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IProvideComponentSeedService<AlgoCommonSettings>,
                FactoryDefaultAlgoCommonSettingsComponentSeedProviderService>(
                Signatures.FactoryDefaultSettings);

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IProvideComponentSeedService<TrackingSystemConfiguration>,
                FactoryDefaultTrackingSystemConfigurationComponentSeedProviderService>(
                Signatures.FactoryDefaultSettings);

        // The settings type is written with its namespace path because this file has no using
        // directive for it.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IProvideComponentSeedService<AuditTrail.Contracts.Model.Settings.AuditTrailConfigurationSettings>,
                FactoryDefaultAuditTrailConfigurationComponentSeedProviderService>(
                Signatures.FactoryDefaultSettings);

        // The default component and data initializers share their interfaces with the Queensland
        // pair below; only the signature argument separates them.
        typeRegistrationService
           .TryRegisterTypeAsLifetimeScope<
               IInitializeSeedComponentService,
               Initialization.FactoryDefaultInitializeSeedComponentService>(
               Signatures.FactoryDefaultSettings);

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IInitializeSeedDataService,
                Initialization.FactoryDefaultInitializeSeedDataService>(
                Signatures.FactoryDefaultSettings);

        // The Queensland component initializer is keyed by its own signature. However, the seeds
        // it runs are requested with FactoryDefaultSettings, so it reuses the default providers
        // registered above.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IInitializeSeedComponentService,
                Initialization.AustraliaQueenslandInitializeSeedComponentService>(
                Signatures.TrackingSystemAustraliaQueensland);

        // The Queensland data initializer differs from the default one by an extra race type
        // seeding step.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IInitializeSeedDataService,
                Initialization.AustraliaQueenslandInitializeSeedDataService>(
                Signatures.TrackingSystemAustraliaQueensland);

        // Registered with no signature, unlike every other entry here, so it is the only keyless
        // registration in this method.
        typeRegistrationService
           .TryRegisterTypeAsLifetimeScope<
               ANNA.Services.Contracts.PatientManagement.IProvideDtoPatientScreeningOverviewSummaryService,
               DtoPatientScreeningOverviewSummaryService>();

    }
}
