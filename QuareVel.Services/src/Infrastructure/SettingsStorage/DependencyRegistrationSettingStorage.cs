/*
 * Registers the interim in-memory settings store as the singleton implementation of the internal
 * settings storage contract, using the given type registration service.
 */
using System;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Infrastructure.SettingsStorage.Contracts;
using QuareVel.Infrastructure.SettingsStorage.Services;

namespace QuareVel.Infrastructure.SettingsStorage
{
    internal static class DependencyRegistrationSettingStorage
    {
        public static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service is rejected before any registration is attempted.
            if (typeRegistrationService == null)
                throw new ArgumentNullException("typeRegistrationService");

            typeRegistrationService.TryRegisterTypeAsSingleton<IProvideInternalSettingsStorage, InterimSettingsStoreProvider>();

        }
    }
}
