/*
 * Reports the fixed display name "HiTrack Data Linking" for the tracking system.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Customized;

using QuareVel.TrackingManagement.Contracts;

internal class HiTrackCommonTrackingSystemInformationService : IProvideCommonTrackingSystemInformationService
{
    public string GetName()
    {
        return "HiTrack Data Linking";
    }
}
