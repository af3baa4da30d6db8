using System;
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Compression.Zip.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Compression.Zip
{
    /// <summary>
    /// An utility class meant for registration of services to a registration service.
    /// </summary>
    public static class DependencyRegistrationCompressionZipServices
    {
        /// <summary>
        /// Provides regsitration of service implementation to a registration service.
        /// </summary>
        /// <param name="typeRegistrationService">Registration service to register types to</param>
        /// <exception cref="ArgumentNullException">at least one required parameter is null</exception>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            // The null check runs before any registration, so a null argument leaves nothing
            // registered.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each TryRegister result is discarded, so this method never reports whether a mapping
            // was actually added. All four services are registered with lifetime scope.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideZipArchiveService, ZipArchiveService>();
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateZipArchiveService, ZipArchiveCreationService>();
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideZipCompressionService, ZipRawDataCompressionService>();
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideZipDecompressionService, ZipRawDataUncompressionService>();
        }
    }
}
