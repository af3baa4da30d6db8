/*
 * Declares the cancellable export step, which returns an export-success flag, a skip-rest flag and
 * a transmission tag string.
 */
using PATH.DataExchange.PRISARIA.England.Contracts.Model;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;

internal interface IProvideS4HTestExportService
{
	Task<(bool exportSuccess, bool skipRestIfOk, string sendTestReportTransmissionTag)> ExportAsync(IS4HDataExchangeContext dataExchangeContext, CancellationToken cancellationToken);
}
