/*
 * Turns the figures of an export run into a single string.
 */
using QuareVel.DataExchange.Oz7.Model.MessageHub;

namespace QuareVel.DataExchange.Oz7.Contracts.Services.MessageHub;

public interface IProvideOz7DataExchangeSummaryDataService
{
  string Get(Oz7DataExchangeSummaryData oz7DataExchangeSummaryData);
}
