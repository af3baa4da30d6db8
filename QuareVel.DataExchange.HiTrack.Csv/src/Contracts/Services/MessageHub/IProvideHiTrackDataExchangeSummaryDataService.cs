/*
 * Renders HiTrack data exchange summary data as one string.
 */
#region Using Directives

using System;

using QuareVel.DataExchange.HiTrack.Csv.Model;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.MessageHub;

public interface IProvideHiTrackDataExchangeSummaryDataService
{
    String Get(HiTrackDataExchangeSummaryData hiTrackDataExchangeSummaryData);
}
