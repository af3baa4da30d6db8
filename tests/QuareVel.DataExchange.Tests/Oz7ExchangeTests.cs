/*
 * Runs the Oz7 fixed-length record export through a saved preset and checks its counts and output
 * file, or the refusal when the output folder is blank. The first test adds an ABR screening test
 * beside the TEOAE test from the shared helper. With all patients and tests selected, it expects
 * one exported patient and one exported test, because only the ABR test is written. The second
 * test passes a whitespace-only folder and expects an error summary with the matching message.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Oz7.Contracts.Model;
using QuareVel.DataExchange.Oz7.Model.MessageHub;
using Xunit;

namespace QuareVel.DataExchange.Tests;

/// <summary>The Oz7 fixed-length record export, run through its preset.</summary>
public sealed class Oz7ExchangeTests : IDisposable
{
    private readonly DataExchangeFixture _fixture = DataExchangeFixture.Create();

    public void Dispose() => _fixture.Dispose();

    [Fact]
    public void ExportWritesOneRecordPerAbrTest()
    {
        var patientId = XmlExchangeTests.AddPatientWithTest(_fixture, "Berg");
        // A right-ear ABR screening result is added to the same patient, so the patient has one
        // TEOAE test and one ABR test.
        Assert.True(_fixture.Get<IAddAudiologyTestInformationService>().Add(new AudiologyTestInformation
        {
            TestDetailId = Guid.NewGuid(), PatientId = patientId, ETestType = TestType.AbrScreening, ETestObject = TestObject.RightEar,
            ERightEarTestResult = AudiologyTestResult.Refer, TestDate = new DateTime(2024, 5, 7, 9, 0, 0), Created = new DateTime(2024, 5, 7, 9, 1, 0),
        }).IsOperationSuccessful);
        var folder = _fixture.NewFolder("oz7");

        // All patients and tests are selected, so the result does not depend on any change
        // tracking.
        var (summary, data, messages) = _fixture.RunPreset(Signatures.DataExchangeOz7, new Oz7ExportConfigurationSetting
        {
            ExportDirectory = folder, ExportSelection = (int)ExportSelection.AllPatientsAndTests
        });

        Assert.True(Oz7DataExchangeSummary.Ok.Equals(summary), $"{summary}\n" + string.Join("\n", messages));
        // The run's data must be the Oz7 summary data, which carries the exported counts that are
        // checked next.
        var summaryData = Assert.IsType<Oz7DataExchangeSummaryData>(data);
        // Only the ABR screening test has an Oz7 test code; the TEOAE test is not exported.
        Assert.Equal((1, 1), (summaryData.NumberOfExportedPatients, summaryData.NumberOfExportedTests));
        var text = File.ReadAllText(Assert.Single(Directory.GetFiles(folder)));
        Assert.Contains("MRN-Berg", text);
    }

    [Fact]
    public void ExportWithoutAnOutputFolderIsRefused()
    {
        XmlExchangeTests.AddPatientWithTest(_fixture, "Berg");

        // A directory of one space is passed to check that a blank folder name is rejected like an
        // invalid one.
        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeOz7, new Oz7ExportConfigurationSetting
        {
            ExportDirectory = " ", ExportSelection = (int)ExportSelection.AllPatientsAndTests
        });

        // The run ends as an error instead of writing somewhere, and it names the invalid output
        // folder.
        Assert.Equal(Oz7DataExchangeSummary.Error, summary);
        Assert.Contains(messages, m => m.StartsWith(nameof(Oz7DataExchangeMessageCategory.OutputFolderNameInvalid)));
    }
}
