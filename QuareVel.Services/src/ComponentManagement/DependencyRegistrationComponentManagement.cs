/*
 * Registers the component name provider as the implementation of its interface with the dependency
 * container, after rejecting a null registration service.
 */
using System;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ComponentManagement
{
    internal static class DependencyRegistrationComponentManagement
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Check parameter
            if (typeRegistrationService == null)
                throw new ArgumentNullException("typeRegistrationService");

            // Register types
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentNameService, ComponentNameProviderService>();
        }
    }
}
