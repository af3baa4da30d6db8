/*
 * Jewett marker mode choices, Abr, ECochG or NoMarkers, valued 0 to 2.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr
{
    public enum JewettMarkerMode
    {
        Abr = 0,
        ECochG = 1,
        NoMarkers = 2,
    }
}
