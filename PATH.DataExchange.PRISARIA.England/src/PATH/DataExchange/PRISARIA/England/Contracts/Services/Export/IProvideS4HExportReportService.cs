/*
 * Declares how an export report is built up and rendered. Create starts an S4HTransmissionReport,
 * and each Add method takes a report and returns one, so the result can be passed into the next
 * call. CreateTestResultTransmissionReport then turns the report into a string, using the exchange
 * context.
 */
using QuareVel.AudiologyTestManagement.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.Model.Reports;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;

internal interface IProvideS4HExportReportService
{
    S4HTransmissionReport Create();

    S4HTransmissionReport AddGoodExport(S4HTransmissionReport s4HTransmissionReport, AudiologyTestInformation test, Guid transmissionId);

    /// <summary>
    /// There are two AddBadExport overloads. This one records a failure from an exception and has
    /// an optional transmission id. The next one takes an explicit message category, message and
    /// extra text, and requires the transmission id.
    /// </summary>
    S4HTransmissionReport AddBadExport(
        S4HTransmissionReport s4HTransmissionReport,
        AudiologyTestInformation test,
        Exception exception,
        Guid? transmissionId = null);

    S4HTransmissionReport AddBadExport(
        S4HTransmissionReport s4HTransmissionReport,
        AudiologyTestInformation audiologyTest,
        EspDataExchangeMessageCategory messageCategory,
        string message,
        string additionalText,
        Guid transmissionId);

    S4HTransmissionReport AddSubsequentBadExport(
        S4HTransmissionReport s4HTransmissionReport,
        AudiologyTestInformation audiologyTest,
        string webExceptionText);

    string CreateTestResultTransmissionReport(
        IS4HDataExchangeContext dataExchangeContext,
        S4HTransmissionReport s4HTransmissionReport);
}
