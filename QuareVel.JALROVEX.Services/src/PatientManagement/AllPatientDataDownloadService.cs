/*
 * Downloads every patient and the data related to them from a device over a communication channel
 * that the caller supplies. DownloadAllPatientsAsync sends a fixed sequence of commands through
 * the injected execution service: check that the device is ready, read and validate the license,
 * raise the baud rate, read the instrument flash, lower the baud rate, then copy the patients and
 * their related data into a fresh result set. A failed step returns a device error code with an
 * empty set instead of throwing. Exceptions other than cancellation are logged and rethrown, and
 * the finally block leaves the channel at minimum speed on every exit.
 */
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Contracts.Services;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.JALROVEX.FlashData.Contracts.Services;
using QuareVel.JALROVEX.Services.Contracts.PatientManagement;

using QuareVel.DataExchange.Services;
using QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets;
using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.Services.PatientManagement
{
    /// <summary>
    /// Service <see cref="AllPatientDataDownloadService"/>.
    /// </summary>
    public class AllPatientDataDownloadService : IDownloadAllPatientDataService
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
        /// Sends each device command over the channel held in its CommunicationChannelService
        /// property, which the download method sets again on each call.
        /// </summary>
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        /// <summary>
        /// Turns received payload bytes into either one typed field or a whole result set.
        /// </summary>
        private readonly IDeserializeDeviceRawDataService _deviceRawDataDeserializationService;
        /// <summary>
        /// Serializes the speed value that is sent with each SetBaudRate command.
        /// </summary>
        private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;
        /// <summary>
        /// Copies patients and their related data from the full device set into the set that is
        /// returned.
        /// </summary>
        private readonly IProvidePatientRelatedDataExchangeResultSetCopyService _patientRelatedDataCopyService;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a new <see cref="AllPatientDataDownloadService"/>.
        /// </summary>
        /// <param name="deviceCommandExecutionService">The device command execution service to use.</param>
        /// <param name="deviceRawDataDeserializationService">The device raw data deserialization service to use.</param>
        /// <param name="deviceRawDataSerializationService">The device raw data serialization service to use.</param>
        /// <param name="patientRelatedDataCopyService">The patient related data copy service to use.</param>
        public AllPatientDataDownloadService(
            [NotNull] IDeviceCommandExecutionService deviceCommandExecutionService,
            [NotNull] IDeserializeDeviceRawDataService deviceRawDataDeserializationService,
            [NotNull] ISerializeDeviceRawDataService deviceRawDataSerializationService,
            [NotNull] IProvidePatientRelatedDataExchangeResultSetCopyService patientRelatedDataCopyService)
        {
            // Every dependency is checked before any field is assigned, so a partly initialised
            // instance is never created.
            if (deviceCommandExecutionService == null)
            {
                throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            }

            if (deviceRawDataDeserializationService == null)
            {
                throw new ArgumentNullException(nameof(deviceRawDataDeserializationService));
            }

            if (deviceRawDataSerializationService == null)
            {
                throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
            }

            if (patientRelatedDataCopyService == null)
            {
                throw new ArgumentNullException(nameof(patientRelatedDataCopyService));
            }

            _deviceCommandExecutionService = deviceCommandExecutionService;
            _deviceRawDataDeserializationService = deviceRawDataDeserializationService;
            _deviceRawDataSerializationService = deviceRawDataSerializationService;
            _patientRelatedDataCopyService = patientRelatedDataCopyService;
        }

        #endregion

        #region IDownloadAllPatientDataService implementation

        /// <inheritdoc/>
        public async Task<Tuple<DataExchangeResultSet, DeviceErrorCode>> DownloadAllPatientsAsync(
            ICommunicationChannelService communicationChannelService,
            CancellationToken cancellationToken)
        {
            // The channel is checked outside the try block, so a null argument throws without
            // being logged and without the finally block touching the speed.
            if (communicationChannelService == null)
            {
                throw new ArgumentNullException(nameof(communicationChannelService));
            }
            
            // deviceData stays empty until the flash read succeeds, so every earlier failure
            // returns an empty set together with its error code.
            DataExchangeResultSet deviceData = new DataExchangeResultSet();
            // Assigning the channel to the shared execution service sends all the commands below
            // over this channel.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

            try
            {
                // Step one asks whether the device is ready; the reply may carry an error code
                // that stops the download.
                DeviceCommand deviceCommand = DeviceCommands.DeviceReady;
                // Allows up to two package retransmissions for this command; the flash read below
                // sets the same limit.
                deviceCommand.MaximumNumberOfPackageRetransmissions = 2;

                await _deviceCommandExecutionService.ExecuteAsync(deviceCommand, cancellationToken);

                // A failed command is reported as ASAG_OperationFailed instead of being thrown.
                if (deviceCommand.ExecutionState != DeviceCommandState.ExecutedSuccessfully)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.ASAG_OperationFailed);
                }

                // A missing or empty ready reply counts as success with no data: the method
                // returns ASAG_None and an empty set without reading the license or the flash.
                if ((deviceCommand.ReceivedPayloadData == null) || !deviceCommand.ReceivedPayloadData.Any())
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(new DataExchangeResultSet(), DeviceErrorCode.ASAG_None);
                }

                // Reads only the ErrorCode field from the reply. When that field is absent the
                // nullable result is null, both comparisons below are false, and the download
                // continues.
                ushort? errorCode = _deviceRawDataDeserializationService.Deserialize<ushort>(
                    UniqueFieldNumbers.ErrorCode,
                    deviceCommand.ReceivedPayloadData.ToArray());

                // For example, a reply whose ErrorCode equals ASAG_DeviceInMeasuringMode stops the
                // download here, and that same code is returned with an empty set.
                if (errorCode == (ushort) DeviceErrorCode.ASAG_DeviceInMeasuringMode)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.ASAG_DeviceInMeasuringMode);
                }

                if (errorCode == (ushort) DeviceErrorCode.Device_WaitsForUserLogin)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.Device_WaitsForUserLogin);
                }

                // Cancellation is checked between steps so that a cancelled download stops before
                // the next device command; the OperationCanceledException it throws is not logged
                // by the catch block.
                cancellationToken.ThrowIfCancellationRequested();

                // Step two reads the license. An empty payload, no License object, or a license
                // without communication rights each end the download with a code of their own.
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

                // Only the first License in the deserialized set is considered.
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

                // Step three asks the device to switch to maximum speed before the large flash
                // read.
                deviceCommand = DeviceCommands.SetBaudRate;
                deviceCommand.DeviceRawDataPayLoad =
                    _deviceRawDataSerializationService.Serialize<uint>((uint) CommunicationSpeedType.MaximumCommunicationSpeed)?.ToList();

                await _deviceCommandExecutionService.ExecuteAsync(deviceCommand, cancellationToken);

                // The channel is switched to maximum speed before the command result is checked,
                // and is dropped back to minimum if the command failed; a failed speed change does
                // not stop the download.
                communicationChannelService.Speed = CommunicationSpeedType.MaximumCommunicationSpeed;

                if (deviceCommand.ExecutionState != DeviceCommandState.ExecutedSuccessfully)
                {
                    communicationChannelService.Speed = CommunicationSpeedType.MinimumCommunicationSpeed;
                }

                cancellationToken.ThrowIfCancellationRequested();

                // Step four reads the whole instrument flash, whose deserialized content supplies
                // the patients and their related data.
                deviceCommand = DeviceCommands.GetInstrumentFlash;
                deviceCommand.MaximumNumberOfPackageRetransmissions = 2;

                await _deviceCommandExecutionService.ExecuteAsync(deviceCommand, cancellationToken);

                if (deviceCommand.ExecutionState != DeviceCommandState.ExecutedSuccessfully)
                {
                    return new Tuple<DataExchangeResultSet, DeviceErrorCode>(deviceData, DeviceErrorCode.ASAG_OperationFailed);
                }

                // A null payload leaves deviceData as the empty set, so the method ends with an
                // empty result and ASAG_None.
                byte[] deviceRawData = deviceCommand.ReceivedPayloadData?.ToArray();

                if (deviceRawData != null)
                {
                    deviceData = _deviceRawDataDeserializationService.Deserialize(deviceRawData);
                }

                cancellationToken.ThrowIfCancellationRequested();

                // Step five runs only when the speed was raised: it tells the device to return to
                // minimum speed and sets the channel to match. The result of this command is not
                // checked.
                if (communicationChannelService.Speed == CommunicationSpeedType.MaximumCommunicationSpeed)
                {
                    deviceCommand = DeviceCommands.SetBaudRate;
                    deviceCommand.DeviceRawDataPayLoad =
                        _deviceRawDataSerializationService.Serialize<uint>((uint) CommunicationSpeedType.MinimumCommunicationSpeed)?.ToList();

                    await _deviceCommandExecutionService.ExecuteAsync(deviceCommand, cancellationToken);

                    communicationChannelService.Speed = CommunicationSpeedType.MinimumCommunicationSpeed;

                    cancellationToken.ThrowIfCancellationRequested();
                }

                // The returned set starts empty, so the caller receives only the patients and the
                // data copied for them, not everything deserialized from the flash.
                DataExchangeResultSet filteredDataExchangeResultSet = new DataExchangeResultSet();

                IEnumerable<QuareVel.PatientManagement.Model.Patient> devicePatients = deviceData.Get<QuareVel.PatientManagement.Model.Patient>();
                // The null-conditional prevents a null patient sequence from throwing. The ids of
                // every device patient are collected, with no filtering by patient type.
                List<Guid> devicePatientIds = devicePatients?.Select(p => p.Id).ToList();

                // With no patients the copy is skipped, and an empty set is returned with
                // ASAG_None.
                if ((devicePatientIds != null) && devicePatientIds.Any())
                {
                    await _patientRelatedDataCopyService.CopyAsync(
                        devicePatientIds,
                        deviceData,
                        filteredDataExchangeResultSet,
                        false,
                        cancellationToken);
                }

                // A cancellation that arrives after the copy still discards the result instead of
                // returning it.
                cancellationToken.ThrowIfCancellationRequested();

                return new Tuple<DataExchangeResultSet, DeviceErrorCode>(filteredDataExchangeResultSet, DeviceErrorCode.ASAG_None);
            }
            catch (Exception e) when (!(e is OperationCanceledException))
            {
                // Cancellation exceptions do not match the filter and propagate without being
                // logged; any other exception is logged here and rethrown unchanged.
                Logger.Error(e, $"Failure while download session patient data from device.");

                throw;
            }
            finally
            {
                // This runs on every exit, including early returns made before the speed was
                // raised and exceptions, so the channel is always left at minimum speed. It
                // changes only the local channel, not the device.
                if (communicationChannelService.Speed != CommunicationSpeedType.MinimumCommunicationSpeed)
                {
                    communicationChannelService.Speed = CommunicationSpeedType.MinimumCommunicationSpeed;
                }
            }
        }

        #endregion
    }
}
