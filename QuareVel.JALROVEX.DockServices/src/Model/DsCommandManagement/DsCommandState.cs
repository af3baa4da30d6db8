namespace QuareVel.JALROVEX.DockServices.Model.DsCommandManagement;

/// <summary>
/// The service command state.
/// </summary>
public enum DsCommandState
{
    /// <summary>
    /// The command uninitialized/pending state
    /// </summary>
    None = 0x00,

    /// <summary>
    /// The command executed successfully
    /// </summary>
    Successfully = 0x01,

    /// <summary>
    /// Command timed out
    /// </summary>
    TimedOut = 0x0A,

    /// <summary>
    /// Command execution failed
    /// </summary>
    Failed = 0x14,
}
