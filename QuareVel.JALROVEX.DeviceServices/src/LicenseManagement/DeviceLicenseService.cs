/*
 * Reads the device license by sending the license query command over a caller-supplied channel and
 * deserializing the reply payload into a License entity. Null is returned, rather than an
 * exception, when the command is not performed, the reply is empty, or the reply holds no License.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.LicenseManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.LicenseManagement
{
    internal class DeviceLicenseService : IQueryDeviceLicenseService
    {
        #region Fields

        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly IDeserializeDeviceRawDataService _deviceRawDataDeserializationService;

        #endregion Fields



        #region Constructors

        public DeviceLicenseService
        (
            IDeviceCommandExecutionService deviceCommandExecutionService,
            IDeserializeDeviceRawDataService deviceRawDataDeserializationService
        )
        {
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException("deviceCommandExecutionService");
            _deviceRawDataDeserializationService = deviceRawDataDeserializationService ?? throw new ArgumentNullException("deviceRawDataDeserializationService");
        }

        #endregion Constructors



        #region IQueryDeviceLicenseService implementation
        /// <summary>
        /// Requests the license from the instrument
        /// </summary>
        /// <exception cref="Communication.Common.Services.TransportLayer.CommunicationLayer.Channel.CommunicationChannelException"/>
        public async Task<License> GetLicenseAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
        {
            if (communicationChannelService == null)
                throw new ArgumentNullException("communicationChannelService");

            // The channel is stored on the shared execution service, so it must be set before each
            // ExecuteAsync; the command goes out on whichever channel was assigned last.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

            var checkLicenseCommand = QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommands.GetLicense;

            // The token is handed to the execution service and not checked again here; a run that
            // does not end in the performed state yields null.
            await _deviceCommandExecutionService.ExecuteAsync(checkLicenseCommand, cancellationToken);

            if (checkLicenseCommand.ExecutionState != QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommandState.Performed)
                return null;

            var deviceRawDataPayload = checkLicenseCommand.ReceivedPayloadData.ToArray();

            if (deviceRawDataPayload.Length == 0)
                return null;

            var deviceSettingsResultSet = _deviceRawDataDeserializationService.Deserialize(deviceRawDataPayload);

            // Only the first License entity is used; any further ones in the result set are
            // ignored, and none at all yields null.
            var deviceSettings = deviceSettingsResultSet.GetEntities<License>().FirstOrDefault();

            return deviceSettings;
        }
        #endregion IQueryDeviceLicenseService implementation
    }
}
