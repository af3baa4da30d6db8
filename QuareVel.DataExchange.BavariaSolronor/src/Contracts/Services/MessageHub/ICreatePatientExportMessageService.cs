/*
 * Turns one patient's export result into a message category and message text, the category type
 * matching the context's messaging service.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.MessageHub
{
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;

    internal interface ICreatePatientExportMessageService
    {
        public (BavariaSolronorDataExchangeMessageCategory, string MessageContent) Create(SinglePatientDataExportResult patientExportSummary);
    }
}
