/*
 * Runs the ResetUsers device command on a given channel and reports whether the command reached
 * the Performed state. The channel is assigned to the injected command execution service before
 * execution. Any exception from that point on is logged and reported as false.
 */
using QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Logger.Contracts.Services;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.DeviceServices.ConfigurationManagement
{
    internal class UnlockDeviceUsersCommandService : IUnlockDeviceUsersCommandService
    {
        #region Fields

        private readonly Logger.Contracts.Services.ILogger _logger;
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;

        #endregion Fields


        #region Construction

        public UnlockDeviceUsersCommandService(
            ILogFactoryService logFactoryService,
            IDeviceCommandExecutionService deviceCommandExecutionService)
        {

            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Construction


        #region IUnlockDeviceUsersCommandService

        /// <summary>
        /// The null check sits outside the try block, so a missing channel throws
        /// ArgumentNullException to the caller instead of returning false.
        /// </summary>
        public async Task<bool> TryRunUnlockDeviceUsersCommandAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
        {
            if (communicationChannelService == null)
                throw new ArgumentNullException(nameof(communicationChannelService));

            try
            {
                var resetUsersCommand = DeviceCommands.ResetUsers;

                // The channel must be set before ExecuteAsync, because the execution service takes
                // it as a property rather than as a call argument.
                _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

                // Unlike the tone generator services, no retransmission limit is set here and
                // cancellation has no separate result; only the Performed state counts as success.
                await _deviceCommandExecutionService.ExecuteAsync(resetUsersCommand, cancellationToken);

                return resetUsersCommand.ExecutionState == DeviceCommandState.Performed;
            }
            catch (Exception exception)
            {
                // Any exception raised while the command runs becomes false, so callers cannot
                // tell a thrown error from a command that did not perform.
                _logger.Error(exception, $"Error while trying to perform unlock device users command");

                return false;
            }
        }

        #endregion IUnlockDeviceUsersCommandService
    }
}
