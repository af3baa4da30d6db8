/*
 * Runs the Bavaria hearing screening export end to end through a saved preset, then checks the XML
 * file it wrote or that it wrote none. Each test seeds one patient with one TEOAE test using the
 * XML tests' shared helper. It gives the preset a fresh export folder and reads the summary and
 * messages as the message hub received them. The ear that was tested decides the outcome: a test
 * of both ears yields one file, while a left-ear-only test leaves the patient waiting and no file
 * is written.
 */
using System.Xml.Linq;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
using QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;
using QuareVel.DataExchange.Model;
using Xunit;

namespace QuareVel.DataExchange.Tests;

/// <summary>The SOLRONOR Bavaria hearing screening export, run through its preset.</summary>
public sealed class BavariaSolronorExchangeTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own container,
    /// database files and temp folder, and nothing leaks between tests.
    /// </summary>
    private readonly DataExchangeFixture _fixture = DataExchangeFixture.Create();

    public void Dispose() => _fixture.Dispose();

    /// <summary>
    /// Only changed patients and tests are selected, so a patient added just before the run is a
    /// candidate. The day limits are passed through as plain whole-day settings.
    /// </summary>
    private BavariaSolronorExportConfigurationSetting Settings(string folder) => new()
    {
        ClinicNumber = "4711", ExportDirectory = folder, ExportSelection = (int)ExportSelection.ChangedPatientsAndTests,
        ScreeningAttemptSignificanceDays = 3, ScreeningMissedPeriodInDays = 14,
    };

    [Fact]
    public void ExportWritesAValidatedFileWithTheScreeningTests()
    {
        XmlExchangeTests.AddPatientWithTest(_fixture, "Berg", TestObject.BothEars);
        var folder = _fixture.NewFolder("solronor");

        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeBavariaSolronor, Settings(folder));

        // The failure text carries the summary and every hub message, so a broken run shows its
        // reasons instead of only a false assertion.
        Assert.True(BavariaSolronorDataExchangeSummary.Ok.Equals(summary), $"{summary}\n" + string.Join("\n", messages));
        var file = Assert.Single(Directory.GetFiles(folder));
        XNamespace ns = "urn:solronor-bayern-de:hoerscreening-xml";
        var record = Assert.Single(XDocument.Load(file).Descendants(ns + "PatientTestRecord"));
        Assert.Equal("Berg", (string)record.Descendants(ns + "LastName").Single());
        Assert.Equal("TEOAE", (string)record.Descendants(ns + "MeasurementType").First());
    }

    [Fact]
    public void APatientStillWaitingForTheScreeningOfOneEarIsNotExported()
    {
        XmlExchangeTests.AddPatientWithTest(_fixture, "Berg", TestObject.LeftEar);
        var folder = _fixture.NewFolder("solronor");

        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeBavariaSolronor, Settings(folder));

        // With its only patient held back, the run reports that it had no data rather than
        // reporting an error.
        Assert.Equal(BavariaSolronorDataExchangeSummary.SkippedNoData, summary);
        Assert.Contains(messages, m => m.StartsWith(nameof(BavariaSolronorDataExchangeMessageCategory.PatientWaitingForScreening)));
        Assert.Empty(Directory.GetFiles(folder));
    }
}
