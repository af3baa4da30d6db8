/*
 * Overall synchronization outcomes: 10 and 20 are the successful ones, without and with warnings;
 * 100 to 104 are named as failures, general or for a specific reason; 105 follows them in the same
 * block.
 */
namespace QuareVel.JALROVEX.Model.DeviceSynchronization
{
    public enum JalrovexDeviceSynchronizationSummary
    {
        #pragma warning disable format
        DeviceSynchronizationSuccessfully =             10,
        DeviceSynchronizationSuccessfullyWithWarnings = 20,
        DeviceSynchronizationFailed =                   100,
        DeviceSynchronizationFailedUserLoginRequired =  101, 
        DeviceSynchronizationFailedDeviceTemporarilyNotAvailable = 102,
        DeviceSynchronizationFailedUrgentFirmwareUpdate = 103,
        DeviceSynchronizationFailedFirmwareUpdate =     104,
        DeviceSynchnronizationUrgentFirmwareUpdateAvailablePowerInsufficient = 105,
        #pragma warning restore format
    }
}
