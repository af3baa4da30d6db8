/*
 * Downloads the data of anonymous patients from a device over a communication channel. The task,
 * annotated NotNull, pairs a DataExchangeResultSet with a DeviceErrorCode describing the outcome.
 */
using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.Infrastructure.Annotations;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.Services.Contracts.PatientManagement
{
    public interface IDownloadAnonymousPatientDataService
    {
        #region methods

        [NotNull]
        Task<Tuple<DataExchangeResultSet, DeviceErrorCode>> DownloadAnonymousPatientsAsync([NotNull] ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken);

        #endregion
    }
}
