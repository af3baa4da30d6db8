/*
 * Registers the two file-system raw data services with the type registration service through
 * TryRegisterTypeAsLifetimeScope. Both are registered, so the deserializer can be given the
 * converter it needs.
 */
using QuareVel.JALROVEX.Services.Contracts.FileSystemManagement;
using QuareVel.JALROVEX.Services.Contracts.FileSystemManagement.Internal;
using QuareVel.JALROVEX.Services.FileSystemManagement.Internal;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.JALROVEX.Services.FileSystemManagement
{
    internal static class DependencyRegistrationFileSystemManagement
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service is rejected before any type is registered.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertFileSystemStorageRawDataService, FileSystemStorageRawDataConverterService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeserializeFileSystemRawDataService, FileSystemRawDataDeserializationService>();
        }
    }
}
