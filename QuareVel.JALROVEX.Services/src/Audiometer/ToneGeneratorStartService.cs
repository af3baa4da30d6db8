/*
 * Turns on a tone with two frequency and level pairs by sending one device command that carries
 * all four values. StartAsync checks each argument against a fixed range and serializes each value
 * as a ushort through the raw data serializer. It then merges the values into one payload in a
 * fixed order and runs the command through the command execution service. Afterwards it maps
 * cancellation, a failed execution state or success onto a DeviceErrorCode. The command object is
 * configured before execution and read back after it, so the same instance carries both the
 * request and its outcome.
 */
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Contracts.Services;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.JALROVEX.FlashData.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.Infrastructure.Annotations;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Extensions;

namespace QuareVel.JALROVEX.Services.Audiometer
{
    public class ToneGeneratorStartService
    {
        #region private readonly fields

        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;

        #endregion

        #region constructors and destructor

        public ToneGeneratorStartService([NotNull] IDeviceCommandExecutionService deviceCommandExecutionService, [NotNull] ISerializeDeviceRawDataService deviceRawDataSerializationService)
        {
            if (deviceCommandExecutionService == null)
            {
                throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            }

            if (deviceRawDataSerializationService == null)
            {
                throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
            }

            _deviceCommandExecutionService = deviceCommandExecutionService;
            _deviceRawDataSerializationService = deviceRawDataSerializationService;
        }

        #endregion

        #region public methods

        public async Task<DeviceErrorCode> StartAsync(ICommunicationChannelService communicationChannelService, ushort frequency1, ushort level1, ushort frequency2, ushort level2, CancellationToken cancellationToken)
        {
            if (communicationChannelService == null)
            {
                throw new ArgumentNullException(nameof(communicationChannelService));
            }

            // Levels are accepted from 0 to 110 inclusive; for example 110 passes and 111 throws
            // ArgumentOutOfRangeException.
            if (level1 < 0 || level1 > 110)
            {
                throw new ArgumentOutOfRangeException(nameof(level1));
            }

            if (level2 < 0 || level2 > 110)
            {
                throw new ArgumentOutOfRangeException(nameof(level2));
            }

            // Frequencies must lie between 20 and 8000 inclusive; for example 19 or 8001 throw,
            // while 20 and 8000 pass.
            if (frequency1 < 20 || frequency1 > 8000)
            {
                throw new ArgumentOutOfRangeException(nameof(frequency1));
            }

            if (frequency2 < 20 || frequency2 > 8000)
            {
                throw new ArgumentOutOfRangeException(nameof(frequency2));
            }

            // All four values are serialized as ushort, and the second pair is handled before the
            // first.
            var rawDataLevel2 = _deviceRawDataSerializationService.Serialize<ushort>(level2);
            var rawDataLevel1 = _deviceRawDataSerializationService.Serialize<ushort>(level1);
            var rawDataFrequency2 = _deviceRawDataSerializationService.Serialize<ushort>(frequency2);
            var rawDataFrequency1 = _deviceRawDataSerializationService.Serialize<ushort>(frequency1);

            // The payload order is level2, level1, frequency2, frequency1, so reordering these
            // merges changes which value the device reads at each position.
            var serializedParameters = rawDataLevel2.Merge(rawDataLevel1).Merge(rawDataFrequency2).Merge(rawDataFrequency1);

            // The retransmission limit and payload are set on this object before execution, and
            // its ExecutionState is read after ExecuteAsync, so one instance must be used for the
            // whole call.
            var switchOnCommand = DeviceCommands.SetFrequencyAndLevel;
            switchOnCommand.MaximumNumberOfPackageRetransmissions = 2;
            switchOnCommand.DeviceRawDataPayLoad = serializedParameters.ToList();

            await _deviceCommandExecutionService.ExecuteAsync(switchOnCommand, cancellationToken);

            // Cancellation is checked before the execution state, so a cancelled call returns
            // OperationAbortedByUser even if the command also failed.
            if (cancellationToken.IsCancellationRequested)
            {
                return DeviceErrorCode.OperationAbortedByUser;
            }

            // Any state other than Succeeded is reported as a communication timeout, whatever made
            // the command fail.
            if (switchOnCommand.ExecutionState != DeviceCommandState.Succeeded)
            {
                return DeviceErrorCode.CommunicationLayerTimeoutError;
            }

            return DeviceErrorCode.Success;
        }

        #endregion
    }
}
