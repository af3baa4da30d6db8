using QuareVel.Extensions;

namespace QuareVel.AudiologyTestManagement.Model.Tymp
{
    /// <summary>
    /// Normal ranges used for tympanometry results.
    /// </summary>
    public static class TympConstants
    {
        /// <summary>
        /// The 220Hz ECV normal range minimal size.
        /// </summary>
        public const double TYMP_ECV_NORM_MIN = 0.4;

        /// <summary>
        /// The 220Hz ECV normal range max size.
        /// </summary>
        public const double TYMP_ECV_NORM_MAX = 2.0;

        /// <summary>
        /// The dapa nomal minimal value.
        /// </summary>
        public const double TYMP_NORM_DAPA_MIN = -100.0;

        /// <summary>
        /// The dapa nomal maximal value.
        /// </summary>
        public const double TYMP_NORM_DAPA_MAX = 50.0;

        /// <summary>
        /// Minimal 220Hz ML normal range
        /// </summary>
        public const double TYMP_NORM_ML_MIN = 0.3;

        /// <summary>
        /// Maximal 220Hz ML normal range
        /// </summary>
        public const double TYMP_NORM_ML_MAX = 2.0;
    }
}
