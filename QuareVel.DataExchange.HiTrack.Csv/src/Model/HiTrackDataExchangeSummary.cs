/*
 * Overall outcome level of a HiTrack exchange, returned by import.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Model;

public enum HiTrackDataExchangeSummary
{
    Ok,
    WithProblems,
    WithErrors
}
