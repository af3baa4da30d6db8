/*
 * Maps the core device service interfaces to their implementations. Each implementation takes its
 * dependencies through its constructor, so those dependencies must also be resolvable for
 * resolution to succeed.
 */
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.Core;

/// <summary>
/// Has no instance state, and its single method is static.
/// </summary>
internal class DependencyRegistrationCoreServices
{
    /// <summary>
    /// Binds each core device service interface to its implementation with lifetime-scope reuse.
    /// Services resolved in the same scope share one instance.
    /// </summary>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // A null registration service throws before any type is registered.
        if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteDuplicateDeviceRecordsService, DeleteDuplicateDeviceRecordsService>();
        // Its constructor needs the command execution and raw data serialization services.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteDeviceRecordByTypeService, DeleteFlashRecordByTypeService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteDeviceRecordByIdService, DeleteFlashRecordByIdService>();
        // Its constructor needs only the command execution service, as does the transaction
        // service's.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICollectDeviceDataGarbageService, DeviceDataGarbageCollectorService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDeviceDataTransactionService, DeviceDataTransactionService>();
        // Also needs the synchronization settings loader and the zlib decompression and flash dump
        // services.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDownloadFlashDataService, DownloadFlashDataService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISwitchCommunicationSpeedService, SwitchCommunicationSpeedService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUploadFlashDataService, UploadFlashDataService>();
        // Also needs a log factory, both configuration loaders and the serialization service.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISetupCommunicationOptionsService, SetupCommunicationOptionsService>();
    }
}
