/*
 * Stimulus codes; Nbn is declared last, but its value 6 lies below PulsedSin at 7.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta
{
    public enum PtaStimTypes
    {
        Sin = 3,
        Fm = 4,
        PulsedSin = 7,
        Nbn = 6
    }
}
