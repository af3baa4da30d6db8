/*
 * Sends one patient record to a device over a given channel and returns a DeviceErrorCode naming
 * the first failing step, or NoError. After a readiness check, the patient is wrapped in a result
 * set, serialized and appended to the instrument flash. The device is then told to switch to the
 * latest patient and to activate a screen. Each command runs through the injected command
 * execution service, whose channel is set at the start of the call. Each step runs only if the one
 * before it transmitted successfully and the token was not cancelled, and no license is checked on
 * this path.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Contracts.Services;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.JALROVEX.FlashData.Contracts.Services;
using QuareVel.JALROVEX.Services.Contracts.PatientManagement;
using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.Infrastructure.Annotations;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.PatientManagement.Model;
using static QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets.DataExchangeResultSetExtensions;

namespace QuareVel.JALROVEX.Services.PatientManagement
{
    /// <summary>
    /// ASAG <see cref="IUploadSinglePatientDataService"/> implementation.
    /// </summary>
    public class SinglePatientUploadService : IUploadSinglePatientDataService
    {
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly IDeserializeDeviceRawDataService _deviceRawDataDeserializationService;
        private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;

        /// <summary>
        /// Initializes the <see cref="SinglePatientUploadService"/>.
        /// </summary>
        /// <param name="deviceCommandExecutionService">Provides the device command execution service instance. Must not be <c>null</c>.</param>
        /// <param name="deviceRawDataDeserializationService">Provides the implementation of the device raw data deserialization service to be used. Must not be <c>null</c>.</param>
        /// <param name="deviceRawDataSerializationService">Provides the implementation of the device raw data serialization service to be used. Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="deviceCommandExecutionService"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="deviceRawDataDeserializationService"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="deviceRawDataSerializationService"/> is <c>null</c>.</exception>
        public SinglePatientUploadService([NotNull] IDeviceCommandExecutionService deviceCommandExecutionService,
                                          [NotNull] IDeserializeDeviceRawDataService deviceRawDataDeserializationService,
                                          [NotNull] ISerializeDeviceRawDataService deviceRawDataSerializationService)
        {
            if (deviceCommandExecutionService is null) throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            if (deviceRawDataDeserializationService is null) throw new ArgumentNullException(nameof(deviceRawDataDeserializationService));
            if (deviceRawDataSerializationService is null) throw new ArgumentNullException(nameof(deviceRawDataSerializationService));

            _deviceCommandExecutionService = deviceCommandExecutionService;
            _deviceRawDataDeserializationService = deviceRawDataDeserializationService;
            _deviceRawDataSerializationService = deviceRawDataSerializationService;
        }

        /// <summary>
        /// <see cref="IUploadSinglePatientDataService.SendAsync(ICommunicationChannelService, Patient, CancellationToken)"/>
        /// </summary>
        public async Task<DeviceErrorCode> SendAsync(ICommunicationChannelService communicationChannelService, Patient patient,
                                                                                              CancellationToken cancellationToken)
        {
            if (communicationChannelService is null) { throw new ArgumentNullException(nameof(communicationChannelService)); }
            // A null patient raises ArgumentOutOfRangeException, not ArgumentNullException.
            if(patient is null) {  throw new ArgumentOutOfRangeException(nameof(patient)); }

            // Sets, on the shared execution service, the channel that every command below uses.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

            var checkReadinessCommand = DeviceCommands.DeviceReady;
            checkReadinessCommand.MaximumNumberOfPackageRetransmissions = 2;
            await _deviceCommandExecutionService.ExecuteAsync(checkReadinessCommand, cancellationToken);

            // Cancellation is checked before the execution state after each command, so a
            // cancelled call returns Cancelled even if the command completed; commands already
            // sent are not undone here.
            if (cancellationToken.IsCancellationRequested) { return DeviceErrorCode.Cancelled; }
            if (checkReadinessCommand.ExecutionState != DeviceCommandState.TransmissionSuccessful) { return DeviceErrorCode.CommunicationError; }
            // A missing reply list ends the upload as CommunicationError without sending the patient.
            // An empty reply means ready, as the readiness check reads it, so the upload goes on.
            if (checkReadinessCommand.ReceivedPayloadData is null) { return DeviceErrorCode.CommunicationError; }

            byte[] deviceStatusBytes = null;
            // Starts at 0 so an empty or one-byte reply matches no status check and the upload goes on.
            ushort? receivedDeviceStatus = 0;
            if (checkReadinessCommand.ReceivedPayloadData.Count > 1)
            {
                // Takes the last two reply bytes in their original order and reads them with
                // BitConverter, which uses the machine's byte order. For a reply [0x05, 0x01,
                // 0x02] the bytes are [0x01, 0x02], giving 0x0201 = 513 on a little-endian
                // machine. Unlike the download path, no field deserialization is used here.
                deviceStatusBytes = checkReadinessCommand.ReceivedPayloadData.AsEnumerable().Reverse().Take(2).Reverse().ToArray();
                receivedDeviceStatus = BitConverter.ToUInt16(deviceStatusBytes, 0);
            }

            // Only these two status codes stop the upload before anything is written; any other
            // value lets it continue.
            if ((int?)receivedDeviceStatus == (int)LowLevelDeviceStatusCode.BatteryVoltageTooLow) { return DeviceErrorCode.BatteryVoltageTooLowForFlashWrite; }
            if ((int?)receivedDeviceStatus == (int)LowLevelDeviceStatusCode.MemoryFull) { return DeviceErrorCode.MemoryFull; }



            var dataExchangeResultSet = new DataExchangeResultSet();
            // The patient is the only entry in the set, so the serialized payload carries just
            // this record.
            dataExchangeResultSet.TryAddResult(patient);
            var payload = _deviceRawDataSerializationService.Serialize(dataExchangeResultSet);

            var prepareFlashWithPatientCommand = DeviceCommands.AppendToInstrumentFlash;
            // Allows up to two retransmissions, as for the readiness check; the switch and screen
            // commands keep their own limits.
            prepareFlashWithPatientCommand.MaximumNumberOfPackageRetransmissions = 2;
            prepareFlashWithPatientCommand.DeviceRawDataPayLoad = payload is not null ? payload.ToList() : null;

            await _deviceCommandExecutionService.ExecuteAsync(prepareFlashWithPatientCommand, cancellationToken);

            if (cancellationToken.IsCancellationRequested) { return DeviceErrorCode.Cancelled; }
            if (prepareFlashWithPatientCommand.ExecutionState != DeviceCommandState.TransmissionSuccessful) { return DeviceErrorCode.CommunicationError; }

            // Runs only after the append command transmitted successfully.
            var switchToLatestPatientCommand = DeviceCommands.SwitchToLatestPatient;

            await _deviceCommandExecutionService.ExecuteAsync(switchToLatestPatientCommand, cancellationToken);

            if (cancellationToken.IsCancellationRequested) { return DeviceErrorCode.Cancelled; }
            if (switchToLatestPatientCommand.ExecutionState != DeviceCommandState.TransmissionSuccessful) { return DeviceErrorCode.CommunicationError; }

            var activatScreen = DeviceCommands.ActivateScreen;
            // The payload is a serialized ushort 0; if serialization yields null, the payload is
            // null.
            activatScreen.DeviceRawDataPayLoad = _deviceRawDataSerializationService.Serialize<ushort>(0)?.ToList();
            await _deviceCommandExecutionService.ExecuteAsync(activatScreen, cancellationToken);
            if (cancellationToken.IsCancellationRequested) { return DeviceErrorCode.Cancelled; }
            if (activatScreen.ExecutionState != DeviceCommandState.TransmissionSuccessful) { return DeviceErrorCode.CommunicationError; }

            // NoError is returned only after all four commands transmitted successfully without
            // cancellation.
            return DeviceErrorCode.NoError;
        }
    }
}
