/*
 * Moves data downloaded from a device from a source result set into a target result set, reshaping
 * it on the way. Patients are copied with duplicates by patient id removed, and free-text comments
 * are copied unchanged. Audiology tests are copied per ear, and each both-ears test is split into
 * a left-ear test and a right-ear test. When the messaging service is typed for the Algo3I
 * synchronization category, the patient, comment and test counts read back from the target are
 * reported as download info messages after each stage. The hash service gives the right-ear half
 * its id, and the enumerable service builds the patient comparer.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Extensions.Contracts.Model;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.Algo3i.Services;

internal class Algo3IPostProcessDownloadedDataService : IAlgo3IPostProcessDownloadedDataService
{
    private readonly IProvideMd5HashComputationService _md5HashService;
    private readonly IEnumerableExtensionsService _enumerableService;

    public Algo3IPostProcessDownloadedDataService(IProvideMd5HashComputationService md5HashService, IEnumerableExtensionsService enumerableService)
    {
        // Both dependencies are required, so a null argument fails construction rather than
        // causing a null dereference later inside Process.
        _md5HashService = md5HashService ?? throw new ArgumentNullException(nameof(md5HashService));
        _enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));
    }

    public void Process<T>(
        IDataExchangeResultSet sourceDataExchangeResultSet,
        IDataExchangeResultSet targetDataExchangeResultSet,
        IMessagingService<T> messagingService)
    {
        // Two entries are equal only when both carry a non-null Patient with the same Id. An entry
        // with a null Patient equals nothing, so Distinct keeps every such entry.
        var patientComparer = _enumerableService.CreateComparerForElements<DtoPatientInformation>(
            Array.Empty<DtoPatientInformation>(),
            (p1, p2) => (p1?.Patient is not null) && (p2?.Patient is not null) && (p1.Patient.Id == p2.Patient.Id));

        var allPatients = sourceDataExchangeResultSet.GetEntities<DtoPatientInformation>().Distinct(patientComparer);
        targetDataExchangeResultSet.AddEntityRange(allPatients);

        var allComments = sourceDataExchangeResultSet.GetEntities<QuareVel.CommentManagement.Model.FreeTextComment>();
        targetDataExchangeResultSet.AddEntityRange(allComments);

        // T is only known at run time, so the reports are sent only when T is
        // Algo3IDeviceDataSynchronizationCategory; for any other T no message is added.
        if (messagingService is IMessagingService<Algo3IDeviceDataSynchronizationCategory> algo3IMessagingService)
        {
            // Counts are read from the target after the add, so any entities the target already
            // held are included in the reported numbers.
            var patientCount = targetDataExchangeResultSet.GetEntities<DtoPatientInformation>().Count();
            algo3IMessagingService.Add(Algo3IDeviceDataSynchronizationCategory.DataDownloadInfo,
                string.Format(StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadInfo_ReceivedReadPatientsFromDeviceData, patientCount));

            var commentsCount = targetDataExchangeResultSet.GetEntities<QuareVel.CommentManagement.Model.FreeTextComment>().Count();
            algo3IMessagingService.Add(Algo3IDeviceDataSynchronizationCategory.DataDownloadInfo,
                string.Format(StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadInfo_ReceivedReadCommentsFromDeviceData, commentsCount));
        }

        var allAudiologyTests = sourceDataExchangeResultSet.GetEntities<AudiologyTestInformation>();
        foreach (var audiologyTest in allAudiologyTests)
        {
            // Single-ear tests pass through unchanged and keep their id. Tests whose ETestObject
            // is neither a single ear nor BothEars match no branch and never reach the target.
            if (audiologyTest.ETestObject is TestObject.LeftEar or TestObject.RightEar)
            {
                targetDataExchangeResultSet.AddEntity(audiologyTest);
                continue;
            }

            if (audiologyTest.ETestObject is TestObject.BothEars)
            {
                // A both-ears test with no result on either side produces nothing. If only one
                // side is null, both halves are still created and one of them carries a null
                // result.
                if ((audiologyTest.LeftEarTestResult is null) &&
                    (audiologyTest.RightEarTestResult is null))
                {
                    continue;
                }

                // binaural tests are split into a left ear test and a right ear test,
                // the right ear test gets a new id derived from a hash of the test data

                string hashBaseDataStr =
                    $"{audiologyTest.TestDate:O}" +
                    $"{audiologyTest.Duration}" +
                    $"{audiologyTest.TestName}" +
                    $"{audiologyTest.LeftEarTestResult}" +
                    $"{audiologyTest.RightEarTestResult}";

                // The new id depends only on the test date in round-trip format, the duration, the
                // name and both result strings. Two both-ears tests with equal values in these
                // fields therefore get the same right-ear id.
                Guid detailId = _md5HashService.GetMd5HashGuid(hashBaseDataStr);

                // left ear
                AudiologyTestInformation leftEarTest = new AudiologyTestInformation()
                {
                    Id = audiologyTest.Id,  // id of the original binaural test
                    BinauralTestDetailId = detailId,    // id of the right ear test
                    PatientId = audiologyTest.PatientId,
                    TestType = audiologyTest.TestType,
                    TestTypeSignature = audiologyTest.TestTypeSignature,
                    TestObject = (short)TestObject.LeftEar,
                    LeftEarTestResult = audiologyTest.LeftEarTestResult,
                    RightEarTestResult = null,
                    Duration = audiologyTest.Duration,
                    TestDate = audiologyTest.TestDate,
                    TestName = audiologyTest.TestName,
                    TestProcedure = audiologyTest.TestProcedure,
                    TestRawDataType = audiologyTest.TestRawDataType,
                    TestRawData = audiologyTest.TestRawData,
                    TestRawDataSerializerId = audiologyTest.TestRawDataSerializerId,
                    TestRawDataSerializerConfigurationId = audiologyTest.TestRawDataSerializerConfigurationId,
                };

                // right ear
                AudiologyTestInformation rightEarTest = new AudiologyTestInformation()
                {
                    Id = detailId,  // id derived from the test data hash
                    BinauralTestDetailId = leftEarTest.Id,  // id of the left ear test
                    PatientId = audiologyTest.PatientId,
                    TestType = audiologyTest.TestType,
                    TestTypeSignature = audiologyTest.TestTypeSignature,
                    TestObject = (short)TestObject.RightEar,
                    LeftEarTestResult = null,
                    RightEarTestResult = audiologyTest.RightEarTestResult,
                    Duration = audiologyTest.Duration,
                    TestDate = audiologyTest.TestDate,
                    TestName = audiologyTest.TestName,
                    TestProcedure = audiologyTest.TestProcedure,
                    TestRawDataType = audiologyTest.TestRawDataType,
                    TestRawData = audiologyTest.TestRawData,
                    TestRawDataSerializerId = audiologyTest.TestRawDataSerializerId,
                    TestRawDataSerializerConfigurationId = audiologyTest.TestRawDataSerializerConfigurationId,
                };

                // The two halves are added together, left first. They are linked in both
                // directions through BinauralTestDetailId, and the left half reuses the original
                // id.
                targetDataExchangeResultSet.AddEntityRange(new AudiologyTestInformation[] { leftEarTest, rightEarTest });
            }
        }

        // This is reported after the split, so each both-ears test counts as two tests here.
        if (messagingService is IMessagingService<Algo3IDeviceDataSynchronizationCategory> algo3IMessagingService1)
        {
            var allReadTests = targetDataExchangeResultSet.GetEntities<AudiologyTestInformation>().Count();
            algo3IMessagingService1.Add(Algo3IDeviceDataSynchronizationCategory.DataDownloadInfo,
                string.Format(StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadInfo_ReceivedReadTestsFromDeviceData, allReadTests));
        }
    }
}
