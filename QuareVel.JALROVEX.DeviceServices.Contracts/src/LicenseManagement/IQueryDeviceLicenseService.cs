using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.LicenseManagement;

public interface IQueryDeviceLicenseService
{
    /// <summary>
    /// Reads the licence installed on the device.
    /// </summary>
    Task<License> GetLicenseAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken);
}
