/*
 * A ushort mains frequency setting: 50 Hz is 0, 60 Hz is 1 and Auto is 2.
 */
namespace QuareVel.InstrumentManagement.Model
{
    public enum InstrumentMainsFrequencyConfiguration : ushort
    {
        FiftyHz = 0,
        SixtyHz = 1,
        Auto = 2
    }
}
