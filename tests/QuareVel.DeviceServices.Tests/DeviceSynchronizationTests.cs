using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.DeviceServices.Tests;

/// <summary>A device synchronization as the device synchronization module (024) starts it.</summary>
public sealed class DeviceSynchronizationTests
{
    [Fact]
    public async Task ASynchronizationWhoseFirmwareUpdateFailsReturnsAFailedResult()
    {
        using var fixture = DeviceDataFixture.Create();
        fixture.Device.Information = fixture.InformationRecord(100);
        fixture.FirmwareUrgentBelow = 101;
        // The installed image reports build 100, not the package's 101: the update counts as failed.
        fixture.WriteFirmwarePackage(101, fixture.InformationRecord(100));
        var messageContainerId = Guid.NewGuid();
        fixture.Get<IMessagingContainerManagerService>().CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerId);
        var context = await fixture.ConnectAsync(messageContainerId);
        var synchronization = fixture.Get<ISynchronizationAsagDeviceService>();
        var steps = new List<AsagDeviceSynchronizationProgressStep>();
        synchronization.ProgressChanged += (_, e) => steps.Add(e.CurrentStep);
        // The module asks first whether the docking station needs an update; the user goes on.
        await synchronization.IsDockingStationUpdateRequiredAsync(context, CancellationToken.None);

        var result = await synchronization.SynchronizeAsync(context, CancellationToken.None);

        Assert.Equal(AsagDeviceSynchronizationProgressStep.RunningUrgentFirmwareUpdate, steps.Last());
        Assert.False(Assert.IsType<QuareVel.Dto.DtoBusinessEntity>(result).IsOperationSuccessful);
    }
}
