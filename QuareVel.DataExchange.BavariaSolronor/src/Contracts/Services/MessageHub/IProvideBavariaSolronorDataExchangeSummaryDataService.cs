/*
 * Produces a text from one run's summary data; this interface is public, while most contracts here
 * are internal.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.MessageHub
{
    using global::QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;

    public interface IProvideBavariaSolronorDataExchangeSummaryDataService
    {
        public string Get(BavariaSolronorDataExchangeSummaryData bavariaSolronorDataExchangeSummaryData);
    }
}
