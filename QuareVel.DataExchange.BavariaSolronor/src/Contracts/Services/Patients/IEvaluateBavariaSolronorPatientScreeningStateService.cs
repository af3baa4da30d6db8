/*
 * Evaluates a patient's screening state at a given date, using the run's context.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Patients
{
    using System;
    using global::QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.Dto.DataExchange;

    internal interface IEvaluateBavariaSolronorPatientScreeningStateService
    {
        /// <summary>
        /// Each ear gets its own state in a named pair, so a caller can treat the left and right
        /// ears differently.
        /// </summary>
        public (PatientScreeningState leftEar, PatientScreeningState rightEar) GetPatientScreeningState(
            ISolronorDataExchangeContext dataExchangeContext,
                DtoExportPatientData patientData,
                DateTime asOfDate);
    }
}
