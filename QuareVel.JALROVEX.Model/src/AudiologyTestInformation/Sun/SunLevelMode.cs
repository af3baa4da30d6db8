/*
 * Level modes; Adaptive is 0 and so is the default value.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Sun
{
    public enum SunLevelMode
    {
        Adaptive =0,
        Fixed =1
    }
}
