/*
 * Deletes flash records on the device by primary identifier, for a single Guid or for a batch, by
 * serializing the identifiers into the payload of a delete command and running it through the
 * command execution service. Both overloads check the channel first and return true without
 * sending when there is nothing to delete. They then assign the channel to the shared execution
 * service before executing. Any exception thrown during serialization or execution becomes false.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Core;

internal class DeleteFlashRecordByIdService : IDeleteDeviceRecordByIdService
{
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
    private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;

    public DeleteFlashRecordByIdService(IDeviceCommandExecutionService deviceCommandExecutionService, ISerializeDeviceRawDataService deviceRawDataSerializationService)
    {
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
        _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
    }

    public async Task<bool> TryDeleteAsync(ICommunicationChannelService communicationChannelService, Guid flashRecordPrimaryIdentifier, CancellationToken cancellationToken)
    {
        if (communicationChannelService == null) throw new ArgumentNullException(nameof(communicationChannelService));
        // Guid.Empty counts as no record, so true is returned and no command is sent. The null
        // channel check runs first, so a null channel throws even in this case.
        if (flashRecordPrimaryIdentifier == Guid.Empty) return true; // nothing to delete
        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;
        
        try
        {
            var deleteBlockByTypeCommand = DeviceCommands.DeleteRecordByPrimaryId;
            // If the serializer returns null, the payload is empty and the command is still sent.
            var payLoad = _deviceRawDataSerializationService.Serialize<Guid>(flashRecordPrimaryIdentifier)?.ToList() ?? new List<byte>();
            deleteBlockByTypeCommand.DeviceRawDataPayLoad = payLoad;
            await _deviceCommandExecutionService.ExecuteAsync(deleteBlockByTypeCommand, cancellationToken);
            
            return deleteBlockByTypeCommand.ExecutionState == DeviceCommandState.Performed;
        }
        catch (Exception)
        {
            // The catch also takes OperationCanceledException, so cancellation shows up as false
            // rather than as a thrown exception.
            return false;
        }
    }

    public async Task<bool> TryDeleteAsync(ICommunicationChannelService communicationChannelService,
        IEnumerable<Guid> flashRecordPrimaryIdentifiers,
        CancellationToken cancellationToken)
    {
        if (communicationChannelService == null) throw new ArgumentNullException(nameof(communicationChannelService));
        // The sequence is materialized once so it is enumerated only a single time. A null
        // sequence throws from ToList outside the try, so that exception reaches the caller.
        var flashRecordPrimaryIdentifierList = flashRecordPrimaryIdentifiers.ToList();
        if (!flashRecordPrimaryIdentifierList.Any()) return true; // nothing to delete
        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

        try
        {
            var deleteBlockByTypeCommand = DeviceCommands.DeleteRecordByPrimaryId;
            // All identifiers go into one payload, so the whole batch is deleted by a single
            // command and yields one result.
            var payLoad = _deviceRawDataSerializationService.Serialize(flashRecordPrimaryIdentifierList)?.ToList() ?? new List<byte>();
            deleteBlockByTypeCommand.DeviceRawDataPayLoad = payLoad;
            await _deviceCommandExecutionService.ExecuteAsync(deleteBlockByTypeCommand, cancellationToken);

            return deleteBlockByTypeCommand.ExecutionState == DeviceCommandState.Performed;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
