/*
 * Registers the Zip implementations of the raw-data compression and uncompression contracts with
 * the IoC type registration service. Each is registered in lifetime scope and keyed by
 * ArchiveType.Zip.
 */
namespace QuareVel.Extensions.Compression.Services
{
    using System;
    using QuareVel.Infrastructure.Archive.Contracts.Model;
    using QuareVel.Infrastructure.Archive.Contracts.Services;
    using QuareVel.Infrastructure.IoC.Contracts.Services;
    using QuareVel.Extensions.Compression.Services.Zip;

    public static class DependencyRegistrationCompressionServices
    {
        public static void RegisterStandardServices(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service fails fast here, before any registration is attempted.
            if(typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Both registrations use the same ArchiveType.Zip key, so the compress and uncompress
            // sides resolve as a matching gzip pair.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICompressRawDataService, ZipRawDataCompressionService>(ArchiveType.Zip);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUncompressRawDataService, ZipRawDataUncompressionService>(ArchiveType.Zip);
        }
    }
}
