/*
 * Runs the patient statistic view model over a fresh fixture whose databases have had the update
 * run. AddPatientWithAbrResults adds a patient with screening information, stores an ABR screening
 * test for each ear given a result, and evaluates that patient's screening. The test adds four
 * patients, initializes the view model as its view would, and reads the summary counts through
 * reflection.
 */
using QuareVel.ANNA.Modules.Contracts.Statistic.ViewModels;
using QuareVel.ANNA.Modules.Statistic.Models.PatientStatistic;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using Xunit;

namespace QuareVel.Modules.Tests;

/// <summary>The patient statistic screen: its view model run through the registered statistic services.</summary>
public sealed class StatisticModuleTests : IDisposable
{
    /// <summary>
    /// The default initialize: true runs the database update on the new files, so patients and
    /// tests can be stored.
    /// </summary>
    private readonly ModulesFixture _fixture = ModulesFixture.Create();

    public void Dispose() => _fixture.Dispose();

    private T Get<T>() => _fixture.Get<T>();

    /// <summary>A patient with an ABR screening test for each ear given, recorded and evaluated as the device import does it.</summary>
    private void AddPatientWithAbrResults(DateTime dateOfBirth, AudiologyTestResult? right, AudiologyTestResult? left)
    {
        var dto = new DtoPatientInformation();
        // Creates the patient and contact with a new Guid. The patient's Id is read from the DTO
        // afterwards.
        dto.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", "Berg");
        dto.PatientContact.DateOfBirth = dateOfBirth;
        var patientId = dto.Patient.Id;
        // The screening information is made by the factory for this patient's id and added
        // together with the patient.
        Assert.True(Get<IAddPatientWithScreeningInformationService>().Add(dto, Get<IProvidePatientScreeningInformationFactoryService>().Create(patientId)).IsOperationSuccessful);
        // Pairs each ear with its result and drops the null ones. For example, (Pass, null) stores
        // only a right-ear test, and (null, null) stores none.
        foreach (var (ear, result) in new[] { (TestObject.RightEar, right), (TestObject.LeftEar, left) }.Where(e => e.Item2 != null))
        {
            // The enums are stored as shorts. Only the tested ear's result is set, and the other
            // ear's stays null. The test date is the day after birth.
            Assert.True(Get<IAddAudiologyTestInformationService>().Add(new AudiologyTestInformation
            {
                Id = Guid.NewGuid(), TestDetailId = Guid.NewGuid(), PatientId = patientId, TestType = (short)TestType.AbrScreening, TestObject = (short)ear,
                TestDate = dateOfBirth.AddDays(1),
                RightEarTestResult = ear == TestObject.RightEar ? (short?)result : null, LeftEarTestResult = ear == TestObject.LeftEar ? (short?)result : null
            }).IsOperationSuccessful);
        }

        // Evaluates only this patient, only for ABR screening, with no test sequence types.
        Assert.True(Get<IEvaluatePatientScreeningInformationService>().Evaluate(new[] { patientId }, new[] { TestType.AbrScreening }, Array.Empty<TestSequenceType>()).IsOperationSuccessful);
    }

    [Fact]
    public async Task OpeningThePatientStatisticSortsEachPatientOfTheConfiguredPeriodIntoOneOutcome()
    {
        // Three patients are born three days ago and one 40 days ago.
        var recently = DateTime.Today.AddDays(-3);
        AddPatientWithAbrResults(recently, AudiologyTestResult.Pass, AudiologyTestResult.Pass);
        AddPatientWithAbrResults(recently, AudiologyTestResult.Pass, null);
        AddPatientWithAbrResults(recently, null, null);
        // The expected total of 3 leaves this patient out of the configured period.
        AddPatientWithAbrResults(DateTime.Today.AddDays(-40), AudiologyTestResult.Pass, AudiologyTestResult.Pass);

        // The view starts this when it is loaded; the create command itself reports failures in a WPF message box and can't run here.
        var viewModel = Get<IPatientStatisticViewModel>();
        // Called with a null parameter.
        await ((IProvideAsyncViewModelInitialization)viewModel).InitializeAsync(null, CancellationToken.None);

        // The summary is read by reflection because it is not on the interface. Expected: the
        // two-ear pass, the right-ear-only pass and the untested patient, so (1, 1, 0, 0, 1, 3).
        var summary = (PatientStatisticSummaryViewItemModel)viewModel.GetType().GetProperty("PatientStatisticSummary")!.GetValue(viewModel);
        Assert.Equal((1L, 1L, 0L, 0L, 1L, 3L),
            (summary.PatientScreeningPass, summary.PatientScreeningOneEarPass, summary.PatientScreeningRefer, summary.PatientScreeningIncomplete, summary.PatientScreeningUntested, summary.TotalPatients));
    }
}
