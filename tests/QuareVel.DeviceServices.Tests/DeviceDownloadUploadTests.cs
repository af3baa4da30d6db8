/*
 * Tests the download and upload of device data against the simulated device of a
 * DeviceDataFixture, including its flash contents, its information record and the commands it
 * refuses. ConnectAsync creates the fixture and connects to the device; the caller then owns the
 * fixture and disposes it with using. Uploads first acquire the configuration stored for the
 * device, then send it over the context's communication channel. With the DumpFlashData settings,
 * uploaded flash data is also written as files to a DeviceData folder, which Dumps lists.
 */
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DeviceConfigurationSynchronization.Services;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Services.Contracts.DataExchange;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.DeviceServices.Tests;

/// <summary>
/// The download of the device's data and the upload of the configuration, as device synchronization
/// runs them, and the diag verb's flash data dumps.
/// </summary>
public sealed class DeviceDownloadUploadTests
{
    // As the diag verb's DumpFlashData switch registers the settings, with the test machine's flash writing speed.
    private static readonly AsagDeviceSynchronizationSettings DumpFlashData = new()
    {
        DumpFullDeviceFlashData = true, DumpConfigurationFlashData = true, FlashDataWritingSpeedKBps = DeviceContainer.FlashDataWritingSpeedKBps,
    };

    /// <summary>
    /// If the connection fails, the fixture is disposed here, because the caller never receives it.
    /// On success, the caller owns it.
    /// </summary>
    private static async Task<(DeviceDataFixture Fixture, IAsagDeviceSynchronizationContext Context)> ConnectAsync(AsagDeviceSynchronizationSettings? diagnosticSettings)
    {
        var fixture = DeviceDataFixture.Create(diagnosticSettings);
        try
        {
            // The device's information is set from record 101 before connecting; the tests put
            // record 100 into flash as a separate record.
            fixture.Device.Information = fixture.InformationRecord(101);
            return (fixture, await fixture.ConnectAsync(Guid.NewGuid()));
        }
        catch
        {
            fixture.Dispose();
            throw;
        }
    }

    /// <summary>The configuration the database holds for the device, uploaded as synchronization uploads it.</summary>
    private static async Task<(bool Success, byte[]? UploadedRawData)> UploadConfigurationAsync(DeviceDataFixture fixture, IAsagDeviceSynchronizationContext context)
    {
        var device = (AsagDevice)context.Device;
        // The device type selects the application platform, and 0 is used when the type is
        // unknown. The same device object is passed for several of the parameters.
        var configuration = await fixture.Get<IAcquireDeviceConfigurationService<IClient>>().GetAsync(device,
            fixture.Get<IProvideDeviceApplicationPlatformService>().Get(device.DeviceType ?? 0), null!, device, null, device, device, device, CancellationToken.None);
        // The helper fails here if the configuration cannot be acquired, so a later upload failure
        // points to the upload itself.
        Assert.True(configuration.IsOperationSuccessful);
        return await fixture.Get<IUploadDeviceConfigurationService>().TryUploadConfigurationDataAsync(context.CommunicationChannelService!,
            configuration.Entity!, device, Enumerable.Empty<Guid>(), context.MessageServiceContainerId, CancellationToken.None);
    }

    /// <summary>
    /// Returns an empty array when the folder was never created, so "no dumps" can be checked
    /// either way.
    /// </summary>
    private static string[] Dumps(DeviceDataFixture fixture) =>
        Directory.Exists(Path.Combine(fixture.Folder, "DeviceData")) ? Directory.GetFiles(Path.Combine(fixture.Folder, "DeviceData")) : Array.Empty<string>();

    [Fact]
    public async Task TheDatabaseConfigurationIsUploadedIntoTheDeviceFlashAndReplacesThePreviousOne()
    {
        var (fixture, context) = await ConnectAsync(null);
        using (fixture)
        {
            var otherRecord = fixture.InformationRecord(100);
            // Another record is put into flash first. After two uploads, flash must hold that
            // record followed by exactly one copy of the configuration, so the second upload
            // replaced the first rather than adding to it.
            fixture.Device.Flash.AddRange(otherRecord);
            Assert.True((await UploadConfigurationAsync(fixture, context)).Success);

            var (success, uploadedRawData) = await UploadConfigurationAsync(fixture, context);

            Assert.True(success);
            Assert.NotEmpty(uploadedRawData);
            Assert.Equal(otherRecord.Concat(uploadedRawData), fixture.Device.Flash);
            // No dump is written without the diagnostic settings.
            Assert.Empty(Dumps(fixture));
        }
    }

    [Fact]
    public async Task AConfigurationWhoseCommitTheDeviceRefusesIsNotReportedAsUploaded()
    {
        var (fixture, context) = await ConnectAsync(null);
        using (fixture)
        {
            // The simulated device refuses BCFR, so the upload must not be reported as successful.
            fixture.Device.RefusedCommands.Add("BCFR");

            Assert.False((await UploadConfigurationAsync(fixture, context)).Success);
        }
    }

    /// <summary>
    /// The transaction fails whichever of the two commands the device refuses.
    /// </summary>
    [Theory]
    [InlineData("BCFS")]
    [InlineData("BCFR")]
    public async Task APatientAndTestUploadWhoseTransactionTheDeviceRefusesFailsAndReturnsTheLineToItsSpeed(string refusedCommand)
    {
        var (fixture, context) = await ConnectAsync(null);
        using (fixture)
        {
            var device = (AsagDevice)context.Device;
            var configuration = await fixture.Get<IAcquireDeviceConfigurationService<IClient>>().GetAsync(device,
                fixture.Get<IProvideDeviceApplicationPlatformService>().Get(device.DeviceType ?? 0), null!, device, null, device, device, device, CancellationToken.None);
            fixture.Device.RefusedCommands.Add(refusedCommand);

            var (success, _) = await fixture.Get<IUploadPatientAndTestService>().TryUploadPatientAndTestDataAsync(context.CommunicationChannelService!,
                configuration.Entity!, device, context.MessageServiceContainerId, CancellationToken.None);

            Assert.False(success);
            // After the failure, the channel must be back at its default speed.
            Assert.Equal(context.CommunicationChannelService!.DefaultSpeed, context.CommunicationChannelService.Speed);
        }
    }

    [Fact]
    public async Task TheDiagFlashDataDumpWritesTheUploadedConfiguration()
    {
        var (fixture, context) = await ConnectAsync(DumpFlashData);
        using (fixture)
        {
            var (success, uploadedRawData) = await UploadConfigurationAsync(fixture, context);

            Assert.True(success);
            var dump = Assert.Single(Dumps(fixture));
            // The dump's name ends with the device type as a number, "090", the serial and
            // "-config.bin", and its bytes are the uploaded data.
            Assert.EndsWith($"-{(int)DeviceType.QScreen}-090-{((AsagDevice)context.Device).Serial}-config.bin", dump);
            Assert.Equal(uploadedRawData, File.ReadAllBytes(dump));
        }
    }

    [Fact]
    public async Task ThePatientDataCopyTakesEachJewettMarkerOfAnAbrTestOnce()
    {
        using var fixture = DeviceDataFixture.Create();
        var source = fixture.Get<ICreateDataExchangeResultSetService>().Create();
        var target = fixture.Get<ICreateDataExchangeResultSetService>().Create();
        var patientId = Guid.NewGuid();
        var test = new AbrQuickTestInformation { Id = Guid.NewGuid(), PatientId = patientId };
        // The marker points to the test through ReferenceId, not through the patient id.
        var marker = new AbrQuickJewettMarker { Id = Guid.NewGuid(), ReferenceId = test.Id };
        source.AddEntity(test);
        source.AddEntity(marker);

        await fixture.Get<IProvidePatientRelatedDataExchangeResultSetCopyService>().CopyAsync(new List<Guid> { patientId }, source, target, false, CancellationToken.None);

        // The target must hold the same instances, each exactly once.
        Assert.Same(test, Assert.Single(target.GetEntities<AbrQuickTestInformation>()));
        Assert.Same(marker, Assert.Single(target.GetEntities<AbrQuickJewettMarker>()));
    }

    [Fact]
    public async Task ADeviceWithoutCommunicationLicenceKeepsItsDataAndNothingIsReadOrDumped()
    {
        var (fixture, context) = await ConnectAsync(DumpFlashData);
        using (fixture)
        {
            fixture.Device.Flash.AddRange(fixture.InformationRecord(100));

            // Flash dumping is switched on and flash holds a record, yet the download is expected
            // to return false with no data and no raw flash.
            var (isDownloaded, data, rawFlashData) = await fixture.Get<IDownloadAllPatientDataService>().TryDownloadAllPatientsAsync(
                context.CommunicationChannelService!, (AsagDevice)context.Device, context.MessageServiceContainerId, CancellationToken.None);

            Assert.False(isDownloaded);
            Assert.Null(data);
            Assert.Null(rawFlashData);
            // No dump is written when the download is refused.
            Assert.Empty(Dumps(fixture));
        }
    }
}
