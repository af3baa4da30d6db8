/*
 * Runs the component seed services for a HiTrack setup one at a time, in the order written,
 * awaiting each before the next. Most use factory default settings. The patient-management DTO
 * configuration and the feature configuration instead pass the HiTrack tracking-system signature.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Initialization;

internal class HiTrackInitializeSeedComponentService : IInitializeSeedComponentService
{
    private IRunInitializeSeedComponentService _runInitializeSeedComponentService;

    public HiTrackInitializeSeedComponentService(IRunInitializeSeedComponentService runInitializeSeedComponentService)
    {
        _runInitializeSeedComponentService = runInitializeSeedComponentService;
    }

    /// <summary>
    /// Every call gets the same initialization configuration and cancellation token. An exception
    /// from any call stops the remaining ones.
    /// </summary>
    public async Task InitializeSeedComponentAsync(ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
    {
        // Auditrail
        await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.AuditTrailConfigurationComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);

        // Common system
        await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.CommonSystemConfigurationComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);

        // Features
        await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.DtoPatientManagementConfigurationComponentSeedService, Signatures.TrackingSystemHiTrack, applicationInitializationConfiguration, cancellationToken);
        await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.FeatureConfigurationComponentSeedService, Signatures.TrackingSystemHiTrack, applicationInitializationConfiguration, cancellationToken);

        // SiteFacilityManagement
        await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.SiteFacilityManagementConfigurationComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);

        // UserManagement
        await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.UserManagementConfigurationComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);

        // Algorithm settings
        await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.AlgoCommonSettingsComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);
        // Tracking-system configuration uses factory defaults, not the HiTrack signature.
        await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.TrackingSystemConfigurationComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);

        // Tools settings
        await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.AbrScreeningWpfTestViewerSettingsComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);
        await _runInitializeSeedComponentService.RunSeedComponentAsync(ServiceSignature.AlgoAbrScreeningWpfTestViewerSettingsComponentSeedService, Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);
    }
}
