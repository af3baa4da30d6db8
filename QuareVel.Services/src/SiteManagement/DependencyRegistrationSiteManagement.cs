using System;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.LocationManagement.Services.Seeds;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using QuareVel.SiteManagement.Services;
using QuareVel.SiteManagement.Services.Configurations;
using QuareVel.SiteManagement.Services.Seeds;

namespace QuareVel.SiteManagement;

/// <summary>
/// Registers site management services, configuration services and data seeding strategies in the
/// lifetime scope.
/// </summary>
internal static class DependencyRegistrationSiteManagement
{
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        { 
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Must be placed in IoC child scope since each dependent project / scope can report site and facility management error messages.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, SiteManagementMessageIdInformationService>(SiteManagementMessageIds.CategoryId);

        // Registration of service interfaces that are to be made known outside of the dependency injection container.
        // Site management.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadSiteListService, LoadSitesService>();
        // Saving and deleting sites are registered as separate services next to the site list
        // loader.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveSiteService, SaveSiteService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteSiteService, DeleteSiteService>();

        // Site and facility from configuration.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<SiteFacilityManagementConfiguration>, LoadSiteFacilityConfigurationService>();
        // Site and facility settings load and save through the generic configuration service
        // interfaces.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<SiteFacilityManagementConfiguration>, SaveSiteFacilityConfigurationService>();

        // Data seeding strategies.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedDataService, SeedSiteService>(ServiceSignature.SiteDataSeedingService);
        // Both seeders share ISeedDataService and are told apart only by their service signature
        // keys, so those keys must stay distinct.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedDataService, SeedLocationTypesService>(ServiceSignature.LocationTypeDataSeedingService);

    }
}
