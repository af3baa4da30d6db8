namespace QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;

/// <summary>
/// Gets the possible verification results for host installation matching.
/// </summary>
public enum ApplicationHostVerificationResult
{
    /// <summary>
    /// The device and host are valid.
    /// </summary>
    Valid,

    /// <summary>
    /// Device is recommended to be exclusively locked.
    /// </summary>
    DeviceLockRecommended,

    /// <summary>
    /// Incompatible application version
    /// </summary>
    ForeignApplication,

    /// <summary>
    /// Different data linking strategy.
    /// </summary>
    DifferentDataLinking,

    /// <summary>
    /// Different database and patient images folder used.
    /// </summary>
    DifferentDataStore,

    /// <summary>
    /// Missing information in HostInformation.
    /// </summary>
    Failure,

    /// <summary>
    /// Device not previously used on this computer
    /// </summary>        
    UnregisteredDevice
}
