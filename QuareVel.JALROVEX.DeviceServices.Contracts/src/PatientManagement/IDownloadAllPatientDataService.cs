using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;

public interface IDownloadAllPatientDataService
{
    /// <summary>
    /// Downloads the patients and tests stored on the device, together with the raw flash data read.
    /// </summary>
    Task<(bool DownloadSuccessful, IDataExchangeResultSet? DataExchangeResultSet, byte[]? RawFlashData)> TryDownloadAllPatientsAsync(ICommunicationChannelService communicationChannelService,
        AsagDevice asagDevice,
        Guid messagingSourceId,
        CancellationToken cancellationToken);
}
