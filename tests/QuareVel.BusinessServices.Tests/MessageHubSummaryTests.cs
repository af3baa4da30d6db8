/*
 * Checks the one-line summaries built for a patient, for a patient's risk indicator and for a free
 * text comment. The risk indicator and comment summaries both contain the full patient summary.
 * The risk indicator summary takes the indicator's name from the translations passed in for the
 * requested language. When the patient, its names or the translations are missing, the summaries
 * fall back to the ids.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using Xunit;

namespace QuareVel.BusinessServices.Tests;

/// <summary>The one-line summaries that the data exchange writes into the message hub for imported patients, comments and risk indicators.</summary>
public sealed class MessageHubSummaryTests : IDisposable
{
    private readonly BusinessServicesFixture _fixture = BusinessServicesFixture.Create();

    public void Dispose() => _fixture.Dispose();

    private T Get<T>() => _fixture.Get<T>();

    [Fact]
    public void SummariesNameThePatientAndTheImportedItem()
    {
        var riskIndicator = new RiskIndicator { Id = Guid.NewGuid(), Code = "R1", NameLanguageId = "R1Name", DescriptionLanguageId = "R1Description", IsActive = true };
        // The indicator is added with an English name and description and then loaded back as a
        // list. That list is the translation source the risk summary looks up the indicator's name
        // in.
        Assert.True(Get<ISaveRiskIndicatorService>().AddRiskIndicator(riskIndicator, new Dictionary<string, Tuple<string, string>> { ["en"] = Tuple.Create("NICU", "Intensive care") }).Item1);
        var translations = Assert.Single(Get<ILoadRiskIndicatorListService>().Load(true));
        var patient = new DtoPatientInformation();
        patient.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", "Berg");
        patient.Patient.PatientRecordNumber = "4711";

        var patientSummary = Get<IProvideDtoPatientInformationSummary>().GetFullSummary(patient);
        var riskSummary = Get<IProvidePatientRiskIndicatorSummaryService>().Get(new PatientRiskIndicator { PatientId = patient.Patient.Id, RiskIndicatorId = riskIndicator.Id, RiskIndicatorValue = 1 }, patient, translations, "en");
        // The comment summary is given a null third argument, and it still contains the comment
        // text and the patient summary.
        var commentSummary = Get<IProvideFreeTextCommentSummaryService>().Get(new FreeTextComment { Text = "Retest" }, patient, null!);

        Assert.All(new[] { "4711", "Berg", "Mia" }, part => Assert.Contains(part, patientSummary));
        Assert.Contains(patientSummary, riskSummary);
        Assert.Contains("NICU", riskSummary);
        Assert.Contains("Retest", commentSummary);
        Assert.Contains(patientSummary, commentSummary);
    }

    [Fact]
    public void WithoutThePatientOrItsNamesTheSummariesFallBackToInternalIds()
    {
        var patient = new DtoPatientInformation();
        // The patient is created without names, so its summary has to carry the patient id
        // instead.
        patient.GetOrCreatePatientWithContact(Guid.NewGuid());
        var riskIndicatorId = Guid.NewGuid();

        Assert.Contains(patient.Patient.Id.ToString(), Get<IProvideDtoPatientInformationSummary>().GetFullSummary(patient));
        // With null patient information and null translations, the summary still names both the
        // patient id and the indicator id.
        var riskSummary = Get<IProvidePatientRiskIndicatorSummaryService>().Get(new PatientRiskIndicator { PatientId = patient.Patient.Id, RiskIndicatorId = riskIndicatorId }, null!, null!, "en");
        Assert.Contains(patient.Patient.Id.ToString(), riskSummary);
        Assert.Contains(riskIndicatorId.ToString(), riskSummary);
    }
}
