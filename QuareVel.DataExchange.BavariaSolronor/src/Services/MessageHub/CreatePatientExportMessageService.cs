/*
 * Turns one patient's export result into a message category and an optional text for the
 * exchange's message hub. The constructor picks the test type name and test result text services
 * by the configured tracking system id. Create first tests flags that end processing at once,
 * returning only the patient summary as text. Otherwise it builds one line per ear from the
 * per-ear test counts and picks the category by precedence. Both ear builds go through
 * AppendTestSummary, which shares the _testTypePrefix field with its callers, so that field is
 * reset before each ear is built.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.MessageHub;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.TrackingManagement.Model;
using System;
using System.Text;

using DataExchangeBavariaSolronorContracts = QuareVel.DataExchange.BavariaSolronor.Contracts.Services;

namespace QuareVel.DataExchange.BavariaSolronor.Services.MessageHub;

/// <summary>
/// Create the actual message stating the results of the SOLRONOR export.
/// </summary>
internal class CreatePatientExportMessageService : ICreatePatientExportMessageService
{
  #region Constructors

  public CreatePatientExportMessageService
  (
    ITypeResolverService typeResolverService,
    IProvideDtoPatientInformationSummary patientInformationSummaryService,
    IProvideAudiologyTestObjectNameService testObjectNameService,
    DataExchangeBavariaSolronorContracts.IProvidePatientExportSummaryText patientExportSummaryTextProviderService,
    ILoadConfigurationService<TrackingSystemConfiguration> trackingSystemConfigurationLoadService
  )
  {
    if (typeResolverService is null)
        throw new ArgumentNullException(nameof(typeResolverService));

    _patientInformationSummaryService = patientInformationSummaryService ?? throw new ArgumentNullException(nameof(patientInformationSummaryService));
    _testObjectNameService = testObjectNameService ?? throw new ArgumentNullException(nameof(testObjectNameService));
    _patientExportSummaryTextProviderService = patientExportSummaryTextProviderService ?? throw new ArgumentNullException(nameof(patientExportSummaryTextProviderService));

    // Ask the typeResolver to provide us with the proper implementation of the service based on the configured ANNA system.
    Guid anna = trackingSystemConfigurationLoadService.Load().TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings;
    // A null tracking system id was replaced by the factory default signature above, so both
    // services are resolved with the same non-null key and stay fixed for the life of this
    // instance.
    _testTypeNameService = typeResolverService.ResolveOrFactoryDefault<IProvideTestTypeName>(anna);
    _testResultTextProviderService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestResultTextService>(anna);
  }

  #endregion Constructors

  #region Methods

  /// <summary>
  /// Flags are tested in a fixed order and the first match wins; for example, a result carrying
  /// both PatientRejectedTracking and PatientWaitingForLeftEarScreening yields
  /// PatientRejectedTracking with just the patient summary as text.
  /// </summary>
  public (BavariaSolronorDataExchangeMessageCategory, string?) Create(SinglePatientDataExportResult singlePatientExportSummary)
  {
    if (singlePatientExportSummary is null)
      throw new ArgumentNullException(nameof(singlePatientExportSummary));

    // Without patient data the summary is null, so the early returns give a null text and the
    // per-ear text starts without a patient line.
    string? patientSummary = (singlePatientExportSummary.PatientData != null)
      ? _patientInformationSummaryService.GetFullSummary(singlePatientExportSummary.PatientData)
      : null;

    // Send failures for demographics and diagnostic tests are tested before the rejection flags,
    // so they take precedence when several flags are set.
    if (singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientDemographicsChangeNotPossibleToSend))
      return (BavariaSolronorDataExchangeMessageCategory.PatientDemographicsChangeNotPossible, patientSummary);

    if (singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientDiagnosticTestsNotPossibleToSend))
      return (BavariaSolronorDataExchangeMessageCategory.PatientDiagnosticTestsNotPossibleToSend, patientSummary);

    if (singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientRejectedTracking))
      return (BavariaSolronorDataExchangeMessageCategory.PatientRejectedTracking, patientSummary);

    if (singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientRejectedScreening))
      return (BavariaSolronorDataExchangeMessageCategory.PatientRejectedScreening, patientSummary);

    // Only the case where both ears are waiting, or both are missing, returns here; a single ear
    // waiting or missing falls through and is reported in that ear's line below.
    if (singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForLeftEarScreening)
        && singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForRightEarScreening))
      return (BavariaSolronorDataExchangeMessageCategory.PatientWaitingForScreening, patientSummary);

    if (singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientScreeningLeftEarMissing)
        && singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientScreeningRightEarMissing))
      return (BavariaSolronorDataExchangeMessageCategory.PatientMissedScreening, patientSummary);

    // Build the summary of exported test results for each ear
    StringBuilder sbTestResultSummary = new();

    if (!string.IsNullOrEmpty(patientSummary))
      sbTestResultSummary.AppendLine(patientSummary);

    // Each ear keeps NoPatientTestDataToExport when none of its branches match; if both ears keep
    // it, the method still ends with PatientExported and a text holding only the patient summary.
    BavariaSolronorDataExchangeMessageCategory dataCategory1 = BavariaSolronorDataExchangeMessageCategory.NoPatientTestDataToExport;

    // The both-ears cases have already returned, so these branches cover the left ear alone;
    // within the ear, waiting is tested before missing and missing before exported.
    if (singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForLeftEarScreening)
        && !singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForRightEarScreening))
    {
      sbTestResultSummary.AppendLine(
        _patientExportSummaryTextProviderService.Get(PatientExportSummary.PatientWaitingForLeftEarScreening));
      dataCategory1 = BavariaSolronorDataExchangeMessageCategory.PatientWaitingForScreening;
    }
    else if (singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientScreeningLeftEarMissing)
              && !singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientScreeningRightEarMissing))
    {
      sbTestResultSummary.AppendLine(
        _patientExportSummaryTextProviderService.Get(PatientExportSummary.PatientScreeningLeftEarMissing));
      dataCategory1 = BavariaSolronorDataExchangeMessageCategory.PatientMissedScreening;
    }
    else if (singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientLeftEarScreeningsExported))
    {
      // Reset so the first test type of this ear is not preceded by a separator left in the field
      // by an earlier call.
      _testTypePrefix = string.Empty;
      string leftEarExport = GetLeftEarTestExportSummary(singlePatientExportSummary);
      // An ear flagged as exported but with no positive counts gives an empty string, so no line
      // is added, yet the ear still counts as PatientExported.
      if (!string.IsNullOrWhiteSpace(leftEarExport))
        sbTestResultSummary.AppendLine($"{_testObjectNameService.GetTestObjectName(TestObject.LeftEar)} - {leftEarExport}");
      dataCategory1 = BavariaSolronorDataExchangeMessageCategory.PatientExported;
    }

    BavariaSolronorDataExchangeMessageCategory dataCategory2 = BavariaSolronorDataExchangeMessageCategory.NoPatientTestDataToExport;

    // Mirrored conditions for the right ear, again reached only when that ear alone is waiting or
    // missing.
    if (!singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForLeftEarScreening)
        && singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForRightEarScreening))
    {
      sbTestResultSummary.AppendLine(
        _patientExportSummaryTextProviderService.Get(PatientExportSummary.PatientWaitingForRightEarScreening));
      dataCategory2 = BavariaSolronorDataExchangeMessageCategory.PatientWaitingForScreening;
    }
    else if (!singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientScreeningLeftEarMissing)
              && singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientScreeningRightEarMissing))
    {
      sbTestResultSummary.AppendLine(
        _patientExportSummaryTextProviderService.Get(PatientExportSummary.PatientScreeningRightEarMissing));
      dataCategory2 = BavariaSolronorDataExchangeMessageCategory.PatientMissedScreening;
    }
    else if (singlePatientExportSummary.PatientExportSummary.HasFlag(PatientExportSummary.PatientRightEarScreeningsExported))
    {
      // The right-ear builder does not reset the prefix itself, so this reset is what keeps the
      // left ear's separator state out of the right ear's line.
      _testTypePrefix = string.Empty;
      string rightEarExport = GetRightEarTestExportSummary(singlePatientExportSummary);
      if (!string.IsNullOrWhiteSpace(rightEarExport))
        sbTestResultSummary.AppendLine($"{_testObjectNameService.GetTestObjectName(TestObject.RightEar)} - {rightEarExport}");
      dataCategory2 = BavariaSolronorDataExchangeMessageCategory.PatientExported;
    }

    string testResultSummary = sbTestResultSummary.ToString();
    // Precedence across ears is waiting, then missed, then exported; for example, left waiting and
    // right exported returns PatientWaitingForScreening with the left waiting text and the right
    // ear line.
    if (dataCategory1 == BavariaSolronorDataExchangeMessageCategory.PatientWaitingForScreening
        || dataCategory2 == BavariaSolronorDataExchangeMessageCategory.PatientWaitingForScreening)
      return (BavariaSolronorDataExchangeMessageCategory.PatientWaitingForScreening, testResultSummary);

    if (dataCategory1 == BavariaSolronorDataExchangeMessageCategory.PatientMissedScreening
        || dataCategory2 == BavariaSolronorDataExchangeMessageCategory.PatientMissedScreening)
      return (BavariaSolronorDataExchangeMessageCategory.PatientMissedScreening, testResultSummary);

    return (BavariaSolronorDataExchangeMessageCategory.PatientExported, testResultSummary);
  }

  /// <summary>
  /// Builds the ABR, DPOAE and TEOAE segments in that order from the left ear counts, resetting the
  /// prefix so the first written segment has no separator.
  /// </summary>
  private string GetLeftEarTestExportSummary(SinglePatientDataExportResult singlePatientExportSummary)
  {
    StringBuilder sbTestResultSummary = new();
    _testTypePrefix = string.Empty;
    AppendTestSummary(sbTestResultSummary,
      _testTypeNameService.Get(TestType.AbrScreening),
      singlePatientExportSummary.LeftEarAbrPassedTests,
      singlePatientExportSummary.LeftEarAbrIncompleteTests,
      singlePatientExportSummary.LeftEarAbrReferTests);

    AppendTestSummary(sbTestResultSummary,
      _testTypeNameService.Get(TestType.DpoaeScreening),
      singlePatientExportSummary.LeftEarDpoaePassedTests,
      singlePatientExportSummary.LeftEarDpoaeIncompleteTests,
      singlePatientExportSummary.LeftEarDpoaeReferTests);

    AppendTestSummary(sbTestResultSummary,
      _testTypeNameService.Get(TestType.TeoaeScreening),
      singlePatientExportSummary.LeftEarTeoaePassedTests,
      singlePatientExportSummary.LeftEarTeoaeIncompleteTests,
      singlePatientExportSummary.LeftEarTeoaeReferTests);

    return sbTestResultSummary.ToString();
  }

  /// <summary>
  /// Same segment order as the left-ear builder, but with the right ear counts and without its own
  /// prefix reset.
  /// </summary>
  private string GetRightEarTestExportSummary(SinglePatientDataExportResult singlePatientExportSummary)
  {
    StringBuilder sbTestResultSummary = new();
    AppendTestSummary(sbTestResultSummary,
      _testTypeNameService.Get(TestType.AbrScreening),
      singlePatientExportSummary.RightEarAbrPassedTests,
      singlePatientExportSummary.RightEarAbrIncompleteTests,
      singlePatientExportSummary.RightEarAbrReferTests);

    AppendTestSummary(sbTestResultSummary,
      _testTypeNameService.Get(TestType.DpoaeScreening),
      singlePatientExportSummary.RightEarDpoaePassedTests,
      singlePatientExportSummary.RightEarDpoaeIncompleteTests,
      singlePatientExportSummary.RightEarDpoaeReferTests);

    AppendTestSummary(sbTestResultSummary,
      _testTypeNameService.Get(TestType.TeoaeScreening),
      singlePatientExportSummary.RightEarTeoaePassedTests,
      singlePatientExportSummary.RightEarTeoaeIncompleteTests,
      singlePatientExportSummary.RightEarTeoaeReferTests);

    return sbTestResultSummary.ToString();
  }

  /// <summary>
  /// Appends one segment listing only positive counts, in the order pass, incomplete, refer; for
  /// example, passed 2, incomplete 0, refer 1 gives "&lt;type name&gt;: 2 &lt;pass text&gt;, 1
  /// &lt;refer text&gt;" with texts from the resolved services.
  /// </summary>
  private void AppendTestSummary(StringBuilder sb, string testTypeName, int passedTests, int incompleteTests, int referTests)
  {
    // Counts of zero or below all count as absent; a type with nothing to report writes nothing
    // and leaves the prefix unchanged, so the next type still gets the leading form.
    if (passedTests <= 0 && incompleteTests <= 0 && referTests <= 0)
       return;

    if (passedTests > 0 || incompleteTests > 0 || referTests > 0)
    {
      // The first segment after a reset is preceded by two spaces; each later one by the separator
      // padded with a space on each side, e.g. "  <ABR>: 1 <pass>  |  <TEOAE>: 3 <refer>".
      sb.Append($" {_testTypePrefix} ");
      _testTypePrefix = _testTypeSeperator;
    }

    sb.Append($"{testTypeName}: ");

    // Starts empty so the first count written has no leading comma; it becomes the comma separator
    // after each count written.
    string seperator = string.Empty;
    if (passedTests > 0)
    {
      sb.Append($"{seperator}{passedTests} {_testResultTextProviderService.Get(AudiologyTestResult.Pass)}");
      seperator = _testResultSeparatorComma;
    }

    if (incompleteTests > 0)
    {
      sb.Append($"{seperator}{incompleteTests} {_testResultTextProviderService.Get(AudiologyTestResult.Incomplete)}");
      seperator = _testResultSeparatorComma;
    }

    if (referTests > 0)
      sb.Append($"{seperator}{referTests} {_testResultTextProviderService.Get(AudiologyTestResult.Refer)}");
  }

  #endregion Methods

  #region Private/Constant/Fields

  private readonly IProvideDtoPatientInformationSummary _patientInformationSummaryService;
  private readonly DataExchangeBavariaSolronorContracts.IProvidePatientExportSummaryText _patientExportSummaryTextProviderService;
  private readonly IProvideTestTypeName _testTypeNameService;
  private readonly IProvideAudiologyTestResultTextService _testResultTextProviderService;
  private readonly IProvideAudiologyTestObjectNameService _testObjectNameService;
  /// <summary>
  /// Separates test type segments within one ear line, while the comma separator below separates
  /// result counts within one segment.
  /// </summary>
  private readonly string _testTypeSeperator = " | ";
  /// <summary>
  /// Holds the text written before the next segment: empty after a reset, the type separator once a
  /// segment is written. Being instance state rather than a local, it is reset before each ear is
  /// built.
  /// </summary>
  private string _testTypePrefix = string.Empty;
  private readonly string _testResultSeparatorComma = ", ";

  #endregion Private/Constant/Fields
}
