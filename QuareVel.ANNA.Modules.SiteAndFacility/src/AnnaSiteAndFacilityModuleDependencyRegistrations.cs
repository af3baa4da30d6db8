/*
 * Registers the module's four view and view-model pairs (site list, facility list, location list
 * and site-facility settings) with the given type registration service, mapping each contract
 * interface to its concrete class.
 */
namespace QuareVel.ANNA.Modules.SiteAndFacility;

public class AnnaSiteAndFacilityModuleDependencyRegistrations
{
	/// <summary>
	/// Throws ArgumentNullException before any registration if the service is null. Each view's
	/// constructor takes its view-model interface, so both halves of a pair must be registered for
	/// the view to be built from these registrations.
	/// </summary>
	public static void RegisterSiteAndFacilityDependencies(IoC.Contracts.Services.ITypeRegistrationService typeRegistrationService)
	{
		if (typeRegistrationService is null)
			throw new ArgumentNullException(nameof(typeRegistrationService));

		// View
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.SiteAndFacility.Views.ISiteListView, Views.Site.SiteListView>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.SiteAndFacility.ViewModels.ISiteListViewModel, ViewModels.Site.SiteListViewModel>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.SiteAndFacility.Views.IFacilityListView, Views.Facility.FacilityListView>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.SiteAndFacility.ViewModels.IFacilityListViewModel, ViewModels.Facility.FacilityListViewModel>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.SiteAndFacility.Views.ILocationListView, Views.Location.LocationListView>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.SiteAndFacility.ViewModels.ILocationListViewModel, ViewModels.Location.LocationListViewModel>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.SiteAndFacility.Views.Settings.ISiteFacilitySettingsView, Views.Config.SiteFacilitySettingsView>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.SiteAndFacility.ViewModels.Settings.ISiteFacilitySettingsViewModel, ViewModels.Config.SiteFacilitySettingsViewModel>();
	}
}
