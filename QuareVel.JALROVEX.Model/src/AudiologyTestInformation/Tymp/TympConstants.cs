/*
 * Min/max pairs for tympanometry norms: ECV from 0.4 to 2.0, daPa from -100 to 50, and ML from 0.3
 * to 2.0.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp
{
    public static class TympConstants
    {
        public const double TYMP_ECV_NORM_MIN = 0.4;
        public const double TYMP_ECV_NORM_MAX = 2.0;
        public const double TYMP_NORM_DAPA_MIN = -100.0;
        public const double TYMP_NORM_DAPA_MAX = 50.0;
        public const double TYMP_NORM_ML_MIN = 0.3;
        public const double TYMP_NORM_ML_MAX = 2.0;
    }
}
