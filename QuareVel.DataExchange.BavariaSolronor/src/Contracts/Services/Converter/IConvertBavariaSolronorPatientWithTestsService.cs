/*
 * Converts one patient, together with that patient's tests, into a single-patient export result.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter
{
    using System;
    using global::QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.Dto.DataExchange;

    internal interface IConvertBavariaSolronorPatientWithTestsService
    {
        /// <summary>
        /// The caller passes screeningCheckDate in, which fixes the reference date that the
        /// conversion uses.
        /// </summary>
        public SinglePatientDataExportResult ConvertToSolronorPatientWithTests(
            ISolronorDataExchangeContext dataExchangeContext,
            DtoExportPatientData patientData,
            DateTime screeningCheckDate);
    }
}
