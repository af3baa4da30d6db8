/*
 * Tests the Audble 2.0 XML export by running it through its preset, and tests the consent
 * converter on its own. Patients are added through XmlExchangeTests' helper or the add service.
 * RunPreset then runs the export with an AudbleExportConfigurationSetting and returns the summary,
 * the summary data and the message texts. The assertions read the XML file the export writes into
 * a fresh folder. Each test gets its own DataExchangeFixture, which Dispose releases.
 */
using System.Xml.Linq;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Audble.Contracts.Model;
using QuareVel.DataExchange.Audble.Model.MessageHub;
using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.DataExchange.Audble.Services.Converter;
using QuareVel.DataExchange.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Model;
using Xunit;

namespace QuareVel.DataExchange.Tests;

/// <summary>The Audble 2.0 XML export, run through its preset.</summary>
public sealed class AudbleExchangeTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so every test starts with its own
    /// fixture and database.
    /// </summary>
    private readonly DataExchangeFixture _fixture = DataExchangeFixture.Create();

    public void Dispose() => _fixture.Dispose();

    [Fact]
    public void ExportWritesTheMedicalRecordsOfPatientsAndTheirTests()
    {
        XmlExchangeTests.AddPatientWithTest(_fixture, "Berg");
        XmlExchangeTests.AddPatientWithTest(_fixture, "Lind", TestObject.RightEar);
        var folder = _fixture.NewFolder("audble");

        // The messages are kept so that a failing summary check can show them as its failure text.
        var (summary, data, messages) = _fixture.RunPreset(Signatures.DataExchangeZalrorioAudble, new AudbleExportConfigurationSetting
        {
            ExportDirectory = folder, ExportSelection = (int)ExportSelection.ChangedPatientsAndTests
        });

        Assert.True(AudbleDataExchangeSummary.Ok.Equals(summary), string.Join("\n", messages));
        var summaryData = Assert.IsType<AudbleDataExchangeSummaryData>(data);
        // Two patients with one test each were added, and ChangedPatientsAndTests takes all of
        // them as new, so the export must count two of each.
        Assert.Equal((2, 2), (summaryData.NumberOfExportedPatients, summaryData.NumberOfExportedTests));
        // Assert.Single requires that the run writes exactly one file matching audble_*.xml into
        // its fresh folder.
        var records = XDocument.Load(Assert.Single(Directory.GetFiles(folder, "audble_*.xml")));
        Assert.Equal(2, records.Descendants("PatientTestRecord").Count());
        // The surnames are sorted before comparing, so the order in which the export writes the
        // records does not matter.
        Assert.Equal(new[] { "Berg", "Lind" }, records.Descendants("LastName").Select(e => e.Value).OrderBy(n => n));
    }

    [Fact]
    public void ExportWritesTheCaregiversStateAsTheCaregiverState()
    {
        var dto = new DtoPatientInformation();
        dto.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", "Berg");
        // The contact and the address are both created with the PreferredContact relation; the
        // test expects that address's State to be written as the caregiver's state.
        dto.GetOrCreateContact(ContactRelationType.PreferredContact, "Eva", "Berg");
        var address = dto.GetOrCreateAddress(ContactRelationType.PreferredContact, "1 High Street", "CM1 1AA", "Chelmsford");
        address.State = "Essex";
        address.Country = "GB";
        Assert.True(_fixture.Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);
        var folder = _fixture.NewFolder("audble");

        _fixture.RunPreset(Signatures.DataExchangeZalrorioAudble, new AudbleExportConfigurationSetting
        {
            ExportDirectory = folder, ExportSelection = (int)ExportSelection.ChangedPatientsAndTests
        });

        var records = XDocument.Load(Assert.Single(Directory.GetFiles(folder, "audble_*.xml")));
        // The element is matched by its local name, so any XML namespace on it is ignored.
        Assert.Equal("Essex", records.Descendants().Single(e => e.Name.LocalName == "CaregiverState").Value);
    }

    [Fact]
    public void AScreeningOnlyConsentConvertsBackToScreeningOnly()
    {
        var converter = new AudbleScreeningConsentTypeConverterService();
        // The first conversion splits a consent status into a screening consent and a tracking
        // consent; the second conversion turns that pair back, so ScreeningOnly must survive the
        // round trip.
        var (_, screeningConsent, trackingConsent) = converter.TryConvert(new ConsentStatusType { Value = ConsentStatusValue.ScreeningOnly });

        var (isConverted, consentStatus) = converter.TryConvert(screeningConsent, trackingConsent);

        Assert.True(isConverted);
        Assert.Equal(ConsentStatusValue.ScreeningOnly, consentStatus.Value);
    }

    [Fact]
    public void ExportRefusesASelectionItDoesNotSupport()
    {
        // NewTests is a selection this export is expected to reject before it writes anything.
        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeZalrorioAudble, new AudbleExportConfigurationSetting
        {
            ExportDirectory = _fixture.NewFolder("audble"), ExportSelection = (int)ExportSelection.NewTests
        });

        Assert.Equal(AudbleDataExchangeSummary.Error, summary);
        // Each message text is expected to begin with the name of its category.
        Assert.Contains(messages, m => m.StartsWith(nameof(AudbleDataExchangeMessageCategory.PreConditionError_SelectionInvalid)));
    }
}
