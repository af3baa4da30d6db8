/*
 * Registers the facility management services with the type registration service, each mapped from
 * its contract interface to an internal implementation as a lifetime-scope registration. The
 * message id information service comes first and is registered with the facility management
 * category id. The load, save and delete services for facilities follow, and then the same three
 * for facility-location-type associations.
 */
namespace QuareVel.FacilityManagement;

using System;
using IoC.Contracts.Services;

using Constants = Constants;

using DataAccessLayer.Contracts;
using DataAccessLayer.Contracts.FacilityManagement.Services;
using DataStore.Contracts;
using DataStore.Contracts.Services;
using FacilityManagement.Contracts.Services;
using Infrastructure;
using Logger.Contracts;
using Logger.Contracts.Services;
using Model;

internal static class DependencyRegistrationFacilityManagement
{
    internal static void Register(
        ITypeRegistrationService typeRegistrationService)
    {
        // A null registration service fails at once, before any registration is attempted.
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // The key passed here is the same value FacilityManagementMessageIdInformationService
        // reports as its MessageCategoryId.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, Services.FacilityManagementMessageIdInformationService>(
            FacilityManagementMessageIds.CategoryId);
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFacilityListService, Services.LoadFacilitiesService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveFacilityService, Services.SaveFacilityService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteFacilityService, Services.DeleteFacilityService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFacilityLocationTypeAssociationListService, Services.LoadFacilityLocationTypeAssociationsService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveFacilityLocationTypeAssociationService, Services.SaveFacilityLocationTypeAssociationService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteFacilityLocationTypeAssociationService, Services.DeleteFacilityLocationTypeAssociationService>();
    }
}
