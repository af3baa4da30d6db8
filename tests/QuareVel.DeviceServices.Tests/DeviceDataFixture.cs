/*
 * Builds the full program container with device communication, data exchange, device, service,
 * docking station and report registrations over a fresh temporary folder. It then runs the
 * database update and attaches a screening device to the FTDI bus. Tests resolve services through
 * Get, write device information records and firmware packages, and open a channel and
 * synchronization context with ConnectAsync. Create disposes the half-built fixture when any setup
 * step fails and rethrows. Dispose releases the channel, detaches the device, ends the container
 * and deletes the folder, in that order. Two arguments of Create swap file-based settings for
 * fixed values.
 */
using System.IO.Compression;
using System.Xml.Serialization;
using FTD2XX_NET;
using Newtonsoft.Json.Linq;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;
using PATH.DataExchange.Database;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json.Services;
using QuareVel.Configuration.Services;
using QuareVel.DataExchange;
using QuareVel.Device.Communication;
using QuareVel.Device.Communication.Serial;
using QuareVel.Device.Communication.Serial.Model;
using QuareVel.Device.Communication.Windows.Ftdi22x;
using QuareVel.Device.Communication.Windows.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Windows.Ftdi22x.Model;
using QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;
using QuareVel.Infrastructure.DatabaseUpdate;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Communication;
using QuareVel.JALROVEX.DeviceServices;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.DockServices;
using QuareVel.JALROVEX.DockServices.Contracts.Model;
using QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX;
using QuareVel.JALROVEX.Services;
using QuareVel.Tests.Shared;
using QuareVel.UserInterface.Reports.DevExpress;
using ScreeningDevice;

namespace QuareVel.DeviceServices.Tests;

/// <summary>
/// The container as AppBootstrap registers it for the main application (QLink branding; the parts
/// that build, in its order) with the device services, on fresh VistaDB files in a temp folder, and
/// a screening device stand-in on the FTDI stand-in's bus. The diag verb's switches come in as the
/// bootstrap builds them: fixed device synchronization settings instead of the configuration file.
/// </summary>
public sealed class DeviceDataFixture : IDisposable
{
    /// <summary>
    /// The channel opened by ConnectAsync; Dispose releases it when set.
    /// </summary>
    private ICommunicationChannelService? _channel;

    /// <summary>
    /// Private, so instances come only from Create, which finishes setup before returning one.
    /// </summary>
    private DeviceDataFixture(string folder, ITypeResolverService resolver, JalrovexDevice device)
    {
        Folder = folder;
        Resolver = resolver;
        Device = device;
    }

    public string Folder { get; }

    public ITypeResolverService Resolver { get; }

    public JalrovexDevice Device { get; }

    /// <summary>The build below which the next firmware package written is an urgent update.</summary>
    public uint? FirmwareUrgentBelow { get; set; }

    /// <summary>
    /// Shorthand for resolving from the container.
    /// </summary>
    public T Get<T>() => Resolver.Resolve<T>();

    /// <summary>
    /// With diagnosticSettings null, the synchronization settings come from the file; otherwise
    /// that object is served as fixed values. When forceDockingStationUpdate is true, the docking
    /// station settings are a fixed object with all four force flags set.
    /// </summary>
    public static DeviceDataFixture Create(AsagDeviceSynchronizationSettings? diagnosticSettings = null, bool forceDockingStationUpdate = false)
    {
        // Reuses DeviceContainer's folder, so AppConfig.json already holds the slow flash writing
        // speed.
        var folder = DeviceContainer.CreateFolder();
        TypeRegistrationParameter[] FileNameParameters() => ProgramContainer.FileNameParameters(folder);

        var typeManagementService = ProgramContainer.RegisterServices(folder, "QuareVel.DeviceServices.Tests.log");
        DependencyRegistrationDeviceCommunication.RegisterServices(typeManagementService);
        DependencyRegistrationSerialCommunication.RegisterServices(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<SerialCommunicationSettings>,
            LoadFileConfigurationService<SerialCommunicationSettings>>(FileNameParameters());
        DependencyRegistrationDeviceCommunicationWindowsFtdi22X.RegisterServices(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<FtdiConfigurationSettings>,
            LoadFileConfigurationService<FtdiConfigurationSettings>>(FileNameParameters());
        typeManagementService.TryRegisterTypeAsPerDependency<IProvideUsbRestrictionService, FtdiDefaultUsbRestrictionService>();

        DependencyRegistrationDataExchangeServices.RegisterServices(typeManagementService);
        DependencyRegistrationDataExchangeDatabase.Register(typeManagementService);

        QuareVel.Algo3i.DependencyRegistrationAlgo3IServices.Register(typeManagementService);
        DependencyRegistrationsAsagKernel.RegisterServices(typeManagementService);
        DependencyRegistrationsAsagCommunication.RegisterServices(typeManagementService);
        DependencyRegistrationAsagDeviceServices.RegisterServices(typeManagementService);
        DependencyRegistrationAsagServices.RegisterServices(typeManagementService);
        DependencyRegistrationAsagDockingStation.RegisterServices(typeManagementService);
        DependencyRegistrationAsagServices.RegisterAnnaServices(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<FirmwareDiscoveryConfiguration>,
            LoadFileConfigurationService<FirmwareDiscoveryConfiguration>>(FileNameParameters());
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<DockPackageDiscoveryConfiguration>,
            LoadFileConfigurationService<DockPackageDiscoveryConfiguration>>(FileNameParameters());
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<DeviceCommandExecutionConfiguration>,
            LoadFileConfigurationService<DeviceCommandExecutionConfiguration>>(FileNameParameters());
        // The fixed settings object is passed under the parameter name "configuration".
        if (diagnosticSettings == null)
        {
            typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<AsagDeviceSynchronizationSettings>,
                LoadFileConfigurationService<AsagDeviceSynchronizationSettings>>(FileNameParameters());
        }
        else
        {
            typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<AsagDeviceSynchronizationSettings>,
                LoadFixedValuesConfigurationService<AsagDeviceSynchronizationSettings>>(
                new[] { TypeRegistrationParameter.Create("configuration", diagnosticSettings) });
        }

        if (!forceDockingStationUpdate)
        {
            typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<QDockSynchronizationConfiguration>,
                LoadFileConfigurationService<QDockSynchronizationConfiguration>>(FileNameParameters());
        }
        else
        {
            // As the diag verb's DockingStationUpdate switch registers the docking station settings.
            typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<QDockSynchronizationConfiguration>,
                LoadFixedValuesConfigurationService<QDockSynchronizationConfiguration>>(new[]
            {
                TypeRegistrationParameter.Create("configuration", new QDockSynchronizationConfiguration
                {
                    ForceUpdateBridgeWare = true, ForceUpdateDirectPrint = true, ForceUpdatePackages = true, ForceUpdateReportLogo = true,
                }),
            });
        }

        DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagementService);
        QuareVel.TestViewer.Services.DependencyRegistrationIxsaRiaServices.Register(typeManagementService);
        ProgramContainer.RegisterAnnaServices(typeManagementService);
        DeviceDiscoveryRegistration.RegisterServices(typeManagementService, FileNameParameters());

        // The device object exists before registration completes but joins the bus only after
        // setup succeeds.
        var device = new JalrovexDevice(0x04036001, 0x41, "FT00D4", "Screener");
        // The container itself is the resolver, so that disposing it ends the singletons too.
        typeManagementService.RegistrationComplete();
        var fixture = new DeviceDataFixture(folder, typeManagementService, device);
        // Any failure from here on disposes the fixture before the exception leaves Create.
        try
        {
            // Connection, then environment setup with the folder for both paths, then the database
            // update. A false result from the update is turned into an exception.
            ProgramContainer.Connect(fixture.Resolver, folder);
            fixture.Get<ISetupApplicationEnvironmentInformationService>().Setup(folder, folder, null);
            if (!fixture.Get<IProvideRunDatabaseUpdateService>().RunDatabaseUpdate())
            {
                throw new InvalidOperationException("The database update failed.");
            }

            // Attached last, so the bus stays empty until the database is ready.
            FTDI.Attach(device);
        }
        catch
        {
            // _channel is still null here, so Dispose skips it. `throw;` then rethrows the
            // original exception with its stack trace.
            fixture.Dispose();
            throw;
        }

        return fixture;
    }

    /// <summary>
    /// The device information record a device (or a firmware once installed) reports, written with
    /// the program's flash data code.
    /// </summary>
    public byte[] InformationRecord(uint firmwareBuild)
    {
        // Builds empty flash data, adds one information record with fixed values and the given
        // build, and converts it to raw bytes. The assertion fails the test if the conversion
        // fails.
        var flashData = Get<ICreateFlashDataService>().CreateEmptyFlashData();
        flashData.Add(new DeviceInformationFlashRecord
        {
            InstrumentType = (ushort)DeviceType.QScreen, SerialNumber = 4711, FirmwareBuildNumber = firmwareBuild, FirmwareRevision = "1.0",
            BatteryState = 72, BatteryCapacity = 80, PowerConnectionState = 1, InstrumentLanguage = "en", Name = "Screener",
        });
        Assert.True(Get<ICreateInstrumentRawDataService>().TryCreateRawData(flashData, out var rawData));
        return rawData;
    }

    /// <summary>
    /// A firmware package in the firmware folder that AppConfig.json names: the firmware XML with
    /// its image and checksum, and the additional files.
    /// </summary>
    public void WriteFirmwarePackage(uint build, byte[] image, params (string Name, byte[] Content)[] additionalFiles)
    {
        // Besides writing the package, rewrites AppConfig.json so FirmwareDiscoveryConfiguration
        // names this Firmware folder and the suffix FwZ.
        var firmwareFolder = Path.Combine(Folder, "Firmware");
        Directory.CreateDirectory(firmwareFolder);
        // Only the one key is replaced in the parsed object, so other sections such as the flash
        // speed stay in the file.
        var configuration = JObject.Parse(File.ReadAllText(Path.Combine(Folder, "AppConfig.json")));
        configuration[nameof(FirmwareDiscoveryConfiguration)] = new JObject { ["FirmwareFolder"] = firmwareFolder, ["FirmwareFileSuffix"] = "FwZ" };
        File.WriteAllText(Path.Combine(Folder, "AppConfig.json"), configuration.ToString());
        // The instrument type text comes from the instrument type service for QScreen. UrgentBelow
        // takes the property, which gives null when the property is unset.
        var firmware = new FirmwareType
        {
            InstrumentType = Get<IProvideAsagInstrumentTypeService>().Get((int)DeviceType.QScreen).ToString(), Version = "1.0", BuildNumber = build.ToString(), UrgentBelow = FirmwareUrgentBelow?.ToString(),
            Date = new DateTime(2024, 5, 6), LanguagePack = new LanguagePackType { ID = "EU", LanguageCode = new[] { "en" } }, Image = Convert.ToBase64String(image),
        };
        // The checksum is the MD5 of the Base64 image text, so Image must be assigned before this
        // line.
        firmware.CheckSum = Get<IProvideMd5HashComputationService>().GetMd5Hash(firmware.Image);
        // Named QSCREEN plus the build, e.g. build 120 gives QSCREEN120.FwZ. ZipFile.Open in
        // Create mode opens with FileMode.CreateNew, so writing the same build twice throws.
        using var zip = ZipFile.Open(Path.Combine(firmwareFolder, $"QSCREEN{build}.FwZ"), ZipArchiveMode.Create);
        // The entry stream is closed before the next entry is made, because a ZipArchive in create
        // mode allows only one open entry stream at a time.
        using (var stream = zip.CreateEntry("FIRMWARE.XML").Open())
        {
            new XmlSerializer(typeof(FirmwareType)).Serialize(stream, firmware);
        }

        // Each additional file becomes its own entry under the name given.
        foreach (var (name, content) in additionalFiles)
        {
            using var stream = zip.CreateEntry(name).Open();
            stream.Write(content, 0, content.Length);
        }
    }

    /// <summary>
    /// Discovers and connects the device and reads its information, as device synchronization
    /// starts; the context holds the open channel.
    /// </summary>
    public async Task<IAsagDeviceSynchronizationContext> ConnectAsync(Guid messageContainerId)
    {
        // Exactly one channel must be discovered, or the test fails here.
        var channelInformation = Assert.Single(await Resolver.Resolve<ICollectCommunicationChannelInformationService>(FtdiUsbConnectionStringParameter.FtdiTypeSignature)
            .DiscoverAsync(CancellationToken.None));
        // The 20-second limit bounds only the wait for the channel.
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20));
        var channel = _channel = await Get<IProvideCommunicationChannelFactoryService>().GetWhenAvailable(channelInformation.ConnectionString, timeout.Token);
        // Device discovery asks again when a device's information doesn't come in time.
        var information = await Get<IProvideDeviceInformationService>().TryGetAsync(channel!, CancellationToken.None);
        // Starting at attempt 1 and stopping before 3, the loop adds at most two retries, so three
        // queries in all. It retries only on CommunicationError.
        for (var attempt = 1; attempt < 3 && information.Item2 == DeviceErrorCode.CommunicationError; attempt++)
        {
            information = await Get<IProvideDeviceInformationService>().TryGetAsync(channel!, CancellationToken.None);
        }

        Assert.Equal(DeviceErrorCode.None, information.Item2);
        var context = Get<IAsagDeviceSynchronizationContextFactoryService>().Create(information.Item1, channelInformation.ConnectionString, messageContainerId);
        // The context holds the same channel that _channel holds, and the fixture's Dispose
        // releases it.
        context.CommunicationChannelService = channel;
        return context;
    }

    public void Dispose()
    {
        // The channel is released before the device is detached and the container ends.
        _channel?.Dispose();
        FTDI.Detach(Device);
        Resolver.Dispose();
        Directory.Delete(Folder, true);
    }
}
