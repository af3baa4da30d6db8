/*
 * Sets a connected device's clock to the current time. It binds the injected command executor to
 * the given channel, serializes the provider's current time under the instrument date-time field
 * number into a SetDateTime command, runs it, and returns whether the device acknowledged. The
 * channel must be bound before ExecuteAsync runs.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.DeviceManagement;

/// <summary>
/// Sets the device clock to the current time from the date-time service.
/// </summary>
internal class SetDeviceDateTimeService : ISetDeviceDateTimeService
{
    /// <summary>
    /// The executor's channel property is overwritten on every call, so a command goes to whichever
    /// channel was assigned last.
    /// </summary>
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;

    public SetDeviceDateTimeService(IDeviceCommandExecutionService deviceCommandExecutionService, ISerializeDeviceRawDataService deviceRawDataSerializationService, IProvideDateTimeInformation dateTimeInformationService)
    {
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
        _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
    }

    /// <summary>
    /// Returns false on any failure except cancellation, which is passed on to the caller.
    /// </summary>
    public async Task<bool> TrySetCurrentDateTimeAsync(ICommunicationChannelService communicationChannel, CancellationToken cancellationToken)
    {
        // A null channel throws before the executor is touched, so its previous channel binding
        // stays as it was.
        if (communicationChannel == null) throw new ArgumentNullException(nameof(communicationChannel));
        _deviceCommandExecutionService.CommunicationChannelService = communicationChannel;
        
        try
        {
            var setDateTimeCommand = DeviceCommands.SetDateTime;
            // The time is read once, when the payload is built, so any delay in sending the
            // command is not included.
            var dateTimePayLoad = _deviceRawDataSerializationService.Serialize<DateTime>(UniqueFieldNumber.InstrumentDateTime, _dateTimeInformationService.Now);
            // A null serializer result is not replaced here as in the delete service; ToList then
            // throws, and the catch turns that into false.
            setDateTimeCommand.DeviceRawDataPayLoad = dateTimePayLoad.ToList();
            await _deviceCommandExecutionService.ExecuteAsync(setDateTimeCommand, cancellationToken);
            // Any state other than Performed gives false without throwing.
            return setDateTimeCommand.ExecutionState == DeviceCommandState.Performed;
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            // Serializer, time-provider and executor failures all end here, so the caller cannot
            // tell them from a refused command.
            return false;
        }
    }
}
