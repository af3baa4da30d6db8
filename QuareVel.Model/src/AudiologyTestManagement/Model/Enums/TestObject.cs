/*
 * Ear selection in which BothEars, 3, equals LeftEar (1) plus RightEar (2).
 */
namespace QuareVel.AudiologyTestManagement.Model.Enums
{
    public enum TestObject : short
    {
        None     = 0,
        LeftEar  = 1,
        RightEar = 2,
        BothEars = 3
    }
}
