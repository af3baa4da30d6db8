/*
 * Runs one export asynchronously from a configuration and a message container source ID, and
 * returns an overall summary code plus, when available, the figures behind it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchange.Oz7.Contracts.Model;
using QuareVel.DataExchange.Oz7.Model.MessageHub;

namespace QuareVel.DataExchange.Oz7.Contracts.Services;

internal interface IProvideOz7ExportService
{
  Task<(Oz7DataExchangeSummary summary, Oz7DataExchangeSummaryData? summaryData)> ExportAsync(
    Oz7ExportConfigurationSetting exportConfiguration,
    Guid messageContainerSourceId, CancellationToken cancellationToken);
}
