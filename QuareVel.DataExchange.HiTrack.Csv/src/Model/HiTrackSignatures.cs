#region Using Directives

using System;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// Signatures of this data exchange's own services.
/// </summary>
public static class HiTrackSignatures
{
    /// <summary>
    /// Key of the risk indicator seeds of the tracking system (JCIH 2017 set).
    /// </summary>
    public static readonly Guid RiskIndicatorsHiTrackJcih2017 = new Guid("6C1B2D4E-8F3A-4B6C-9D2E-1A5F7B3C9E40");
}
