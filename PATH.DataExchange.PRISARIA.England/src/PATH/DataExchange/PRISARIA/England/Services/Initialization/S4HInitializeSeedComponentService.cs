/*
 * Seeds the application's component configurations by passing a fixed list of ten seed services,
 * one at a time, to the injected runner. Each call also gets an author signature, the shared
 * initialization configuration and the cancellation token. The runner does all the seeding work.
 * This class only fixes which components are seeded, in what order, and under which signature.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Initialization;

/// <inheritdoc />
internal class S4HInitializeSeedComponentService : IInitializeSeedComponentService
{
    /// <summary>
    /// Runner that performs every seeding call below; it is set once in the constructor.
    /// </summary>
    private readonly IRunInitializeSeedComponentService _runInitializeSeedComponentService;


    public S4HInitializeSeedComponentService(IRunInitializeSeedComponentService runInitializeSeedComponentService)
    {
        _runInitializeSeedComponentService = runInitializeSeedComponentService;
    }


    /// <summary>
    /// Each seed is awaited before the next one starts, so they run strictly in the listed order
    /// and never overlap. If any call throws or is cancelled, the remaining seeds are skipped and
    /// the exception reaches the caller.
    /// </summary>
    public async Task InitializeSeedComponentAsync(ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
    {
        // All seeds run under the PRISARIA UK tracking system signature except site facility
        // management and tracking system configuration, which use the factory default settings
        // signature.
        var authors = QuareVel.Signatures.TrackingSystemPrisariaUk;

        // Audit trail configuration is seeded first, before every other component.
        await _runInitializeSeedComponentService.RunSeedComponentAsync(
            QuareVel.ServiceSignature.AuditTrailConfigurationComponentSeedService,
            authors, applicationInitializationConfiguration, cancellationToken);
        await _runInitializeSeedComponentService.RunSeedComponentAsync(
            QuareVel.ServiceSignature.CommonSystemConfigurationComponentSeedService,
            authors,
            applicationInitializationConfiguration, cancellationToken);
        await _runInitializeSeedComponentService.RunSeedComponentAsync(
            QuareVel.ServiceSignature.FeatureConfigurationComponentSeedService,
            authors,
            applicationInitializationConfiguration, cancellationToken);
        await _runInitializeSeedComponentService.RunSeedComponentAsync(
            QuareVel.ServiceSignature.DtoPatientManagementConfigurationComponentSeedService,
            authors, applicationInitializationConfiguration, cancellationToken);
        // Site facility management is seeded with factory default settings rather than the PRISARIA UK
        // signature.
        await _runInitializeSeedComponentService.RunSeedComponentAsync(
            QuareVel.ServiceSignature.SiteFacilityManagementConfigurationComponentSeedService,
            QuareVel.Signatures.FactoryDefaultSettings, applicationInitializationConfiguration, cancellationToken);
        await _runInitializeSeedComponentService.RunSeedComponentAsync(
            QuareVel.ServiceSignature.UserManagementConfigurationComponentSeedService,
            authors, applicationInitializationConfiguration, cancellationToken);
        await _runInitializeSeedComponentService.RunSeedComponentAsync(
            QuareVel.ServiceSignature.AlgoCommonSettingsComponentSeedService,
            authors, applicationInitializationConfiguration, cancellationToken);
        await _runInitializeSeedComponentService.RunSeedComponentAsync(
            QuareVel.ServiceSignature.TrackingSystemConfigurationComponentSeedService,
            QuareVel.Signatures.FactoryDefaultSettings, applicationInitializationConfiguration,
            cancellationToken);
        // The two test viewer settings seeds run last, both under the tracking system signature
        // held in authors.
        await _runInitializeSeedComponentService.RunSeedComponentAsync(
            QuareVel.ServiceSignature.AbrScreeningWpfTestViewerSettingsComponentSeedService,
            authors, applicationInitializationConfiguration, cancellationToken);
        await _runInitializeSeedComponentService.RunSeedComponentAsync(
            QuareVel.ServiceSignature.AlgoAbrScreeningWpfTestViewerSettingsComponentSeedService,
            authors, applicationInitializationConfiguration, cancellationToken);
    }
}
