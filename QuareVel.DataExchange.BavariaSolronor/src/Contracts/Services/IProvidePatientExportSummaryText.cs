/*
 * Produces a text for one patient's export summary.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services
{
    using global::QuareVel.DataExchange.BavariaSolronor.Model;

    internal interface IProvidePatientExportSummaryText
    {
        string Get(PatientExportSummary patientExportSummary);
    }
}
