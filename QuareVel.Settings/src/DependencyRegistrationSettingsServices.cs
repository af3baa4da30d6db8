/*
 * Registers the settings services with the given type registration service, the settings storage
 * provider as a singleton and the setting string builder per dependency, and throws
 * ArgumentNullException when no registration service is given.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Settings.Contracts.Services;
using QuareVel.Settings.Services;

namespace QuareVel.Settings
{
    public class DependencyRegistrationSettingsServices
    {
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsSingleton<IProvideSettingsStorage, InterimSettingsStoreProvider>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideSettingStringBuilderService, SettingStringBuilderService>();
        }
    }
}
