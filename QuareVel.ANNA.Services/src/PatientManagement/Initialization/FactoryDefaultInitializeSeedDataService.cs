/*
 * Seeds initial data records with factory default settings by running five data seeding services
 * through a shared runner, one after another. The order is risk indicators, profile hierarchy
 * levels, profiles, users and measurement presets. Each step is awaited before the next, so a
 * failure part way through leaves the later steps unrun.
 */
using QuareVel.ApplicationManagement.Contracts.Services;

namespace QuareVel.ANNA.Services.PatientManagement.Initialization;

internal class FactoryDefaultInitializeSeedDataService : IInitializeSeedDataService
{
    private readonly IRunInitializeSeedDataService
        _runInitializeSeedDataService;

    public FactoryDefaultInitializeSeedDataService(
        IRunInitializeSeedDataService runInitializeSeedDataService)
    {
        // A null runner throws here, so InitializeSeedDataAsync can use the field without a check.
        _runInitializeSeedDataService =
            runInitializeSeedDataService
            ?? throw new ArgumentNullException(nameof(runInitializeSeedDataService));
    }

    /// <summary>
    /// Unlike the Queensland data initializer, this sequence has no race type step.
    /// </summary>
    public async Task InitializeSeedDataAsync(CancellationToken cancellationToken)
    {
        await
           _runInitializeSeedDataService
               .RunSeedDataAsync(
                   ServiceSignature.RiskIndicatorDataSeedingService,
                   Signatures.FactoryDefaultSettings,
                   cancellationToken);

        await
            _runInitializeSeedDataService
                .RunSeedDataAsync(
                    ServiceSignature.ProfileHierarchyLevelDataSeedingService,
                    Signatures.FactoryDefaultSettings,
                    cancellationToken);

        await
            _runInitializeSeedDataService
                .RunSeedDataAsync(
                    ServiceSignature.ProfileDataSeedingService,
                    Signatures.FactoryDefaultSettings,
                    cancellationToken);

        await
            _runInitializeSeedDataService
                .RunSeedDataAsync(
                    ServiceSignature.UserDataSeedingService,
                    Signatures.FactoryDefaultSettings,
                    cancellationToken);

        await
            _runInitializeSeedDataService
                .RunSeedDataAsync(
                    ServiceSignature.MeasurementPresetDataSeedingService,
                    Signatures.FactoryDefaultSettings,
                    cancellationToken);
    }
}
