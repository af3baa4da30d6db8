/*
 * Stimulus kinds with no zero member, so a default value matches neither of them.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic
{
    public enum MagicStimulusType
    {
        Fm = 0x464D,
        Sin = 0x5349
    }
}
