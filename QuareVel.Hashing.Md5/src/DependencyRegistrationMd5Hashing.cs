/*
 * Hooks the MD5 hashing services into the IoC container by mapping the computation and converter
 * interfaces to their implementations with lifetime-scope registration.
 */
using System;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Hashing.Md5.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Hashing.Md5;

public static class DependencyRegistrationMd5Hashing
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
            // A null container is rejected before any registration is attempted.
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMd5HashComputationService, Md5HashComputationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMd5HashConverterService, Md5HashConverterService>();
    }
}
