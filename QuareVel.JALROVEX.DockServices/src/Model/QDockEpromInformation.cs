using System;
using QuareVel.JALROVEX.DockServices.Contracts.Model;

namespace QuareVel.JALROVEX.DockServices.Model;

/// <summary>
/// Immutable after construction; both values are set only through object initializers.
/// </summary>
internal class QDockEpromInformation : IQDockEpromInformation
{
    /// <summary>
    ///     Represents the current version of the system software version date.
    /// </summary>
    public DateTime SystemVersionDate { get; init; }
        
    /// <summary>
    ///     Represents the complete report logo image hash of the system software version.
    /// </summary>
    public string ReportLogoHash { get; init; }
}
