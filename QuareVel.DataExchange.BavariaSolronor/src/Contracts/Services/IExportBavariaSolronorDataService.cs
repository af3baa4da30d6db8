/*
 * Runs one export for a context asynchronously, and the run can be cancelled through the token.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services
{
    using System.Threading;
    using System.Threading.Tasks;
    using global::QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
    using global::QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;

    internal interface IExportBavariaSolronorDataService
    {
        /// <summary>
        /// Returns two results at once: a summary, and the summary data that counts exported and
        /// skipped patients and tests.
        /// </summary>
        public Task<(BavariaSolronorDataExchangeSummary, BavariaSolronorDataExchangeSummaryData)>
            ExportAsync(ISolronorDataExchangeContext dataExchangeContext, CancellationToken cancellationToken);
    }
}
