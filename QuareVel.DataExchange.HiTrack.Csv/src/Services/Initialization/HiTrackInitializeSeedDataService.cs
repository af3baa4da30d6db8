/*
 * Seeds HiTrack data one service at a time, in the order written. Risk indicators use the HiTrack
 * JCIH 2017 signature. Sites and location types use the HiTrack tracking-system signature. Profile
 * hierarchy levels, profiles, users and measurement presets use factory defaults.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Initialization;

internal class HiTrackInitializeSeedDataService : IInitializeSeedDataService
{
    private readonly IRunInitializeSeedDataService _runInitializeSeedDataService;

    public HiTrackInitializeSeedDataService(IRunInitializeSeedDataService runInitializeSeedDataService)
    {
        // Throws ArgumentNullException when no runner is given.
        _runInitializeSeedDataService = runInitializeSeedDataService ?? throw new ArgumentNullException(nameof(runInitializeSeedDataService));
    }

    /// <summary>
    /// Each call is awaited before the next, so an exception stops the remaining seeds.
    /// </summary>
    public async Task InitializeSeedDataAsync(CancellationToken cancellationToken)
    {
        // Data seeding

        await _runInitializeSeedDataService.RunSeedDataAsync(ServiceSignature.RiskIndicatorDataSeedingService, HiTrackSignatures.RiskIndicatorsHiTrackJcih2017, cancellationToken);
        // Sites and location types are seeded from the HiTrack tracking-system signature.
        await _runInitializeSeedDataService.RunSeedDataAsync(ServiceSignature.SiteDataSeedingService, Signatures.TrackingSystemHiTrack, cancellationToken);
        await _runInitializeSeedDataService.RunSeedDataAsync(ServiceSignature.LocationTypeDataSeedingService, Signatures.TrackingSystemHiTrack, cancellationToken);

        // Runs hierarchy levels, then profiles, then users, in that order.
        await _runInitializeSeedDataService.RunSeedDataAsync(ServiceSignature.ProfileHierarchyLevelDataSeedingService, Signatures.FactoryDefaultSettings, cancellationToken);
        await _runInitializeSeedDataService.RunSeedDataAsync(ServiceSignature.ProfileDataSeedingService, Signatures.FactoryDefaultSettings, cancellationToken);
        await _runInitializeSeedDataService.RunSeedDataAsync(ServiceSignature.UserDataSeedingService, Signatures.FactoryDefaultSettings, cancellationToken);

        await _runInitializeSeedDataService.RunSeedDataAsync(ServiceSignature.MeasurementPresetDataSeedingService, Signatures.FactoryDefaultSettings, cancellationToken);
    }
}
