/*
 * Registers the HiTrack CSV data exchange with the container in a single static pass. Each call
 * maps a contract interface to a concrete class, so the importers, exporter, configuration,
 * seeding and message-hub parts can be resolved by interface elsewhere. Calls with no argument
 * bind one implementation to the interface. Calls that pass a value from Signatures or
 * Model.HiTrackSignatures also give that signature. Nothing is resolved here and no state is kept;
 * the method only has to run before anything asks for these interfaces.
 */
using System;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataExchange.HiTrack.Csv;

/// <summary>
/// Holds only the static Register method and declares no fields.
/// </summary>
public class DependencyRegistrationDataExchangeHiTrackServices
{
    /// <summary>
    /// Expects a non-null registration service. Every mapping below goes through the same
    /// lifetime-scope registration method, so they all share that lifetime.
    /// </summary>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // Fails at once with ArgumentNullException, rather than with a NullReferenceException on
        // the first registration call.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }
        
        // The import mappings cover the per-entity importers and the IHiTrackImportService they
        // sit beside. None passes a signature, so each is bound by its interface alone.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Import.IImportHiTrackNurseryTypesService, Services.Importer.ImportHiTrackNurseryTypesService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Import.IImportHiTrackRaceTypesService, Services.Importer.ImportHiTrackRaceTypesService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Import.IImportHiTrackContactTypesService, Services.Importer.ImportHiTrackContactTypesService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Import.IImportHiTrackHospitalsService, Services.Importer.ImportHiTrackHospitalsService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Import.IImportHiTrackScreenersService, Services.Importer.ImportHiTrackScreenersService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Import.IImportHiTrackPatientsService, Services.Importer.ImportHiTrackPatientsService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Import.IHiTrackImportService, Services.Importer.HiTrackImportService>();

        // The CSV writer is bound on IProvideCsvStreamWriterService closed over Model.HiTrackTest.
        // Only requests for that exact closed type match this registration; other closings of the
        // same generic interface do not.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<QuareVel.DataExchange.Contracts.Services.Stream.IProvideCsvStreamWriterService<Model.HiTrackTest>, Services.Exporter.ProvideHiTrackCsvStreamWriterService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Database.IHiTrackExportDataAccessService, Services.Exporter.HiTrackExportDataAccessService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Export.IHiTrackExportService, Services.Exporter.HiTrackExportService>();
        
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Configuration.IHiTrackConfigurationService, Services.Configuration.HiTrackConfigurationService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.Configuration.IProvideHiTrackPickListConfigurationService, Services.Configuration.HiTrackPickListConfigurationProviderService>();
        
        // The first call that passes a signature. It uses Signatures.DataExchangeHiTrackCsv, not
        // the tracking-system signature that the later calls use.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<DataExchangeManagement.Services.IExecuteDataExchangePresetService, Services.HiTrackExecuteDataExchangeService>(Signatures.DataExchangeHiTrackCsv);
        
        // Both TrackingManagement contracts are bound under Signatures.TrackingSystemHiTrack. Nine
        // of the eleven calls that pass a signature use this one.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<TrackingManagement.Contracts.IPrepareTrackingSystemUsageService, Services.HiTrackApplicationSystemInitializationService>(Signatures.TrackingSystemHiTrack);
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<TrackingManagement.Contracts.IProvideCommonTrackingSystemInformationService, Services.Customized.HiTrackCommonTrackingSystemInformationService>(Signatures.TrackingSystemHiTrack);

        // Load and save for HiTrackPickListImportInformation are registered as a pair on the
        // generic configuration contracts. Both are closed over the same model type.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<QuareVel.Configuration.Contracts.Services.ILoadConfigurationService<Contracts.Model.HiTrackPickListImportInformation>, Services.Configuration.LoadHiTrackPickListInformationService>();
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<QuareVel.Configuration.Contracts.Services.ISaveConfigurationService<Contracts.Model.HiTrackPickListImportInformation>, Services.Configuration.SaveHiTrackPickListInformationService>();

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<ApplicationManagement.Contracts.Services.IInitializeSeedComponentService, Services.Initialization.HiTrackInitializeSeedComponentService>(Signatures.TrackingSystemHiTrack);
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<ApplicationManagement.Contracts.Services.IInitializeSeedDataService, Services.Initialization.HiTrackInitializeSeedDataService>(Signatures.TrackingSystemHiTrack);

        // Two closings of IProvideComponentSeedService, one over FeatureConfiguration and one over
        // DtoPatientManagementConfiguration. As distinct closed types, their registrations do not
        // overlap.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<PatientManagement.Contracts.Services.Seeding.IProvideComponentSeedService<FeatureManagement.FeatureConfiguration>, Services.Seeding.HiTrackFeatureConfigurationSeedComponentService>(Signatures.TrackingSystemHiTrack);
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<PatientManagement.Contracts.Services.Seeding.IProvideComponentSeedService<QuareVel.Dto.PatientManagement.DtoPatientManagementConfiguration>, Services.Seeding.HiTrackDtoPatientManagementConfigurationComponentSeedProviderService>(Signatures.TrackingSystemHiTrack);

        // Unlike the calls around it, the risk-indicator seed provider passes a signature from
        // Model.HiTrackSignatures rather than from Signatures.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<RiskIndicatorManagement.Contracts.Services.IProvideRiskIndicatorSeedsService, Services.Configuration.ProvideHiTrackRisksJcih2017Service>(Model.HiTrackSignatures.RiskIndicatorsHiTrackJcih2017);
        
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<SiteManagement.Contracts.Services.IProvideSiteSeedsService, Services.Configuration.HiTrackSiteSeedsProviderService>(Signatures.TrackingSystemHiTrack);
        
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<LocationManagement.Contracts.Services.IProvideLocationTypeSeedsService, Services.Configuration.HiTrackLocationTypeSeedsProviderService>(Signatures.TrackingSystemHiTrack);

        // Passes no signature, like the import and export mappings.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.MessageHub.IProvideHiTrackDataExchangeSummaryDataService, Services.MessageHub.HiTrackDataExchangeSummaryDataProviderService>();

        // The final mapping, again under the tracking-system signature.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<DataExchangeManagement.Services.IProvideSupportedDataExchangePresetTypesService, Services.Customized.HiTrackSupportedDataExchangePresetTypesProviderService>(Signatures.TrackingSystemHiTrack);
    }
}
