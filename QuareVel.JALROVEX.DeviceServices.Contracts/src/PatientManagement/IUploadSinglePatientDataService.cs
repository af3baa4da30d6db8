/*
 * Declares sending one Patient to a device over a channel. It takes the AsagDevice before the
 * channel and reports the outcome as a DeviceErrorCode.
 */
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.PatientManagement.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;

public interface IUploadSinglePatientDataService
{
    Task<DeviceErrorCode> SendAsync(AsagDevice asagDevice, ICommunicationChannelService communicationChannelService, Patient patient, CancellationToken cancellationToken);
}
