/*
 * Seeds the initial data records by passing four data seeding service signatures, one after
 * another, to the injected runner under the tracking system signature. The runner does the actual
 * seeding.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using static QuareVel.Signatures;

namespace PATH.DataExchange.PRISARIA.England.Services.Initialization;

/// <summary>
///     An API for initializing the seed data in the ES.
/// </summary>
/// <seealso cref="IInitializeSeedDataService" />
internal class S4HInitializeSeedDataService : IInitializeSeedDataService
{
    /// <summary>
    /// Runner for every data seed; it is never null after construction because the constructor
    /// rejects null.
    /// </summary>
    private readonly IRunInitializeSeedDataService _runInitializeSeedDataService;


    public S4HInitializeSeedDataService(IRunInitializeSeedDataService runInitializeSeedDataService)
    {
        _runInitializeSeedDataService = runInitializeSeedDataService ?? throw new ArgumentNullException(nameof(runInitializeSeedDataService));
    }


    /// <inheritdoc cref="IInitializeSeedDataService.InitializeSeedDataAsync(CancellationToken)"/>
    public async Task InitializeSeedDataAsync(CancellationToken cancellationToken)
    {
        // Every data seed below is attributed to the PRISARIA UK tracking system signature.
        var authors = TrackingSystemPrisariaUk;

        // Each seed is awaited before the next starts, so hierarchy level seeding has finished
        // before profile seeding begins, and profiles before users and predefined tags. A failure
        // stops all later seeds.
        await _runInitializeSeedDataService.RunSeedDataAsync(QuareVel.ServiceSignature.ProfileHierarchyLevelDataSeedingService, authors, cancellationToken);
        await _runInitializeSeedDataService.RunSeedDataAsync(QuareVel.ServiceSignature.ProfileDataSeedingService, authors, cancellationToken);
        await _runInitializeSeedDataService.RunSeedDataAsync(QuareVel.ServiceSignature.UserDataSeedingService, authors, cancellationToken);
        await _runInitializeSeedDataService.RunSeedDataAsync(QuareVel.ServiceSignature.PredefinedTagDataSeedingService, authors, cancellationToken);
    }
}
