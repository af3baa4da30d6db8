/*
 * Speech audiogram symbol codes 0 to 7 in declaration order, followed by speech_no_symbol at 8.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Ust
{
    public enum SpeechAudiogramSymbols
    {
        z_ll = 0,
        z_kl = 1,
        z_ff_o_hg = 2,
        z_ff_m_hg = 3,
        w_ll = 4,
        w_kl = 5,
        w_ff_o_hg = 6,
        w_ff_m_hg = 7,
        speech_no_symbol = 8,
    }
}
