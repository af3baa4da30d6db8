/*
 * Declares the tracking contract for a data exchange run, with every call keyed by an
 * IS4HDataExchangeContext. Start and Submit take only that context. The other methods record a
 * test export result, an entity import result, a configuration import result or a plain message
 * against it.
 */
using QuareVel.AudiologyTestManagement.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.Services.Export;
using QuareVel.DataExchange.PRISARIA.England;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;

internal interface ITrackS4HDataExchangeService
{
	void Start(IS4HDataExchangeContext dataExchangeContext);
	void Submit(IS4HDataExchangeContext dataExchangeContext);

	void TrackTestExportSuccessfully(
		IS4HDataExchangeContext dataExchangeContext,
		LocalExportPatientCandidate localExportPatient,
		AudiologyTestInformation localTest,
		eSPTestResults s4HTestRecords,
		Guid s4HTransmissionId);

	/// <summary>
	/// Unlike the success case, the transmission id here is nullable, so a failure can be tracked
	/// without one. The three optional tag data arguments default to null.
	/// </summary>
	void TrackTestExportFailed(
		IS4HDataExchangeContext dataExchangeContext,
		LocalExportPatientCandidate localExportPatient,
		AudiologyTestInformation localTest,
		eSPTestResults s4HTestRecords,
		Guid? s4HTransmissionId,
		string failureDescription,
		Guid? additionalTagDataType = null,
		byte[]? additionalTagData = null,
		Guid? additionalTagDataChecksum = null);

	/// <summary>
	/// T1 is the S4H-side entity and T2 the local entity, and both are limited to reference types.
	/// This lets one signature cover different imported entity kinds.
	/// </summary>
	void TrackImportSuccessfully<T1, T2>(
	   IS4HDataExchangeContext dataExchangeContext,
	   T1 s4HEntity,
	   T2 localEntity,
	   EspDataExchangeMessageCategory messageCategory) where T1 : class where T2 : class;

	void TrackImportFailed<T1, T2>(
		IS4HDataExchangeContext dataExchangeContext,
		T1 s4HEntity,
		T2 localEntity,
		EspDataExchangeMessageCategory messageCategory,
		string failureDescription) where T1 : class where T2 : class;

	/// <summary>
	/// The message is optional and defaults to null, so a category can be tracked on its own.
	/// </summary>
	void TrackMessage(
		IS4HDataExchangeContext dataExchangeContext,
		EspDataExchangeMessageCategory messageCategory,
		string message = null);

	void TrackConfigImportSucessfully(
		IS4HDataExchangeContext dataExchangeContext,
		EspDataExchangeMessageCategory messageCategory,
		Guid? s4HTransmissionId,
		espSyncAllResponse s4HResponse);

	void TrackConfigImportFailed(
		IS4HDataExchangeContext dataExchangeContext,
		EspDataExchangeMessageCategory messageCategory,
		Guid? s4HTransmissionId,
		string failureDescription);
}
