/*
 * Downloads only session patients and the data related to them from a device over a channel that
 * the caller supplies. DownloadAnonymousPatientsAsync makes the same readiness and license checks
 * as the all-patient download, then reads the instrument flash at the channel's current speed
 * without changing the baud rate. The patient type detection service chooses session patients from
 * the flash data, and the copy service adds their related data to the result set. Early failures
 * return an error code with an empty set, and exceptions other than cancellation are logged and
 * rethrown.
 */
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Contracts.Services;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.JALROVEX.FlashData.Contracts.Services;
using QuareVel.JALROVEX.Services.Contracts.PatientManagement;

using QuareVel.DataExchange.Services;
using QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets;
using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.PatientManagement.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.Services.PatientManagement
{
    /// <summary>
    /// Service <see cref="AnonymousPatientDataDownloadService"/>.
    /// </summary>
    public class AnonymousPatientDataDownloadService : IDownloadAnonymousPatientDataService
    {
        #region Private static read-only variables

        /// <summary>
        /// The logger to use.
        /// </summary>
        private static readonly ILogger Logger =
            LogFactory.Instance.Create(Log.InstrumentManagement);

        #endregion

        #region Private read-only variables

        /// <summary>
        /// Set to the caller's channel again on each download.
        /// </summary>
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly IDeserializeDeviceRawDataService _deviceRawDataDeserializationService;
        /// <summary>
        /// Decides for each patient whether it belongs in the result.
        /// </summary>
        private readonly IDetectPatientTypeService _patientTypeDetectionService;
        /// <summary>
        /// Adds the data related to the chosen patient ids to the result set.
        /// </summary>
        private readonly IProvidePatientRelatedDataExchangeResultSetCopyService _dataExchangeResultSetCopyService;
        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a new <see cref="AnonymousPatientDataDownloadService"/>.
        /// </summary>
        /// <param name="deviceCommandExecutionService">The device command execution service to use.</param>
        /// <param name="deviceRawDataDeserializationService">The device raw data deserialization service to use.</param>
        /// <param name="patientTypeDetectionService">The patient type detection service to use</param>
        /// <param name="dataExchangeResultSetCopyService">The data exchange result set copy service to use.</param>
        public AnonymousPatientDataDownloadService(
            [NotNull] IDeviceCommandExecutionService deviceCommandExecutionService,
            [NotNull] IDeserializeDeviceRawDataService deviceRawDataDeserializationService,
            [NotNull] IDetectPatientTypeService patientTypeDetectionService,
            [NotNull] IProvidePatientRelatedDataExchangeResultSetCopyService dataExchangeResultSetCopyService)
        {
            // All four dependencies are checked before any field is assigned.
            if (deviceCommandExecutionService == null)
            {
                throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            }

            if (deviceRawDataDeserializationService == null)
            {
                throw new ArgumentNullException(nameof(deviceRawDataDeserializationService));
            }

            if (patientTypeDetectionService == null)
            {
                throw new ArgumentNullException(nameof(patientTypeDetectionService));
            }

            if (dataExchangeResultSetCopyService == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeResultSetCopyService));
            }

            _deviceCommandExecutionService = deviceCommandExecutionService;
            _deviceRawDataDeserializationService = deviceRawDataDeserializationService;
            _patientTypeDetectionService = patientTypeDetectionService;
            _dataExchangeResultSetCopyService = dataExchangeResultSetCopyService;
        }

        #endregion

        #region IDownloadAnonymousPatientDataService implementation

        /// <inheritdoc/>
        public async Task<Tuple<DataExchangeResultSet, DeviceErrorCode>> DownloadAnonymousPatientsAsync(
            ICommunicationChannelService communicationChannelService,
            CancellationToken cancellationToken)
        {
            // Checked outside the try block, so a null channel throws without being logged.
            if (communicationChannelService == null)
            {
                throw new ArgumentNullException(nameof(communicationChannelService));
            }

            DataExchangeResultSet deviceData = new DataExchangeResultSet();
            // All device commands below go over this channel. No speed change is made, so the
            // flash read uses whatever speed the channel already has.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

            try
            {
                // Step one is a readiness check that allows up to two package retransmissions.
                DeviceCommand deviceCommand = DeviceCommands.DeviceReady;
                deviceCommand.MaximumNumberOfPackageRetransmissions = 2;

                await _deviceCommandExecutionService.ExecuteAsync(deviceCommand, cancellationToken);

                if (deviceCommand.ExecutionState != DeviceCommandState.ExecutedSuccessfully)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.ASAG_OperationFailed);
                }

                // A missing or empty reply counts as success with no patients and skips the
                // license and flash reads.
                if ((deviceCommand.ReceivedPayloadData == null) || !deviceCommand.ReceivedPayloadData.Any())
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(new DataExchangeResultSet(), DeviceErrorCode.ASAG_None);
                }

                // A missing ErrorCode field gives null, which matches neither code below, so the
                // download continues. For example, an ErrorCode of Device_WaitsForUserLogin
                // returns that code with an empty set.
                ushort? errorCode = _deviceRawDataDeserializationService.Deserialize<ushort>(
                    UniqueFieldNumbers.ErrorCode,
                    deviceCommand.ReceivedPayloadData.ToArray());

                if (errorCode == (ushort) DeviceErrorCode.ASAG_DeviceInMeasuringMode)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.ASAG_DeviceInMeasuringMode);
                }

                if (errorCode == (ushort) DeviceErrorCode.Device_WaitsForUserLogin)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.Device_WaitsForUserLogin);
                }

                cancellationToken.ThrowIfCancellationRequested();

                // Step two requires that the license exists and grants communication rights. Each
                // failure has its own error code, and no flash read is made.
                deviceCommand = DeviceCommands.GetLicense;

                await _deviceCommandExecutionService.ExecuteAsync(deviceCommand, cancellationToken);

                if (deviceCommand.ExecutionState != DeviceCommandState.ExecutedSuccessfully)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.ASAG_OperationFailed);
                }

                byte[] licensePayload = deviceCommand.ReceivedPayloadData.ToArray();

                if (licensePayload.Length == 0)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.ASAG_InvalidLicense);
                }

                DataExchangeResultSet licenseDataResult = _deviceRawDataDeserializationService.Deserialize(licensePayload);

                // Only the first License found is used.
                License license = licenseDataResult.Get<License>().FirstOrDefault();

                if (license == null)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.ASAG_InvalidLicense);
                }

                if (!license.HasCommunicationLicense)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.ASAG_NoCommunicationLicense);
                }
                
                cancellationToken.ThrowIfCancellationRequested();

                // Step three reads the full instrument flash; if the read fails,
                // ASAG_OperationFailed is returned.
                deviceCommand = DeviceCommands.GetInstrumentFlash;
                deviceCommand.MaximumNumberOfPackageRetransmissions = 2;

                await _deviceCommandExecutionService.ExecuteAsync(deviceCommand, cancellationToken);

                if (deviceCommand.ExecutionState != DeviceCommandState.ExecutedSuccessfully)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.ASAG_OperationFailed);
                }

                // A null payload leaves deviceData as the empty set created earlier.
                byte[] deviceRawData = deviceCommand.ReceivedPayloadData?.ToArray();

                if (deviceRawData != null)
                {
                    deviceData = _deviceRawDataDeserializationService.Deserialize(deviceRawData);
                }

                cancellationToken.ThrowIfCancellationRequested();

                // A fresh set receives only the selected patients and the data copied for them;
                // the rest of the flash content is not returned.
                DataExchangeResultSet filteredDataExchangeResultSet = new DataExchangeResultSet();

                IEnumerable<QuareVel.PatientManagement.Model.Patient> devicePatients = deviceData.Get<QuareVel.PatientManagement.Model.Patient>();

                // Patients are tested in parallel, so the order in which they are added to the
                // filtered set is not fixed. For example, three device patients of which two are
                // session patients leave those two in the set.
                Parallel.ForEach(
                    devicePatients,
                    p =>
                    {
                        if (_patientTypeDetectionService.IsSessionPatient(p))
                        {
                            filteredDataExchangeResultSet.TryAddResult(p);
                        }
                    });

                // Ids are read back from the filtered set, so related data is copied only for
                // session patients.
                List<Guid> patientIds = filteredDataExchangeResultSet
                    .Get<QuareVel.PatientManagement.Model.Patient>()
                    .Select(p => p.Id)
                    .ToList();

                // Unlike the all-patient download, the copy runs even when the id list is empty.
                await _dataExchangeResultSetCopyService.CopyAsync(
                    patientIds,
                    deviceData,
                    filteredDataExchangeResultSet,
                    false,
                    cancellationToken);

                // A cancellation that arrives after the copy discards the result.
                cancellationToken.ThrowIfCancellationRequested();

                return new Tuple<DataExchangeResultSet, DeviceErrorCode>(filteredDataExchangeResultSet, DeviceErrorCode.ASAG_None);
            }
            catch (Exception e) when (!(e is OperationCanceledException))
            {
                // OperationCanceledException does not match the filter and propagates without
                // being logged; other exceptions are logged and rethrown. No finally block resets
                // the speed here because this method never changes it.
                Logger.Error(e, $"Failure while download session patient data from device.");

                throw;
            }
        }

        #endregion
    }
}
