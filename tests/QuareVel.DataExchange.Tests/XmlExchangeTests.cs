/*
 * Tests the XML exchange from start to finish. Each test fills its own database through the
 * patient and test services, runs the exchange preset with an export or import setting, and then
 * checks the summary, the messages, the written files or the records that were loaded back. Export
 * tests read the files as namespaced XML. Import tests either write small files by hand or use the
 * files from an earlier export. The round-trip test opens a second fixture so that the import
 * lands in a database separate from the one that exported.
 */
using System.Xml.Linq;
using PATH.DataExchange.XML.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using Xunit;

namespace QuareVel.DataExchange.Tests;

/// <summary>The XiMpLe XML exchange, run through its preset as the data exchange screen runs it.</summary>
public sealed class XmlExchangeTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each fact, so each test gets a fresh fixture. Dispose
    /// releases that fixture when the test ends.
    /// </summary>
    private readonly DataExchangeFixture _fixture = DataExchangeFixture.Create();

    public void Dispose() => _fixture.Dispose();

    /// <summary>
    /// Adds one patient with a single screening test and asserts that both adds succeed, so a
    /// failure here is not mistaken for an exchange failure later. The fixture is passed in so the
    /// helper can fill any fixture. The returned patient id is what the tests compare with the
    /// exported Id element or the imported record.
    /// </summary>
    internal static Guid AddPatientWithTest(DataExchangeFixture fixture, string surname, TestObject ear = TestObject.LeftEar)
    {
        var dto = new DtoPatientInformation();
        dto.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", surname);
        // The record number comes from the surname, so surname S gives "MRN-S". The import test
        // checks this value after the round trip.
        dto.Patient.PatientRecordNumber = $"MRN-{surname}";
        Assert.True(fixture.Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);
        var test = new AudiologyTestInformation
        {
            Id = Guid.NewGuid(),
            TestDetailId = Guid.NewGuid(),
            PatientId = dto.Patient.Id,
            ETestType = TestType.TeoaeScreening,
            ETestObject = ear,
            TestDate = new DateTime(2024, 5, 6, 10, 30, 0),
            Created = new DateTime(2024, 5, 6, 10, 31, 0),
        };
        // Only the tested ear gets a result. The left ear is stored as Pass and the right ear as
        // Refer, so the export test expects the text "Pass" for the default left ear.
        if (ear == TestObject.LeftEar) test.ELeftEarTestResult = AudiologyTestResult.Pass; else test.ERightEarTestResult = AudiologyTestResult.Refer;
        Assert.True(fixture.Get<IAddAudiologyTestInformationService>().Add(test).IsOperationSuccessful);
        return dto.Patient.Id;
    }

    [Fact]
    public void ExportWritesPatientsAndTestsToAFile()
    {
        var patientId = AddPatientWithTest(_fixture, "Berg");
        var folder = _fixture.NewFolder("export");

        // The changed-only selection picks up the patient just added. The summary must be Ok for
        // the file checks below to mean anything.
        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeAnnaXimple, new XmlConfigurationSetting
        {
            IsExport = true, ExportDirectory = folder, ExportSelection = (int)ExportSelection.ChangedPatientsAndTests
        });

        Assert.Equal(XmlDataExchangeSummary.Ok, summary);
        // Exactly one XML file is expected for one run.
        var file = Assert.Single(Directory.GetFiles(folder, "*.xml"));
        var xml = XDocument.Load(file);
        // Every element is in this namespace, so a plain element name would match nothing.
        XNamespace ns = "http://tempuri.org/Ximple.xsd";
        var patient = Assert.Single(xml.Descendants(ns + "Patient"));
        Assert.Equal(patientId.ToString(), (string)patient.Element(ns + "Id"));
        // The single left-ear test appears under the patient as a TeTest element whose result text
        // is "Pass".
        Assert.Equal("Pass", (string)Assert.Single(patient.Descendants(ns + "TeTest")).Element(ns + "TestResult"));
    }

    [Fact]
    public void ASecondChangedExportExportsNothingNew()
    {
        AddPatientWithTest(_fixture, "Berg");
        var folder = _fixture.NewFolder("export");
        var setting = new XmlConfigurationSetting { IsExport = true, ExportDirectory = folder, ExportSelection = (int)ExportSelection.ChangedPatientsAndTests };
        _fixture.RunPreset(Signatures.DataExchangeAnnaXimple, setting);
        File.Delete(Assert.Single(Directory.GetFiles(folder, "*.xml")));

        _fixture.RunPreset(Signatures.DataExchangeAnnaXimple, setting);

        XNamespace ns = "http://tempuri.org/Ximple.xsd";
        // SelectMany over all files passes whether the second run writes no file at all or a file
        // without patients.
        Assert.Empty(Directory.GetFiles(folder, "*.xml").SelectMany(f => XDocument.Load(f).Descendants(ns + "Patient")));
    }

    [Fact]
    public void ImportReadsAnExportedFileIntoAnotherDatabase()
    {
        var patientId = AddPatientWithTest(_fixture, "Berg");
        var folder = _fixture.NewFolder("exchange");
        _fixture.RunPreset(Signatures.DataExchangeAnnaXimple, new XmlConfigurationSetting
        {
            IsExport = true, ExportDirectory = folder, ExportSelection = (int)ExportSelection.ChangedPatientsAndTests
        });

        // A second fixture stands in for another database. It imports from the folder the first
        // fixture exported to.
        using var other = DataExchangeFixture.Create();
        var (summary, _, messages) = other.RunPreset(Signatures.DataExchangeAnnaXimple, new XmlConfigurationSetting { IsImport = true, ImportDirectory = folder });

        // The messages are joined into the failure text, so a failed import shows its reasons.
        Assert.True(XmlDataExchangeSummary.Ok.Equals(summary), string.Join("\n", messages));
        // The patient keeps the same id across the exchange, so the original id finds it in the
        // other database.
        var imported = other.Get<ILoadDtoPatientInformationService>().LoadByIds(new[] { patientId }).Entities.Single();
        Assert.Equal(("MRN-Berg", "Berg"), (imported.Patient.PatientRecordNumber, imported.PatientContact.Surname));
        var test = Assert.Single(other.Get<ILoadPatientAudiologyTestService>().LoadByPatientId(patientId));
        Assert.Equal((TestType.TeoaeScreening, AudiologyTestResult.Pass), (test.ETestType, test.ELeftEarTestResult));
    }

    [Fact]
    public void ImportSkipsAPatientWithABadIdAndAFileThatIsNoXiMpLeDocument()
    {
        var folder = _fixture.NewFolder("import");
        // a.xml is well formed but holds a patient whose id is not a GUID. b.xml is cut off and
        // cannot be read as XML.
        File.WriteAllText(Path.Combine(folder, "a.xml"), "<XiMpLe xmlns=\"http://tempuri.org/Ximple.xsd\"><Patients><Patient><Id>not-a-guid</Id>"
            + "<Created>2024-05-06T10:00:00</Created><Modified>2024-05-06T10:00:00</Modified></Patient></Patients></XiMpLe>");
        File.WriteAllText(Path.Combine(folder, "b.xml"), "<Patients><Patient>");

        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeAnnaXimple, new XmlConfigurationSetting { IsImport = true, ImportDirectory = folder });

        // One skipped patient and one unreadable file together give WithErrors rather than Ok.
        Assert.Equal(XmlDataExchangeSummary.WithErrors, summary);
        // Each message string starts with its category name, so the categories are counted by
        // prefix.
        Assert.Contains(messages, m => m.StartsWith(nameof(XmlDataExchangeMessageCategory.ImportPatientSkipped)));
        // The readable file is imported with its bad patient skipped; the broken one is reported as
        // unreadable (with the reason) and as not imported.
        Assert.Equal(3, messages.Count(m => m.StartsWith(nameof(XmlDataExchangeMessageCategory.Error))));
    }

    [Fact]
    public void ImportAddsAPatientWhoseRecordHasNoContacts()
    {
        var folder = _fixture.NewFolder("import");
        var patientId = Guid.NewGuid();
        // The patient has a record number but no contact elements. It must still be added, with
        // the record number kept.
        File.WriteAllText(Path.Combine(folder, "a.xml"), $"<XiMpLe xmlns=\"http://tempuri.org/Ximple.xsd\"><Patients><Patient><Id>{patientId}</Id>"
            + "<PatientRecordNumber>MRN-1</PatientRecordNumber><Created>2024-05-06T10:00:00</Created><Modified>2024-05-06T10:00:00</Modified></Patient></Patients></XiMpLe>");

        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeAnnaXimple, new XmlConfigurationSetting { IsImport = true, ImportDirectory = folder });

        Assert.True(XmlDataExchangeSummary.Ok.Equals(summary), string.Join("\n", messages));
        Assert.Equal("MRN-1", _fixture.Get<ILoadDtoPatientInformationService>().LoadByIds(new[] { patientId }).Entities.Single().Patient.PatientRecordNumber);
    }

    [Fact]
    public void SkippedPatientsAreReportedInFileOrder()
    {
        var folder = _fixture.NewFolder("import");
        // Both patients have ids that are not GUIDs, so both are skipped. Each skip message names
        // the bad id.
        File.WriteAllText(Path.Combine(folder, "a.xml"), "<XiMpLe xmlns=\"http://tempuri.org/Ximple.xsd\"><Patients>"
            + "<Patient><Id>first</Id><Created>2024-05-06T10:00:00</Created><Modified>2024-05-06T10:00:00</Modified></Patient>"
            + "<Patient><Id>second</Id><Created>2024-05-06T10:00:00</Created><Modified>2024-05-06T10:00:00</Modified></Patient></Patients></XiMpLe>");

        var (_, _, messages) = _fixture.RunPreset(Signatures.DataExchangeAnnaXimple, new XmlConfigurationSetting { IsImport = true, ImportDirectory = folder });

        var skipped = messages.Where(m => m.StartsWith(nameof(XmlDataExchangeMessageCategory.ImportPatientSkipped))).ToList();
        Assert.Equal(2, skipped.Count);
        // The first skip message must carry "first" and the second "second", matching their order
        // in the file.
        Assert.True(skipped[0].Contains("first") && skipped[1].Contains("second"), string.Join("\n", skipped));
    }
}
