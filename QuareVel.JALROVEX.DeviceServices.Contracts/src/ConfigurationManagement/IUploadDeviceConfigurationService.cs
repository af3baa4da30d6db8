using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;

public interface IUploadDeviceConfigurationService
{
    /// <summary>
    /// Uploads the configuration data to the device and returns the raw data that was written.
    /// </summary>
    Task<(bool success, byte[]? uploadedRawData)> TryUploadConfigurationDataAsync(ICommunicationChannelService communicationChannelService,
        IDataExchangeResultSet acquiredUploadConfigurationData,
        AsagDevice asagDevice,
        IEnumerable<Guid> deletablePatientIds,
        Guid messageContainerSourceId,
        CancellationToken cancellationToken = default);
}
