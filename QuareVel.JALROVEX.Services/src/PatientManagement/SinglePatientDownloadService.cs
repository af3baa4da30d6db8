/*
 * Downloads one patient's data from a device over a given channel by running a fixed sequence of
 * device commands, and returns a result set paired with a DeviceErrorCode. The sequence is:
 * readiness check, license query, preparing flash for the patient ID, then downloading the
 * prepared flash. Each step runs only if the one before it transmitted successfully and the token
 * was not cancelled. Every command goes through the one injected command execution service, whose
 * channel is set at the start of each call. Replies are decoded by the deserialization service,
 * and the final result is a filtered copy built by the patient-related copy service from the
 * patients found in the download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Contracts.Services;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.JALROVEX.FlashData.Contracts.Services;
using QuareVel.JALROVEX.Services.Contracts.PatientManagement;
using QuareVel.DataExchange.Services;
using QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets;
using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.Infrastructure.Annotations;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.PatientManagement
{
    /// <summary>
    /// ASAG <see cref="IDownloadSinglePatientDataService"/> implementation.
    /// </summary>
    public class SinglePatientDownloadService : IDownloadSinglePatientDataService
    {
        /// <summary>
        /// Shared by every command in a call; DownloadPatientAsync assigns its
        /// CommunicationChannelService before the first command, so the channel of the latest call
        /// is the one used.
        /// </summary>
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly IDeserializeDeviceRawDataService _deviceRawDataDeserializationService;
        private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;
        /// <summary>
        /// Builds the returned set, so only data this service copies for the downloaded patient IDs
        /// reaches the caller.
        /// </summary>
        private readonly IProvidePatientRelatedDataExchangeResultSetCopyService _patientRelatedDataCopyService;

        /// <summary>
        /// Initializes the <see cref="SinglePatientDownloadService"/>.
        /// </summary>
        /// <param name="deviceCommandExecutionService">Provides the device command execution service instance. Must not be <c>null</c>.</param>
        /// <param name="deviceRawDataDeserializationService">Provides the implementation of the device raw data deserialization service to be used. Must not be <c>null</c>.</param>
        /// <param name="deviceRawDataSerializationService">Provides the implementation of the device raw data serialization service to be used. Must not be <c>null</c>.</param>
        /// <param name="patientRelatedDataCopyService">Provides the implementation of the <see cref="IProvidePatientRelatedDataExchangeResultSetCopyService"/> to be used. Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="deviceCommandExecutionService"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="deviceRawDataDeserializationService"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="deviceRawDataSerializationService"/> is <c>null</c>.</exception>
        public SinglePatientDownloadService([NotNull] IDeviceCommandExecutionService deviceCommandExecutionService,
                                            [NotNull] IDeserializeDeviceRawDataService deviceRawDataDeserializationService,
                                            [NotNull] ISerializeDeviceRawDataService deviceRawDataSerializationService,
                                            [NotNull] IProvidePatientRelatedDataExchangeResultSetCopyService patientRelatedDataCopyService)
        {
            if (deviceCommandExecutionService is null) throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            if (deviceRawDataDeserializationService is null) throw new ArgumentNullException(nameof(deviceRawDataDeserializationService));
            if (deviceRawDataSerializationService is null) throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
            if (patientRelatedDataCopyService is null) throw new ArgumentNullException(nameof(patientRelatedDataCopyService));

            _deviceCommandExecutionService = deviceCommandExecutionService;
            _deviceRawDataDeserializationService = deviceRawDataDeserializationService;
            _deviceRawDataSerializationService = deviceRawDataSerializationService;

            _patientRelatedDataCopyService = patientRelatedDataCopyService;
        }

        /// <summary>
        /// <see cref="IDownloadSinglePatientDataService.DownloadPatientAsync(ICommunicationChannelService, Guid, CancellationToken)"/>
        /// </summary>
        public async Task<Tuple<DataExchangeResultSet, DeviceErrorCode>> DownloadPatientAsync(ICommunicationChannelService communicationChannelService,
                                                                                              Guid patientId,
                                                                                              CancellationToken cancellationToken)
        {
            if (communicationChannelService is null) { throw new ArgumentNullException(nameof(communicationChannelService)); }
            // An empty Guid is rejected with ArgumentOutOfRangeException before any command
            // reaches the device.
            if(patientId == Guid.Empty) {  throw new ArgumentOutOfRangeException(nameof(patientId)); }

            // Early exits before the license reply return this empty set. Once the license reply
            // is decoded, this variable holds that decoded set, so later failures return the
            // license data rather than an empty set.
            var dataExchangeResultSet = new DataExchangeResultSet();

            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;
            
            var checkReadinessCommand = DeviceCommands.DeviceReady;
            // Allows up to two package retransmissions; the license query below keeps whatever
            // limit the GetLicense command carries.
            checkReadinessCommand.MaximumNumberOfPackageRetransmissions = 2;
            await _deviceCommandExecutionService.ExecuteAsync(checkReadinessCommand, cancellationToken);

            // Cancellation is checked before the execution state, so a command that completed but
            // was cancelled reports Cancelled, not CommunicationError; the same order follows
            // every command.
            if (cancellationToken.IsCancellationRequested) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.Cancelled); }

            if (checkReadinessCommand.ExecutionState != DeviceCommandState.TransmissionSuccessful) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.CommunicationError); }
            // A missing or empty readiness reply ends the call with NoError and a fresh empty set,
            // and no further commands are sent.
            if (checkReadinessCommand.ReceivedPayloadData is null || !checkReadinessCommand.ReceivedPayloadData.Any()) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(new DataExchangeResultSet(), DeviceErrorCode.NoError); }

            // Decodes the operating status field from the reply. Only BatteryVoltageTooLow and
            // MemoryFull stop the download, and any other value lets it go on. For example, a
            // status equal to MemoryFull returns MemoryFull before the license is queried.
            var receivedDeviceStatus = _deviceRawDataDeserializationService.Deserialize<ushort>(UniqueFieldNumbers.InstrumentOperatingStatus, checkReadinessCommand.ReceivedPayloadData.ToArray());
            if((int?)receivedDeviceStatus == (int)LowLevelDeviceStatusCode.BatteryVoltageTooLow) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.BatteryVoltageTooLowForFlashWrite); }
            if ((int?)receivedDeviceStatus == (int)LowLevelDeviceStatusCode.MemoryFull) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.MemoryFull);  }

            var checkLicenseCommand = DeviceCommands.GetLicense;

            await _deviceCommandExecutionService.ExecuteAsync(checkLicenseCommand, cancellationToken);

            if (cancellationToken.IsCancellationRequested) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.Cancelled); }
            if (checkLicenseCommand.ExecutionState != DeviceCommandState.TransmissionSuccessful) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.CommunicationError); }

            var serializedDataExchangeResultSet = checkLicenseCommand.ReceivedPayloadData.ToArray();

            // A reply with zero bytes is reported as DeviceResponseCorrupt rather than as a
            // missing license.
            if (serializedDataExchangeResultSet.Length == 0) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.DeviceResponseCorrupt); }

            dataExchangeResultSet = _deviceRawDataDeserializationService.Deserialize(serializedDataExchangeResultSet);
            // Only the first License in the decoded set is checked; any further ones are ignored.
            var receivedLicense = dataExchangeResultSet.Get<License>().FirstOrDefault();

            if (receivedLicense is null) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.DeviceResponseCorrupt); }
            if (!receivedLicense.HasCommunicationLicense) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.InsufficientLicense); }

            // The serialized patient ID is the payload of the prepare command; if serialization
            // yields null, the payload is null.
            var payload = _deviceRawDataSerializationService.Serialize<Guid>(patientId);

            var prepareFlashWithPatientCommand = DeviceCommands.PrepareFlashForDownload;
            prepareFlashWithPatientCommand.MaximumNumberOfPackageRetransmissions = 2;
            prepareFlashWithPatientCommand.DeviceRawDataPayLoad = payload is not null ? payload.ToList() : null;

            await _deviceCommandExecutionService.ExecuteAsync(prepareFlashWithPatientCommand, cancellationToken);

            if (cancellationToken.IsCancellationRequested) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.Cancelled); }
            if (prepareFlashWithPatientCommand.ExecutionState != DeviceCommandState.TransmissionSuccessful) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.CommunicationError); }

            // The download command runs only after the prepare command transmitted successfully,
            // and the same variable is reused for it.
            prepareFlashWithPatientCommand = DeviceCommands.DownloadPreparedFlash;
            prepareFlashWithPatientCommand.MaximumNumberOfPackageRetransmissions = 2;

            await _deviceCommandExecutionService.ExecuteAsync(prepareFlashWithPatientCommand, cancellationToken);

            if (cancellationToken.IsCancellationRequested) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.Cancelled); }
            if (prepareFlashWithPatientCommand.ExecutionState != DeviceCommandState.TransmissionSuccessful) { return new Tuple<DataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.CommunicationError); }

            var receivedBlob = prepareFlashWithPatientCommand.ReceivedPayloadData?.ToArray();

            // An empty or missing blob leaves the set holding the decoded license reply, which
            // then becomes the source for the patient lookup below.
            if (receivedBlob is not null && receivedBlob.Any()) 
            { 
                dataExchangeResultSet = _deviceRawDataDeserializationService.Deserialize(receivedBlob); 
            }

            var filteredDataExchangeResultSet = new DataExchangeResultSet();

            IEnumerable<Patient> patients = null;
            try
            {
                // The catch treats an InvalidOperationException from Get<Patient> as no patients,
                // so the call still ends with NoError.
                patients = dataExchangeResultSet.Get<Patient>();
            } 
            catch(InvalidOperationException) 
            { /*Patient not included*/}
            var patientIds = patients?.Select(p => p.Id).ToList();
            // With no patient IDs the copy is skipped, and an empty filtered set is returned with
            // NoError.
            if(patientIds != null && patientIds.Any())
            {
                // Copies the data related to the listed patients from the downloaded set into the
                // filtered set; the downloaded set itself is not returned.
                await _patientRelatedDataCopyService.CopyAsync(patientIds, dataExchangeResultSet, filteredDataExchangeResultSet, false, cancellationToken);
            }
            
            // On success the filtered set is returned, never the raw downloaded one, so anything
            // the copy service did not copy is left out of the result.
            return new Tuple<DataExchangeResultSet, DeviceErrorCode>(filteredDataExchangeResultSet, DeviceErrorCode.NoError);
        }
    }
}
