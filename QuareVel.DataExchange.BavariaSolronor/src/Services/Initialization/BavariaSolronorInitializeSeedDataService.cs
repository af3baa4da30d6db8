/*
 * Seeds initial data by running five seeding services in a fixed order, awaiting each one before
 * starting the next. Risk indicators are seeded from this exchange's own signature. Profile
 * hierarchy levels, profiles, users and measurement presets follow, all from the factory default
 * settings. The same cancellation token goes to every step, so a cancellation stops the remaining
 * steps from starting, and an exception in one step skips all the later ones.
 */
using QuareVel.ApplicationManagement.Contracts.Services;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Initialization;

internal class BavariaSolronorInitializeSeedDataService : IInitializeSeedDataService
{
	private readonly IRunInitializeSeedDataService _runInitializeSeedDataService;

	public BavariaSolronorInitializeSeedDataService( IRunInitializeSeedDataService runInitializeSeedDataService ) { _runInitializeSeedDataService = runInitializeSeedDataService ?? throw new ArgumentNullException( nameof( runInitializeSeedDataService ) ); }

	public async Task InitializeSeedDataAsync( CancellationToken cancellationToken )
	{
		await _runInitializeSeedDataService.RunSeedDataAsync( ServiceSignature.RiskIndicatorDataSeedingService, Signatures.DataExchangeBavariaSolronor, cancellationToken );
		await _runInitializeSeedDataService.RunSeedDataAsync( ServiceSignature.ProfileHierarchyLevelDataSeedingService, Signatures.FactoryDefaultSettings, cancellationToken );
		await _runInitializeSeedDataService.RunSeedDataAsync( ServiceSignature.ProfileDataSeedingService, Signatures.FactoryDefaultSettings, cancellationToken );
		await _runInitializeSeedDataService.RunSeedDataAsync( ServiceSignature.UserDataSeedingService, Signatures.FactoryDefaultSettings, cancellationToken );
		await _runInitializeSeedDataService.RunSeedDataAsync( ServiceSignature.MeasurementPresetDataSeedingService, Signatures.FactoryDefaultSettings, cancellationToken );
	}
}
