/*
 * Maps the module's user list, profile list and settings contracts to their concrete views and
 * view models. It does this through one static entry point that receives the host's type
 * registration service. Each view constructor in the module takes its view-model interface, so the
 * matching view-model registration is what lets the container build that view. Every registration
 * uses the lifetime-scope variant.
 */
using System;

using QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels.Settings;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.Views;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.Views.Settings;
using QuareVel.ANNA.Modules.UserAndProfile.ViewModels.Config;
using QuareVel.ANNA.Modules.UserAndProfile.ViewModels.Profile;
using QuareVel.ANNA.Modules.UserAndProfile.ViewModels.User;
using QuareVel.ANNA.Modules.UserAndProfile.Views.Config;
using QuareVel.ANNA.Modules.UserAndProfile.Views.Profile;
using QuareVel.ANNA.Modules.UserAndProfile.Views.User;
using QuareVel.IoC.Contracts.Services;


namespace QuareVel.ANNA.Modules.UserAndProfile
{

    public class AnnaUserAndProfileModuleDependencyRegistrations
    {

        /// <summary>
        /// This method does the dependency injection for the current module.
        /// All dependency injections for the current module are moved to this method.
        /// </summary>
        public static void RegisterUserAndProfileDependencies(ITypeRegistrationService typeRegistrationService)
        {
            // The null check runs before any registration, so a null service throws without
            // leaving only some of the pairs registered.
            if (typeRegistrationService is null) { throw new ArgumentNullException(nameof(typeRegistrationService)); }

            //User List
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUserListView, UserListView>();
            // UserListView asks for IUserListViewModel in its constructor, so dropping this line
            // leaves the view unresolvable.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUserListViewModel, UserListViewModel>();

            //Profile List
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProfileListView, ProfileListView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProfileListViewModel, ProfileListViewModel>();

            //Settings
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUserProfileSettingsView, UserProfileSettingsView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUserProfileSettingsViewModel, UserProfileSettingsViewModel>();
        }

    }

}
