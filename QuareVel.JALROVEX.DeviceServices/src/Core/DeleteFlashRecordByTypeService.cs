/*
 * Asks a device, over a channel the caller supplies, to delete flash records of one type and
 * reports success as a bool. The channel is stored on the shared command execution service. The
 * record identifier is serialized as a ushort into the DeleteBlockType command's payload. After
 * the command runs, its execution state decides the result. Exceptions from serialization or
 * execution are turned into false rather than thrown, but a null channel still throws.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Core;

internal class DeleteFlashRecordByTypeService : IDeleteDeviceRecordByTypeService
{
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
    private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;

    public DeleteFlashRecordByTypeService(IDeviceCommandExecutionService deviceCommandExecutionService, ISerializeDeviceRawDataService deviceRawDataSerializationService)
    {
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
        _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
    }

    public async Task<bool> TryDeleteAsync(ICommunicationChannelService communicationChannelService, FlashDataRecordIdentifier flashDataRecordIdentifier, CancellationToken cancellationToken)
    {
        if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));

        // An empty identifier means there is nothing to delete, so the method reports success
        // without contacting the device.
        if (flashDataRecordIdentifier == FlashDataRecordIdentifier.Empty) return true;

        // The execution service holds the channel as state, so it is set here before each command
        // run.
        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

        try
        {
            // delete data type from instrument
            var command = DeviceCommands.DeleteBlockType;
            // The identifier is sent as a ushort; if the serializer returns null, the payload
            // becomes an empty list instead.
            var payloadData = _deviceRawDataSerializationService.Serialize<ushort>((ushort)flashDataRecordIdentifier);
            command.DeviceRawDataPayLoad = payloadData?.ToList() ?? [];

            await _deviceCommandExecutionService.ExecuteAsync(command, cancellationToken);

            // Any state other than Performed gives false, even when no exception was raised.
            return command.ExecutionState == DeviceCommandState.Performed;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
