/*
 * Registers each extension service under its contract with the container, mapping the interfaces
 * to internal implementations so callers depend only on the contracts.
 */
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Extensions.Services;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.Extensions
{
    /// <summary>
    /// Provides extension methods for registering services in the dependency injection container.
    /// </summary>
    public class DependencyRegistrationExtensions
    {
        /// <summary>
        /// Registers extension services with the <paramref name="typeRegistrationService"/> container.
        /// </summary>
        /// <param name="typeRegistrationService">The container where services are registered.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="typeRegistrationService"/> is null.</exception>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            // A null container throws at once, before any registration is attempted.
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Most services here are registered per lifetime scope, so one instance is shared
            // within a scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideByteArrayExtensionsService, ByteArrayExtensionsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEnumerableExtensionsService, EnumerableExtensionsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideEnumFormatterService, EnumFormatterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideHexDumpService, HexDumpService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideStringBuilderExtensionsService, StringBuilderExtensionsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideStringExtensionsService, StringExtensionService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideStringPrefixFactoryService, StringPrefixFactoryService>();
            // The prefix provider keeps a call counter, so it is registered per dependency; each
            // Create on StringPrefixFactoryService resolves it anew and gets its own counter
            // instead of sharing one.
            typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideStringPrefixService, StringPrefixProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITypeInformationService, TypeInformationService>();
        }
    }
}
