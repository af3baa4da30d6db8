/*
 * Sends the SwitchToneGeneratorOff command with a retransmission limit and maps its outcome to a
 * DeviceErrorCode, following the same result rules as the start service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Audiometer
{
    internal class ToneGeneratorStopService
    {
        #region Fields

        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;

        #endregion Fields

        #region Construction

        public ToneGeneratorStopService(IDeviceCommandExecutionService deviceCommandExecutionService)
        {
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
        }

        #endregion Construction


        #region IAudiometerService - IToneGeneratorStopService

        /// <summary>
        /// A null channel throws before any command is sent. Otherwise the command runs once
        /// through the execution service with up to 2 package retransmissions.
        /// </summary>
        public async Task<DeviceErrorCode> StopAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
        {
            if (communicationChannelService == null)
                throw new ArgumentNullException(nameof(communicationChannelService));

            var switchOffCommand = DeviceCommands.SwitchToneGeneratorOff;

            switchOffCommand.MaximumNumberOfPackageRetransmissions = 2;

            await _deviceCommandExecutionService.ExecuteAsync(switchOffCommand, cancellationToken);

            // This is checked after execution, so a requested cancellation wins over the command
            // state and returns OperationCancelled.
            if (cancellationToken.IsCancellationRequested)
                return DeviceErrorCode.OperationCancelled;

            // Only the Performed state yields None; any other state is CommandExecutionError.
            return switchOffCommand.ExecutionState != DeviceCommandState.Performed ? DeviceErrorCode.CommandExecutionError : DeviceErrorCode.None;
        }

        #endregion IAudiometerService - IToneGeneratorStopService
    }
}
