/*
 * Sends a device the communication options this application wants, built from two configuration
 * sources, and maps the outcome to a DeviceErrorCode. The heartbeat period and the encryption
 * switch are each serialized as a field-numbered ushort and appended to one payload. That payload
 * is attached to the SetCommunicationOptions command only when it is non-empty. The command runs
 * with a 2000 ms first-acknowledge timeout and no retransmissions. Failed maps to
 * CommandExecutionError, Performed to None, and any other state to CommonError, while an exception
 * is logged and reported as CommonError instead of being thrown.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.Core;

internal class SetupCommunicationOptionsService : ISetupCommunicationOptionsService
{
    /// <summary>
    /// Created from the factory under Constants.LoggerName and used only when an exception is
    /// caught.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
    private readonly ILoadConfigurationService<DeviceCommandExecutionConfiguration> _loadDeviceCommandExecutionConfigurationService;
    private readonly ILoadConfigurationService<AsagDeviceSynchronizationSettings> _loadDeviceSynchronizationConfigurationService;
    private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;

    public SetupCommunicationOptionsService(ILogFactoryService logFactoryService,
        IDeviceCommandExecutionService deviceCommandExecutionService,
        ILoadConfigurationService<DeviceCommandExecutionConfiguration> loadDeviceCommandExecutionConfigurationService,
        ILoadConfigurationService<AsagDeviceSynchronizationSettings> loadDeviceSynchronizationConfigurationService,
        ISerializeDeviceRawDataService deviceRawDataSerializationService)
    {
        // The factory is checked on its own because it is used only to create the logger and is
        // not stored.
        if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
        _loadDeviceCommandExecutionConfigurationService = loadDeviceCommandExecutionConfigurationService ?? throw new ArgumentNullException(nameof(loadDeviceCommandExecutionConfigurationService));
        _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
        _loadDeviceSynchronizationConfigurationService = loadDeviceSynchronizationConfigurationService ?? throw new ArgumentNullException(nameof(loadDeviceSynchronizationConfigurationService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public async Task<DeviceErrorCode> ApplyOptionsAsync(ICommunicationChannelService communicationChannelService,
        Guid messageContainerSourceId,
        CancellationToken cancellationToken)
    {
        try
        {
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

            var deviceCommandExecutionConfiguration = _loadDeviceCommandExecutionConfigurationService.Load();
            var synchronizationSettings = _loadDeviceSynchronizationConfigurationService.Load();
            var payloadData = new List<byte>();

            // Milliseconds are turned into seconds as a double: 30000 ms gives 30.0, and 1500 ms
            // gives 1.5, which the ushort cast below truncates to 1. A value of 500 ms passes the
            // check as 0.5 but is sent as 0, and 0 or less leaves the field out.
            var heartbeatTimeoutSec = TimeSpan.FromMilliseconds(deviceCommandExecutionConfiguration.DeviceProcessingHeartbeatMs).TotalSeconds;
            if (heartbeatTimeoutSec > 0)
            {
                var dataRawData = _deviceRawDataSerializationService.Serialize<ushort>(UniqueFieldNumber.UFN_PC_BUSY_PERIOD_S, (ushort)heartbeatTimeoutSec);
                // A zero-length serialization result is skipped so no empty field enters the
                // payload.
                if (dataRawData.Length != 0)
                {
                    payloadData.AddRange(dataRawData);
                }
            }
            if (synchronizationSettings.UseEncryption)
            {
                // Encryption is requested with the value 1; when UseEncryption is false, the field
                // is left out rather than sent as 0.
                var dataRawData = _deviceRawDataSerializationService.Serialize<ushort>(UniqueFieldNumber.UFN_PC_ENCRYPTION, (ushort)1);
                if (dataRawData.Length != 0)
                {
                    payloadData.AddRange(dataRawData);
                }
            }

            var setCommunicationOptionsCommand = DeviceCommands.SetCommunicationOptions;
            // Waits 2000 ms for the first acknowledgement and allows no package retransmissions.
            setCommunicationOptionsCommand.FirstAcknowledgeTimeout = 2000;
            setCommunicationOptionsCommand.MaximumNumberOfPackageRetransmissions = 0;
            // With no fields to send, the command keeps whatever payload DeviceCommands gave it.
            if (payloadData.Any())
            {
                setCommunicationOptionsCommand.DeviceRawDataPayLoad = payloadData;
            }

            await _deviceCommandExecutionService.ExecuteAsync(setCommunicationOptionsCommand, cancellationToken);

            // Failed is checked first so it gets its own code; the switch below only separates
            // Performed from every other state.
            if (setCommunicationOptionsCommand.ExecutionState == DeviceCommandState.Failed)
            {
                return DeviceErrorCode.CommandExecutionError;
            }

            return setCommunicationOptionsCommand.ExecutionState switch
            {
                DeviceCommandState.Performed => DeviceErrorCode.None,
                _ => DeviceErrorCode.CommonError
            };
        }
        catch (Exception e)
        {
            // Exceptions from loading configuration, serializing or executing all end here.
            _logger.Error(e, "An exception has been raised while trying to set instrument communication parameters.");
            return DeviceErrorCode.CommonError;
        }
    }
}
