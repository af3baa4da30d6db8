/*
 * Overall outcomes of a data exchange, with implicit values 0 (Ok) to 4.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model.MessageHub
{
    public enum BavariaSolronorDataExchangeSummary
    {
        Ok,
        WithProblems,
        Error,
        ExportValidationFailure,
        SkippedNoData
    }
}
