/*
 * Checks firmware update decisions and uploads on the fixture's device, using firmware packages
 * written into the fixture's Firmware folder. CheckAsync chains the calls: it gets the latest
 * package for the device, then the device storage information, then the availability verdict
 * computed from both. Tests vary the build the device reports, the package builds, the files on
 * the device and in the package, and whether the settings turn on the additional file hash. They
 * then assert the verdict and what the device holds after UploadAsync.
 */
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.FirmwareManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.JALROVEX.Services.Contracts.FirmwareManagement;

namespace QuareVel.DeviceServices.Tests;

/// <summary>
/// The firmware update as device synchronization runs it (the latest package of the firmware folder,
/// the update check, the upload and the device's answer afterwards), and the diag verb's firmware
/// file hash check.
/// </summary>
public sealed class FirmwareAndDiagTests
{
    private static async Task<(FirmwarePackage? Package, DeviceStorage Storage, FirmwareUpdateAvailability Availability)> CheckAsync(
        DeviceDataFixture fixture, IAsagDeviceSynchronizationContext context)
    {
        var package = await fixture.Get<IProvideDeviceFirmwareService>().GetLatestAsync((AsagDevice)context.Device, CancellationToken.None);
        var storage = await fixture.Get<IProvideDeviceStorageInformationService>().GetAsync(context, CancellationToken.None);
        // Without a package, the verify service is not called at all and the verdict is
        // NoFirmwareUpdateAvailable.
        var availability = package == null
            ? FirmwareUpdateAvailability.NoFirmwareUpdateAvailable
            : fixture.Get<IVerifyDeviceFirmwareUpdateService>().IsUpdateAvailable(context, storage, package);
        return (package, storage, availability);
    }

    [Fact]
    public async Task ANewerFirmwareIsInstalledAndTheDeviceThenReportsItsBuild()
    {
        using var fixture = DeviceDataFixture.Create();
        fixture.Device.Information = fixture.InformationRecord(100);
        // The package's image reports build 101, so the device answers 101 afterwards only if that
        // image was installed.
        fixture.WriteFirmwarePackage(101, fixture.InformationRecord(101));
        var context = await fixture.ConnectAsync(Guid.NewGuid());

        var (package, storage, availability) = await CheckAsync(fixture, context);
        Assert.Equal(FirmwareUpdateAvailability.NewFirmwareAvailable, availability);
        Assert.Equal(DeviceErrorCode.None, await fixture.Get<IUploadFirmwareService>().UploadAsync(context, package!, storage, CancellationToken.None));

        var information = await fixture.Get<IProvideDeviceInformationService>().TryGetAsync(context.CommunicationChannelService!, CancellationToken.None);
        Assert.Equal(101, information.Item1.FirmwareBuild);
    }

    [Fact]
    public async Task AFirmwarePackageWhoseImageFailsItsChecksumIsNotOffered()
    {
        using var fixture = DeviceDataFixture.Create();
        fixture.Device.Information = fixture.InformationRecord(100);
        fixture.WriteFirmwarePackage(101, fixture.InformationRecord(101));
        // The path of the build 101 package is taken before the second package is written, so the
        // build 102 file can be found as the other one.
        var packageFile = Directory.GetFiles(Path.Combine(fixture.Folder, "Firmware")).Single();
        fixture.WriteFirmwarePackage(102, fixture.InformationRecord(102));
        CorruptImage(Directory.GetFiles(Path.Combine(fixture.Folder, "Firmware")).Single(f => f != packageFile));
        var context = await fixture.ConnectAsync(Guid.NewGuid());

        var (package, _, _) = await CheckAsync(fixture, context);

        // The corrupted build 102 package is passed over, and build 101 is the latest package
        // offered.
        Assert.Equal(101, package!.BuildNumber);
    }

    private static async Task<(DeviceDataFixture Fixture, IAsagDeviceSynchronizationContext Context)> DeviceWithChangedFirmwareFileAsync(
        AsagDeviceSynchronizationSettings? diagnosticSettings, byte[] newContent)
    {
        // The fixture is returned to the caller, who disposes it. If setup throws, the catch
        // disposes the fixture and rethrows.
        var fixture = DeviceDataFixture.Create(diagnosticSettings);
        try
        {
            fixture.Device.Information = fixture.InformationRecord(101);
            // LANG.DAT differs from the package's copy, while HELP.DAT already holds the package's
            // bytes.
            fixture.Device.Files["LANG.DAT"] = new byte[] { 1, 2, 3 };
            fixture.Device.Files["HELP.DAT"] = new byte[] { 7, 8 };
            // The device and the package are both at build 101, so only the additional files can
            // differ.
            fixture.WriteFirmwarePackage(101, fixture.InformationRecord(101), ("LANG.DAT", newContent), ("HELP.DAT", new byte[] { 7, 8 }));
            return (fixture, await fixture.ConnectAsync(Guid.NewGuid()));
        }
        catch
        {
            fixture.Dispose();
            throw;
        }
    }

    [Fact]
    public async Task WithoutTheDiagHashCheckAFirmwareFileOnTheDeviceCountsAsCurrent()
    {
        var (fixture, context) = await DeviceWithChangedFirmwareFileAsync(null, new byte[] { 4, 5, 6 });
        using (fixture)
        {
            // With no settings, the check reports no update even though LANG.DAT differs.
            Assert.Equal(FirmwareUpdateAvailability.NoFirmwareUpdateAvailable, (await CheckAsync(fixture, context)).Availability);
        }
    }

    [Fact]
    public async Task TheDiagHashCheckFindsAChangedFirmwareFileAndTheUpdateReplacesOnlyThatFile()
    {
        var newContent = Enumerable.Range(0, 3000).Select(i => (byte)(i % 13)).ToArray();
        // As the diag verb's CheckFirmwareFileHashes switch registers the settings.
        var (fixture, context) = await DeviceWithChangedFirmwareFileAsync(new AsagDeviceSynchronizationSettings { ComputeFirmwareAdditionalFilesHash = true }, newContent);
        using (fixture)
        {
            var (package, storage, availability) = await CheckAsync(fixture, context);
            Assert.Equal(FirmwareUpdateAvailability.UpdatedAdditionalContentAvailable, availability);
            // Assert.Same below compares references, so HELP.DAT written again as a new array
            // would fail it even with equal bytes.
            var helpFile = fixture.Device.Files["HELP.DAT"];

            Assert.Equal(DeviceErrorCode.None, await fixture.Get<IUploadFirmwareService>().UploadAsync(context, package!, storage, CancellationToken.None));

            Assert.Equal(newContent, fixture.Device.Files["LANG.DAT"]);
            Assert.Same(helpFile, fixture.Device.Files["HELP.DAT"]);
        }
    }

    [Fact]
    public async Task AChangedFirmwareFileIsCopiedWithoutAFailureToADeviceThatRunsANewerBuild()
    {
        using var fixture = DeviceDataFixture.Create(new AsagDeviceSynchronizationSettings { ComputeFirmwareAdditionalFilesHash = true });
        fixture.Device.Information = fixture.InformationRecord(102);
        fixture.Device.Files["LANG.DAT"] = new byte[] { 1, 2, 3 };
        fixture.WriteFirmwarePackage(101, fixture.InformationRecord(101), ("LANG.DAT", new byte[] { 4, 5, 6 }));
        var context = await fixture.ConnectAsync(Guid.NewGuid());
        var (package, storage, availability) = await CheckAsync(fixture, context);
        // Even on a device running the newer build 102, the verdict is still additional content,
        // and the upload must succeed without an error code.
        Assert.Equal(FirmwareUpdateAvailability.UpdatedAdditionalContentAvailable, availability);

        Assert.Equal(DeviceErrorCode.None, await fixture.Get<IUploadFirmwareService>().UploadAsync(context, package!, storage, CancellationToken.None));

        Assert.Equal(new byte[] { 4, 5, 6 }, fixture.Device.Files["LANG.DAT"]);
    }

    /// <summary>
    /// Opens the package in place, reads FIRMWARE.XML, deletes it and writes it back with the first
    /// character inside &lt;Image&gt; swapped. An 'A' becomes 'B' and any other character becomes
    /// 'A', so exactly one character always changes.
    /// </summary>
    private static void CorruptImage(string packageFile)
    {
        using var zip = System.IO.Compression.ZipFile.Open(packageFile, System.IO.Compression.ZipArchiveMode.Update);
        var entry = zip.GetEntry("FIRMWARE.XML")!;
        string xml;
        // The reader is closed before Delete is called, since ZipArchive refuses to delete an
        // entry that is open.
        using (var reader = new StreamReader(entry.Open()))
        {
            xml = reader.ReadToEnd();
        }

        entry.Delete();
        // This is the index of the first character after the opening tag: for "x<Image>ABC" it is
        // 1 + 7 = 8, which points at 'A'.
        var image = xml.IndexOf("<Image>", StringComparison.Ordinal) + "<Image>".Length;
        // The writer is disposed before the archive, which flushes the new text into the entry
        // before the archive saves.
        using var writer = new StreamWriter(zip.CreateEntry("FIRMWARE.XML").Open());
        writer.Write(xml.Substring(0, image) + (xml[image] == 'A' ? 'B' : 'A') + xml.Substring(image + 1));
    }
}
