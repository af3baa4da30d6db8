namespace QuareVel.LocationManagement
{
	using Contracts.Services;
	using QuareVel.Infrastructure;
	using IoC.Contracts.Services;
	using Model;
	using Services;
	using System;

	/// <summary>
	/// Module for central dependency resolution configuration.
	/// </summary>
	internal static class DependencyRegistrationLocationManagement
	{
		#region internal methods

		/// <summary>
		/// Register services and components which are highly independently released.
		/// </summary>
		/// <param name="typeRegistrationService"> The dependency registration service that has to be used for registration. </param>
		internal static void Register(ITypeRegistrationService typeRegistrationService)
		{
			// Every registration below uses TryRegister, so a service registered earlier under the
			// same contract is kept rather than replaced.
			if (null == typeRegistrationService)
				throw new ArgumentNullException(nameof(typeRegistrationService));

			/*
			 * Services
			 */
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, LocationManagementMessageIdInformationService>(LocationManagementMessageIds.CategoryId);
			// Lifetime scope gives each scope one instance; the services keep no per-call state,
			// only injected dependencies.
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadLocationListService, LoadLocationsService>();
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveLocationService, SaveLocationService>();
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteLocationService, DeleteLocationService>();
		}

		#endregion
	}
}
