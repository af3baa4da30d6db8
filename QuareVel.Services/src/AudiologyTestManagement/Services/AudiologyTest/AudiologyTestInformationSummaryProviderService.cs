/*
 * Builds a multi-line text summary of one or more audiology tests: an optional patient line, then
 * one line per test. The test-name and result-text services are resolved once in the constructor
 * through the type resolver, keyed by the tracking system configuration id. Each test line is put
 * together from whichever fields are set (type name, date, left and right ear result), each one
 * preceded by the value of a prefix service created with an empty string and ", ". A test with
 * none of these fields still gets a line showing its internal id.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.TrackingManagement.Model;
using System;
using System.Collections.Generic;
using System.Text;

namespace QuareVel.AudiologyTestManagement.Services.AudiologyTest;

/// <inheritdoc cref="IProvideAudiologyTestInformationSummaryService" />
internal class AudiologyTestInformationSummaryProviderService : IProvideAudiologyTestInformationSummaryService
{
    private readonly IProvideDtoPatientInformationSummary _patientInformationSummaryService;
    private readonly IProvideStringPrefixFactoryService _stringPrefixServiceFactory;

    private readonly IProvideAudiologyTestNameService _audiologyTestNameService;
    private readonly IProvideAudiologyTestResultTextService _testResultTextService;

    public AudiologyTestInformationSummaryProviderService(ITypeResolverService typeResolverService,
        IProvideDtoPatientInformationSummary patientInformationSummaryService,
        IProvideStringPrefixFactoryService stringPrefixServiceFactory,
        ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
    {
        _patientInformationSummaryService = patientInformationSummaryService ??
                                            throw new ArgumentNullException(nameof(patientInformationSummaryService));

        _stringPrefixServiceFactory = stringPrefixServiceFactory ??
                                      throw new ArgumentNullException(nameof(stringPrefixServiceFactory));

        // The configuration is loaded only once, here, so a running instance keeps the services it
        // resolved. A null id falls back to Signatures.FactoryDefaultSettings, so the resolver
        // always gets a key.
        var trackingSystemConfigurationId =
            (loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId ??
             Signatures.FactoryDefaultSettings);

        _audiologyTestNameService =
            typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestNameService>(
                trackingSystemConfigurationId);


        _testResultTextService =
            typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestResultTextService>(
                trackingSystemConfigurationId);
    }

    /// <inheritdoc />
    public string Get(AudiologyTestInformation audiologyTestInformation, DtoPatientInformation dtoPatientInformation)
    {
        // Wrapping the single test in a one-element list makes the output identical to calling the
        // list overload with that one test.
        return Get(new List<AudiologyTestInformation>
        {
            audiologyTestInformation
        }, dtoPatientInformation);
    }

    /// <inheritdoc />
    public string Get(IEnumerable<AudiologyTestInformation> audiologyTestInformationList,
        DtoPatientInformation dtoPatientInformation)
    {
        if (audiologyTestInformationList is null)
        {
            throw new ArgumentNullException(nameof(audiologyTestInformationList));
        }

        // This prefix service is used only for the patient line. Each test line creates its own
        // instance in GetTestInformationSummary.
        var stringPrefixService = _stringPrefixServiceFactory.Create(string.Empty, ", ");

        var summaryStringBuilder = new StringBuilder();

        // A null patient is allowed; the summary then holds only test lines. With a null patient
        // and an empty list, the result is an empty string.
        if (dtoPatientInformation is not null)
        {
            var dtoPatientInformationSummary =
                _patientInformationSummaryService.GetFullSummary(dtoPatientInformation);

            summaryStringBuilder.AppendLine($"{stringPrefixService.Get()}{dtoPatientInformationSummary}");
        }

        // Each test is written with AppendLine, so every test, including the last, ends with a
        // line break.
        foreach (var audiologyTestInformation in audiologyTestInformationList)
        {
            var dtoPatientInformationSummary =
                GetTestInformationSummary(audiologyTestInformation);

            summaryStringBuilder.AppendLine(dtoPatientInformationSummary);
        }

        return summaryStringBuilder.ToString();
    }

    private string GetTestInformationSummary(AudiologyTestInformation audiologyTestInformation)
    {
        var stringPrefixService = _stringPrefixServiceFactory.Create(string.Empty, ", ");

        var summaryStringBuilder = new StringBuilder();

        // TestType is cast to int for the name service, whose GetTestName prefers the provider's
        // name for that type and falls back to the stored TestName.
        var testTypeName = _audiologyTestNameService.GetTestName(
            (int)audiologyTestInformation.TestType,
            audiologyTestInformation.TestTypeSignature,
            audiologyTestInformation.TestName);

        // Records whether any field was written, so the internal-id fallback below applies only to
        // an otherwise empty line.
        var hasContent = false;

        if (!string.IsNullOrWhiteSpace(testTypeName))
        {
            summaryStringBuilder.Append(
                $"{stringPrefixService.Get()}{FieldLabelResources.AudiologyTestField_TestType}: {testTypeName}");

            hasContent = true;
        }

        // A TestDate equal to its type's default value counts as not set and is left out. A set
        // date is formatted with the "G" general pattern of the current culture.
        if (audiologyTestInformation.TestDate != default)
        {
            summaryStringBuilder.Append(
                $"{stringPrefixService.Get()}{FieldLabelResources.AudiologyTestField_TestDate}: {audiologyTestInformation.TestDate:G}");

            hasContent = true;
        }

        if (audiologyTestInformation.ELeftEarTestResult is not null)
        {
            // The ear results are nullable, so .Value is read only after the null check.
            var resultSummary = _testResultTextService.Get(audiologyTestInformation.ELeftEarTestResult.Value);

            summaryStringBuilder.Append(
                $"{stringPrefixService.Get()}{FieldLabelResources.AudiologyTestField_LeftEarTestResult}: {resultSummary}");

            hasContent = true;
        }

        if (audiologyTestInformation.ERightEarTestResult is not null)
        {
            var resultSummary = _testResultTextService.Get(audiologyTestInformation.ERightEarTestResult.Value);

            summaryStringBuilder.Append(
                $"{stringPrefixService.Get()}{FieldLabelResources.AudiologyTestField_RightEarTestResult}: {resultSummary}");

            hasContent = true;
        }

        // Example: a test with no name from either source, a default date and no ear results
        // yields only the TestDetailId entry, so no test line is ever empty.
        if (!hasContent)
        {
            summaryStringBuilder.Append(
                $"{stringPrefixService.Get()}{FieldLabelResources.InternalId}: {audiologyTestInformation.TestDetailId}");
        }

        return summaryStringBuilder.ToString();
    }
}
