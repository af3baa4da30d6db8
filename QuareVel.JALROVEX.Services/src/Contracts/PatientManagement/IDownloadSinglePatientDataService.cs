/*
 * Downloads one patient, selected by its Guid, from a device over a communication channel. The
 * task, annotated NotNull, pairs a DataExchangeResultSet with a DeviceErrorCode describing the
 * outcome.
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
    public interface IDownloadSinglePatientDataService
    {
        #region methods

        [NotNull]
        Task<Tuple<DataExchangeResultSet, DeviceErrorCode>> DownloadPatientAsync([NotNull] ICommunicationChannelService communicationChannelService, Guid patientId, CancellationToken cancellationToken);

        #endregion
    }
}
