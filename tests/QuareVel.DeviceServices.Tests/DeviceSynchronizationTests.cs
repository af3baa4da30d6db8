/*
 * Runs device synchronization on the fixture's device and checks what ends up in the database and
 * on the device. SynchronizeAsync fills the device's information, licence block and flash with
 * three patient records and four test detail records built through the flash data services. It
 * then connects, stores docking station EPROM information matching today's date and the report
 * logo hash, and synchronizes; the first two tests differ only in the basic licence value. The
 * docking station tests write dock package zip files into the fixture folder. The last test
 * follows, through its progress steps, a run whose urgent firmware update does not take.
 */
using System.IO.Compression;
using System.Xml.Serialization;
using FTD2XX_NET;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockPackages;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement.Eprom;
using QuareVel.JALROVEX.DockServices.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.LicenseManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.SystemConfigurationManagement.Model;
using ScreeningDevice;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.DeviceServices.Tests;

/// <summary>
/// A device synchronization run as the device synchronization screen starts it, on a device whose
/// flash holds three patients with four tests, and the diag verb's docking station update.
/// </summary>
public sealed class DeviceSynchronizationTests
{
    /// <summary>
    /// Each entry gives the index into the patient array, the record identifier written to the
    /// flash, and the test type expected in the database afterwards. Patient 0 gets two tests,
    /// while patients 1 and 2 get one each.
    /// </summary>
    private static readonly (int Patient, FlashDataRecordIdentifier Record, TestType Type)[] Tests =
    {
        (0, FlashDataRecordIdentifier.AlgoAbrRecord, TestType.AbrScreening), (0, FlashDataRecordIdentifier.TeoaeQuickRecord, TestType.TeoaeQuick),
        (1, FlashDataRecordIdentifier.DpoaeDiagnosticRecord, TestType.DpoaeDiagnostic), (2, FlashDataRecordIdentifier.PtaRecord, TestType.Audiogram),
    };

    /// <summary>
    /// Builds raw device bytes from records: an empty flash data object receives the records in
    /// order, then the raw data service serializes it, and a failed serialization fails the test.
    /// </summary>
    private static byte[] RawData(DeviceDataFixture fixture, IEnumerable<FlashDataRecord> records)
    {
        var flashData = fixture.Get<ICreateFlashDataService>().CreateEmptyFlashData();
        foreach (var record in records)
        {
            flashData.Add(record);
        }

        Assert.True(fixture.Get<ICreateInstrumentRawDataService>().TryCreateRawData(flashData, out var rawData));
        return rawData;
    }

    private static async Task<(bool IsSynchronized, PatientFlashRecord[] Patients)> SynchronizeAsync(DeviceDataFixture fixture, uint basicLicense)
    {
        var patients = new[] { "Ada", "Ben", "Cleo" }.Select(name => new PatientFlashRecord
        {
            PrimaryRecordId = Guid.NewGuid(), Forename = name, Surname = "Berg", DateOfBirth = new DateTime(2024, 1, 2),
        }).ToArray();
        fixture.Device.Information = fixture.InformationRecord(101);
        // The licence lives in its own raw block next to the flash, built from one licence record
        // that carries the basic licence under test.
        fixture.Device.License = RawData(fixture, new[] { new LicenseInformationFlashRecord { BasicLicense = basicLicense } });
        // AddRange appends to whatever the flash already held. Each test detail's ReferenceId
        // points at its patient's PrimaryRecordId, which is what ties the tests to the patients.
        fixture.Device.Flash.AddRange(RawData(fixture, patients.Concat<FlashDataRecord>(Tests.Select(test => new TestDetailFlashRecord
        {
            RecordIdentifier = (ushort)test.Record, PrimaryRecordId = Guid.NewGuid(), ReferenceId = patients[test.Patient].PrimaryRecordId,
            Ear = DeviceEarCode.LeftEar, TestTimeStamp = new DateTime(2024, 1, 3, 10, 0, 0), Duration = 60,
        }))));
        var context = await fixture.ConnectAsync(Guid.NewGuid());
        // The docking station's EPROM says its software and report logo are current.
        Assert.True(fixture.Get<IStoreQDockEpromInformationService>().Store(context, new DockingStationJobTests.Eprom
        {
            SystemVersionDate = DateTime.Today, ReportLogoHash = fixture.Get<IProvideMd5HashComputationService>().GetMdHash(fixture.Get<ILoadConfigurationService<ReportConfiguration>>().Load().ReportLogo),
        }));

        var result = await fixture.Get<ISynchronizationAsagDeviceService>().SynchronizeAsync(context, CancellationToken.None);
        // A null result counts as not synchronized, through the ?. and the == true.
        return (result?.IsOperationSuccessful == true, patients);
    }

    [Fact]
    public async Task ASynchronizationStoresTheDevicePatientsAndTheirTestsWithTheirTypes()
    {
        using var fixture = DeviceDataFixture.Create();

        // With this basic licence value the patients are expected in the database; with 0, as in
        // the next test, they are not.
        var (isSynchronized, patients) = await SynchronizeAsync(fixture, 0x40000000);

        Assert.True(isSynchronized);
        var ids = patients.Select(p => p.PrimaryRecordId!.Value).ToArray();
        // Both id lists are sorted, so the comparison ignores the order in which the patients are
        // loaded.
        Assert.Equal(ids.OrderBy(id => id), fixture.Get<ILoadDtoPatientInformationService>().LoadByIds(ids).Entities.Select(p => p.Patient.Id).OrderBy(id => id));
        var testTypes = patients.Select(p => fixture.Get<ILoadPatientAudiologyTestService>().LoadByPatientId(p.PrimaryRecordId!.Value)
            .Select(t => (TestType)t.TestType).OrderBy(t => t)).ToArray();
        // GroupBy keeps first-appearance order, giving groups for patients 0, 1 and 2 in turn,
        // which lines up with the per-patient array above. Within each group, the types are sorted
        // by enum value on both sides.
        Assert.Equal(Tests.GroupBy(t => t.Patient).Select(g => g.Select(t => t.Type).OrderBy(t => t)), testTypes);
    }

    [Fact]
    public async Task ADeviceWithoutCommunicationLicenceStillReceivesItsConfiguration()
    {
        using var fixture = DeviceDataFixture.Create();

        var (isSynchronized, patients) = await SynchronizeAsync(fixture, 0);

        Assert.True(isSynchronized);
        // The synchronization succeeds with licence 0, yet none of the three patients is stored.
        Assert.Empty(fixture.Get<ILoadDtoPatientInformationService>().LoadByIds(patients.Select(p => p.PrimaryRecordId!.Value)).Entities);
        Assert.True(fixture.Get<ILoadFlashDataService>().TryLoad(fixture.Device.Flash.ToArray(), false, out var flashData));
        // The configuration still reaches the device: afterwards its flash holds at least one
        // device configuration record.
        Assert.NotEmpty(fixture.Get<IFlashDataReaderService>().Get<DeviceConfigurationFlashRecord>(flashData!));
    }

    [Fact]
    public async Task TheDiagDockingStationUpdateInstallsTheBridgeSoftwareOfTheDockPackage()
    {
        using var fixture = DeviceDataFixture.Create(forceDockingStationUpdate: true);
        // The station reports bridge software version 212, below the 213 in the package written
        // next.
        var station = new DockingStation(0x04036001, 0x31, "FT00C3", "QDock") { BridgeWareVersion = 212 };
        // The fixture's own device leaves the bus, so discovery finds only the station and the
        // Assert.Single below holds.
        FTDI.Detach(fixture.Device);
        FTDI.Attach(station);
        try
        {
            var bridgeWare = Enumerable.Range(0, 1300).Select(i => (byte)(i * 7)).ToArray();
            Directory.CreateDirectory(Path.Combine(fixture.Folder, "QDockSoftware"));
            using (var zip = ZipFile.Open(Path.Combine(fixture.Folder, "QDockSoftware", "QDOCK213.QDS"), ZipArchiveMode.Create))
            {
                // The manifest's stream is closed before the next entry is created, since a
                // ZipArchive in Create mode writes only one entry at a time.
                using (var stream = zip.CreateEntry("QDockSoftware.xml").Open())
                {
                    new XmlSerializer(typeof(QDockSoftware)).Serialize(stream, new QDockSoftware
                    {
                        Description = "QDock", Date = new DateTime(2024, 3, 5), Version = "2.13",
                        QDockSoftwarePackages = new[] { new QDockSoftwarePackage { Type = FileType.BridgeWare, Version = 213, FileName = "BRIDGE.BIN" } },
                    });
                }

                // This using var ends with the zip block, so the entry stream is disposed before
                // the archive. The archive then writes its directory, and the file is complete
                // before the update reads it.
                using var bridgeWareStream = zip.CreateEntry("BRIDGE.BIN").Open();
                bridgeWareStream.Write(bridgeWare, 0, bridgeWare.Length);
            }

            var channel = Assert.Single(await fixture.Resolver.Resolve<ICollectCommunicationChannelInformationService>(FtdiUsbConnectionStringParameter.FtdiTypeSignature)
                .DiscoverAsync(CancellationToken.None));
            var context = fixture.Get<IAsagDeviceSynchronizationContextFactoryService>().Create(new AsagDevice(), channel.ConnectionString, Guid.NewGuid());
            // The channel is assigned to the context and disposed at the end of the try block
            // through the same variable.
            using var channelService = context.CommunicationChannelService =
                await fixture.Get<IProvideCommunicationChannelFactoryService>().GetWhenAvailable(channel.ConnectionString, CancellationToken.None);

            await fixture.Get<ISynchronizeDockingStationSoftwareSoftware>().UpdateDockingStationAsync(context, CancellationToken.None);

            // After the update, the station must hold exactly the BRIDGE.BIN bytes from the
            // package.
            Assert.Equal(bridgeWare, station.BridgeWare);
        }
        finally
        {
            FTDI.Detach(station);
        }
    }

    [Fact]
    public void TheLatestDockPackageIsTheOneWithTheHighestVersionInItsName()
    {
        using var fixture = DeviceDataFixture.Create();
        Directory.CreateDirectory(Path.Combine(fixture.Folder, "QDockSoftware"));
        // String order would rank QDOCK99 above QDOCK100, since '9' sorts after '1', so only a
        // numeric comparison of the versions picks 100.
        foreach (var version in new[] { 99, 100 })
        {
            // Both using var declarations end with each loop pass, closing the stream and then the
            // archive, so each package file is complete before the next one is written.
            using var zip = ZipFile.Open(Path.Combine(fixture.Folder, "QDockSoftware", $"QDOCK{version}.QDS"), ZipArchiveMode.Create);
            using var stream = zip.CreateEntry("QDockSoftware.xml").Open();
            new XmlSerializer(typeof(QDockSoftware)).Serialize(stream, new QDockSoftware
            {
                Description = $"QDock {version}", Date = new DateTime(2024, 3, 5), Version = $"{version}",
                QDockSoftwarePackages = new[] { new QDockSoftwarePackage { Type = FileType.BridgeWare, Version = version, FileName = "BRIDGE.BIN" } },
            });
        }

        Assert.Equal("QDock 100", fixture.Get<IProvideDockPackagesService>().GetLatest(true).Description);
    }

    [Fact]
    public async Task ASynchronizationWhoseFirmwareUpdateFailsReturnsAFailedResult()
    {
        using var fixture = DeviceDataFixture.Create();
        fixture.Device.Information = fixture.InformationRecord(100);
        // With the device at build 100 and this value at 101, the run is expected to reach the
        // urgent firmware update step.
        fixture.FirmwareUrgentBelow = 101;
        // The installed image reports build 100, not the package's 101: the update counts as failed.
        fixture.WriteFirmwarePackage(101, fixture.InformationRecord(100));
        var messageContainerId = Guid.NewGuid();
        // The message container for the synchronization category has to exist before its id is
        // passed to ConnectAsync.
        fixture.Get<IMessagingContainerManagerService>().CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerId);
        var context = await fixture.ConnectAsync(messageContainerId);
        var synchronization = fixture.Get<ISynchronizationAsagDeviceService>();
        var steps = new List<AsagDeviceSynchronizationProgressStep>();
        synchronization.ProgressChanged += (_, e) => steps.Add(e.CurrentStep);
        // The module asks first whether the docking station needs an update; the user goes on.
        await synchronization.IsDockingStationUpdateRequiredAsync(context, CancellationToken.None);

        var result = await synchronization.SynchronizeAsync(context, CancellationToken.None);

        Assert.Equal(AsagDeviceSynchronizationProgressStep.RunningUrgentFirmwareUpdate, steps.Last());
        // IsType demands exactly DtoBusinessEntity rather than a derived type, and the result must
        // then report failure.
        Assert.False(Assert.IsType<QuareVel.Dto.DtoBusinessEntity>(result).IsOperationSuccessful);
    }
}
