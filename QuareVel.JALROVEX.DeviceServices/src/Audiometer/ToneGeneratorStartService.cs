/*
 * Validates a two-tone request, serializes the four values through the raw-data serializer, joins
 * them into one payload and sends it as the SetFrequencyAndLevel device command through the
 * command execution service. Range checks run first and throw before anything is serialized. A
 * null or empty serialization result throws before anything is sent. The command's outcome is
 * mapped to a DeviceErrorCode, and a requested cancellation takes precedence over the command
 * state.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Extensions.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.Audiometer
{
    public class ToneGeneratorStartService
    {
        #region Fields

        /// <summary>
        /// Runs the prepared command on the device; the command's ExecutionState after the call
        /// decides the returned error code.
        /// </summary>
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        /// <summary>
        /// Turns each ushort parameter into the byte sequence placed in the command payload.
        /// </summary>
        private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;
        /// <summary>
        /// Concatenates the serialized parameter byte arrays into one payload.
        /// </summary>
        private readonly IProvideByteArrayExtensionsService _byteArrayService;

        #endregion Fields


        #region Construction

        public ToneGeneratorStartService(
            IDeviceCommandExecutionService deviceCommandExecutionService,
            ISerializeDeviceRawDataService deviceRawDataSerializationService,
            IProvideByteArrayExtensionsService byteArrayService)
        {
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
            _byteArrayService = byteArrayService ?? throw new ArgumentNullException(nameof(byteArrayService));
        }

        #endregion Construction

        #region IAudiometerService - ITonGeneratorStartService

        /// <summary>
        /// Levels are ushort, so they need only an upper bound: 110 passes and 111 throws.
        /// frequency1 must lie in 20..8000, while frequency2 has only the upper bound. So
        /// frequency2 = 0 passes, but frequency1 = 0 throws.
        /// </summary>
        public async Task<DeviceErrorCode> StartAsync(
            ICommunicationChannelService communicationChannelService,
            ushort frequency1,
            ushort level1,
            ushort frequency2,
            ushort level2,
            CancellationToken cancellationToken)
        {
            if (communicationChannelService == null)
                throw new ArgumentNullException(nameof(communicationChannelService));

            if (level1 > 110)
                throw new ArgumentOutOfRangeException(nameof(level1));

            if (level2 > 110)
                throw new ArgumentOutOfRangeException(nameof(level2));

            if (frequency1 < 20 || frequency1 > 8000)
                throw new ArgumentOutOfRangeException(nameof(frequency1));

            if (frequency2 > 8000)
                throw new ArgumentOutOfRangeException(nameof(frequency2));

            var level1RawValue = _deviceRawDataSerializationService.Serialize<ushort>(level2);
            var level2RawValue = _deviceRawDataSerializationService.Serialize<ushort>(level1);

            var frequency1RawValue = _deviceRawDataSerializationService.Serialize<ushort>(frequency2);
            var frequency2RawValue = _deviceRawDataSerializationService.Serialize<ushort>(frequency1);

            // Every serialized value must be non-null and contain at least one byte; otherwise the
            // method throws instead of sending a payload with a missing field.
            var isDataValid = level1RawValue != null && level1RawValue.Any() &&
                              level2RawValue != null && level2RawValue.Any() &&
                              frequency1RawValue != null && frequency1RawValue.Any() &&
                              frequency2RawValue != null && frequency2RawValue.Any();

            if (!isDataValid)
                throw new InvalidOperationException("Invalid device parameter data.");

            // The payload is built by three successive merges in the fixed order level1RawValue,
            // level2RawValue, frequency1RawValue, frequency2RawValue. Changing the merge order
            // changes the field layout in the payload.
            var parameterBytes = _byteArrayService.Merge(level1RawValue, level2RawValue);

            parameterBytes = _byteArrayService.Merge(parameterBytes, frequency1RawValue);
            parameterBytes = _byteArrayService.Merge(parameterBytes, frequency2RawValue);

            var switchOnCommand = DeviceCommands.SetFrequencyAndLevel;

            // The command is sent with at most 2 package retransmissions, and the merged bytes are
            // stored on the command as a list.
            switchOnCommand.MaximumNumberOfPackageRetransmissions = 2;
            switchOnCommand.DeviceRawDataPayLoad = parameterBytes.ToList();

            await _deviceCommandExecutionService.ExecuteAsync(switchOnCommand, cancellationToken);

            // Cancellation is checked after the await returns, so a cancelled token yields
            // OperationCancelled even if the command reached the Performed state.
            if (cancellationToken.IsCancellationRequested)
                return DeviceErrorCode.OperationCancelled;

            // Only the Performed state gives None; any other state maps to CommandExecutionError.
            return switchOnCommand.ExecutionState != DeviceCommandState.Performed ? DeviceErrorCode.CommandExecutionError : DeviceErrorCode.None;
        }

        #endregion IAudiometerService - ITonGeneratorStartService
    }
}
