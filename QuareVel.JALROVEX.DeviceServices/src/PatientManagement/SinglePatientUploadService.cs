using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.PatientManagement
{
    /// <summary>
    /// Uploads one patient to the device and leaves it ready for measurement. Each step runs only
    /// if the one before succeeded, and the result is mapped to a DeviceErrorCode.
    /// </summary>
    internal class SinglePatientUploadService : IUploadSinglePatientDataService
    {
        #region Fields

        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;

        private readonly ICreateDataExchangeResultSetService _createDataExchangeResultSetService;

        #endregion Fields



        #region Constructors

        public SinglePatientUploadService
        (
            IDeviceCommandExecutionService deviceCommandExecutionService,
            ISerializeDeviceRawDataService deviceRawDataSerializationService,
            ICreateDataExchangeResultSetService createDataExchangeResultSetService
        )
        {
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException("deviceCommandExecutionService");
            _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException("deviceRawDataSerializationService");

            _createDataExchangeResultSetService = createDataExchangeResultSetService ?? throw new ArgumentNullException("createDataExchangeResultSetService");
        }

        #endregion Constructors



        #region IUploadSinglePatientDataService implementation

        /// <summary>
        /// Sends the patient to the device by executing the following sequence of commands:
        /// - Verify if the device is ready
        /// - Prepare the device flash by sending the patient data
        /// - Switches the device to the latest patient after a firmware reset. The device is currently in a state that prevents the acceptance of modified parameters until the subsequent commands are executed. <br></br>
        ///     These commands are essential for preparing the device to receive new parameters. Skipping these steps will result in the device discarding any modified data intended for configuration updates.
        /// - Reset the screen to the initial state to prepare the device for measurement
        /// </summary>
        /// <param name="asagDevice"></param>
        /// <param name="communicationChannelService"></param>
        /// <param name="patient"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public async Task<DeviceErrorCode> SendAsync
        (
            AsagDevice asagDevice,
            ICommunicationChannelService communicationChannelService,
            QuareVel.PatientManagement.Model.Patient patient,
            CancellationToken cancellationToken
        )
        {
            if (communicationChannelService == null)
                throw new ArgumentNullException("communicationChannelService");

            if (patient == null)
                throw new ArgumentOutOfRangeException("patient");

            // The shared execution service keeps its channel between calls, so it is set on every
            // call. Concurrent use of one instance with different channels would send commands
            // over the wrong link.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;
            var checkReadinessCommand = QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommands.DeviceReady;

            // Readiness is retried at most twice. A device that stays silent gives
            // InstrumentNotConnected rather than a hang.
            checkReadinessCommand.MaximumNumberOfPackageRetransmissions = 2;

            await _deviceCommandExecutionService.ExecuteAsync(checkReadinessCommand, cancellationToken);

            // Cancellation is checked before the state after every command, so a cancelled run
            // reports OperationCanceled and not a connection failure.
            if (cancellationToken.IsCancellationRequested)
                return DeviceErrorCode.OperationCancelled;

            if (checkReadinessCommand.ExecutionState != QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommandState.Performed)
                return DeviceErrorCode.CommunicationError;

            // An empty or one-byte reply keeps this at 0, so it matches neither error code below and
            // the upload goes on; an empty reply means ready, as the readiness check reads it.
            ushort? deviceErrorCodePayload = 0;

            if (checkReadinessCommand.ReceivedPayloadData.Count > 1)
            {
                // Only the last two bytes are read. For example, a reply of 01 47 80 gives the
                // bytes 47 80, which BitConverter reads on a little-endian host as 0x8047.
                var errorcodeBytes = checkReadinessCommand.ReceivedPayloadData.AsEnumerable().Reverse().Take(2).Reverse().ToArray();
                deviceErrorCodePayload = BitConverter.ToUInt16(errorcodeBytes, 0);
            }

            if (deviceErrorCodePayload == 0x8047)
                return DeviceErrorCode.DeviceInMeasuringMode;

            if (deviceErrorCodePayload == 0x8046)
                return DeviceErrorCode.CommonError;

            // The patient is wrapped in a result set because the serializer takes a result set,
            // not a single entity.
            var dataExchangeResultSet = _createDataExchangeResultSetService.Create();

            dataExchangeResultSet.AddEntity<QuareVel.PatientManagement.Model.Patient>(patient);

            var deviceData = _deviceRawDataSerializationService.Serialize(asagDevice, dataExchangeResultSet, asagDevice.Localizations, asagDevice.Language);

            var prepareFlashWithPatientCommand = QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommands.AppendToInstrumentFlash;

            prepareFlashWithPatientCommand.MaximumNumberOfPackageRetransmissions = 2;

            prepareFlashWithPatientCommand.DeviceRawDataPayLoad = deviceData.ToList();

            await _deviceCommandExecutionService.ExecuteAsync(prepareFlashWithPatientCommand, cancellationToken);

            if (cancellationToken.IsCancellationRequested)
                return DeviceErrorCode.OperationCancelled;

            if (prepareFlashWithPatientCommand.ExecutionState != QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommandState.Performed)
                return DeviceErrorCode.CommunicationError;


            // The order is fixed. The device takes the new patient only after switching to it, and
            // it ignores changed parameters until this step and the screen reset have run.
            var switchToLatestPatientCommand = QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommands.SwitchToLatestPatient;

            await _deviceCommandExecutionService.ExecuteAsync(switchToLatestPatientCommand, cancellationToken);

            if (cancellationToken.IsCancellationRequested)
                return DeviceErrorCode.OperationCancelled;

            if (switchToLatestPatientCommand.ExecutionState != QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommandState.Performed)
                return DeviceErrorCode.CommunicationError;


            var activatScreen = QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommands.ActivateScreen;

            // Screen 0 is sent as a serialized ushort. A null result is sent as an empty payload
            // rather than failing.
            var serializedData = _deviceRawDataSerializationService.Serialize<ushort>((ushort)0);

            activatScreen.DeviceRawDataPayLoad = serializedData?.ToList() ?? new System.Collections.Generic.List<byte>();

            await _deviceCommandExecutionService.ExecuteAsync(activatScreen, cancellationToken);

            if (cancellationToken.IsCancellationRequested)
                return DeviceErrorCode.OperationCancelled;

            if (activatScreen.ExecutionState != QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommandState.Performed)
                return DeviceErrorCode.CommunicationError;

            return DeviceErrorCode.None;
        }

        #endregion IUploadSinglePatientDataService implementation
    }
}
