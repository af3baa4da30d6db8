/*
 * Queries a device for its instrument information over a caller-supplied channel. It returns the
 * resulting AsagDevice with its synchronization options filled in, or a null device with an error
 * code. TryGetAsync sends the GetInstrumentInformation command and deserializes the reply directly
 * into AsagDevice entities. It checks the device type against the supported types and, when
 * configuration demands it, checks that the device's serial is registered. It then looks up the
 * device license, first in a per-instance cache keyed by serial and otherwise by querying the
 * device, and passes the device and license to the synchronization options service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.LicenseManagement;
using QuareVel.JALROVEX.Kernel.Contracts;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Discovery;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.DeviceManagement
{
    internal class DeviceInformationProviderService : IProvideDeviceInformationService
    {
        private readonly ILogger _logger;
        private readonly IProvideMeckerInformationService _meckerInformationProviderService;
        private readonly IProvideSupportedDeviceTypesService _supportedDeviceTypeProviderService;
        private readonly IQueryDeviceLicenseService _deviceLicenseInformationService;
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly IDeserializeDeviceRawDataService _deviceDataDeserializationService;
        private readonly IConfigureDeviceSynchronizationOptionsService _deviceSyncOptionsConfigurationService;
        private readonly IRegisterInstrumentService<AsagDevice> _deviceRegistrationService;
        /// <summary>
        /// This license cache is keyed by device serial and lives as long as this service instance.
        /// It is filled only for devices with a non-blank serial.
        /// </summary>
        private readonly Dictionary<string, License> _instrumentLicenseDictionary;
        /// <summary>
        /// Holds whether only registered instruments may be returned. The configuration is loaded
        /// on the first access to Value, and the result is reused after that.
        /// </summary>
        private readonly Lazy<bool> _showRegisteredInstrumentsOnly;

        public DeviceInformationProviderService(ILogFactoryService logFactoryService, IProvideMeckerInformationService meckerInformationProviderService,
            IProvideSupportedDeviceTypesService supportedDeviceTypeProviderService, IQueryDeviceLicenseService deviceLicenseInformationService,
            IDeviceCommandExecutionService deviceCommandExecutionService, IDeserializeDeviceRawDataService deviceDataDeserializationService,
            IRegisterInstrumentService<AsagDevice> deviceRegistrationService, IConfigureDeviceSynchronizationOptionsService deviceSyncOptionsConfigurationService,
            ILoadConfigurationService<AlgoCommonSettings> loadDeviceConfigurationService)
        {
            // The log factory is needed only to create the logger, so it is validated separately
            // and not kept.
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            _meckerInformationProviderService = meckerInformationProviderService ?? throw new ArgumentNullException(nameof(meckerInformationProviderService));
            _supportedDeviceTypeProviderService = supportedDeviceTypeProviderService ?? throw new ArgumentNullException(nameof(supportedDeviceTypeProviderService));
            _deviceLicenseInformationService = deviceLicenseInformationService ?? throw new ArgumentNullException(nameof(deviceLicenseInformationService));
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            _deviceDataDeserializationService = deviceDataDeserializationService ?? throw new ArgumentNullException(nameof(deviceDataDeserializationService));
            _deviceSyncOptionsConfigurationService = deviceSyncOptionsConfigurationService ?? throw new ArgumentNullException(nameof(deviceSyncOptionsConfigurationService));
            _deviceRegistrationService = deviceRegistrationService ?? throw new ArgumentNullException(nameof(deviceRegistrationService));
            _logger = logFactoryService.Create(QuareVel.JALROVEX.DeviceServices.Model.Constants.LoggerName);
            _instrumentLicenseDictionary = new Dictionary<string, License>();
            // Deferring the load keeps configuration access out of the constructor. The setting is
            // first read when a call to TryGetAsync gets as far as the registration check.
            _showRegisteredInstrumentsOnly = new Lazy<bool>(() =>
            {
                var config = loadDeviceConfigurationService.Load();
                return config.SynchronizationAvailabilityRule == InstrumentSynchronizationAvailabilityRule.RegisteredInstrumentsOnly;
            });
        }

        public async Task<Tuple<AsagDevice, DeviceErrorCode>> TryGetAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
        {
            try
            {
                // ExecuteAsync receives no channel, so the channel is assigned to the execution
                // service before the command is sent.
                _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;
                var commandPayload = new List<byte>();
                byte[] meckerInformation;
                // The flag says whether mecker information was available. Without it, the command
                // is sent with nothing added to its payload.
                var (getDataResult, data) = _meckerInformationProviderService.Get();
                if (getDataResult)
                    meckerInformation = data;
                else meckerInformation = new byte[0];

                if (meckerInformation.Length != 0) commandPayload.AddRange(meckerInformation);

                var getDeviceInformationCommand = DeviceCommands.GetInstrumentInformation;
                // The command gets one attempt only, with no package retransmissions and 2000 as
                // its first acknowledge timeout.
                getDeviceInformationCommand.FirstAcknowledgeTimeout = 2000;
                getDeviceInformationCommand.MaximumNumberOfPackageRetransmissions = 0;
                // The payload is assigned only when mecker bytes were added. An empty list leaves
                // the command's existing payload in place.
                if (commandPayload.Any())
                    getDeviceInformationCommand.DeviceRawDataPayLoad = commandPayload;

                await _deviceCommandExecutionService.ExecuteAsync(getDeviceInformationCommand, cancellationToken);
                // A command that did not reach Performed is reported as CommunicationError, and so
                // is one that returned an empty payload.
                if (getDeviceInformationCommand.ExecutionState != DeviceCommandState.Performed)
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommunicationError);

                var rawData = getDeviceInformationCommand.ReceivedPayloadData.ToArray();
                if (!rawData.Any())
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommunicationError);

                // Cancellation is checked both before and after deserialization, and is returned
                // as OperationCancelled rather than thrown.
                if (cancellationToken.IsCancellationRequested)
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.OperationCancelled);

                var deserializeResult = await _deviceDataDeserializationService.DeserializeAsync(rawData, cancellationToken);
                // The deserializer yields AsagDevice entities directly, with no flash record
                // conversion step. Only the first entity is used, and an empty result gives null.
                var instrumentInformation = deserializeResult.GetEntities<AsagDevice>().FirstOrDefault();

                if (cancellationToken.IsCancellationRequested)
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.OperationCancelled);

                if (instrumentInformation == null)
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommunicationError);

                // This null check must come before the cast on the next line, which reads
                // DeviceType.Value.
                if (instrumentInformation.DeviceType == null)
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommonError);

                var deviceType = (DeviceType)instrumentInformation.DeviceType.Value;
                if (!_supportedDeviceTypeProviderService.IsSupported(deviceType))
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommonError);

                // Under the RegisteredInstrumentsOnly rule, a blank serial is rejected before
                // IsRegisteredAsync is called, and a serial whose registration lookup is not
                // successful is rejected too. Under any other rule no registration lookup happens.
                if (_showRegisteredInstrumentsOnly?.Value == true
                    && (string.IsNullOrWhiteSpace(instrumentInformation.Serial) || !(await _deviceRegistrationService.IsRegisteredAsync(instrumentInformation.Serial, cancellationToken)).IsOperationSuccessful))
                    return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommonError);

                // A cached license is reused per serial; for example, a second call for the same
                // serial skips the device license query. A null license stored for a serial comes
                // back as null and is queried again on the next call. A blank serial bypasses the
                // cache entirely.
                License instrumentLicense = null;
                if (!string.IsNullOrWhiteSpace(instrumentInformation.Serial))
                    _instrumentLicenseDictionary.TryGetValue(instrumentInformation.Serial, out instrumentLicense);
                if (instrumentLicense == null)
                {
                    // The license query runs over the same channel that was passed to this method.
                    instrumentLicense = await _deviceLicenseInformationService.GetLicenseAsync(communicationChannelService, cancellationToken);
                    if (!string.IsNullOrWhiteSpace(instrumentInformation.Serial))
                        _instrumentLicenseDictionary[instrumentInformation.Serial] = instrumentLicense;
                }

                // Synchronization options depend on both the device data and its license, so they
                // are configured only after the license is resolved. The result is written onto
                // the device that is returned.
                instrumentInformation.DeviceSynchronizationOptions = _deviceSyncOptionsConfigurationService.Configure(instrumentInformation, instrumentLicense);

                // The rejections above return a null device with an error code.
                return new Tuple<AsagDevice, DeviceErrorCode>(instrumentInformation, DeviceErrorCode.None);
            }
            catch (Exception e)
            {
                // Any exception from the exchange, deserialization, registration check or license
                // lookup is logged and mapped to CommunicationError.
                _logger.Error(e, "An exception has been raised while trying to get instrument information");
                return new Tuple<AsagDevice, DeviceErrorCode>(null, DeviceErrorCode.CommunicationError);
            }
        }
    }
}
