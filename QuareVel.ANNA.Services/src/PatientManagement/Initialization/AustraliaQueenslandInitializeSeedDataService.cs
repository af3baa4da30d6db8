/*
 * Seeds the initial data records for the Queensland tracking system through a shared runner, in a
 * fixed order of six awaited steps. All steps use FactoryDefaultSettings except race types, which
 * use the Queensland signature. Apart from that step, the sequence matches the factory default
 * data initializer.
 */
using QuareVel.ApplicationManagement.Contracts.Services;

namespace QuareVel.ANNA.Services.PatientManagement.Initialization;

internal class AustraliaQueenslandInitializeSeedDataService : IInitializeSeedDataService
{
    private readonly IRunInitializeSeedDataService
        _runInitializeSeedDataService;

    public AustraliaQueenslandInitializeSeedDataService(
        IRunInitializeSeedDataService runInitializeSeedDataService)
    {
        // A null runner throws at construction rather than on the first seeding call.
        _runInitializeSeedDataService =
            runInitializeSeedDataService
            ?? throw new ArgumentNullException(nameof(runInitializeSeedDataService));
    }

    public async Task InitializeSeedDataAsync(CancellationToken cancellationToken)
    {
        await
            _runInitializeSeedDataService
                .RunSeedDataAsync(
                    ServiceSignature.RiskIndicatorDataSeedingService,
                    Signatures.FactoryDefaultSettings,
                    cancellationToken);

        // Race type data is the only step seeded with the Queensland signature; it runs after risk
        // indicators and before profile hierarchy levels.
        await
            _runInitializeSeedDataService
                .RunSeedDataAsync(
                    ServiceSignature.RaceTypeDataSeedingService,
                    Signatures.TrackingSystemAustraliaQueensland,
                    cancellationToken);

        await
            _runInitializeSeedDataService
                .RunSeedDataAsync(
                    ServiceSignature.ProfileHierarchyLevelDataSeedingService,
                    Signatures.FactoryDefaultSettings,
                    cancellationToken);

        // Profile hierarchy levels are seeded before profiles, and profiles before users. An
        // exception in any awaited step prevents the rest from running.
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
