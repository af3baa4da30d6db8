/*
 * Registers the personal settings view and its view model against their contract interfaces on a
 * caller-supplied type registration service, so both can be resolved through those interfaces.
 */
using System;
using QuareVel.ANNA.Modules.Contracts.PersonalSetting.View;
using QuareVel.ANNA.Modules.Contracts.PersonalSetting.ViewModel;
using QuareVel.ANNA.Modules.PersonalSetting.Views;
using QuareVel.ANNA.Modules.PersonalSetting.ViewModels;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ANNA.Modules.PersonalSetting
{
    public class AnnaPersonalSettingModuleDependencyRegistrations
    {
        public static void RegisterPersonalSettingDependencies(ITypeRegistrationService typeRegistrationService)
        {
            // A null service is rejected up front instead of failing on the first registration
            // call.
            if (typeRegistrationService is null) throw new ArgumentNullException(nameof(typeRegistrationService));

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPersonalSettingsView, PersonalSettingsView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPersonalSettingsViewModel, PersonalSettingsViewModel>();
        }
    }
}
