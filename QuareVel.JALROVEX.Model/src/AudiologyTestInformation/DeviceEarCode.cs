/*
 * Ear and loudspeaker codes; each Both value is the bitwise OR of its left and right values, e.g.
 * 7|112 = 119 and 5|80 = 85.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation
{
    public enum DeviceEarCode
    {
        LeftEar = 7,
        RightEar = 112,
        BothEars = 119,
        LeftLoudspeaker = 5,
        RightLoudspeaker = 80,
        BothLoudspeakers = 85,
        BothEarsObsolete = 28791,
    }
}
