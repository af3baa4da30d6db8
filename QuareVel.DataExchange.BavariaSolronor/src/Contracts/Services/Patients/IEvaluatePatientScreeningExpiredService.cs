/*
 * Decides whether a patient's screening counts as expired at the given as-of date, with the run's
 * context available to the decision.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Patients
{
    using System;
    using global::QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
    using global::QuareVel.Dto.DataExchange;

    internal interface IEvaluatePatientScreeningExpiredService
    {
        bool IsExpired(ISolronorDataExchangeContext dataExchangeContext, DtoExportPatientData patientData, DateTime asOfDate);
    }
}
