/*
 * Stimulus polarity choices for ABR, numbered 0 to 3 in declaration order.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr
{
    public enum AbrStimulusPolarity
    {
        Positive = 0,
        Negative = 1,
        Alternating = 2,
        AlternatingSeparateTraces = 3
    }
}
