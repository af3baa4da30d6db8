using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;

public interface IUploadPatientAndTestService
{
    /// <summary>
    /// Uploads the patient and test data to the device and returns the raw data that was written.
    /// </summary>
    Task<(bool success, byte[] uploadedRawData)> TryUploadPatientAndTestDataAsync(ICommunicationChannelService communicationChannelService,
        IDataExchangeResultSet acquiredUploadConfigurationData,
        AsagDevice asagDevice,
        Guid messageContainerSourceId,
        CancellationToken cancellationToken = default);
}
