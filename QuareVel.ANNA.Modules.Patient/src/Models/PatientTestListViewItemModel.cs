/*
 * Builds one row of a patient's test list from a DtoAudiologyTestOverview and its comments and
 * tags. The constructor copies or derives every display value once; most of these properties go
 * through BindableBase.SetProperty, so later edits such as selection or flyout state notify the
 * view. It also keeps the raw per-ear results and an AudiologyTestInformation built from the same
 * overview. Comments is not stored but recomputed from AdditionalTestData on each read.
 */
using DevExpress.Mvvm;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.ANNA.Dto.AudiologyTestManagement.Results;

namespace QuareVel.ANNA.Modules.Patient.Models;

public class PatientTestListViewItemModel : BindableBase
{
    public Guid? TestId
    {
        get => GetProperty(() => TestId);
        set => SetProperty(() => TestId, value);
    }

    public Guid? BinauralTestId
    {
        get => GetProperty(() => BinauralTestId);
        set => SetProperty(() => BinauralTestId, value);
    }

    /// <summary>
    /// Filled by casting the DTO's test type through short, so this enum and the DTO's must share
    /// numeric values; AudiologyTestInformation keeps the short form.
    /// </summary>
    public TestType TestType
    {
        get => GetProperty(() => TestType);
        set => SetProperty(() => TestType, value);
    }

    /// <summary>
    /// Holds the common test name, which the constructor compares ordinally with TestName to decide
    /// PresetName.
    /// </summary>
    public string Type
    {
        get => GetProperty(() => Type);
        set => SetProperty(() => Type, value);
    }

    public Guid? TestTypeSignature
    {
        get => GetProperty(() => TestTypeSignature);
        set => SetProperty(() => TestTypeSignature, value);
    }

    public bool HandleAsSingleTest
    {
        get => GetProperty(() => HandleAsSingleTest);
        set => SetProperty(() => HandleAsSingleTest, value);
    }

    public TestObject Ear
    {
        get => GetProperty(() => Ear);
        set => SetProperty(() => Ear, value);
    }

    /// <summary>
    /// Display result reduced by GetTestResult; the unreduced value stays in LeftEarTestResult.
    /// </summary>
    public TestResult? LeftResult
    {
        get => GetProperty(() => LeftResult);
        set => SetProperty(() => LeftResult, value);
    }

    public TestResult? RightResult
    {
        get => GetProperty(() => RightResult);
        set => SetProperty(() => RightResult, value);
    }

    public DateTime? TimeStamp
    {
        get => GetProperty(() => TimeStamp);
        set => SetProperty(() => TimeStamp, value);
    }

    public string PresetName
    {
        get => GetProperty(() => PresetName);
        set => SetProperty(() => PresetName, value);
    }

    public TimeSpan Duration
    {
        get => GetProperty(() => Duration);
        set => SetProperty(() => Duration, value);
    }

    public string ExaminerName
    {
        get => GetProperty(() => ExaminerName);
        set => SetProperty(() => ExaminerName, value);
    }

    public string FacilityName
    {
        get => GetProperty(() => FacilityName);
        set => SetProperty(() => FacilityName, value);
    }

    public string LocationTypeName
    {
        get => GetProperty(() => LocationTypeName);
        set => SetProperty(() => LocationTypeName, value);
    }

    /// <summary>
    /// Joins one line per non-null entry, taking the comment text for TestComment entries and the
    /// tag name for every other type; for example a comment "ok" and a tag "retest" give "ok", a
    /// new line, then "retest". A null AdditionalTestData gives an empty string, and an entry
    /// lacking its comment or tag adds an empty line, because string.Join writes null elements as
    /// empty.
    /// </summary>
    public string Comments
    {
        get => string.Join(Environment.NewLine, AdditionalTestData?.Where(tt => tt != null)
            .Select(tt => tt.Type == AdditionalTestDataType.TestComment ? tt.TestComment?.CommentText : tt.TestTag?.Name) ?? new List<string>());
    }

    public Guid? GroupId
    {
        get => GetProperty(() => GroupId);
        set => SetProperty(() => GroupId, value);
    }

    public bool ShowGroupMarker
    {
        get => GetProperty(() => ShowGroupMarker);
        set => SetProperty(() => ShowGroupMarker, value);
    }

    public Guid? SequenceId
    {
        get => GetProperty(() => SequenceId);
        set => SetProperty(() => SequenceId, value);
    }

    public bool ShowTestSequenceMarker
    {
        get => GetProperty(() => ShowTestSequenceMarker);
        set => SetProperty(() => ShowTestSequenceMarker, value);
    }

    public IEnumerable<AdditionalTestData> AdditionalTestData
    {
        get => GetProperty(() => AdditionalTestData);
        set => SetProperty(() => AdditionalTestData, value);
    }

    public Guid? TestRawDataSerializerId
    {
        get => GetProperty(() => TestRawDataSerializerId);
        set => SetProperty(() => TestRawDataSerializerId, value);
    }

    public Byte[]? TestRawData
    {
        get => GetProperty(() => TestRawData);
        set => SetProperty(() => TestRawData, value);
    }

    public bool IsAddCommentFlyoutOpen
    {
        get => GetProperty(() => IsAddCommentFlyoutOpen);
        set => SetProperty(() => IsAddCommentFlyoutOpen, value);
    }

    public bool IsSelected
    {
        get => GetProperty(() => IsSelected);
        set => SetProperty(() => IsSelected, value);
    }

    /// <summary>
    /// Set only by the constructor; these plain auto-properties, like SequenceGroupId, raise no
    /// change notification.
    /// </summary>
    public Guid? InstrumentId { get; private set; }

    /// <summary>
    /// Raw per-ear results as received, before GetTestResult reduces them into LeftResult and
    /// RightResult.
    /// </summary>
    public AudiologyTestResult? LeftEarTestResult { get; private set; }

    public AudiologyTestResult? RightEarTestResult { get; private set; }

    public Guid? SequenceGroupId { get; set; }

    /// <summary>
    /// The test as reports take it, built once by the constructor from the same overview.
    /// </summary>
    public AudiologyTestInformation AudiologyTestInformation { get; }

    /// <summary>
    /// A null overview throws ArgumentNullException before anything is set; additionalTestData is
    /// stored as given, and Comments copes with it being null.
    /// </summary>
    public PatientTestListViewItemModel(DtoAudiologyTestOverview dtoTestOverview, IEnumerable<AdditionalTestData> additionalTestData)
    {
        if (dtoTestOverview == null)
        {
            throw new ArgumentNullException(nameof(dtoTestOverview));
        }

        TestId = dtoTestOverview.AudiologyTestId;
        BinauralTestId = dtoTestOverview.BinauralTestId;
        TestType = (TestType) (short) dtoTestOverview.TestType;
        Type = dtoTestOverview.CommonTestName;
        TestTypeSignature = dtoTestOverview.TestTypeSignature;
        // True only for a test with the Algo7IAabr signature that also has a BinauralTestId; the
        // same test with a null BinauralTestId, or any other signature, gives false.
        HandleAsSingleTest = dtoTestOverview.TestTypeSignature == TestTypeSignatures.Algo7IAabr && dtoTestOverview.BinauralTestId != null;
        TimeStamp = dtoTestOverview.TestTimeStamp;
        // A missing, zero or negative DurationMs gives TimeSpan.MinValue so it can be told apart
        // from any real length; for example 90000 ms becomes 1 minute 30 seconds.
        Duration = dtoTestOverview.DurationMs is null or <= 0 ? TimeSpan.MinValue : TimeSpan.FromMilliseconds(dtoTestOverview.DurationMs.Value);
        // Prefers the account login name and falls back to User when the login name is null, empty
        // or whitespace.
        ExaminerName = !string.IsNullOrWhiteSpace(dtoTestOverview.UserAccountLoginName) ? dtoTestOverview.UserAccountLoginName : dtoTestOverview.User;
        // Blank facility and location names are stored as string.Empty rather than null.
        FacilityName = !string.IsNullOrWhiteSpace(dtoTestOverview.FacilityName) ? dtoTestOverview.FacilityName : string.Empty;
        LocationTypeName = !string.IsNullOrWhiteSpace(dtoTestOverview.LocationTypeName) ? dtoTestOverview.LocationTypeName : string.Empty;
        //Only for display purposes, so if a test protocol was loaded for the test, we display the protocol name as second line instead.
        PresetName = string.CompareOrdinal(Type, dtoTestOverview.TestName) != 0 ? dtoTestOverview.TestName : string.Empty;

        LeftResult = GetTestResult(dtoTestOverview.LeftEarTestResult);
        RightResult = GetTestResult(dtoTestOverview.RightEarTestResult);

        // SequenceId and SequenceGroupId both take the overview's SequenceGroupId, while GroupId
        // takes LinkedTestsGroupId.
        GroupId = dtoTestOverview.LinkedTestsGroupId;
        SequenceId = dtoTestOverview.SequenceGroupId;
        TestRawData = dtoTestOverview.TestRawData;
        TestRawDataSerializerId = dtoTestOverview.TestRawDataSerializerId;
        Ear = dtoTestOverview.Ear;
        AdditionalTestData = additionalTestData;
        InstrumentId = dtoTestOverview.InstrumentId;
        LeftEarTestResult = dtoTestOverview.LeftEarTestResult;
        RightEarTestResult = dtoTestOverview.RightEarTestResult;
        SequenceGroupId = dtoTestOverview.SequenceGroupId;
        // Both Id and TestDetailId take the test id; a nullable patient id or signature without a
        // value becomes Guid.Empty, a missing timestamp becomes default(DateTime), and Duration
        // keeps the raw nullable milliseconds rather than the TimeSpan above.
        AudiologyTestInformation = new AudiologyTestInformation
        {
            Id = dtoTestOverview.AudiologyTestId,
            TestDetailId = dtoTestOverview.AudiologyTestId,
            PatientId = dtoTestOverview.PatientId ?? Guid.Empty,
            TestTypeSignature = dtoTestOverview.TestTypeSignature ?? Guid.Empty,
            TestType = (short) dtoTestOverview.TestType,
            ETestObject = dtoTestOverview.Ear,
            TestDate = dtoTestOverview.TestTimeStamp ?? default,
            TestName = dtoTestOverview.TestName,
            Duration = dtoTestOverview.DurationMs,
            ELeftEarTestResult = dtoTestOverview.LeftEarTestResult,
            ERightEarTestResult = dtoTestOverview.RightEarTestResult,
            BinauralTestDetailId = dtoTestOverview.BinauralTestId,
            SequenceGroupId = dtoTestOverview.SequenceGroupId,
            TestRawData = dtoTestOverview.TestRawData,
            TestRawDataType = dtoTestOverview.TestRawDataType,
            TestRawDataSerializerId = dtoTestOverview.TestRawDataSerializerId,
            TestRawDataSerializerConfigurationId = dtoTestOverview.TestRawDataSerializerConfigurationId,
            InstrumentId = dtoTestOverview.InstrumentId,
            FacilityId = dtoTestOverview.FacilityId,
            UserAccountId = dtoTestOverview.UserAccountId,
            UserName = dtoTestOverview.User,
            DataOrigin = dtoTestOverview.DataOrigin,
            // Screening tests run no adaptive procedure, so each test stands for its own one and the
            // reports that keep one test per procedure keep every test.
            AdaptiveTestProcedureId = dtoTestOverview.AudiologyTestId
        };
    }

    /// <summary>
    /// Reduces the detailed result to four display states: both pass kinds to Pass, both refer
    /// kinds to Refer, no-result and unreliable to Incomplete, and additional diagnosis to
    /// Diagnosis; null or any other value returns null, leaving that ear without a display result.
    /// </summary>
    private TestResult? GetTestResult(AudiologyTestResult? audiologyTestResult)
    {
        return audiologyTestResult switch
        {
            AudiologyTestResult.Pass or AudiologyTestResult.Pass_OptionalRetest => TestResult.Pass,
            AudiologyTestResult.Refer or AudiologyTestResult.Refer_OptionalRetest => TestResult.Refer,
            AudiologyTestResult.NoResult or AudiologyTestResult.UnreliableResult => TestResult.Incomplete,
            AudiologyTestResult.Additional_Diagnosis => TestResult.Diagnosis,
            _ => null
        };
    }
}
