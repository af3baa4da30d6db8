/*
 * Sends one Patient to a device over a communication channel and reports the outcome only as a
 * DeviceErrorCode. Both the channel and the patient are annotated as required non-null.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using System.Threading.Tasks;
using System.Threading;
using QuareVel.PatientManagement.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;

namespace QuareVel.JALROVEX.Services.Contracts.PatientManagement
{
    public interface IUploadSinglePatientDataService
    {
        #region methods

        Task<DeviceErrorCode> SendAsync([NotNull] ICommunicationChannelService communicationChannelService,[NotNull]  Patient patient, CancellationToken cancellationToken);

        #endregion
    }
}
