/*
 * Holds the labels for Jewett markers I, III and V, each as a single Roman numeral character.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea
{
    public static class JewettMarkerName
    {
        public static readonly string MarkerI = "Ⅰ";
        public static readonly string MarkerIII = "Ⅲ";
        public static readonly string MarkerV = "Ⅴ";
    }
}
