/*
 * Builds a dependency container from the logging, JSON configuration, settings, timer, device
 * communication, serial and FTDI registrations, then checks discovery, channel creation and the
 * USB restriction while no device is attached. xUnit makes a new class instance for each test, so
 * each test gets its own temporary folder, its own configuration file and its own container. The
 * serial and FTDI configuration loaders are each registered right after their module, and both
 * read the same file. Dispose ends the resolver first and then deletes the folder.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json;
using QuareVel.Configuration.Json.Services;
using QuareVel.Device.Communication;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.Device.Communication.Serial;
using QuareVel.Device.Communication.Serial.Model;
using QuareVel.Device.Communication.Windows.Ftdi22x;
using QuareVel.Device.Communication.Windows.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Windows.Ftdi22x.Model;
using QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;
using QuareVel.Device.Communication.Windows.Ftdi22xWrapper;
using QuareVel.Extensions;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Log4Net;
using QuareVel.Settings;
using QuareVel.Timer;
using Xunit;

namespace QuareVel.DeviceCommunication.Tests;

/// <summary>
/// Registers the device communication parts the way AppBootstrap does (Algo3 branding), with no
/// device attached.
/// </summary>
public sealed class DeviceCommunicationTests : IDisposable
{
    /// <summary>
    /// The GUID in "N" format is 32 hex digits with no hyphens, which gives each instance a folder
    /// name of its own.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "qv-dev-" + Guid.NewGuid().ToString("N"));
    private readonly ITypeResolverService _resolver;

    public DeviceCommunicationTests()
    {
        Directory.CreateDirectory(_folder);
        var configurationFileName = Path.Combine(_folder, "AppConfig.json");
        // An empty JSON object: the file exists for the loaders but names no settings sections.
        File.WriteAllText(configurationFileName, "{}");
        // The local function builds a new array on each call, so each loader registration gets its
        // own parameter array carrying the configuration path under the name fileName.
        TypeRegistrationParameter[] FileNameParameters() => [TypeRegistrationParameter.Create("fileName", configurationFileName)];

        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        // Makes the management service resolvable as ITypeRegistrationService.
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Guid.NewGuid(), Path.Combine(_folder, "AppLogFile"));
        DependencyRegistrationJsonConfiguration.RegisterServices(typeManagementService);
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
        typeManagementService.TryRegisterTypeAsPerDependency<IProvideUsbRestrictionService, AlgoUsbRestrictionService>();
        // The resolver returned here serves every test in the instance, and no further
        // registrations are made after it.
        _resolver = typeManagementService.RegistrationComplete();
    }

    public void Dispose()
    {
        // The resolver goes first because its services were given paths inside the folder,
        // including the log file.
        _resolver.Dispose();
        Directory.Delete(_folder, true);
    }

    [Fact]
    public async Task FtdiDiscoveryFindsNoDeviceWhenNoneIsAttached()
    {
        // The discovery service is resolved by the FTDI type signature as its key, and with
        // nothing attached its result must be empty.
        var discoveryService = _resolver.Resolve<ICollectCommunicationChannelInformationService>(FtdiUsbConnectionStringParameter.FtdiTypeSignature);

        Assert.Empty(await discoveryService.DiscoverAsync(CancellationToken.None));
    }

    [Fact]
    public async Task FtdiChannelThatFindsNoDeviceFailsAndFreesTheQueue()
    {
        var factory = _resolver.Resolve<IProvideCommunicationChannelFactoryService>();
        // Connection strings are "Key=Value" pairs joined by ';'. This one names the FTDI
        // signature and USB location id 33.
        var connectionString = $"{ConnectionStringKey.Signature}={FtdiUsbConnectionStringParameter.FtdiTypeSignature};{FtdiUsbConnectionStringParameter.UsbLocationId}=33";

        // The second request is served only once the first channel has been disposed.
        for (var i = 0; i < 2; i++)
        {
            // Each attempt gets its own 20-second token, so a blocked queue ends in cancellation.
            // That gives a different exception type, and the assertion fails instead of the test
            // hanging.
            using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20));
            // xUnit's ThrowsAsync matches the exact exception type, not derived types.
            await Assert.ThrowsAsync<CommunicationChannelException>(() => factory.GetWhenAvailable(connectionString, timeout.Token));
        }
    }

    [Fact]
    public async Task QueuedRequestForAnUnknownSignatureFailsInsteadOfHanging()
    {
        var factory = _resolver.Resolve<IProvideCommunicationChannelFactoryService>();
        // A fresh GUID as the signature matches no registered channel type.
        var connectionString = $"{ConnectionStringKey.Signature}={Guid.NewGuid()}";

        // The second request is served by the same queue consumer.
        for (var i = 0; i < 2; i++)
        {
            // No cancellation token is passed, so only the race below bounds the wait.
            var request = factory.GetWhenAvailable(connectionString, CancellationToken.None);
            // WhenAny returns whichever task completes first. If the 20-second delay wins, the
            // request counts as hung and Assert.Same fails.
            Assert.Same(request, await Task.WhenAny(request, Task.Delay(TimeSpan.FromSeconds(20))));
            // The request has already completed, so awaiting it again only rethrows its stored
            // exception.
            await Assert.ThrowsAsync<InvalidOperationException>(() => request);
        }
    }

    [Fact]
    public void SerialChannelFailsOnAMissingPortAndUnknownSignaturesAreRejected()
    {
        var factory = _resolver.Resolve<IProvideCommunicationChannelFactoryService>();

        // Create is synchronous. A port name that doesn't exist must give
        // CommunicationChannelException, and an unknown signature must give
        // InvalidOperationException.
        Assert.Throws<CommunicationChannelException>(() => factory.Create(
            $"{ConnectionStringKey.Signature}={SerialConnectionStringParameter.SerialChannelTypeSignature};{SerialConnectionStringParameter.PortName}=QV-MISSING-PORT"));
        Assert.Throws<InvalidOperationException>(() => factory.Create($"{ConnectionStringKey.Signature}={Guid.NewGuid()}"));
    }

    [Fact]
    public void AlgoRestrictionAcceptsTheAlgoAdaptersOnly()
    {
        var restriction = _resolver.Resolve<IProvideUsbRestrictionService>();

        // Across these cases the same ID is accepted or rejected by its description, and an
        // accepted description is rejected under another ID. So a node must pass on both ID and
        // description.
        Assert.True(restriction.IsSupported(new FtdiPortWrapper.FT_DEVICE_INFO_NODE { ID = 0x04036001, Description = "ZALRORIO ALGO3I" }));
        Assert.True(restriction.IsSupported(new FtdiPortWrapper.FT_DEVICE_INFO_NODE { ID = 0x04036001, Description = DeviceEpromDescription.Algo7I }));
        Assert.False(restriction.IsSupported(new FtdiPortWrapper.FT_DEVICE_INFO_NODE { ID = 0x04036001, Description = DeviceEpromDescription.SentieroDesktop }));
        Assert.False(restriction.IsSupported(new FtdiPortWrapper.FT_DEVICE_INFO_NODE { ID = 0x0C330020, Description = DeviceEpromDescription.Algo7I }));
        // The string overload takes a device instance path, and a null path must yield false
        // rather than throw.
        Assert.True(restriction.IsSupported(@"USB\VID_0403&PID_6001\A1B2C3"));
        Assert.False(restriction.IsSupported(@"USB\VID_0C33&PID_0020\A1B2C3"));
        // The cast selects the string overload for the null argument.
        Assert.False(restriction.IsSupported((string)null!));
    }
}
