/*
 * Lipp test modes, numbered consecutively from Dt at 30 to Iy at 38.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Basd
{
    public enum LippTestMode
    {
        Dt = 30,
        Dl = 31,
        Df = 32,
        DSam = 33,
        Wav = 34,
        BaGa = 35,
        GaKa = 36,
        Ou = 37,
        Iy = 38
    }
}
