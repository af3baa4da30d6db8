/*
 * Tracking consent codes run downward from NoTracking 21507 to FullTracking 21505, with Unknown as
 * 0.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum TrackingConsentType
    {
        Unknown = 0,
        NoTracking = 21507,
        SimpleTracking = 21506,
        FullTracking = 21505
    }
}
