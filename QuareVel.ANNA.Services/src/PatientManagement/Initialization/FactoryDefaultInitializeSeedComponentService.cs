/*
 * Runs application-initialization seeding by handing ten component service signatures, one at a
 * time, to an injected runner, always paired with the factory-default settings signature and the
 * caller's configuration and token. This class only picks the components and their order; the
 * runner does the seeding. The regional class earlier in this document lists the same ten calls in
 * the same order, so editing one sequence leaves the two out of step unless both are changed.
 */
using QuareVel.ANNA.Services.PatientManagement.Seeding;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.ANNA.Services.PatientManagement.Initialization;

/// <summary>
/// Factory-default component seeding; runs each provider under the factory-default signature one
/// after another.
/// </summary>
internal class FactoryDefaultInitializeSeedComponentService : IInitializeSeedComponentService
{
    /// <summary>
    /// Assigned once in the constructor; the default! initializer only silences the nullable
    /// warning and is always overwritten.
    /// </summary>
    private IRunInitializeSeedComponentService
        _runInitializeSeedComponentService = default!;

    /// <summary>
    /// The runner is the only state, so each call to InitializeSeedComponentAsync repeats the whole
    /// sequence with the arguments given to that call.
    /// </summary>
    public FactoryDefaultInitializeSeedComponentService(
        IRunInitializeSeedComponentService runInitializeSeedComponentService)
    {
        // The runner is not checked for null here, so a missing runner only fails when seeding
        // starts.
        _runInitializeSeedComponentService = runInitializeSeedComponentService;
    }

    /// <summary>
    /// Awaiting each call in turn keeps the seeding order fixed; a failure or cancellation skips
    /// the remaining components.
    /// </summary>
    public async Task InitializeSeedComponentAsync(
        ApplicationInitializationConfiguration applicationInitializationConfiguration,
        CancellationToken cancellationToken)
    {
        // Audit trail configuration is seeded first, ahead of the other components.
        await _runInitializeSeedComponentService
            .RunSeedComponentAsync(
                ServiceSignature.AuditTrailConfigurationComponentSeedService,
                Signatures.FactoryDefaultSettings,
                applicationInitializationConfiguration,
                cancellationToken);

        // Each step passes the same settings signature, configuration and token; only the
        // component signature changes from one step to the next.
        await _runInitializeSeedComponentService
            .RunSeedComponentAsync(
                ServiceSignature.CommonSystemConfigurationComponentSeedService,
                Signatures.FactoryDefaultSettings,
                applicationInitializationConfiguration,
                cancellationToken);

        // Moving any of these calls changes the seeding order, and the regional sequence would
        // then no longer match it.
        await _runInitializeSeedComponentService
            .RunSeedComponentAsync(
                ServiceSignature.FeatureConfigurationComponentSeedService,
                Signatures.FactoryDefaultSettings,
                applicationInitializationConfiguration,
                cancellationToken);

        // Patient management DTO configuration is seeded after the system and feature
        // configuration steps.
        await _runInitializeSeedComponentService
            .RunSeedComponentAsync(
                ServiceSignature.DtoPatientManagementConfigurationComponentSeedService,
                Signatures.FactoryDefaultSettings,
                applicationInitializationConfiguration,
                cancellationToken);

        // Site and facility configuration comes before user management configuration.
        await _runInitializeSeedComponentService
            .RunSeedComponentAsync(
                ServiceSignature.SiteFacilityManagementConfigurationComponentSeedService,
                Signatures.FactoryDefaultSettings,
                applicationInitializationConfiguration,
                cancellationToken);

        await _runInitializeSeedComponentService
            .RunSeedComponentAsync(
                ServiceSignature.UserManagementConfigurationComponentSeedService,
                Signatures.FactoryDefaultSettings,
                applicationInitializationConfiguration,
                cancellationToken);

        // Algo common settings come after all management configuration components and ahead of
        // tracking.
        await _runInitializeSeedComponentService
            .RunSeedComponentAsync(
                ServiceSignature.AlgoCommonSettingsComponentSeedService,
                Signatures.FactoryDefaultSettings,
                applicationInitializationConfiguration,
                cancellationToken);

        // Tracking system configuration is the last step before the two test viewer settings.
        await _runInitializeSeedComponentService
            .RunSeedComponentAsync(
                ServiceSignature.TrackingSystemConfigurationComponentSeedService,
                Signatures.FactoryDefaultSettings,
                applicationInitializationConfiguration,
                cancellationToken);

        // The two test viewer settings are seeded last, using providers that are not registered in
        // this module.
        await _runInitializeSeedComponentService
            .RunSeedComponentAsync(
                ServiceSignature.AbrScreeningWpfTestViewerSettingsComponentSeedService,
                Signatures.FactoryDefaultSettings,
                applicationInitializationConfiguration,
                cancellationToken);

        // The method's task completes only once this final step finishes; how cancellation is
        // honoured within a step is left to the runner.
        await _runInitializeSeedComponentService
            .RunSeedComponentAsync(
                ServiceSignature.AlgoAbrScreeningWpfTestViewerSettingsComponentSeedService,
                Signatures.FactoryDefaultSettings,
                applicationInitializationConfiguration,
                cancellationToken);
    }
}
