/*
 * Registers the storage-management implementations under their contracts with lifetime-scope
 * registration, so the photo provider, the copy service, the file name builder and the storage
 * information provider can be resolved by interface.
 */
using System;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.DeviceStorageManagement
{
    internal static class DependencyRegistrationDeviceStorageManagement
    {
        /// <summary>
        /// Must run before any of these contracts is resolved; a null registration service throws
        /// before anything is registered.
        /// </summary>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService is null) throw new ArgumentNullException(nameof(typeRegistrationService));
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IBuildDeviceStorageFileNameService, DeviceStorageFileNameBuilderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICopyDeviceFileService, DeviceFileCopyService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDeviceStorageInformationService, DeviceStorageInformationProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCommentPhotoDeviceCommunicationService, CommentPhotoDeviceCommunicationProviderService>();
        }
    }
}
