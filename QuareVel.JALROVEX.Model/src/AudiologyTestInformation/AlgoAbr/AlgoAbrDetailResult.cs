/*
 * Ear states with implicit values that count up from EAR_STATE_IDLE at 0, so
 * EAR_STATE_LEADS_REVERSED is 10; inserting a member shifts every later value.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr
{
    public enum AlgoAbrDetailResult : int
    {
        EAR_STATE_IDLE = 0,
        EAR_STATE_PAUSE,
        EAR_STATE_TEST,
        EAR_STATE_REFER,
        EAR_STATE_PASS,
        EAR_STATE_MAXTIME,
        EAR_STATE_EXCESSIVE_TEST_TIME,
        EAR_STATE_EXCESSIVE_NOISE,
        EAR_STATE_EXCESSIVE_AMBIENT_NOISE,
        EAR_STATE_EXCESSIVE_BIAS,
        EAR_STATE_LEADS_REVERSED,
    }
}
