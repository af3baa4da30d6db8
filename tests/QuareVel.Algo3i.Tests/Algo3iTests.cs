/*
 * Drives the device synchronization end to end through a container set up the way the program's
 * bootstrap does it. Container registers the real modules, fixed settings, the Algo3iDevice as the
 * serial port and Store as the place result sets end up, then returns the resolver together with
 * that store. Record builds raw device records, with a CRC from the resolved CRC service.
 * Summaries collects the synchronization summaries so a test can check the last one. Each test
 * subscribes Summaries before it calls SynchronizeAsync; otherwise the summaries raised during the
 * run are not collected.
 */
using System.Text;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Services;
using QuareVel.Crc.Contracts;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.Dto.PatientManagement;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.Algo3i.Tests;

/// <summary>
/// The Algo3i part in the container as the program's bootstrap registers its kernel,
/// settings, timer, hashing and business services, talking to a device stand-in on its serial port.
/// </summary>
public class Algo3iTests
{
    /// <summary>
    /// Record writes this value plus the ear code at offset 125, and the deserialized both-ears
    /// record still reads back a screening level of 35.
    /// </summary>
    private const int Level35dB = 2293760;
    /// <summary>
    /// Ear codes handed to Record, which adds them to the values at offsets 121 and 125. A
    /// BothEarsOutOfOrder record deserializes with Ear BothEars.
    /// </summary>
    private const int LeftEarInOrder = 1, BothEarsOutOfOrder = 7;
    /// <summary>
    /// Written as ushorts at offset 1011 for the left ear and 137 for the right; they read back as
    /// Algo3ITestDetailResult.Pass and Referred.
    /// </summary>
    private const ushort Pass = 0, Refer = 1;

    /// <summary>
    /// Two records share one MRN and name, so a single result set holds a single patient. Only the
    /// first record has a comment.
    /// </summary>
    [Fact]
    public async Task DeviceOnTheConfiguredPortIsFoundAndItsTestsAreDownloadedAndStored()
    {
        var device = new Algo3iDevice();
        var (resolver, store) = Container(device);
        // Subscribed before anything runs, so the summary raised at the end of the synchronization
        // is collected.
        var summaries = Summaries(resolver);
        // The export is queued before any handler listens. The device's Deliver returns without
        // doing anything until the channel's handler is added, so the header and the records wait
        // on the line.
        device.StartExport(Record(resolver, BothEarsOutOfOrder, left: Pass, right: Refer, comment: "retest right"),
            Record(resolver, LeftEarInOrder, left: Pass, right: Refer, comment: ""));

        // The channel name matches the COM7 that Container configures as the manual port.
        var client = resolver.Resolve<IAlgo3IDeviceInformationService>((ApplicationBranding.Zalrorio, 2))
            .Detect(new CommunicationChannelInformation { Name = "COM7" });
        // Runs off the test thread. Each time the device gets an acknowledgement, it sends its
        // next part 20 ms later from a delayed task.
        var result = await Task.Run(() => resolver.Resolve<ISynchronizationAlgo3IDeviceService>()
            .SynchronizeAsync((QuareVel.Device.Communication.Model.IDevice)client, "COM7", CancellationToken.None));

        Assert.True(result.IsOperationSuccessful);
        Assert.Equal(Algo3IDeviceSynchronizationSummary.DeviceSynchronizationSuccessfully, summaries.Last());
        var stored = Assert.Single(store.Stored);
        var patient = Assert.Single(stored.GetEntities<DtoPatientInformation>());
        Assert.Equal("MRN-4711", patient.Patient.PatientRecordNumber);
        Assert.Contains(patient.Patient.PatientContactAssociations, association => (association.Contact.Forename1, association.Contact.Surname) == ("Nora", "Lind"));
        // The second record's comment is empty, so it writes no text bytes and produces no
        // FreeTextComment.
        Assert.Equal("retest right", Assert.Single(stored.GetEntities<FreeTextComment>()).Text);
        // The test of both ears is stored as one test per ear, each pointing at the other; the
        // left-only test stays as it is.
        var tests = stored.GetEntities<AudiologyTestInformation>().ToList();
        // The both-ears record becomes a left test and a right test, each with TestProcedure 32,
        // and the left-only record keeps 2. Each test's result comes from whichever ear result is
        // set, left first. The expected order relies on ResultSet keeping entities in the order
        // they were added.
        Assert.Equal(new[] { (TestObject.LeftEar, AudiologyTestResult.Pass, (short?)32), (TestObject.RightEar, AudiologyTestResult.Refer, (short?)32), (TestObject.LeftEar, AudiologyTestResult.Pass, (short?)2) },
            tests.Select(test => (test.ETestObject, (AudiologyTestResult)(test.LeftEarTestResult ?? test.RightEarTestResult)!.Value, test.TestProcedure)));
        // Each half of the both-ears test points at the other through BinauralTestDetailId.
        Assert.Equal(tests[1].Id, tests[0].BinauralTestDetailId);
        Assert.Equal(tests[0].Id, tests[1].BinauralTestDetailId);
        Assert.All(tests, test => Assert.Equal(patient.Patient.Id, test.PatientId));
    }

    [Fact]
    public void StoredTestIsReadBackWithItsEarsForTheViewers()
    {
        var (resolver, _) = Container(new Algo3iDevice());
        // Skip(2) drops the lead bytes and Take drops the trailing CRC, leaving only the record
        // body the deserializer expects.
        var record = Record(resolver, BothEarsOutOfOrder, left: Pass, right: Refer, comment: "").Skip(2).Take(Algo3IConstants.DeviceDataRecordSize).ToArray();

        // Both optional arguments are passed as null here.
        var test = resolver.Resolve<IDeserializeTestDetailDataService>(Signatures.SerializerAlgo3iDataWithTestDetails).Deserialize(record, null, null);
        var details = resolver.Resolve<IProvideTestDetailInformationService>(TestTypeSignatures.TestAlgo3IAbrScreening);

        var abr = Assert.IsType<Algo3IAbrTestInformation>(test);
        Assert.Equal((Algo3IDeviceEarCode.BothEars, Algo3ITestDetailResult.Pass, Algo3ITestDetailResult.Referred, 35), (abr.Ear, abr.ResultLeft, abr.ResultRight, abr.ScreeningLevel));
        // A both-ears test counts as a both-ears test with both the left and the right result
        // available.
        Assert.True(details.IsBothEarsTest(test) && details.IsLeftEarTestAvailable(test) && details.IsRightEarTestAvailable(test));
    }

    [Fact]
    public void ResultTextOfATestOfBothEarsIsItsWeightierEarsResult()
    {
        // trackingSystemTexts makes ResultTexts the text provider, so each name is the
        // AudiologyTestResult's enum name.
        var (resolver, _) = Container(new Algo3iDevice(), trackingSystemTexts: true);
        var provider = resolver.Resolve<IProvideTestDetailResultTextService>((Signatures.FactoryDefaultSettings, TestTypeSignatures.TestAlgo3IAbrScreening));

        // Both ears with Pass on the left and Referred on the right gives "Refer": the heavier
        // result wins.
        Assert.Equal("Refer", provider.GetCommonName(new Algo3IAbrTestInformation { Ear = Algo3IDeviceEarCode.BothEars, ResultLeft = Algo3ITestDetailResult.Pass, ResultRight = Algo3ITestDetailResult.Referred }));
        // A left-ear test uses only the left result, even though a right result is set.
        Assert.Equal("Pass", provider.GetCommonName(new Algo3IAbrTestInformation { Ear = Algo3IDeviceEarCode.LeftEar, ResultLeft = Algo3ITestDetailResult.Pass, ResultRight = Algo3ITestDetailResult.Referred }));
        // An Unclear result maps to "Incomplete".
        Assert.Equal("Incomplete", provider.GetCommonName(new Algo3IAbrTestInformation { Ear = Algo3IDeviceEarCode.RightEar, ResultRight = Algo3ITestDetailResult.Unclear }));
        // A both-ears test with no results set gives an empty name.
        Assert.Equal(string.Empty, provider.GetCommonName(new Algo3IAbrTestInformation { Ear = Algo3IDeviceEarCode.BothEars }));
    }

    [Fact]
    public async Task RecordWithAWrongChecksumIsRefusedAndNothingIsStored()
    {
        var device = new Algo3iDevice();
        var (resolver, store) = Container(device);
        var summaries = Summaries(resolver);
        var record = Record(resolver, LeftEarInOrder, left: Pass, right: Refer, comment: "");
        // Index 100 lies inside the record body, past the two lead bytes, so the CRC no longer
        // matches. The expected answer is a NACK, and nothing is stored.
        record[100] ^= 0xFF;
        device.StartExport(record);

        var result = await Task.Run(() => resolver.Resolve<ISynchronizationAlgo3IDeviceService>()
            .SynchronizeAsync(new Algo3IDeviceInformation(), "COM7", CancellationToken.None));

        Assert.False(result.IsOperationSuccessful);
        Assert.Equal(Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed, summaries.Last());
        Assert.Empty(store.Stored);
        Assert.Equal(Algo3IConstants.NackSignal[0], device.Answers.Last());
    }

    /// <summary>
    /// No export is ever started. The 300 ms DeviceTransmissionStartTimeoutInMs set in Container
    /// makes this fail quickly.
    /// </summary>
    [Fact]
    public async Task DeviceThatNeverStartsItsExportFailsAfterTheStartTimeout()
    {
        var (resolver, store) = Container(new Algo3iDevice());
        var summaries = Summaries(resolver);

        var result = await Task.Run(() => resolver.Resolve<ISynchronizationAlgo3IDeviceService>()
            .SynchronizeAsync(new Algo3IDeviceInformation(), "COM7", CancellationToken.None));

        Assert.False(result.IsOperationSuccessful);
        Assert.Equal(Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed, summaries.Last());
        Assert.Empty(store.Stored);
    }

    [Fact]
    public async Task CancelledSynchronizationIsReportedAsFailed()
    {
        var (resolver, _) = Container(new Algo3iDevice());
        var summaries = Summaries(resolver);

        // The token is cancelled before the call, so the synchronization has to report failure
        // without any device traffic.
        var result = await Task.Run(() => resolver.Resolve<ISynchronizationAlgo3IDeviceService>()
            .SynchronizeAsync(new Algo3IDeviceInformation(), "COM7", new CancellationToken(true)));

        Assert.False(result.IsOperationSuccessful);
        Assert.Equal(Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed, summaries.Last());
    }

    /// <summary>
    /// One raw record as the device sends it: two lead bytes, the record and its CRC-16.
    /// </summary>
    private static byte[] Record(ITypeResolverService resolver, int ears, ushort left, ushort right, string comment)
    {
        // Starts all zero: an empty text field, such as an empty comment, stays zeros.
        var data = new byte[Algo3IConstants.DeviceDataRecordSize];
        void Text(int offset, string value) => Encoding.ASCII.GetBytes(value).CopyTo(data, offset);
        Text(25, "MRN-4711");
        Text(37, "Lind");
        Text(61, "Nora");
        Text(73, comment);
        // Seconds since the Unix epoch as an int, written in the machine's byte order as
        // BitConverter produces it.
        BitConverter.GetBytes((int)(new DateTime(2024, 3, 1) - new DateTime(1970, 1, 1)).TotalSeconds).CopyTo(data, 117);
        // Adding the ear code makes the two records in the first test differ in this value.
        BitConverter.GetBytes((int)(new DateTime(2024, 3, 4, 10, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds + ears).CopyTo(data, 121);
        BitConverter.GetBytes(Level35dB + ears).CopyTo(data, 125);
        BitConverter.GetBytes(95).CopyTo(data, 129);
        BitConverter.GetBytes(right).CopyTo(data, 137);
        BitConverter.GetBytes(left).CopyTo(data, 1011);
        // The CRC covers the record body only, not the lead bytes.
        var crc = resolver.Resolve<IComputeCrc16ChecksumService>().GetChecksum(new ArraySegment<byte>(data));
        // The result is 2 + DeviceDataRecordSize + 2 bytes long: lead bytes, body, then the CRC in
        // BitConverter's byte order.
        return new byte[] { 0x02, 0x00 }.Concat(data).Concat(BitConverter.GetBytes(crc)).ToArray();
    }

    private static List<Algo3IDeviceSynchronizationSummary> Summaries(ITypeResolverService resolver)
    {
        var summaries = new List<Algo3IDeviceSynchronizationSummary>();
        // Keeps only summaries of the device synchronization type, in the order they are raised.
        resolver.Resolve<IMessagingContainerManagerService>().MessageSourceSummarySet += (_, e) =>
        {
            if (e.SummaryInfo.Summary is Algo3IDeviceSynchronizationSummary summary) summaries.Add(summary);
        };
        return summaries;
    }

    private static (ITypeResolverService, Store) Container(Algo3iDevice device, bool trackingSystemTexts = false)
    {
        // The type management service registers itself as ITypeRegistrationService so that
        // services resolved later can register types too.
        var typeManagementService = new AutofacTypeManagementService(Signatures.FactoryDefaultSettings);
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        // Logging writes to a file in the temp folder.
        QuareVel.Logger.Log4Net.DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Signatures.FactoryDefaultSettings, Path.Combine(Path.GetTempPath(), "QuareVel.Algo3i.Tests.log"));
        QuareVel.Settings.DependencyRegistrationSettingsServices.RegisterServices(typeManagementService);
        QuareVel.Calendar.DependencyRegistrationCalendar.RegisterServices(typeManagementService);
        QuareVel.Extensions.DependencyRegistrationExtensions.RegisterServices(typeManagementService);
        QuareVel.Timer.DependencyRegistrationTimer.RegisterServices(typeManagementService);
        QuareVel.Hashing.Md5.DependencyRegistrationMd5Hashing.RegisterServices(typeManagementService);
        QuareVel.Crc.DependencyRegistrationCrc.RegisterServices(typeManagementService);
        // Business services over the three data stores the tests name.
        DependencyRegistrationServices.RegisterServices(typeManagementService, Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);
        DependencyRegistrationAlgo3IServices.Register(typeManagementService);

        // The settings the program keeps for the device; the start timeout is short for the tests.
        Stored(typeManagementService, new Algo3IConfigurationSetting { PortDetectionType = Algo3IPortDetectionType.Manual, ManualConfiguredComPort = "COM7", DeviceTransmissionStartTimeoutInMs = 300 });
        var trackingSystemId = Guid.NewGuid();
        // The id stays null unless trackingSystemTexts is set, so by default no tracking system's
        // texts are chosen.
        Stored(typeManagementService, new TrackingSystemConfiguration { TrackingSystemConfigurationId = trackingSystemTexts ? trackingSystemId : null });
        if (trackingSystemTexts)
        {
            // A tracking system plug-in registers its result texts under its id.
            typeManagementService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestResultTextService, ResultTexts>(trackingSystemId);
        }

        // The serial port with the device, and the parts not in this test's build: the data exchange
        // result sets and the store into the database.
        typeManagementService.TryRegisterExistingSingletonInstance<IProvideCommunicationChannelFactoryService>(device);
        var store = new Store();
        typeManagementService.TryRegisterExistingSingletonInstance<IStoreDataExchangeResultSetService>(store);
        typeManagementService.TryRegisterExistingSingletonInstance<ICreateDataExchangeResultSetService>(store);
        // RegistrationComplete yields the resolver; Stored and Store stay available to the tests
        // through the returned tuple.
        return (typeManagementService.RegistrationComplete(), store);
    }

    /// <summary>
    /// Binds the constructor parameter named "configuration" of LoadFixedValuesConfigurationService
    /// to the given object, so loading that setting returns it.
    /// </summary>
    private static void Stored<T>(ITypeRegistrationService typeRegistrationService, T configuration) where T : class, new() =>
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<T>, LoadFixedValuesConfigurationService<T>>(
            new[] { TypeRegistrationParameter.Create("configuration", configuration) });

    private sealed class ResultTexts : IProvideAudiologyTestResultTextService
    {
        public string Get(AudiologyTestResult audiologyTestResult, System.Globalization.CultureInfo? cultureInfo = null) => audiologyTestResult.ToString();
    }

    private sealed class Store : IStoreDataExchangeResultSetService, ICreateDataExchangeResultSetService
    {
        public List<IDataExchangeResultSet> Stored { get; } = new();

        public IDataExchangeResultSet Create() => new ResultSet();

        /// <summary>
        /// Every result set handed in is kept and reported as stored successfully.
        /// </summary>
        public Task<DataExchangeResultEntities<Guid>> StoreAsync(IDataExchangeClient client, IDataExchangeResultSet dataExchangeResultSet, Guid messageContainerSourceId, CancellationToken cancellationToken)
        {
            Stored.Add(dataExchangeResultSet);
            return Task.FromResult(new DataExchangeResultEntities<Guid>(true));
        }
    }

    /// <summary>
    /// Entities stay in insertion order, and the Type arguments of AddEntity and AddEntityRange are
    /// ignored. GetEntities returns a new list each time.
    /// </summary>
    private sealed class ResultSet : IDataExchangeResultSet
    {
        private readonly List<object> _entities = new();
        public IEnumerable<T> GetEntities<T>() => _entities.OfType<T>().ToList();
        public IEnumerable<object> GetEntities(Type type) => _entities.Where(type.IsInstanceOfType).ToList();
        public IEnumerable<Type> GetEntityTypes() => _entities.Select(entity => entity.GetType()).Distinct().ToList();
        public bool IsAnyDataAvailable() => _entities.Count > 0;
        public void AddEntity(Type type, object entity) => _entities.Add(entity);
        public void AddEntity<T>(T entity) => _entities.Add(entity!);
        public void AddEntityRange(Type type, IEnumerable<object> entities) => _entities.AddRange(entities);
        public void AddEntityRange<T>(IEnumerable<T> entities) => _entities.AddRange(entities.Cast<object>());
        public void RemoveEntity<T>(T entity) => _entities.Remove(entity!);
        public void RemoveEntity<T>(T entity, IEqualityComparer<T> comparer) => _entities.RemoveAll(other => other is T typed && comparer.Equals(typed, entity));
    }
}
