/*
 * Character sets numbered 0 to 4, with Latin at 0 as the default value.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Sun
{
    public enum SunCharacterSetId
    {
        Latin = 0,
        Greek =1,
        Farsi = 2,
        Hindi = 3,
        Russian = 4,
    }
}
