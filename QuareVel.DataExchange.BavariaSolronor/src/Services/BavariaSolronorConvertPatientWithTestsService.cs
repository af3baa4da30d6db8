/*
 * Builds one patient's export result for the Bavaria-SOLRONOR format, which pairs the converted
 * patient with the screening tests to send and records counts, flags and skipped tests. The method
 * stops early when tracking or screening consent is refused, or when either ear is still waiting
 * for screening. Otherwise it picks the screening tests to send and groups them into screening
 * attempts by date window. It converts each attempt into one export test, adding a
 * missed-screening marker where needed, and then tallies per-ear results by measurement type.
 * Diagnostic tests are never converted; they are recorded as skipped.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Patients;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Tests;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchange.Model;
using QuareVel.Dto.DataExchange;
using QuareVel.PatientManagement.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.DataExchange.BavariaSolronor.Services
{
  /// <summary>The service for converting a patient with tests for export.</summary>
  internal class BavariaSolronorConvertPatientWithTestsService : IConvertBavariaSolronorPatientWithTestsService
  {
    /// <summary>The service for converting a patient.</summary>
    private readonly IConvertBavariaSolronorPatientService _bavariaSolronorPatientConverterService;

    /// <summary>The service for converting test records for a patient.</summary>
    private readonly IConvertBavariaSolronorMedicalRecordsPatientTestRecordTestService _bavariaSolronorTestRecordConverterService;

    /// <summary>The service for creation of a rejected screening test.</summary>
    private readonly IConvertBavariaSolronorScreeningTestRejectedService _createScreeningTestRejectedService;

    /// <summary>The service for evaluating a Bavaria-SOLRONOR screening state.</summary>
    private readonly IEvaluateBavariaSolronorPatientScreeningStateService _evaluateBavariaSolronorStatePatientScreeningService;

    /// <summary>The screening test evaluation service.</summary>
    private readonly IEvaluateIsBavariaSolronorScreeningTestService _screeningTestEvaluationService;

    /// <summary>
    /// Initializes a new instance of the <see cref="BavariaSolronorConvertPatientWithTestsService"/> class.
    /// </summary>
    /// <param name="bavariaSolronorPatientConverterService">The service for converting a patient.</param>
    /// <param name="bavariaSolronorTestRecordConverterService">The service for converting test records for a patient.</param>
    /// <param name="createScreeningTestRejectedService">The service for creation of a rejected screening test.</param>
    /// <param name="evaluateBavariaSolronorStatePatientScreeningService">The service for evaluating a Bavaria-SOLRONOR screening state.</param>
    /// <param name="screeningTestEvaluationService">The screening test evaluation service.</param>
    public BavariaSolronorConvertPatientWithTestsService(
      IConvertBavariaSolronorPatientService bavariaSolronorPatientConverterService,
      IConvertBavariaSolronorMedicalRecordsPatientTestRecordTestService bavariaSolronorTestRecordConverterService,
      IConvertBavariaSolronorScreeningTestRejectedService createScreeningTestRejectedService,
      IEvaluateBavariaSolronorPatientScreeningStateService evaluateBavariaSolronorStatePatientScreeningService,
      IEvaluateIsBavariaSolronorScreeningTestService screeningTestEvaluationService)
    {
      // Every dependency is required, so a null argument fails here at construction rather than
      // partway through a conversion.
      _bavariaSolronorPatientConverterService = bavariaSolronorPatientConverterService ?? throw new ArgumentNullException(nameof(bavariaSolronorPatientConverterService));
      _bavariaSolronorTestRecordConverterService = bavariaSolronorTestRecordConverterService ?? throw new ArgumentNullException(nameof(bavariaSolronorTestRecordConverterService));
      _createScreeningTestRejectedService = createScreeningTestRejectedService ?? throw new ArgumentNullException(nameof(createScreeningTestRejectedService));
      _evaluateBavariaSolronorStatePatientScreeningService = evaluateBavariaSolronorStatePatientScreeningService ?? throw new ArgumentNullException(nameof(evaluateBavariaSolronorStatePatientScreeningService));
      _screeningTestEvaluationService = screeningTestEvaluationService ?? throw new ArgumentNullException(nameof(screeningTestEvaluationService));
    }

    /// <summary>Converts patient information and tests into Bavaria Solronor export value object.</summary>
    /// <param name="dataExchangeContext">Data exchange context.</param>
    /// <param name="singlePatientExportData">The single patient export data.</param>
    /// <param name="screeningCheckDate">The date of the screening check.</param>
    /// <returns>The converted medical records patient test record for export.</returns>
    public SinglePatientDataExportResult ConvertToSolronorPatientWithTests(ISolronorDataExchangeContext dataExchangeContext, DtoExportPatientData singlePatientExportData, DateTime screeningCheckDate)
    {
      // Both the export data and its patient are preconditions; the second check reports the
      // nested member path as the parameter name.
      if (singlePatientExportData == null)
        throw new ArgumentNullException(nameof(singlePatientExportData));
      if (singlePatientExportData.Patient == null)
        throw new ArgumentNullException("singlePatientExportData.Patient");

      // The result keeps the input data on every return path, including the early exits below.
      SinglePatientDataExportResult singlePatientDataExportResult = new SinglePatientDataExportResult { PatientData = singlePatientExportData };

      // Without tracking consent nothing is converted: no export record is built, and every
      // supplied test is recorded as skipped with DateTime.MaxValue as its date.
      if (singlePatientExportData.Patient.TrackingConsent == TrackingConsentType.NoTracking)
      {
        singlePatientDataExportResult.PatientExportSummary = PatientExportSummary.PatientRejectedTracking;
        if (singlePatientExportData.Tests?.Any() == true)
          singlePatientDataExportResult.AddSkippedTests(singlePatientExportData.Tests, DateTime.MaxValue);

        return singlePatientDataExportResult;
      }

      // The patient is converted before the screening-consent check, so the rejected-screening
      // record below still carries the patient's demographics.
      singlePatientDataExportResult.PatientExportRecord = new MedicalRecordsPatientTestRecord
      {
        Patient = _bavariaSolronorPatientConverterService.Convert(singlePatientExportData)
      };

      // With screening consent refused, the only test sent is a generated rejection record with
      // two fresh GUIDs and the clinic number from the context; all real tests are skipped.
      if (singlePatientExportData.Patient.ScreeningConsent == ScreeningConsentType.No)
      {
        // The context is used here for its clinic number.
        MedicalRecordsPatientTestRecordTest screeningTestRejected = _createScreeningTestRejectedService.Convert(singlePatientExportData, Guid.NewGuid(), Guid.NewGuid(), dataExchangeContext.ClinicNumber);
        singlePatientDataExportResult.PatientExportRecord.Test = new[] { screeningTestRejected };
        singlePatientDataExportResult.PatientExportSummary = PatientExportSummary.PatientRejectedScreening;

        if (singlePatientExportData.Tests?.Any() == true)
          singlePatientDataExportResult.AddSkippedTests(singlePatientExportData.Tests, DateTime.MaxValue);

        return singlePatientDataExportResult;
      }

      (PatientScreeningState leftPatientScreeningState, PatientScreeningState rightPatientScreeningState) = _evaluateBavariaSolronorStatePatientScreeningService.GetPatientScreeningState(dataExchangeContext, singlePatientExportData, screeningCheckDate);

      // Waiting flags are OR-ed so that both ears can be reported at once.
      if (leftPatientScreeningState == PatientScreeningState.WaitingForScreening)
        singlePatientDataExportResult.PatientExportSummary |= PatientExportSummary.PatientWaitingForLeftEarScreening;
      if (rightPatientScreeningState == PatientScreeningState.WaitingForScreening)
        singlePatientDataExportResult.PatientExportSummary |= PatientExportSummary.PatientWaitingForRightEarScreening;

      // If either ear is still waiting, the result holds the converted patient but no tests have
      // been assigned, and no test is marked exported or skipped.
      if (leftPatientScreeningState == PatientScreeningState.WaitingForScreening || rightPatientScreeningState == PatientScreeningState.WaitingForScreening)
        return singlePatientDataExportResult;

      //Only select the changed tests
      var unexportedScreeningTests = (dataExchangeContext.DataExchangePresetSettings.ExportSelection == (int)ExportSelection.ChangedPatientsAndTests
                ? singlePatientExportData.Tests?
                    .Where(ati => ati != null && _screeningTestEvaluationService.IsScreeningTest(ati) && singlePatientExportData.MaxLastTestsModificationDateDictionary.ContainsKey(ati.TestDetailId) && (ati.ExportBavariaSolronorDate == null || singlePatientExportData.MaxLastTestsModificationDateDictionary[ati.TestDetailId] > ati.ExportBavariaSolronorDate))
                : singlePatientExportData.Tests?
                    .Where(ati => ati != null && _screeningTestEvaluationService.IsScreeningTest(ati)))?
                    .Where(ati => ati != null)
                    .OrderBy(ati => ati.TestDate)
                    .ThenBy(ati => ati.Created)
                    .ToArray() ?? Array.Empty<AudiologyTestInformation>();

      // A bag does not keep insertion order, so each converted test is stored with its attempt
      // date and sorted by it at the end.
      var screeningTestsToBeConverted = new ConcurrentBag<Tuple<DateTime, MedicalRecordsPatientTestRecordTest>>();

      // Maps each attempt's start date to the tests that fall inside that attempt's window.
      var screeningTestGroupByScreeningAttempts = new Dictionary<DateTime, List<AudiologyTestInformation>>();
      var screeningAttemptDate = DateTime.MinValue;

      // The window is the configured number of days plus one tick, so a test opens a new attempt
      // only when it lies strictly more than that many days after the current attempt's first
      // test.
      var screeningAttemptSignificanceDays = TimeSpan.FromDays(dataExchangeContext.DataExchangePresetSettings.ScreeningAttemptSignificanceDays).Ticks + 1;

      if (unexportedScreeningTests.Any())
      {
        // Because the array is sorted, this is the first test's date, which becomes the start of
        // the first attempt.
        screeningAttemptDate = unexportedScreeningTests.Where(ati => ati != null).Min(ati => ati.TestDate);

        foreach (AudiologyTestInformation ati in unexportedScreeningTests)
        {
          if (ati != null)
          {
            var testDateToCompare = ati.TestDate;

            // Tests are compared with the attempt's first test, not with the previous test. With a
            // setting of 3 days and tests on day 0, day 2 and day 4, day 2 joins the day-0
            // attempt. Day 4 is at or past day 3 plus one tick, so it starts a new attempt keyed
            // day 4.
            if (testDateToCompare >= screeningAttemptDate.AddTicks(screeningAttemptSignificanceDays))
              screeningAttemptDate = ati.TestDate;

            if (!screeningTestGroupByScreeningAttempts.ContainsKey(screeningAttemptDate))
              screeningTestGroupByScreeningAttempts.Add(screeningAttemptDate, new List<AudiologyTestInformation>());

            // The entry was created just above if missing, so the list is never null here.
            screeningTestGroupByScreeningAttempts[screeningAttemptDate]?.Add(ati);
          }
        }
      }

      // A missed screening is reported only when the plugin option is enabled and at least one ear
      // is in the missed state.
      var isScreeningMissedStateChanged =
          dataExchangeContext.PluginOptions.UseScreeningMissedPeriod
              && (rightPatientScreeningState == PatientScreeningState.MissedScreening
                  || leftPatientScreeningState == PatientScreeningState.MissedScreening);

      var isScreeningMissedStateExported = false;

      // After grouping, screeningAttemptDate holds the last attempt's start date. The missed
      // marker can be attached to that attempt only while the check date is still inside its
      // window. With no tests, the date stays DateTime.MinValue, so the window ends that many days
      // after DateTime.MinValue.
      var isLastScreeningRepeatable
          = isScreeningMissedStateChanged
              && screeningCheckDate < screeningAttemptDate.AddTicks(screeningAttemptSignificanceDays);

      if (screeningTestGroupByScreeningAttempts.Any())
        for (int i = 0; i < screeningTestGroupByScreeningAttempts.Count; i++)
        {
          // Keys were inserted in ascending date order, and the index i == Count - 1 is what picks
          // out the last attempt.
          var patientTestRecordInformation = screeningTestGroupByScreeningAttempts.ElementAt(i);
          DateTime? rightMissedDate = null;
          DateTime? leftMissedDate = null;

          // Only the last attempt receives missed dates, and only for the ears actually in the
          // missed state. Setting the flag prevents a separate missed record from being created
          // below.
          if (isLastScreeningRepeatable
              && i == screeningTestGroupByScreeningAttempts.Count - 1)
          {
            if (rightPatientScreeningState == PatientScreeningState.MissedScreening)
              rightMissedDate = screeningCheckDate;

            if (leftPatientScreeningState == PatientScreeningState.MissedScreening)
              leftMissedDate = screeningCheckDate;

            isScreeningMissedStateExported = true;
          }

          // All tests of one attempt are converted together into a single export test with a new
          // GUID; a null result is dropped and does not count.
          var screeningTestRecordTest = _bavariaSolronorTestRecordConverterService.ConvertToSolronorTest(
              dataExchangeContext,
              singlePatientExportData.Patient.Id,
              Guid.NewGuid(),
              patientTestRecordInformation.Value,
              leftMissedDate,
              rightMissedDate);

          if (screeningTestRecordTest != null)
            screeningTestsToBeConverted.Add(new Tuple<DateTime, MedicalRecordsPatientTestRecordTest>(patientTestRecordInformation.Key, screeningTestRecordTest));
        }

      // When the missed state could not be attached to an attempt, a standalone record is built
      // from an empty test list. This happens when there are no selected tests or the check date
      // is past the last window.
      if (isScreeningMissedStateChanged && !isScreeningMissedStateExported)
      {
        DateTime? leftMissedDate = null;
        DateTime? rightMissedDate = null;
        // missedDate becomes the sort key of the standalone record. It is always set on this path,
        // since reaching it requires at least one ear in the missed state.
        DateTime? missedDate = null;

        if (rightPatientScreeningState == PatientScreeningState.MissedScreening)
        {
          rightMissedDate = screeningCheckDate;
          missedDate = screeningCheckDate;
        }

        if (leftPatientScreeningState == PatientScreeningState.MissedScreening)
        {
          leftMissedDate = screeningCheckDate;
          missedDate = screeningCheckDate;
        }

        var screeningTestRecordTest = _bavariaSolronorTestRecordConverterService.ConvertToSolronorTest(
            dataExchangeContext,
            singlePatientExportData.Patient.Id,
            Guid.NewGuid(),
            Array.Empty<AudiologyTestInformation>(),
            leftMissedDate,
            rightMissedDate);

        if (screeningTestRecordTest != null && missedDate.HasValue)
          screeningTestsToBeConverted.Add(new Tuple<DateTime, MedicalRecordsPatientTestRecordTest>(missedDate.Value, screeningTestRecordTest));
      }

      // Every selected screening test is marked as exported, even if its attempt's conversion
      // returned null.
      foreach (AudiologyTestInformation unExportedScreeningTest in unexportedScreeningTests)
      {
        if (unExportedScreeningTest != null)
        {
          DateTime testDate;
          // The recorded date is the test's latest modification date from the dictionary. It falls
          // back to Modified and then Created when the dictionary is null or has no entry for the
          // test.
          if (singlePatientExportData.MaxLastTestsModificationDateDictionary == null || !singlePatientExportData.MaxLastTestsModificationDateDictionary.TryGetValue(unExportedScreeningTest.TestDetailId, out testDate))
            testDate = unExportedScreeningTest.Modified ?? unExportedScreeningTest.Created;
          
          singlePatientDataExportResult.AddExportedTest(unExportedScreeningTest, testDate);

          // A BothEars test sets both the left and the right exported flags.
          if (unExportedScreeningTest.ETestObject == TestObject.LeftEar || unExportedScreeningTest.ETestObject == TestObject.BothEars)
            singlePatientDataExportResult.PatientExportSummary |= PatientExportSummary.PatientLeftEarScreeningsExported;

          if (unExportedScreeningTest.ETestObject == TestObject.RightEar || unExportedScreeningTest.ETestObject == TestObject.BothEars)
            singlePatientDataExportResult.PatientExportSummary |= PatientExportSummary.PatientRightEarScreeningsExported;
        }
      }

      // Counts come from the converted records, including any standalone missed-screening record.
      // Results other than PASS, REFER or INCOMPLETE, and measurement types other than ABR, DPOAE
      // or TEOAE, are not counted.
      foreach (Tuple<DateTime, MedicalRecordsPatientTestRecordTest> testInformation in screeningTestsToBeConverted)
      {
        if (testInformation != null)
        {
          // Each converted test is expected to expose a non-null Measurement collection; only null
          // entries within it are skipped.
          foreach (var measurementInformation in testInformation.Item2.Measurement)
          {
            if (measurementInformation != null)
            {
              switch (measurementInformation.MeasurementType1)
              {
                case MeasurementTypeType.ABR:
                  // Left and right results are counted independently, so one measurement can
                  // increment a left and a right counter.
                  if (measurementInformation.LeftResult == EarResultType.PASS)
                    singlePatientDataExportResult.LeftEarAbrPassedTests++;
                  else if (measurementInformation.LeftResult == EarResultType.REFER)
                    singlePatientDataExportResult.LeftEarAbrReferTests++;
                  else if (measurementInformation.LeftResult == EarResultType.INCOMPLETE)
                    singlePatientDataExportResult.LeftEarAbrIncompleteTests++;

                  if (measurementInformation.RightResult == EarResultType.PASS)
                    singlePatientDataExportResult.RightEarAbrPassedTests++;
                  else if (measurementInformation.RightResult == EarResultType.REFER)
                    singlePatientDataExportResult.RightEarAbrReferTests++;
                  else if (measurementInformation.RightResult == EarResultType.INCOMPLETE)
                    singlePatientDataExportResult.RightEarAbrIncompleteTests++;
                  break;
                case MeasurementTypeType.DPOAE:
                  if (measurementInformation.LeftResult == EarResultType.PASS)
                    singlePatientDataExportResult.LeftEarDpoaePassedTests++;
                  else if (measurementInformation.LeftResult == EarResultType.REFER)
                    singlePatientDataExportResult.LeftEarDpoaeReferTests++;
                  else if (measurementInformation.LeftResult == EarResultType.INCOMPLETE)
                    singlePatientDataExportResult.LeftEarDpoaeIncompleteTests++;

                  if (measurementInformation.RightResult == EarResultType.PASS)
                    singlePatientDataExportResult.RightEarDpoaePassedTests++;
                  else if (measurementInformation.RightResult == EarResultType.REFER)
                    singlePatientDataExportResult.RightEarDpoaeReferTests++;
                  else if (measurementInformation.RightResult == EarResultType.INCOMPLETE)
                    singlePatientDataExportResult.RightEarDpoaeIncompleteTests++;
                  break;
                case MeasurementTypeType.TEOAE:
                  if (measurementInformation.LeftResult == EarResultType.PASS)
                    singlePatientDataExportResult.LeftEarTeoaePassedTests++;
                  else if (measurementInformation.LeftResult == EarResultType.REFER)
                    singlePatientDataExportResult.LeftEarTeoaeReferTests++;
                  else if (measurementInformation.LeftResult == EarResultType.INCOMPLETE)
                    singlePatientDataExportResult.LeftEarTeoaeIncompleteTests++;

                  if (measurementInformation.RightResult == EarResultType.PASS)
                    singlePatientDataExportResult.RightEarTeoaePassedTests++;
                  else if (measurementInformation.RightResult == EarResultType.REFER)
                    singlePatientDataExportResult.RightEarTeoaeReferTests++;
                  else if (measurementInformation.RightResult == EarResultType.INCOMPLETE)
                    singlePatientDataExportResult.RightEarTeoaeIncompleteTests++;
                  break;
              }
            }
          }
        }
      }

      //Only select the changed tests
      var unexportedDiagnosticTests = (dataExchangeContext.DataExchangePresetSettings.ExportSelection == (int)ExportSelection.ChangedPatientsAndTests
                ? singlePatientExportData.Tests?
                    .Where(ati => !_screeningTestEvaluationService.IsScreeningTest(ati) && ati != null && ati.TestDetailId is { } testDetailId && singlePatientExportData.MaxLastTestsModificationDateDictionary.ContainsKey(ati.TestDetailId) && singlePatientExportData.MaxLastTestsModificationDateDictionary[ati.TestDetailId] > ati.ExportBavariaSolronorDate)
                : singlePatientExportData.Tests?
                    .Where(ati => ati != null && !_screeningTestEvaluationService.IsScreeningTest(ati)))?
                    .OrderBy(ati => ati.TestDate)
                    .ThenBy(ati => ati.Created)
                    .ToArray() ?? Array.Empty<AudiologyTestInformation>();

      // Diagnostic tests are never sent in this format; they are only recorded as skipped.
      if (unexportedDiagnosticTests.Any())
        singlePatientDataExportResult.AddSkippedTests(unexportedDiagnosticTests, DateTime.MaxValue);

      // nothing to export
      if (leftPatientScreeningState == PatientScreeningState.ScreeningAvailable && rightPatientScreeningState == PatientScreeningState.ScreeningAvailable
          && !unexportedScreeningTests.Any())
      {
        // The summary is assigned rather than OR-ed here, which replaces any flags set earlier.
        if (!unexportedDiagnosticTests.Any())
          singlePatientDataExportResult.PatientExportSummary = PatientExportSummary.PatientDemographicsChangeNotPossibleToSend;
        else
          singlePatientDataExportResult.PatientExportSummary = PatientExportSummary.PatientDiagnosticTestsNotPossibleToSend;

        return singlePatientDataExportResult;
      }

      if (singlePatientDataExportResult.PatientExportRecord == null)
        singlePatientDataExportResult.PatientExportRecord = new MedicalRecordsPatientTestRecord();
      // Sorting by the stored attempt or missed date restores chronological order after the bag;
      // on this path, the previously assigned summary flags are kept as they are.
      singlePatientDataExportResult.PatientExportRecord.Test = screeningTestsToBeConverted.Where(t => t != null).OrderBy(t => t.Item1).Select(t => t.Item2).ToArray();

      return singlePatientDataExportResult;
    }
  }
}
