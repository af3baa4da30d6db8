/*
 * Tests how a data exchange result set, holding patients and tests as a device delivers them, is
 * stored in the database. The Store helper builds a result set, stores it under a fresh source id
 * and reads back that source's messages from the messaging container. A second store of the same
 * entities must then be reported as skipped. The async tests call the worklist evaluation and the
 * store service directly: one with an already cancelled token, and one with a device that supports
 * the worklist concept.
 */
using PATH.DataExchange.Database.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Contracts.Services.WorkLists;
using QuareVel.PatientManagement.Model;
using Xunit;

namespace QuareVel.DataExchange.Tests;

/// <summary>
/// The import of a data exchange result set (the patients and tests read from a device) into the
/// database, as device synchronization stores it.
/// </summary>
public sealed class DatabaseExchangeTests : IDisposable
{
    private readonly DataExchangeFixture _fixture = DataExchangeFixture.Create();

    public void Dispose() => _fixture.Dispose();

    /// <summary>
    /// The smallest client the store service accepts: it has a name, and its ClientSignature is
    /// left null.
    /// </summary>
    private sealed class Device : IDataExchangeClient
    {
        public string Name { get; set; } = "Screener";
        public Guid? ClientSignature { get; set; }
    }

    /// <summary>
    /// The store is awaited by blocking so that the synchronous test can call the helper. Each call
    /// uses a new source id, so the messages of two calls never mix.
    /// </summary>
    private (bool Success, List<string> Messages) Store(DtoPatientInformation patient, AudiologyTestInformation test)
    {
        var resultSet = _fixture.Get<ICreateDataExchangeResultSetService>().Create();
        resultSet.AddEntity(patient);
        resultSet.AddEntity(test);
        var sourceId = Guid.NewGuid();
        var result = _fixture.Get<IStoreDataExchangeResultSetService>().StoreAsync(new Device(), resultSet, sourceId, CancellationToken.None).GetAwaiter().GetResult();
        var messaging = _fixture.Get<IMessagingContainerManagerService>();
        // The source's summary is set from the store result before its messages are read back;
        // only the message texts are returned.
        messaging.SetSummary(sourceId, result.IsOperationSuccessful);
        var (_, _, messages) = messaging.GetSourceData<object, string>(sourceId);
        return (result.IsOperationSuccessful, messages.ToList());
    }

    [Fact]
    public void ResultSetStoresNewPatientsAndTestsAndSkipsThemTheSecondTime()
    {
        var patient = new DtoPatientInformation();
        patient.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", "Berg");
        // Fixed test and creation times keep the stored record the same on both calls.
        var test = new AudiologyTestInformation
        {
            TestDetailId = Guid.NewGuid(), PatientId = patient.Patient.Id, ETestType = TestType.AbrScreening, ETestObject = TestObject.LeftEar,
            ELeftEarTestResult = AudiologyTestResult.Pass, TestDate = new DateTime(2024, 5, 6, 10, 0, 0), Created = new DateTime(2024, 5, 6, 10, 1, 0),
        };

        var first = Store(patient, test);
        // The very same patient and test objects with unchanged ids are stored again; the store is
        // expected to find them and skip them.
        var second = Store(patient, test);

        Assert.True(first.Success, string.Join("\n", first.Messages));
        Assert.Contains(first.Messages, m => m.StartsWith(nameof(DataExchangeDatabaseMessageCategory.ImportedNewPatientRecord)));
        Assert.Contains(first.Messages, m => m.StartsWith(nameof(DataExchangeDatabaseMessageCategory.ImportedNewTestRecord)));
        Assert.Contains(second.Messages, m => m.StartsWith(nameof(DataExchangeDatabaseMessageCategory.SkippedExistingPatientRecord)));
        Assert.Contains(second.Messages, m => m.StartsWith(nameof(DataExchangeDatabaseMessageCategory.SkippedExistingTestRecord)));
        // The patient is read back from the database, so the check does not rest on messages
        // alone. The single test that follows shows that the second store added no duplicate.
        Assert.Equal("Berg", _fixture.Get<ILoadDtoPatientInformationService>().LoadByIds(new[] { patient.Patient.Id }).Entities.Single().PatientContact.Surname);
        Assert.Single(_fixture.Get<ILoadPatientAudiologyTestService>().LoadByPatientId(patient.Patient.Id));
    }

    [Fact]
    public async Task CancelledWorkListEvaluationOfADeviceImportFailsWithABooleanResult()
    {
        var patient = new DtoPatientInformation();
        patient.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", "Berg");
        var resultSet = _fixture.Get<ICreateDataExchangeResultSetService>().Create();
        resultSet.AddEntity(patient);

        // The token is cancelled before the call and the second argument is null. The evaluation
        // is expected to return a failed bool result rather than throw.
        var result = await _fixture.Get<IEvaluateDeviceImportWorkListService>().EvaluateAsync(resultSet, null!, new CancellationToken(true));

        Assert.False(Assert.IsType<DtoBusinessResultEntity<bool>>(result).IsOperationSuccessful);
    }

    [Fact]
    public async Task APatientTheDeviceAutoRemovedKeepsTheDevicesRemovalReason()
    {
        var patient = new DtoPatientInformation();
        patient.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", "Berg");
        var resultSet = _fixture.Get<ICreateDataExchangeResultSetService>().Create();
        resultSet.AddEntity(patient);
        // The screening information shares the patient's id. It marks the patient as taken off the
        // worklist by the device's auto-remove, with a change time.
        resultSet.AddEntity(new PatientScreeningInformation
        {
            Id = patient.Patient.Id, IsOnWorkingList = false, WorkListRemovalReason = (int)PatientWorkListState.RemovedViaDeviceAutoRemove,
            WorkListChangeTimestamp = new DateTime(2024, 5, 6, 10, 0, 0),
        });

        // An AsagDevice with SupportsWorkListConcept set is passed as the client, unlike the plain
        // Device the Store helper uses.
        var result = await _fixture.Get<IStoreDataExchangeResultSetService>().StoreAsync(new AsagDevice { Name = "Screener", SupportsWorkListConcept = true }, resultSet, Guid.NewGuid(), CancellationToken.None);

        Assert.True(result.IsOperationSuccessful);
        var stored = _fixture.Get<ILoadPatientScreeningInformationService>().Load(new[] { patient.Patient.Id }).Entities.Single();
        // Both the off-list flag and the device's removal reason must be stored unchanged.
        Assert.Equal(((bool?)false, (int)PatientWorkListState.RemovedViaDeviceAutoRemove), (stored.IsOnWorkingList, stored.WorkListRemovalReason));
    }
}
