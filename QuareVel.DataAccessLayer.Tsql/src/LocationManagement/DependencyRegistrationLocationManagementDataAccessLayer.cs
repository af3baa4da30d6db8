/*
 * Maps each location data access contract to its T-SQL implementation with one
 * TryRegisterTypeAsLifetimeScope call per pair. The pairs cover loading locations and location
 * types, adding, deleting and changing locations, and the duplicate type code and facility usage
 * checks.
 */
using System;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services.LocationTypes;
using QuareVel.DataAccessLayer.Tsql.LocationManagement.LocationTypes;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.LocationManagement;

internal static class DependencyRegistrationLocationManagementDataAccessLayer
{
	/// <summary>
	/// Must be given the registration service of the container being built. A null argument fails
	/// with ArgumentNullException before any pair is registered.
	/// </summary>
	public static void RegisterLocationManagementServices(ITypeRegistrationService typeRegistrationService)
	{
		if (typeRegistrationService == null)
		{
			throw new ArgumentNullException(nameof(typeRegistrationService));
		}

		typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadLocationListDataAccessService, LocationListDataAccessLoadService>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadLocationTypesDataAccessServices, LoadLocationTypesDataAccessServices>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddLocationDataAccessService, LocationAddDataAccessService>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteLocationDataAccessService, LocationDeleteDataAccessService>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeLocationDataAccessService, LocationChangeDataAccessService>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyDuplicateLocationTypeCodeDataAccessService, VerifyDuplicateLocationTypeCodeDataAccessService>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyLocationUsedByFacilityDataAccessService, VerifyLocationUsedByFacilityDataAccessService>();
	}
}
