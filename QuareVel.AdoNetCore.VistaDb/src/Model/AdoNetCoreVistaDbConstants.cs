namespace QuareVel.AdoNetCore.VistaDb.Model;

/// <summary>
/// Constant values to use within this assembly.
/// </summary>
internal class AdoNetCoreVistaDbConstants
{
    /// <summary>
    /// The logger name for this assembly.
    /// </summary>
    public static readonly string LoggerName = "AdoNetCore.VistaDB";
}
