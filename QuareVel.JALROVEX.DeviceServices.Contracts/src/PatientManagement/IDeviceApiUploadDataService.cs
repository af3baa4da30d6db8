using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.JALROVEX.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;

/// <summary>
/// Uploads data to the device for the device API; each upload ends with a reboot of the device.
/// </summary>
public interface IDeviceApiUploadDataService
{
    Task<DeviceErrorCode> TryUploadConfigurationAsync(ICommunicationChannelService communicationChannelService, IDataExchangeResultSet dataExchangeResultSet, CancellationToken cancellationToken);

    Task<DeviceErrorCode> TryUploadPatientAndTestAsync(ICommunicationChannelService communicationChannelService, IDataExchangeResultSet dataExchangeResultSet, CancellationToken cancellationToken);
}
