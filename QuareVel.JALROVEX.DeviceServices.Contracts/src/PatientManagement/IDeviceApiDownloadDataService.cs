using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;

public interface IDeviceApiDownloadDataService
{
    /// <summary>
    /// Downloads all patient data of the device for the device API.
    /// </summary>
    Task<(DeviceErrorCode, IDataExchangeResultSet)> TryDownloadAllDeviceDataAsync(ICommunicationChannelService communicationChannelService, AsagDevice device, CancellationToken cancellationToken);
}
