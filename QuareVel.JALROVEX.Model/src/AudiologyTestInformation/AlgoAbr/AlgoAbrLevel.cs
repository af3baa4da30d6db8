/*
 * Screening levels whose integer value equals the number in the name.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr
{
    public enum AlgoAbrLevel
    {
        SRSSM_35dBnHL = 35,
        SRSSM_40dBnHL = 40,
    }
}
