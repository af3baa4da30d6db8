/*
 * Declares the contract that turns one local audiology test, together with its transmission id,
 * S4H patient and exchange context, into a single eSPTestResultType export record.
 */
using QuareVel.AudiologyTestManagement.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using QuareVel.DataExchange.PRISARIA.England;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;

internal interface ICreateS4HTestExportRecordService
{
    eSPTestResultType CreateS4HTestExportRecord(Guid s4HTransmissionId, PatientType s4HPatient, AudiologyTestInformation audiologyTestInformation, IS4HDataExchangeContext dataExchangeContext);
}
