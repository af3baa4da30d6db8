using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Initialization;

/// <summary>
/// Seeds the configuration components for this exchange setup one after another. Some components
/// use the SOLRONOR Bavaria signature, while the others fall back to the factory defaults.
/// </summary>
internal class BavariaSolronorInitializeSeedComponentService(IRunInitializeSeedComponentService runInitializeSeedComponentService) : IInitializeSeedComponentService
{
  private IRunInitializeSeedComponentService _runInitializeSeedComponentService = runInitializeSeedComponentService;

  /// <summary>
  /// Initializes the seed components asynchronously, preparing the necessary data for the application to function.
  /// </summary>
  /// <param name="applicationInitializationConfiguration">The configuration settings for application initialization, including seed data options.</param>
  /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
  /// <returns>A task that represents the asynchronous initialization operation.</returns>
  public async Task InitializeSeedComponentAsync(ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
  {
    // Audit Trail
    await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.AuditTrailConfigurationComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);
    // Common system configuration
    await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.CommonSystemConfigurationComponentSeedService, Signatures.DataExchangeBavariaSolronor, applicationInitializationConfiguration, cancellationToken);
    // Feature configuration
    await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.FeatureConfigurationComponentSeedService, Signatures.DataExchangeBavariaSolronor, applicationInitializationConfiguration, cancellationToken);
    //DTO patient configuration
    await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.DtoPatientManagementConfigurationComponentSeedService, Signatures.DataExchangeBavariaSolronor, applicationInitializationConfiguration, cancellationToken);
    // Site-Facility management
    await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.SiteFacilityManagementConfigurationComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);
    // User Management
    await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.UserManagementConfigurationComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);
    // TrackingSystemConfigurationComponent 
    await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.TrackingSystemConfigurationComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);
    // Abr WpfTestViewerConfiguration
    await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.AbrScreeningWpfTestViewerSettingsComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);
    // Algo Abr WpfTestViewerConfiguration
    await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.AlgoAbrScreeningWpfTestViewerSettingsComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);
  }
}
