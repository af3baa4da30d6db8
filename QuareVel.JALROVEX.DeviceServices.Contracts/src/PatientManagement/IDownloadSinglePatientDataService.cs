/*
 * Declares the download of one patient, chosen by Guid, that returns the result set together with
 * a DeviceErrorCode in a Tuple.
 */
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.JALROVEX.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;

public interface IDownloadSinglePatientDataService
{
    Task<Tuple<IDataExchangeResultSet, DeviceErrorCode>> DownloadPatientAsync(ICommunicationChannelService communicationChannelService, Guid patientId, CancellationToken cancellationToken);
}
