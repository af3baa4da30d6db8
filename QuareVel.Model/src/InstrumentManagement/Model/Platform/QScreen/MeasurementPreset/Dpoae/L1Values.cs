/*
 * DPOAE L1 level choices relative to L2, with Auto as 2.
 */
namespace QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae
{
    public enum L1Values
    {
        L2Plus10 = 0,
        L2Plus5 = 1,
        Auto = 2
    }
}
