/*
 * Jewett marker states: Removed stands apart at 100 from the sequential values 0 to 2.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr
{
    public enum JewettMarkerState
    {
        Inactive = 0,
        Active = 1,
        ActiveAutoSetByInstrument = 2,
        Removed = 100,
    }
}
