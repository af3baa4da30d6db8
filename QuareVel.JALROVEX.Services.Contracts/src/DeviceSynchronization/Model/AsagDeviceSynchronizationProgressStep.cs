namespace QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

/// <summary>
/// Gets the device synchronization steps.
/// </summary>
public enum AsagDeviceSynchronizationProgressStep
{
    /// <summary>
    /// None.
    /// </summary>
    None = 0,

    /// <summary>
    /// The preparing synchronization.
    /// </summary>
    PreparingSync = 1,

    /// <summary>
    /// Check the device firmware.
    /// </summary>
    CheckingDeviceFirmware = 2,

    /// <summary>
    /// The running urgent firmware update.
    /// </summary>
    RunningUrgentFirmwareUpdate = 3,

    /// <summary>
    /// The initializing of the communication.
    /// </summary>
    InitializingCommunication = 4,

    /// <summary>
    /// The downloading data.
    /// </summary>
    DownloadingData = 5,

    /// <summary>
    /// The integrating data.
    /// </summary>
    IntegratingData = 6,

    /// <summary>
    /// The sending configuration data.
    /// </summary>
    SendingConfigurationData = 7,

    /// <summary>
    /// The running firmware update.
    /// </summary>
    RunningFirmwareUpdate = 8,

    /// <summary>
    /// The running docking station update.
    /// </summary>
    RunningDockingStationUpdate = 9,

    /// <summary>
    /// The unlocking of the device users.
    /// </summary>
    UnlockingDeviceUsers = 10,

    /// <summary>
    /// Complete the synchronization.
    /// </summary>
    CompletedSync = 11,

    /// <summary>
    /// The cancelling.
    /// </summary>
    Cancelling = 12,
}
