namespace QuareVel.Algo3I.Contracts.Model;

/// <summary>
/// Legacy device types from old ALGO devices.
/// </summary>
public enum OldAlgoDeviceTypes
{
    /// <summary>
    ///     Codevalue is 13926
    /// </summary>
    Algo3I = 13926,
}
