/*
 * Shows a text message on the device by converting the string into flash data bytes and sending
 * them as the payload of the display command through the shared command execution service. The
 * result is true when the device performed the command and false otherwise.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.DataExchange.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.MessageManagement
{
    internal class DeviceMessageDisplayService :
        IDisplayDeviceMessageService
    {
        #region Fields

        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;

        /// <summary>
        /// Converts the PC-side message string into the byte payload sent with the display command.
        /// </summary>
        private readonly IConvertPcToFlashDataValueService _convertPcFlashDataValueService;

        #endregion Fields



        #region Constructors

        public DeviceMessageDisplayService
        (
            IDeviceCommandExecutionService deviceCommandExecutionService,
            IConvertPcToFlashDataValueService convertPcFlashDataValueService
        )
        {
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException("deviceCommandExecutionService");
            _convertPcFlashDataValueService = convertPcFlashDataValueService ?? throw new ArgumentNullException("convertPcFlashDataValueService");
        }

        #endregion Constructors



        #region IDisplayDeviceMessageService implementation
        /// <summary>
        /// Request the displaying of the message in a certain dedicated area of the device
        /// </summary>
        /// <param name="communicationChannelService"></param>
        /// <param name="message">the message which should be displayed within the device</param>
        /// <exception cref="Communication.Common.Services.TransportLayer.CommunicationLayer.Channel.CommunicationChannelException"/>
        public async Task<bool> TryDisplayMessageAsync(ICommunicationChannelService communicationChannelService, string message, CancellationToken cancellationToken)
        {
            if (communicationChannelService == null)
                throw new ArgumentNullException(nameof(communicationChannelService));

            // A null, empty or whitespace message counts as displayed: true is returned before the
            // channel is assigned or any command is sent.
            if (string.IsNullOrWhiteSpace(message))
                return true;

            // Must be set before ExecuteAsync, since the execution service sends over whichever
            // channel this property holds.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

            var showMessageCommand = QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommands.DisplayMessage;

            // A null conversion result becomes an empty payload, so the command is still sent,
            // just without text.
            showMessageCommand.DeviceRawDataPayLoad = _convertPcFlashDataValueService.GetByteArray(DataExchangeDataType.String, message)?.ToList() ?? new System.Collections.Generic.List<byte>();

            await _deviceCommandExecutionService.ExecuteAsync(showMessageCommand, cancellationToken);

            // Any state other than performed returns false; no exception is raised for it here.
            if (showMessageCommand.ExecutionState != QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommandState.Performed)
                return false;

            return true;
        }


        #endregion IDisplayDeviceMessageService implementation
    }
}
