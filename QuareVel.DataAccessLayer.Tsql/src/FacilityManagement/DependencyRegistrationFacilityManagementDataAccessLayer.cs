/*
 * Registers the facility data-access contracts against their T-SQL implementations in the supplied
 * type registration service, each with a lifetime-scope registration. The registrations cover
 * loading, adding, deleting and changing facilities, the same four operations for
 * facility-location-type associations, loading location types, and two verification services:
 * whether a facility is used by a user and whether a facility code is a duplicate.
 */
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services.FacilityLocationTypes;
using QuareVel.DataAccessLayer.Tsql.FacilityManagement.FacilityLocationTypes;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.DataAccessLayer.Tsql.FacilityManagement
{
    internal static class DependencyRegistrationFacilityManagementDataAccessLayer
    {
        public static void RegisterFacilityManagementServices(ITypeRegistrationService typeRegistrationService)
        {
            // The null check runs before any registration, so a null service fails with nothing
            // registered at all.
            if (typeRegistrationService is null) throw new ArgumentNullException(nameof(typeRegistrationService));

            // Each contract here is paired with exactly one implementation; changing an
            // implementation for a contract means editing its single line.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFacilityListDataAccessService, FacilityListDataAccessLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddFacilityDataAccessService, FacilityAddDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteFacilityDataAccessService, FacilityDeleteDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeFacilityDataAccessService, FacilityChangeDataAccessService>();

            // Association services come from the FacilityLocationTypes namespace imported above.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFacilityLocationTypeAssociationListDataAccessService, FacilityLocationTypeAssociationListDataAccessLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddFacilityLocationTypeAssociationDataAccessService, FacilityLocationTypeAssociationAddDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteFacilityLocationTypeAssociationDataAccessService, FacilityLocationTypeAssociationDeleteDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeFacilityLocationTypeAssociationDataAccessService, FacilityLocationTypeAssociationChangeDataAccessService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFacilityLocationTypesDataAccessService, LoadFacilityLocationTypesDataAccessService>();

            // The two verification services are registered in the same way as the data services.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyFacilityUsedByUserDataAccessService, VerifyFacilityUsedByUserDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyDuplicateFacilityCodeDataAccessService, VerifyDuplicateFacilityCodeDataAccessService>();
        }
    }
}
