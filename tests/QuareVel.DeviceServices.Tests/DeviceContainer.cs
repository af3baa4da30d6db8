/*
 * Builds the device side of the container for the device services tests over a temporary folder.
 * Call CreateFolder first, then pass its result to Create, which points every configuration loader
 * at the folder's AppConfig.json and its log file. Create registers logging, compression,
 * configuration, checksum, hashing, encryption, settings, timer, the communication layers and the
 * kernel, communication, device and docking station modules. The USB restriction implementation is
 * a type argument, so each test picks its own. In the shown callers, the caller disposes the
 * returned resolver before deleting the folder.
 */
using QuareVel.Compression.ZLib.SharpZipLib;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json;
using QuareVel.Configuration.Json.Services;
using QuareVel.Crc;
using QuareVel.Device.Communication;
using QuareVel.Device.Communication.Serial;
using QuareVel.Device.Communication.Serial.Model;
using QuareVel.Device.Communication.Windows.Ftdi22x;
using QuareVel.Device.Communication.Windows.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Windows.Ftdi22x.Model;
using QuareVel.Encryption.Aes.Rijndael;
using QuareVel.Extensions;
using QuareVel.Hashing.Md5;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX;
using QuareVel.JALROVEX.Communication;
using QuareVel.JALROVEX.DeviceServices;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.DockServices;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.Logger.Log4Net;
using QuareVel.Settings;
using QuareVel.Timer;

namespace QuareVel.DeviceServices.Tests;

/// <summary>
/// The device parts of the container as AppBootstrap registers them, on a configuration file in a
/// temporary folder; the branding decides the USB restriction.
/// </summary>
internal static class DeviceContainer
{
    /// <summary>
    /// The stand-in device writes its flash at once, but a loaded test machine answers late: a slow
    /// flash writing speed gives the last block of a flash upload a long enough wait.
    /// </summary>
    public const int FlashDataWritingSpeedKBps = 1;

    /// <summary>
    /// Makes a unique temp folder and writes one settings section into AppConfig.json. With the
    /// constant at 1 the file reads { "AsagDeviceSynchronizationSettings": {
    /// "FlashDataWritingSpeedKBps": 1 } }, because the doubled braces in the interpolated string
    /// are literal braces.
    /// </summary>
    public static string CreateFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "qv-devjobs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // nameof keeps the JSON keys in step with the names of the settings type and property.
        File.WriteAllText(Path.Combine(folder, "AppConfig.json"),
            $"{{ \"{nameof(AsagDeviceSynchronizationSettings)}\": {{ \"{nameof(AsagDeviceSynchronizationSettings.FlashDataWritingSpeedKBps)}\": {FlashDataWritingSpeedKBps} }} }}");
        return folder;
    }

    /// <summary>
    /// The folder must already hold AppConfig.json, since every file-based loader registered here
    /// reads it.
    /// </summary>
    public static ITypeResolverService Create<TUsbRestriction>(string folder) where TUsbRestriction : IProvideUsbRestrictionService
    {
        // Builds a new array for each registration, all naming the same configuration file.
        TypeRegistrationParameter[] FileNameParameters() => [TypeRegistrationParameter.Create("fileName", Path.Combine(folder, "AppConfig.json"))];

        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Guid.NewGuid(), Path.Combine(folder, "AppLogFile"));
        DependencyRegistrationZlibCompressionServices.RegisterServices(typeManagementService);
        DependencyRegistrationJsonConfiguration.RegisterServices(typeManagementService);
        DependencyRegistrationCrc.RegisterServices(typeManagementService);
        DependencyRegistrationMd5Hashing.RegisterServices(typeManagementService);
        DependencyRegistrationEncryptionAesRijndael.RegisterServices(typeManagementService);
        DependencyRegistrationExtensions.RegisterServices(typeManagementService);
        DependencyRegistrationSettingsServices.RegisterServices(typeManagementService);
        DependencyRegistrationTimer.RegisterServices(typeManagementService);
        DependencyRegistrationDeviceCommunication.RegisterServices(typeManagementService);
        DependencyRegistrationSerialCommunication.RegisterServices(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<SerialCommunicationSettings>,
            LoadFileConfigurationService<SerialCommunicationSettings>>(FileNameParameters());
        DependencyRegistrationDeviceCommunicationWindowsFtdi22X.RegisterServices(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<FtdiConfigurationSettings>,
            LoadFileConfigurationService<FtdiConfigurationSettings>>(FileNameParameters());
        // The chosen restriction is registered per dependency, so each resolve gets a new
        // instance.
        typeManagementService.TryRegisterTypeAsPerDependency<IProvideUsbRestrictionService, TUsbRestriction>();
        DependencyRegistrationsAsagKernel.RegisterServices(typeManagementService);
        DependencyRegistrationsAsagCommunication.RegisterServices(typeManagementService);
        DependencyRegistrationAsagDeviceServices.RegisterServices(typeManagementService);
        DependencyRegistrationAsagDockingStation.RegisterServices(typeManagementService);
        // The command execution loader finds no section written by CreateFolder. The
        // synchronization settings loader reads the flash speed section written there.
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<DeviceCommandExecutionConfiguration>,
            LoadFileConfigurationService<DeviceCommandExecutionConfiguration>>(FileNameParameters());
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<AsagDeviceSynchronizationSettings>,
            LoadFileConfigurationService<AsagDeviceSynchronizationSettings>>(FileNameParameters());
        // The container itself is the resolver, so that disposing it ends the singletons too
        // (the channel factory's consumer tasks); the root scope alone leaves them running.
        typeManagementService.RegistrationComplete();
        // Returned as ITypeResolverService, and the caller disposes it when the test ends.
        return typeManagementService;
    }
}
