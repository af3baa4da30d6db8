/*
 * Queries a device for its instrument information over a caller-supplied communication channel. It
 * returns either the resulting AsagDevice with DeviceErrorCode.None or a null device with an error
 * code. The constructor stores the collaborators and creates a logger. TryGetAsync then hands the
 * channel to the command execution service, sends the GetInstrumentInformation command,
 * deserializes the reply into DeviceInformationFlashRecord entities and converts them into
 * devices. Only the first converted device is used, and it is rejected unless it reports a device
 * type that the supported device types service accepts. Every failure, including exceptions, ends
 * as a returned error code rather than a thrown exception.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Kernel.Contracts;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Discovery;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.DeviceManagement
{
    internal class DeviceApiInformationProviderService : IProvideDeviceInformationService
    {
        private readonly ILogger _logger;
        private readonly IProvideMeckerInformationService _meckerInformationProviderService;
        private readonly IProvideSupportedDeviceTypesService _supportedDeviceTypeProviderService;
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly IDeserializeDeviceRawDataService _deviceDataDeserializationService;
        private readonly IConvertDeviceInformationService _deviceInformationFlashRecordConverterService;

        public DeviceApiInformationProviderService(ILogFactoryService logFactoryService, IProvideMeckerInformationService meckerInformationProviderService,
            IProvideSupportedDeviceTypesService supportedDeviceTypeProviderService,
            IDeviceCommandExecutionService deviceCommandExecutionService,
            IDeserializeDeviceRawDataService deviceDataDeserializationService,
            IConvertDeviceInformationService deviceInformationDeviceInformationFlashRecordConverterService)
        {
            // The log factory is used only to create the logger, so it is checked on its own and
            // not stored.
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            _meckerInformationProviderService = meckerInformationProviderService ?? throw new ArgumentNullException(nameof(meckerInformationProviderService));
            _supportedDeviceTypeProviderService = supportedDeviceTypeProviderService ?? throw new ArgumentNullException(nameof(supportedDeviceTypeProviderService));
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            _deviceDataDeserializationService = deviceDataDeserializationService ?? throw new ArgumentNullException(nameof(deviceDataDeserializationService));
            _deviceInformationFlashRecordConverterService = deviceInformationDeviceInformationFlashRecordConverterService ??
                                                            throw new ArgumentNullException(nameof(deviceInformationDeviceInformationFlashRecordConverterService));
            _logger = logFactoryService.Create(QuareVel.JALROVEX.DeviceServices.Model.Constants.LoggerName);
        }

        public async Task<Tuple<AsagDevice, DeviceErrorCode>> TryGetAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
        {
            try
            {
                // ExecuteAsync takes no channel argument, so the channel must be set on the
                // execution service before the command runs.
                _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

                byte[] meckerInformation;
                // Item1 reports whether mecker information was available. When it was not, an
                // empty array is used, so the payload step below is skipped.
                var meckerInformationResult = _meckerInformationProviderService.Get();
                if (meckerInformationResult.Item1)
                    meckerInformation = meckerInformationResult.Item2;
                else
                    meckerInformation = new byte[] { };

                var getDeviceInformationCommand = DeviceCommands.GetInstrumentInformation;
                // The command gets a single attempt with no package retransmissions, and 2000 as
                // its first acknowledge timeout.
                getDeviceInformationCommand.FirstAcknowledgeTimeout = 2000;
                getDeviceInformationCommand.MaximumNumberOfPackageRetransmissions = 0;
                // The payload is replaced only when there are bytes to send. Otherwise the command
                // keeps whatever payload it already carries.
                if (meckerInformation != null && meckerInformation.Any())
                    getDeviceInformationCommand.DeviceRawDataPayLoad = meckerInformation.ToList();

                await _deviceCommandExecutionService.ExecuteAsync(getDeviceInformationCommand, cancellationToken);
                // Any execution state other than Performed is reported as CommunicationError.
                if (getDeviceInformationCommand.ExecutionState != DeviceCommandState.Performed)
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommunicationError);

                var rawData = getDeviceInformationCommand.ReceivedPayloadData.ToArray();
                // A performed command with an empty reply is also treated as a communication
                // failure, because there is nothing to deserialize.
                if (!rawData.Any())
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommunicationError);

                // Cancellation is checked after the device exchange and again after conversion. In
                // both places a cancel request becomes OperationCancelled instead of an exception.
                if (cancellationToken.IsCancellationRequested)
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.OperationCancelled);

                var deserializeResult = _deviceDataDeserializationService.Deserialize(rawData);
                var deviceInformationFlashRecord = deserializeResult.GetEntities<DeviceInformationFlashRecord>();
                // The deserialized flash records are converted to AsagDevice objects and only the
                // first is kept. An empty conversion yields null, which is handled below.
                var instrumentInformation = _deviceInformationFlashRecordConverterService.Convert(deviceInformationFlashRecord).FirstOrDefault();

                if (cancellationToken.IsCancellationRequested)
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.OperationCancelled);

                if (instrumentInformation == null)
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommunicationError);
                // A device type that is present but unsupported ends as CommonError, and so does a
                // missing device type. For example, a null DeviceType skips this check and is
                // caught by the next one.
                if (instrumentInformation.DeviceType != null && !_supportedDeviceTypeProviderService.IsSupported((DeviceType) instrumentInformation.DeviceType.Value))
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommonError);
                if (instrumentInformation.DeviceType == null)
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommonError);

                return new Tuple<AsagDevice, DeviceErrorCode>(instrumentInformation, DeviceErrorCode.None);
            }
            catch (Exception e)
            {
                // Any exception is logged and reported as CommunicationError. This includes an
                // OperationCanceledException if one escapes the awaited calls.
                _logger.Error(e, "An exception has been raised while trying to get instrument information");
                return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommunicationError);
            }
        }
    }
}
