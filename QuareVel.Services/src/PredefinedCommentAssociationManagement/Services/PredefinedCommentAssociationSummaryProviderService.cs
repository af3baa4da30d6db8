/*
 * Builds a text summary of a predefined comment association from optional patient, audiology test
 * and comment translation data. A prefix service created per call supplies the prefix placed
 * before every segment. The context segment comes first: the test summary, or the patient summary
 * when there is no test. The comment segment comes last: the translated comment summary, or the
 * internal comment id when no translation applies.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using System;
using System.Text;

namespace QuareVel.PredefinedCommentAssociationManagement.Services;

class PredefinedCommentAssociationSummaryProviderService : IProvidePredefinedCommentAssociationSummaryService
{
    #region private fields

    /// <summary>
    /// Supplies the translated comment text, used only when a translation exists for the requested
    /// language.
    /// </summary>
    private readonly IProvidePredefinedCommentSummaryService _predefinedCommentSummaryService;
    private readonly IProvideDtoPatientInformationSummary _patientInformationSummaryService;
    private readonly IProvideAudiologyTestInformationSummaryService _audiologyTestSummaryService;
    private readonly IProvideStringPrefixFactoryService _stringPrefixFactoryService;

    #endregion

    #region constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PredefinedCommentAssociationSummaryProviderService"/> class.
    /// </summary>
    /// <param name="predefinedCommentSummaryService">Predefined comment summary service.</param>
    /// <param name="patientInformationSummaryService">Patient information summary service.</param>
    /// <param name="audiologyTestSummaryService">Audiology test summary service.</param>
    /// <param name="stringPrefixFactoryService">String prefix factory service.</param>
    public PredefinedCommentAssociationSummaryProviderService(IProvidePredefinedCommentSummaryService predefinedCommentSummaryService, IProvideDtoPatientInformationSummary patientInformationSummaryService, IProvideAudiologyTestInformationSummaryService audiologyTestSummaryService, IProvideStringPrefixFactoryService stringPrefixFactoryService)
    {
        _predefinedCommentSummaryService = predefinedCommentSummaryService ?? throw new ArgumentNullException(nameof(predefinedCommentSummaryService));
        _patientInformationSummaryService = patientInformationSummaryService ?? throw new ArgumentNullException(nameof(patientInformationSummaryService));
        _audiologyTestSummaryService = audiologyTestSummaryService ?? throw new ArgumentNullException(nameof(audiologyTestSummaryService));
        _stringPrefixFactoryService = stringPrefixFactoryService ?? throw new ArgumentNullException(nameof(stringPrefixFactoryService));
    }

    #endregion

    #region methods

    /// <summary>
    /// Gets the summary string value.
    /// </summary>
    /// <param name="predefinedCommentAssociation">PredefinedCommentAssociation.</param>
    /// <param name="predefinedCommentTranslation">PredefinedCommentTranslations.</param>
    /// <param name="dtoPatientInformation">Dto patient information.</param>
    /// <param name="audiologyTest">Audiology test.</param>
    /// <param name="language">Language.</param>
    /// <returns>A string with the summary of the PredefinedComment.</returns>
    public string Get(PredefinedCommentAssociation predefinedCommentAssociation, DtoPredefinedCommentTranslations? predefinedCommentTranslation, DtoPatientInformation? dtoPatientInformation, AudiologyTestInformation? audiologyTest, string language)
    {
        // Only the association is required; the translation, the patient information and the test
        // may be null, and language is not checked here.
        if (predefinedCommentAssociation is null) throw new ArgumentNullException(nameof(predefinedCommentAssociation));

        // Obtained once per call; its Get runs before each appended segment, so every prefix comes
        // from this same instance.
        var stringPrefixService = _stringPrefixFactoryService.Create();

        var summaryBuilder = new StringBuilder();
        // The patient summary is added only when there is no test; when a test is present, the
        // patient information is passed to the test summary service instead. Example: with no test
        // and patient data set, the result is a patient segment followed by a comment segment;
        // with both null, only the comment segment is produced.
        if (audiologyTest is null && dtoPatientInformation is not null)
        {
            summaryBuilder.Append($"{stringPrefixService.Get()}{_patientInformationSummaryService.GetFullSummary(dtoPatientInformation)}");
        }

        if (audiologyTest is not null)
        {
            summaryBuilder.Append($"{stringPrefixService.Get()}{_audiologyTestSummaryService.Get(audiologyTest, dtoPatientInformation)}");
        }

        // The blank-language check runs before the lookup, so a null or blank language is never
        // passed to TryGetValue. A null Translations makes the ?. expression yield null, which
        // does not equal true, so the else branch runs.
        if (predefinedCommentTranslation is not null && !string.IsNullOrWhiteSpace(language) && predefinedCommentTranslation.Translations?.TryGetValue(language, out _) == true)
        {
            summaryBuilder.Append($"{stringPrefixService.Get()}{_predefinedCommentSummaryService.Get(predefinedCommentTranslation, language)}");
        }
        else
        {
            // Fallback when no usable translation exists: the label plus the raw
            // PredefinedCommentId, so every summary ends with exactly one comment segment.
            summaryBuilder.Append($"{stringPrefixService.Get()}{FieldLabelResources.InternalId}: {predefinedCommentAssociation.PredefinedCommentId}");
        }

        return summaryBuilder.ToString();
    }

    #endregion
}
