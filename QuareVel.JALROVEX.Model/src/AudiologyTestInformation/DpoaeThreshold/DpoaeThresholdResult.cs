/*
 * Short codes in which each skipped-levels or grey variant is its base value with bit 15 set, e.g.
 * 0x8003 is -32765, which is ExtrapolatedResult 3 plus that bit.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold
{
    public enum DpoaeThresholdResult : short
    {
        NotHeard = 0x0001,
        NotExtrapolatedResult = 0x0002,
        ExtrapolatedResult = 0x0003,
        ExtrapolatedWithSkippedLevels = -32765,
        NotExtrapolatedWithSkippedLevels = -32766,
        NotHeardGrey = -32767
    }
}
