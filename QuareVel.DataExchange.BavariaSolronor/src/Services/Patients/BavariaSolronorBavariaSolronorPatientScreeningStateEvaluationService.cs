/*
 * Works out, for each ear separately, whether a patient being exported has a screening on record,
 * is still waiting for one, or has missed it. GetPatientScreeningState first decides whether the
 * screening period is over. It asks the expiration service for this, unless the missed-period
 * option is off. It then checks the tests carried in the export data for each ear. Only when an
 * ear comes out missed or waiting are all stored tests of the patient loaded and that ear checked
 * again. The screening-test service decides whether a test counts as a screening.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Contracts.Model;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Patients;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Tests;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.Dto.DataExchange;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Patients
{
    internal class BavariaSolronorBavariaSolronorPatientScreeningStateEvaluationService : IEvaluateBavariaSolronorPatientScreeningStateService
    {
        #region Constant and Read-Only Fields

        /// <summary>
        /// Supplies the full stored test history, used as a fallback when the export data shows no
        /// screening for an ear.
        /// </summary>
        private readonly ILoadPatientAudiologyTestService _loadPatientAudiologyTestsService;

        private readonly IEvaluatePatientScreeningExpiredService _screeningExpirationEvaluationService;
        private readonly IEvaluateIsBavariaSolronorScreeningTestService _screeningTestEvaluationService;

        #endregion

        #region Constructors

        public BavariaSolronorBavariaSolronorPatientScreeningStateEvaluationService(
            ILoadPatientAudiologyTestService loadPatientAudiologyTestsService,
            IEvaluatePatientScreeningExpiredService screeningExpirationEvaluationService,
            IEvaluateIsBavariaSolronorScreeningTestService screeningTestEvaluationService)
        {
            _loadPatientAudiologyTestsService = loadPatientAudiologyTestsService ?? throw new ArgumentNullException(nameof(loadPatientAudiologyTestsService));

            _screeningExpirationEvaluationService = screeningExpirationEvaluationService ?? throw new ArgumentNullException(nameof(screeningExpirationEvaluationService));
            _screeningTestEvaluationService = screeningTestEvaluationService ?? throw new ArgumentNullException(nameof(screeningTestEvaluationService));
        }

        #endregion

        #region IEvaluateBavariaSolronorPatientScreeningStateService

        public (PatientScreeningState, PatientScreeningState) GetPatientScreeningState(ISolronorDataExchangeContext dataExchangeContext, DtoExportPatientData patientData, DateTime asOfDate)
        {
            if (dataExchangeContext == null) throw new ArgumentNullException(nameof(dataExchangeContext));
            if (patientData == null) throw new ArgumentNullException(nameof(patientData));
            if (patientData.Patient == null) throw new ArgumentNullException($"{nameof(patientData)}.{nameof(patientData.Patient)}");

            // When UseScreeningMissedPeriod is off, the patient is treated as expired without
            // calling the expiration service. An ear without a screening is then reported as
            // MissedScreening, never as WaitingForScreening.
            var isPatientScreeningExpired = dataExchangeContext.PluginOptions.UseScreeningMissedPeriod == false ||
                                            _screeningExpirationEvaluationService.IsExpired(dataExchangeContext, patientData, asOfDate);

            // Both ears are first checked against the tests inside the export data only; a test
            // recorded for BothEars counts for each ear.
            var leftEarScreeningState = EvaluateScreeningState(isPatientScreeningExpired, TestObject.LeftEar, patientData.Tests, asOfDate);
            var rightEarScreeningState = EvaluateScreeningState(isPatientScreeningExpired, TestObject.RightEar, patientData.Tests, asOfDate);

            // Search for further tests up in the past, if a screening is already expired or is waiting for a screening.

            if (isPatientScreeningExpired)
            {
                // The stored history is loaded once and shared by both ears, and only an ear still
                // without a screening is re-evaluated. The expired flag stays true, so that ear
                // can only move from MissedScreening to ScreeningAvailable.
                if (leftEarScreeningState == PatientScreeningState.MissedScreening ||
                    rightEarScreeningState == PatientScreeningState.MissedScreening)
                {
                    var patientTests = _loadPatientAudiologyTestsService.LoadByPatientId(patientData.Patient.Id).ToList();
                    if (leftEarScreeningState == PatientScreeningState.MissedScreening)
                    {
                        leftEarScreeningState = EvaluateScreeningState(isPatientScreeningExpired: true, testObject: TestObject.LeftEar, patientTests, asOfDate);
                    }

                    if (rightEarScreeningState == PatientScreeningState.MissedScreening)
                    {
                        rightEarScreeningState = EvaluateScreeningState(isPatientScreeningExpired: true, testObject: TestObject.RightEar, patientTests, asOfDate);
                    }
                }
            }
            else
            {
                // Same fallback for a patient not yet expired: a waiting ear becomes
                // ScreeningAvailable if the stored history holds a screening, and otherwise stays
                // WaitingForScreening.
                if (leftEarScreeningState == PatientScreeningState.WaitingForScreening ||
                    rightEarScreeningState == PatientScreeningState.WaitingForScreening)
                {
                    var patientTests = _loadPatientAudiologyTestsService.LoadByPatientId(patientData.Patient.Id).ToList();
                    if (leftEarScreeningState == PatientScreeningState.WaitingForScreening)
                    {
                        leftEarScreeningState = EvaluateScreeningState(isPatientScreeningExpired: false, testObject: TestObject.LeftEar, patientTests, asOfDate);
                    }

                    if (rightEarScreeningState == PatientScreeningState.WaitingForScreening)
                    {
                        rightEarScreeningState = EvaluateScreeningState(isPatientScreeningExpired: false, testObject: TestObject.RightEar, patientTests, asOfDate);
                    }
                }
            }

            // The tuple holds the left ear first and the right ear second.
            return (leftEarScreeningState, rightEarScreeningState);
        }

        /// <summary>
        /// Returns ScreeningAvailable if any non-null test is a screening test, is for this ear or
        /// for both ears, and is dated at or before asOfDate. Otherwise it returns MissedScreening
        /// when expired and WaitingForScreening when not. A null test list counts as no screening.
        /// Example: a right-ear screening dated after asOfDate is ignored, so for an expired
        /// patient the right ear yields MissedScreening.
        /// </summary>
        private PatientScreeningState EvaluateScreeningState(bool isPatientScreeningExpired, TestObject testObject,
            IEnumerable<AudiologyTestInformation>? tests, DateTime asOfDate)
        {
            var screeningAvailable = tests?.Any(ati => ati != null && (
                                                           ati.ETestObject == testObject || ati.ETestObject == TestObject.BothEars) &&
                                                       ati.TestDate <= asOfDate && _screeningTestEvaluationService.IsScreeningTest(ati)) == true;
            if (isPatientScreeningExpired && screeningAvailable == false)
            {
                return PatientScreeningState.MissedScreening;
            }

            if (screeningAvailable == false)
            {
                return PatientScreeningState.WaitingForScreening;
            }

            return PatientScreeningState.ScreeningAvailable;
        }

        #endregion
    }
}
