/*
 * Tests the docking station update services against a docking station on the FTDI bus that reports
 * bridge software version 212 and packages version 7. Each test instance gets its own folder and
 * container with the default USB restriction. The constructor attaches the station, and Dispose
 * undoes the steps in reverse: channel, station, resolver, folder. Each test calls ConnectAsync
 * before any service call, as that stores the discovered channel in the context that every service
 * call receives.
 */
using FTD2XX_NET;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model;
using QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.DockServices.Contracts.Model;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement.Eprom;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using ScreeningDevice;

namespace QuareVel.DeviceServices.Tests;

/// <summary>
/// The docking station update, through the docking station services as AppBootstrap registers them
/// (QLink branding), talking to the docking station stand-in.
/// </summary>
public sealed class DockingStationJobTests : IDisposable
{
    private readonly string _folder = DeviceContainer.CreateFolder();
    private readonly ITypeResolverService _resolver;
    /// <summary>
    /// The versions set here are what the first test reads back through the information service.
    /// </summary>
    private readonly DockingStation _station = new(0x04036001, 0x31, "FT00C3", "QDock") { BridgeWareVersion = 212, PackagesVersion = 7 };
    /// <summary>
    /// A minimal context in which only the channel is set after connecting.
    /// </summary>
    private readonly Context _context = new();

    public DockingStationJobTests()
    {
        // The container exists before the station is attached, so discovery runs only once a test
        // connects.
        _resolver = DeviceContainer.Create<FtdiDefaultUsbRestrictionService>(_folder);
        FTDI.Attach(_station);
    }

    public void Dispose()
    {
        _context.CommunicationChannelService?.Dispose();
        FTDI.Detach(_station);
        _resolver.Dispose();
        Directory.Delete(_folder, true);
    }

    /// <summary>
    /// Exactly one channel must be discovered. The wait for it has no timeout.
    /// </summary>
    private async Task ConnectAsync()
    {
        var channel = Assert.Single(await _resolver.Resolve<ICollectCommunicationChannelInformationService>(FtdiUsbConnectionStringParameter.FtdiTypeSignature)
            .DiscoverAsync(CancellationToken.None));
        _context.CommunicationChannelService = await _resolver.Resolve<IProvideCommunicationChannelFactoryService>()
            .GetWhenAvailable(channel.ConnectionString, CancellationToken.None);
    }

    [Fact]
    public async Task TheDockingStationTakesNewBridgeSoftwareAndKeepsItsVersionDateAndLogoHash()
    {
        // 1300 bytes, each i*7 truncated to a byte, e.g. i = 40 gives 280, stored as 24.
        var bridgeWare = Enumerable.Range(0, 1300).Select(i => (byte)(i * 7)).ToArray();
        await ConnectAsync();

        var information = _resolver.Resolve<IProvideDockingStationInformationService>().GetDockingStationInformation(_context);
        Assert.True(information.IsConnected);
        Assert.Equal(212, information.BridgeWareVersion);
        Assert.Equal(7, information.PackagesBundleVersion);

        // Uploads as version 213, and the station's stored bytes must equal the input exactly.
        Assert.True(await _resolver.Resolve<IUploadBridgeWareService>().UploadAsync(_context, 213, bridgeWare, CancellationToken.None));
        Assert.Equal(bridgeWare, _station.BridgeWare);

        // Store then load must round-trip the date and the logo hash, with the hash compared
        // ignoring case.
        var eprom = new Eprom { SystemVersionDate = new DateTime(2024, 3, 5), ReportLogoHash = "00112233445566778899AABBCCDDEEFF" };
        Assert.True(_resolver.Resolve<IStoreQDockEpromInformationService>().Store(_context, eprom));
        var (isLoaded, loaded) = _resolver.Resolve<ILoadQDockEpromInformationService>().Load(_context);
        Assert.True(isLoaded);
        Assert.Equal(eprom.SystemVersionDate, loaded!.SystemVersionDate);
        Assert.Equal(eprom.ReportLogoHash, loaded.ReportLogoHash, ignoreCase: true);
    }

    [Fact]
    public async Task AFileIsUploadedAtTheHighSpeedAndTheLineReturnsToItsSpeed()
    {
        // 30000 bytes cycling through values 0 to 250.
        var package = Enumerable.Range(0, 30000).Select(i => (byte)(i % 251)).ToArray();
        await ConnectAsync();
        // The line speed before the upload, compared with the speed after it.
        var speed = _context.CommunicationChannelService!.Speed;

        Assert.True(await _resolver.Resolve<IUploadDockingStationZipFileService>().UploadAsync(_context, package, "Packages", CancellationToken.None));

        // Exactly one file must reach the station, and it must equal the package.
        Assert.Equal(package, Assert.Single(_station.UploadedFiles));
        Assert.Equal(speed, _context.CommunicationChannelService.Speed);
        Assert.True(_resolver.Resolve<IProvideDockingStationInformationService>().GetDockingStationInformation(_context).IsConnected);
    }

    /// <summary>
    /// Device and the connection string are empty values. Only the channel and the default
    /// synchronization settings carry anything.
    /// </summary>
    private sealed class Context : IAsagDeviceSynchronizationContext
    {
        public IDevice Device => null!;
        public string DeviceConnectionString => string.Empty;
        public ICommunicationChannelService? CommunicationChannelService { get; set; }
        public Guid MessageServiceContainerId { get; set; }
        public AsagDeviceSynchronizationSettings DeviceSynchronizationSettings { get; } = new();
    }

    /// <summary>
    /// The two fields the store and load services exchange with the station.
    /// </summary>
    internal sealed class Eprom : IQDockEpromInformation
    {
        public DateTime SystemVersionDate { get; set; }
        public string ReportLogoHash { get; set; } = string.Empty;
    }
}
