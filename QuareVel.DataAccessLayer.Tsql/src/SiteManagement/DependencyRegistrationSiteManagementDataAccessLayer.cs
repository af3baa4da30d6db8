/*
 * Maps each site-management data access interface to its T-SQL implementation with a
 * lifetime-scoped registration, so that consumers resolve these services from the container. The
 * method checks its argument before any registration.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;

namespace QuareVel.DataAccessLayer.Tsql.SiteManagement
{
	/// <summary>
	/// Class with all dependency registrations of the Site data access layer action project.
	/// </summary>
	internal static class DependencyRegistrationSiteManagementDataAccessLayer
	{
		/// <summary>
		/// Registers all services of the solution assembly.
		/// </summary>
		/// <param name="typeRegistrationService">Type registration service.</param>
		public static void RegisterSiteManagementServices(ITypeRegistrationService typeRegistrationService)
		{
			// The check comes before any registration call, so a null argument leaves nothing
			// half-registered.
			if (typeRegistrationService is null)
			{
				throw new ArgumentNullException(nameof(typeRegistrationService));
			}

			// Site Management
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadSiteListDataAccessService, SiteListDataAccessLoadService>();
			// The add service sets Created only when it is still DateTime.MinValue, and always
			// sets Modified, before it inserts all columns.
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddSiteDataAccessService, SiteAddDataAccessService>();
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteSiteDataAccessService, SiteDeleteDataAccessService>();
			// The change service can only be constructed if the container also supplies
			// IProvideUniqueEntityConcurrencyDetectionService<Site> and
			// IProvideDateTimeInformation.
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeSiteDataAccessService, SiteChangeDataAccessService>();
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyDuplicateSiteCodeDataAccessService, VerifyDuplicateSiteCodeDataAccessService>();
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifySiteUsedByFacilityDataAccessService, VerifySiteUsedByFacilityDataAccessService>();
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifySiteUsedByUserDataAccessService, VerifySiteUsedByUserDataAccessService>();
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifySiteUsedByInstrumentDataAccessService, VerifySiteUsedByInstrumentDataAccessService>();
		}
	}
}
