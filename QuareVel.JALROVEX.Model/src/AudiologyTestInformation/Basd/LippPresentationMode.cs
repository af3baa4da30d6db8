/*
 * Lipp presentation modes, numbered 0 to 3 in declaration order.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Basd
{
    public enum LippPresentationMode
    {
        Monaural = 0,
        Binaural = 1,
        Dichotic = 2,
        Interaural = 3,
    }
}
