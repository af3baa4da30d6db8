/*
 * DPOAE minimum level choices coded 0 to 4, where Off is 0 and Minus15 is 4.
 */
namespace QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae
{
    public enum MinLevelValues
    {
        Off   =  0,
        Zero  =  1,
        Minus5 = 2,
        Minus10 =  3,
        Minus15 =  4
    }
}
