/*
 * Builds a one-line summary of a free text comment by appending, in order, the comment text, its
 * creation date and then either an audiology test summary or a patient summary. Each part is
 * preceded by the result of a prefix service. Missing or blank parts are skipped, so the string
 * can be empty.
 */
using System.Text;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;

namespace QuareVel.FreeTextCommentManagement.Services;

internal class FreeTextCommentSummaryProviderService : IProvideFreeTextCommentSummaryService
{
    private readonly IProvideDtoPatientInformationSummary _patientInformationSummaryService;

    private readonly IProvideAudiologyTestInformationSummaryService _audiologyTestSummaryService;

    private readonly IProvideStringPrefixFactoryService _stringPrefixServiceFactory;

    public FreeTextCommentSummaryProviderService(IProvideDtoPatientInformationSummary patientInformationSummaryService,
        IProvideAudiologyTestInformationSummaryService audiologyTestSummaryService,
        IProvideStringPrefixFactoryService stringPrefixServiceFactory)
    {
        _patientInformationSummaryService = patientInformationSummaryService ?? throw new ArgumentNullException(nameof(patientInformationSummaryService));

        _audiologyTestSummaryService = audiologyTestSummaryService ?? throw new ArgumentNullException(nameof(audiologyTestSummaryService));

        _stringPrefixServiceFactory = stringPrefixServiceFactory ?? throw new ArgumentNullException(nameof(stringPrefixServiceFactory));
    }

    public string Get(FreeTextComment freeTextComment, DtoPatientInformation? dtoPatientInformation,
        AudiologyTestInformation? audiologyTestInformation)
    {
        if (freeTextComment == null!)
        {
            throw new ArgumentNullException(nameof(freeTextComment));
        }

        // A new prefix service is created on every call from an empty string and ", ", so whatever
        // it tracks between Get calls starts fresh for each summary.
        IProvideStringPrefixService stringPrefixService = _stringPrefixServiceFactory.Create(string.Empty, ", ");

        StringBuilder stringBuilder = new StringBuilder();

        // Blank or whitespace-only text is left out entirely rather than written as an empty
        // label.
        if (!string.IsNullOrWhiteSpace(freeTextComment.Text))
        {
            stringBuilder.Append($"{stringPrefixService.Get()}{FieldLabelResources.CommentField_CommentText}: {freeTextComment.Text}");
        }

        if (freeTextComment.CreationDate is not null)
        {
            // The G format writes the general date and long time pattern of the current culture,
            // so the output changes with the thread's culture.
            stringBuilder.Append($"{stringPrefixService.Get()}{FieldLabelResources.CommentField_Created}: {freeTextComment.CreationDate:G}");
        }

        // An audiology test takes precedence. When both a test and a patient are given, the
        // patient is passed into the test summary instead of being summarised on its own, and the
        // patient branch runs only when no test is present.
        if (audiologyTestInformation != null!)
        {
            stringBuilder.Append($"{stringPrefixService.Get()}{_audiologyTestSummaryService.Get(audiologyTestInformation, dtoPatientInformation)}");
        }
        else if (dtoPatientInformation != null!)
        {
            stringBuilder.Append($"{stringPrefixService.Get()} {_patientInformationSummaryService.GetFullSummary(dtoPatientInformation)}");
        }

        return stringBuilder.ToString();
    }
}
