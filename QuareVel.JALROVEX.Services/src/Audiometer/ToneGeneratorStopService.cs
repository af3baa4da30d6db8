/*
 * Switches the tone generator off by sending a single device command without payload through the
 * command execution service. The outcome is translated into a DeviceErrorCode in the same way as
 * the start service: cancellation first, then any state other than Succeeded as a timeout,
 * otherwise success.
 */
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Contracts.Services;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.Infrastructure.Annotations;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.Services.Audiometer
{
    public class ToneGeneratorStopService
    {
        #region private readonly fields

        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;

        #endregion

        #region constructors and destructor

        public ToneGeneratorStopService([NotNull] IDeviceCommandExecutionService deviceCommandExecutionService)
        {
            if (deviceCommandExecutionService == null)
            {
                throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            }

            _deviceCommandExecutionService = deviceCommandExecutionService;
        }

        #endregion

        #region public methods

        public async Task<DeviceErrorCode> StopAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
        {
            if (communicationChannelService == null)
            {
                throw new ArgumentNullException(nameof(communicationChannelService));
            }

            // No payload is attached; only the retransmission limit of 2 is set before execution,
            // matching the start command.
            var switchOffCommand = DeviceCommands.SwitchToneGeneratorOff;
            switchOffCommand.MaximumNumberOfPackageRetransmissions = 2;

            await _deviceCommandExecutionService.ExecuteAsync(switchOffCommand, cancellationToken);

            // This check runs after the await and before the state check, so a cancelled token
            // yields OperationAbortedByUser regardless of the command's outcome.
            if (cancellationToken.IsCancellationRequested)
            {
                return DeviceErrorCode.OperationAbortedByUser;
            }

            // Failures of any kind are reported as CommunicationLayerTimeoutError.
            if (switchOffCommand.ExecutionState != DeviceCommandState.Succeeded)
            {
                return DeviceErrorCode.CommunicationLayerTimeoutError;
            }

            return DeviceErrorCode.Success;
        }

        #endregion
    }
}
