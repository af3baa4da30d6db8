/*
 * Adds patients and TEOAE screening tests for one user, runs the screening evaluation over those
 * patients, then reads patient and user statistics and checks their counts. The evaluation sits
 * between recording and reading in every test. The patient statistics take a birth date range and
 * a rule for patients without a birth date. Birth is a fixed date that anchors the ranges, the
 * birth dates and the default test dates.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;
using QuareVel.Statistics;
using Xunit;

namespace QuareVel.BusinessServices.Tests;

/// <summary>The statistics of patients and users, over tests recorded and evaluated as the program does it.</summary>
public sealed class StatisticsTests : IDisposable
{
    private static readonly DateTime Birth = new(2024, 3, 10);
    private readonly BusinessServicesFixture _fixture = BusinessServicesFixture.Create();

    public void Dispose() => _fixture.Dispose();

    private T Get<T>() => _fixture.Get<T>();

    /// <summary>
    /// Adds a patient with the given birth date, or none for null, together with screening
    /// information the factory service creates for its id, and returns that id.
    /// </summary>
    private Guid AddPatient(DateTime? dateOfBirth)
    {
        var dto = new DtoPatientInformation();
        dto.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", "Berg");
        dto.PatientContact.DateOfBirth = dateOfBirth;
        var screeningInformation = Get<IProvidePatientScreeningInformationFactoryService>().Create(dto.Patient.Id);
        Assert.True(Get<IAddPatientWithScreeningInformationService>().Add(dto, screeningInformation).IsOperationSuccessful);
        return dto.Patient.Id;
    }

    /// <summary>A screening test of one ear, recorded as the device import records it.</summary>
    private void AddTeoaeTest(Guid patientId, Guid userId, TestObject ear, AudiologyTestResult result, DateTime? testDate = null) =>
        Assert.True(Get<IAddAudiologyTestInformationService>().Add(new AudiologyTestInformation
        {
            Id = Guid.NewGuid(), TestDetailId = Guid.NewGuid(), PatientId = patientId, TestType = (short)TestType.TeoaeScreening, TestObject = (short)ear,
            TestDate = testDate ?? Birth.AddDays(1), UserAccountId = userId,
            RightEarTestResult = ear == TestObject.RightEar ? (short)result : null, LeftEarTestResult = ear == TestObject.LeftEar ? (short)result : null
        }).IsOperationSuccessful);

    [Fact]
    public async Task PatientAndUserStatisticsCountTheEvaluatedResults()
    {
        var user = _fixture.AddUser("anna", "secret", _fixture.AddProfile("Screeners").Id);
        // Born on Birth, this patient falls in the range used below; the other, born a year
        // earlier, falls outside it.
        var inRange = AddPatient(Birth);
        var outOfRange = AddPatient(Birth.AddYears(-1));
        AddTeoaeTest(inRange, user.Id, TestObject.RightEar, AudiologyTestResult.Pass);
        AddTeoaeTest(inRange, user.Id, TestObject.LeftEar, AudiologyTestResult.Pass);
        AddTeoaeTest(outOfRange, user.Id, TestObject.RightEar, AudiologyTestResult.Pass);
        AddTeoaeTest(outOfRange, user.Id, TestObject.LeftEar, AudiologyTestResult.Refer);
        var teoae = new[] { TestType.TeoaeScreening };
        Assert.True(Get<IEvaluatePatientScreeningInformationService>().Evaluate(new[] { inRange, outOfRange }, teoae, Array.Empty<TestSequenceType>()).IsOperationSuccessful);

        var patients = await Get<IProvidePatientStatisticsService>().GetStatisticAsync(Birth.AddDays(-1), Birth.AddDays(1), MissingDoBRuleType.Ignore, teoae, CancellationToken.None);
        // The range runs from the day before Birth to the day after, three days counted
        // inclusively. Only the in-range patient counts, with a pass on both ears, so pass-pass is
        // 1 and pass-none 0; the out-of-range pass and refer patient is left out.
        Assert.Equal((1L, 0L, 3), (patients.TeoaePassPassPatients, patients.TeoaePassNullPatients, patients.TotalDays));

        // User statistics take no date range here and count every test: 3 passes and 1 refer out
        // of 4 give a pass percentage of 75.
        var users = await Get<IProvideUserStatisticsService>().GetStatisticAsync(new[] { user.Id }, null, null, teoae, CancellationToken.None);
        var single = Assert.Single(users.Statistics);
        Assert.Equal((3L, 1L, 75), (single.ResultsPass, single.ResultsRefer, single.PercentagePass));
    }

    [Fact]
    public async Task APatientWithoutBirthDateIsDatedByItsOwnFirstTest()
    {
        var user = _fixture.AddUser("anna", "secret", _fixture.AddProfile("Screeners").Id);
        // This patient has no birth date; its one test falls on the default date, a day after
        // Birth.
        var withoutBirth = AddPatient(null);
        var older = AddPatient(Birth.AddYears(-1));
        AddTeoaeTest(withoutBirth, user.Id, TestObject.RightEar, AudiologyTestResult.Pass);
        // The older patient's only test is dated a year before Birth, outside the range.
        AddTeoaeTest(older, user.Id, TestObject.RightEar, AudiologyTestResult.Pass, Birth.AddYears(-1));
        var teoae = new[] { TestType.TeoaeScreening };
        Assert.True(Get<IEvaluatePatientScreeningInformationService>().Evaluate(new[] { withoutBirth, older }, teoae, Array.Empty<TestSequenceType>()).IsOperationSuccessful);

        // With the first-test-date rule the undated patient is placed at Birth plus one day,
        // inside the range Birth to Birth plus two; its right ear passed and its left was never
        // tested, so it counts as pass-none.
        var patients = await Get<IProvidePatientStatisticsService>().GetStatisticAsync(Birth, Birth.AddDays(2), MissingDoBRuleType.UseFirstTestDate, teoae, CancellationToken.None);

        Assert.Equal(1L, patients.TeoaePassNullPatients);
    }

    /// <summary>
    /// Both orders of the best-result option are run.
    /// </summary>
    [Theory]
    [InlineData(BestAudiologyTestResultAggregationOption.PassIncompleteRefer)]
    [InlineData(BestAudiologyTestResultAggregationOption.PassReferIncomplete)]
    public async Task AReferredEarCountsUnderTheBestResultOptions(BestAudiologyTestResultAggregationOption option)
    {
        // The configuration is saved before any test is added or evaluated.
        Get<ISaveConfigurationService<PatientManagementConfiguration>>().Save(new PatientManagementConfiguration
            { OverallScreeningTestResultAggregation = OverallScreeningTestResultAggregation.BestTestResultWins, BestAudiologyTestResultAggregationOption = option });
        var user = _fixture.AddUser("anna", "secret", _fixture.AddProfile("Screeners").Id);
        var patient = AddPatient(Birth);
        AddTeoaeTest(patient, user.Id, TestObject.RightEar, AudiologyTestResult.Pass);
        AddTeoaeTest(patient, user.Id, TestObject.LeftEar, AudiologyTestResult.Refer);
        var teoae = new[] { TestType.TeoaeScreening };
        Assert.True(Get<IEvaluatePatientScreeningInformationService>().Evaluate(new[] { patient }, teoae, Array.Empty<TestSequenceType>()).IsOperationSuccessful);

        var patients = await Get<IProvidePatientStatisticsService>().GetStatisticAsync(Birth.AddDays(-1), Birth.AddDays(1), MissingDoBRuleType.Ignore, teoae, CancellationToken.None);

        // A right-ear pass and a left-ear refer must count as one pass-refer patient under either
        // option.
        Assert.Equal(1L, patients.TeoaePassReferPatients);
    }
}
