/*
 * ABR trace arrangement options: the built-in ones are 0 to 3, and the customized ones sit apart
 * at 100 and 101.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr
{
    public enum AbrTraceSortOption
    {
        Chronologically = 0,
        ByStimulusLevel = 1,
        Overlapped = 2,
        WeightedAverage = 3,
        CustomizedAbrTraces = 100,
        CustomizedWeightedAverageTraces = 101,
    }
}
