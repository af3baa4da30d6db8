/*
 * Runs device jobs end to end against a JalrovexDevice on the FTDI bus, through services resolved
 * from a container built in a fresh folder for each test. DiscoverAsync lists the FTDI channels,
 * and ConnectAsync demands exactly one and opens it. ExecuteAsync runs a DeviceCommand on the open
 * channel and hands back the same command, so its state and payload can be checked. Tests shape
 * the device's answers by setting its properties, such as Information, NoisyBlocks or
 * IsSwitchedOn, before or after connecting.
 */
using FTD2XX_NET;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using ScreeningDevice;

namespace QuareVel.DeviceServices.Tests;

/// <summary>
/// The device jobs, through the services registered as AppBootstrap registers them (Jaltatec
/// branding), talking to the screening device stand-in on the FTDI stand-in's bus.
/// </summary>
public sealed class DeviceJobTests : IDisposable
{
    /// <summary>
    /// xUnit constructs a new instance for every test, so each test gets its own folder, container
    /// and attached device, and Dispose tears all three down again.
    /// </summary>
    private readonly string _folder = DeviceContainer.CreateFolder();
    private readonly ITypeResolverService _resolver;
    /// <summary>
    /// The 0x21 passed here is the location id that the last test expects to find in the discovered
    /// connection string.
    /// </summary>
    private readonly JalrovexDevice _device = new(0x0C330020, 0x21, "FT00A1", "Screener");

    public DeviceJobTests()
    {
        _resolver = DeviceContainer.Create<AccuScreenUsbRestrictionService>(_folder);
        FTDI.Attach(_device);
    }

    /// <summary>
    /// Undoes the constructor: the device leaves the bus, the container is disposed, and the folder
    /// is deleted recursively along with whatever the services wrote into it.
    /// </summary>
    public void Dispose()
    {
        FTDI.Detach(_device);
        _resolver.Dispose();
        Directory.Delete(_folder, true);
    }

    /// <summary>
    /// Discovery is asked for FTDI channels only, and its result is copied into a list so that
    /// callers can count the channels.
    /// </summary>
    private async Task<IReadOnlyList<CommunicationChannelInformation>> DiscoverAsync() =>
        (await _resolver.Resolve<ICollectCommunicationChannelInformationService>(FtdiUsbConnectionStringParameter.FtdiTypeSignature)
            .DiscoverAsync(CancellationToken.None)).ToList();

    private async Task<ICommunicationChannelService> ConnectAsync()
    {
        // Assert.Single fails the test on zero or on several channels, so a second attached device
        // has to be dropped by discovery itself.
        var channel = Assert.Single(await DiscoverAsync());
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20));
        // The wait for the channel is bounded by the 20 second token; the ! only silences the
        // nullable warning.
        return (await _resolver.Resolve<IProvideCommunicationChannelFactoryService>().GetWhenAvailable(channel.ConnectionString, timeout.Token))!;
    }

    private async Task<DeviceCommand> ExecuteAsync(ICommunicationChannelService channel, DeviceCommand command)
    {
        // A fresh execution service is resolved for each command and given the channel before
        // ExecuteAsync; the command is returned because execution records its state and received
        // payload on it.
        var executionService = _resolver.Resolve<IDeviceCommandExecutionService>();
        executionService.CommunicationChannelService = channel;
        await executionService.ExecuteAsync(command, CancellationToken.None);
        return command;
    }

    [Fact]
    public async Task ADeviceOnTheBusIsDiscoveredConnectedAndReportsItsInformation()
    {
        // Whatever bytes are set here must come back unchanged as the command's received payload.
        _device.Information = [0x00, 0x60, 0x02, 0x00, 0xC3, 0xC3, 0x01, 0x60, 0x02, 0x00, 0x00, 0x77];

        using var channel = await ConnectAsync();
        var command = await ExecuteAsync(channel, DeviceCommands.GetInstrumentInformation);

        Assert.Equal(DeviceCommandState.Performed, command.ExecutionState);
        Assert.Equal(_device.Information, command.ReceivedPayloadData);
    }

    [Fact]
    public async Task AConnectedDeviceAnswersThePing()
    {
        using var channel = await ConnectAsync();

        Assert.True(await _resolver.Resolve<IPingDeviceService>().CanPingAsync(channel, 1, 2000, CancellationToken.None));
    }

    [Fact]
    public async Task FlashDataIsUploadedCompressedAndLandsInTheDeviceFlash()
    {
        // 9000 bytes repeating 0 to 6; whatever form the upload sends them in, the device flash
        // must end up holding exactly these bytes.
        var flashData = Enumerable.Range(0, 9000).Select(i => (byte)(i % 7)).ToArray();

        using var channel = await ConnectAsync();
        var isUploaded = await _resolver.Resolve<IUploadFlashDataService>().TryUploadAsync(channel, new AsagDevice(), flashData, CancellationToken.None);

        Assert.True(isUploaded);
        Assert.Equal(flashData, _device.Flash);
    }

    [Fact]
    public async Task AFirmwareFileIsCopiedToTheDeviceStorage()
    {
        var content = Enumerable.Range(0, 40000).Select(i => (byte)i).ToArray();
        var copyService = _resolver.Resolve<ICopyDeviceFileService>();

        using var channel = await ConnectAsync();
        Assert.True(await copyService.TryCopyToDeviceAsync(channel, "LANG.DAT", content, "Updating", CancellationToken.None));

        Assert.Equal(content, _device.Files["LANG.DAT"]);
        // The first tuple item is true for both names; only the second one tells the copied file
        // from the absent one.
        Assert.Equal((true, true), await copyService.DoesFileExistOnDevice(channel, "LANG.DAT", CancellationToken.None));
        Assert.Equal((true, false), await copyService.DoesFileExistOnDevice(channel, "OTHER.DAT", CancellationToken.None));
    }

    [Fact]
    public async Task ABlockThatFailsItsChecksumIsRequestedAgainOnceThenTheCommandFails()
    {
        _device.Information = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
        using var channel = await ConnectAsync();

        // With one noisy block, the repeated request heals the transfer; with two, the repeat
        // fails as well and the command ends Failed.
        _device.NoisyBlocks = 1;
        var healed = await ExecuteAsync(channel, DeviceCommands.GetInstrumentInformation);
        Assert.Equal(DeviceCommandState.Performed, healed.ExecutionState);
        Assert.Equal(_device.Information, healed.ReceivedPayloadData);

        _device.NoisyBlocks = 2;
        Assert.Equal(DeviceCommandState.Failed, (await ExecuteAsync(channel, DeviceCommands.GetInstrumentInformation)).ExecutionState);
    }

    [Fact]
    public async Task ADeviceThatStopsAnsweringTimesOut()
    {
        using var channel = await ConnectAsync();
        // The device is switched off after connecting, so the channel is open but nothing answers.
        _device.IsSwitchedOn = false;

        Assert.False(await _resolver.Resolve<IPingDeviceService>().CanPingAsync(channel, 1, 300, CancellationToken.None));
        var command = DeviceCommands.GetInstrumentInformation;
        // This shortens the wait for the first acknowledgement; the state then expected is
        // CommunicationChannelIsNotAvailable rather than Failed.
        command.FirstAcknowledgeTimeout = 300;
        Assert.Equal(DeviceCommandState.CommunicationChannelIsNotAvailable, (await ExecuteAsync(channel, command)).ExecutionState);
    }

    [Fact]
    public void ADecimalWrittenAsADeviceFieldIsReadBackWithTheAudiologyTests()
    {
        // This test uses its own DeviceDataFixture. The value is written with the test details
        // serializer path and read with the audiology tests path, so both paths must agree on the
        // decimal's raw form.
        using var fixture = DeviceDataFixture.Create();
        var field = fixture.Resolver.Resolve<ISerializeDeviceRawDataService>(Signatures.SerializerPathFlashDataWithTestDetails)
            .Serialize<decimal>(JALROVEX.Model.UniqueFieldNumber.TympECV, 2.5m);

        Assert.Equal(2.5m, fixture.Resolver.Resolve<IDeserializeDeviceRawDataService>(Signatures.SerializerPathFlashDataWithAudiologyTests).Deserialize<decimal>(field));
    }

    [Fact]
    public async Task ADeviceOfAnotherTypeIsNotDiscovered()
    {
        var otherDevice = new JalrovexDevice(0x04036001, 0x22, "FT00B2", "Other");
        // The second device is attached next to the test's own device; try/finally detaches it
        // even when an assertion fails.
        FTDI.Attach(otherDevice);
        try
        {
            var channel = Assert.Single(await DiscoverAsync());
            // The interpolation formats 0x21 in decimal, so the text searched for is the parameter
            // name followed by =33, the location id of the class's device.
            Assert.Contains($"{FtdiUsbConnectionStringParameter.UsbLocationId}={0x21}", channel.ConnectionString);
        }
        finally
        {
            FTDI.Detach(otherDevice);
        }
    }
}
