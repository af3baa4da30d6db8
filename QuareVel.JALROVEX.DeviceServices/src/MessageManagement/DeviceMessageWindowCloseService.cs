/*
 * Asks the device to close its message panel by sending the close command through the shared
 * command execution service on a caller-supplied channel, and reports whether the device performed
 * it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.MessageManagement
{
    internal class DeviceMessageWindowCloseService : ICloseDeviceMessageWindowService
    {
        #region Fields

        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;

        #endregion Fields



        #region Constructors

        public DeviceMessageWindowCloseService
        (
            IDeviceCommandExecutionService deviceCommandExecutionService
        )
        {
            // Throws on a null execution service, so TryCloseAsync can use the field without
            // checking it.
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException("deviceCommandExecutionService");
        }

        #endregion Constructors



        #region ICloseDeviceMessageWindowService implementation
        /// <summary>
        /// Request the closing of the message panel
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Communication.Common.Services.TransportLayer.CommunicationLayer.Channel.CommunicationChannelException"/>
        public async Task<bool> TryCloseAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
        {
            // The null check and the channel assignment happen in one step, so a null channel
            // throws before the shared execution service is changed.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService ?? throw new ArgumentNullException("communicationChannelService");

            var closeMessagePanelCommand = QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommands.CloseMessagePanel;

            await _deviceCommandExecutionService.ExecuteAsync(closeMessagePanelCommand, cancellationToken);

            // True only for the performed state; any other outcome of the command yields false
            // instead of an exception.
            return closeMessagePanelCommand.ExecutionState == QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommandState.Performed;
        }
        #endregion ICloseDeviceMessageWindowService implementation
    }
}
