/*
 * Asks a connected instrument for its extended information and decides whether it is a supported
 * device type. TryGetAsync binds the given channel to the command execution service and sends the
 * information request, with the local software information as payload when there is any. It then
 * deserializes the reply and takes the first ExtendedInstrumentInformation from it. A supported
 * type yields the information with Success; an unsupported or missing type yields null with
 * Success. Failed commands, empty replies and missing information yield null with InternalError,
 * and cancellation yields null with OperationAbortedByUser. Exceptions are logged and also
 * reported as InternalError.
 */
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Contracts.Services;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.JALROVEX.FlashData.Contracts.Services;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Discovery;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
    internal class DeviceInformationProviderService : IProvideDeviceInformationService
    {
        #region private static readonly fields

        /// <summary>
        /// The logger is shared by all instances and is used only to record exceptions caught in
        /// TryGetAsync.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        #endregion

        #region private readonly fields

        private readonly IProvideApplicationHostInformationService _applicationHostInformationService;
        private readonly IProvideSupportedDeviceTypesService _supportedDeviceTypeProviderService;
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly IDeserializeDeviceRawDataService _deviceDataDeserizaliationService;

        #endregion

        #region constructors and destructor

        public DeviceInformationProviderService([NotNull] IProvideApplicationHostInformationService applicationHostInformationService, 
            [NotNull] IProvideSupportedDeviceTypesService supportedDeviceTypeProviderService, 
            [NotNull] IDeviceCommandExecutionService deviceCommandExecutionService, 
            [NotNull] IDeserializeDeviceRawDataService deviceDataDeserizaliationService)
        {
            if (applicationHostInformationService == null)
            {
                throw new ArgumentNullException(nameof(applicationHostInformationService));
            }

            if (supportedDeviceTypeProviderService == null)
            {
                throw new ArgumentNullException(nameof(supportedDeviceTypeProviderService));
            }

            if (deviceCommandExecutionService == null)
            {
                throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            }

            if (deviceDataDeserizaliationService == null)
            {
                throw new ArgumentNullException(nameof(deviceDataDeserizaliationService));
            }

            _applicationHostInformationService = applicationHostInformationService;
            _supportedDeviceTypeProviderService = supportedDeviceTypeProviderService;
            _deviceCommandExecutionService = deviceCommandExecutionService;
            _deviceDataDeserizaliationService = deviceDataDeserizaliationService;
        }

        #endregion

        #region public methods

        public async Task<Tuple<ExtendedInstrumentInformation, DeviceErrorCode>> TryGetAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
        {
            try
            {
                // The command itself carries no channel, so the channel must be set on the
                // execution service before ExecuteAsync runs.
                _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

                if (!_applicationHostInformationService.TryGetLocalSoftwareInformationRawData(out var rawLocalSoftwareInformation))
                {
                    // it is still possible to request the instrument information, because deserialization of the request
                    // is only required on the instrument itself.
                    rawLocalSoftwareInformation = new byte[0];
                }

                var getDeviceInformationCommand = DeviceCommands.GetInstrumentInformation;

                // Unlike the tone commands, no retransmissions are allowed, so one unanswered
                // request leaves the command unsucceeded and the method returns InternalError.
                getDeviceInformationCommand.FirstAcknowledgeTimeout = 2000;
                getDeviceInformationCommand.MaximumNumberOfPackageRetransmissions = 0;

                // With the empty array from the fallback, Any() is false and no payload is
                // assigned, so the request is sent with whatever payload the command object
                // already holds.
                if (rawLocalSoftwareInformation?.Any() == true)
                {
                    getDeviceInformationCommand.DeviceRawDataPayLoad = rawLocalSoftwareInformation.ToList();
                }

                await _deviceCommandExecutionService.ExecuteAsync(getDeviceInformationCommand, cancellationToken);

                // A failed execution is reported as InternalError rather than the timeout code the
                // tone services use, and this check comes before any cancellation check.
                if (getDeviceInformationCommand.ExecutionState != DeviceCommandState.Succeeded)
                {
                    return new Tuple<ExtendedInstrumentInformation, DeviceErrorCode>(null, DeviceErrorCode.InternalError);
                }

                // An empty reply also counts as InternalError because there is nothing to
                // deserialize.
                var receivedInstrumentRawData = getDeviceInformationCommand.ReceivedPayloadData.ToArray();

                if (!receivedInstrumentRawData.Any())
                {
                    return new Tuple<ExtendedInstrumentInformation, DeviceErrorCode>(null, DeviceErrorCode.InternalError); 
                }

                // Cancellation is checked only after the command succeeded with data; a
                // cancellation that made the command fail has already returned InternalError
                // above.
                if (cancellationToken.IsCancellationRequested)
                {
                    return new Tuple<ExtendedInstrumentInformation, DeviceErrorCode>(null, DeviceErrorCode.OperationAbortedByUser);    
                }

                // The deserializer returns a result set; only its first
                // ExtendedInstrumentInformation entry is used, and any further entries are
                // ignored.
                var instrumentDataResultSet = _deviceDataDeserizaliationService.Deserialize(receivedInstrumentRawData);

                var extendedInstrumentInformation = instrumentDataResultSet.Get<ExtendedInstrumentInformation>().FirstOrDefault();

                // A second check after deserialization, so a cancellation requested during that
                // step is still reported as OperationAbortedByUser.
                if (cancellationToken.IsCancellationRequested)
                {
                    return new Tuple<ExtendedInstrumentInformation, DeviceErrorCode>(null, DeviceErrorCode.OperationAbortedByUser);
                }


                if (extendedInstrumentInformation == null)
                {
                    return new Tuple<ExtendedInstrumentInformation, DeviceErrorCode>(null, DeviceErrorCode.InternalError);
                }

                // The raw DeviceType value is cast to the DeviceType enum and checked against the
                // supported list. An unsupported type gives (null, Success), the same as a reply
                // without a type, so null with Success means no usable instrument rather than an
                // error.
                if (extendedInstrumentInformation.DeviceType.HasValue)
                {
                    var instrumentDeviceType = (DeviceType)extendedInstrumentInformation.DeviceType.Value;

                    if (!_supportedDeviceTypeProviderService.IsSupported(instrumentDeviceType))
                    {
                        return new Tuple<ExtendedInstrumentInformation, DeviceErrorCode>(null, DeviceErrorCode.Success);
                    }
                }
                else
                {
                    return new Tuple<ExtendedInstrumentInformation, DeviceErrorCode>(null, DeviceErrorCode.Success);
                }

                return new Tuple<ExtendedInstrumentInformation, DeviceErrorCode>(extendedInstrumentInformation, DeviceErrorCode.Success);
            }
            catch (Exception ex)
            {
                // Any exception from the execution service or the deserializer ends up here. This
                // includes a cancellation surfacing as an exception, which is returned as
                // InternalError rather than OperationAbortedByUser, so callers never receive the
                // exception itself.
                Logger.Error(ex, "An exception has been raised while trying to get instrument information");

                return new Tuple<ExtendedInstrumentInformation, DeviceErrorCode>(null, DeviceErrorCode.InternalError);
            }
        }

        #endregion
    }
}
