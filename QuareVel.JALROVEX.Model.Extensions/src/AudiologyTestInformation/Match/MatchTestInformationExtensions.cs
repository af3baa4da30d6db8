using QuareVel.JALROVEX.Model.AudiologyTestInformation.Match;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Match
{
    /// <summary>
    /// Provides extension methods for <see cref="MatchTestInformation"/>
    /// </summary>
    public static class MatchTestInformationExtensions
    {
        /// <summary>
        /// Determines is test was done in 'fixed' mode.
        /// Otherwise it was 'adaptive' mode.
        /// </summary>
        public static bool IsFixedMode(this MatchTestInformation testInformation)
        {
            if (testInformation == null)
                return false;

            // Fixed = 0, Adaptiv = 1
            return testInformation.TestMode == 0;
        }

        /// <summary>
        /// Determines if the test was done within a noise mode.
        /// </summary>
        public static bool IsNoiseMode(this MatchTestInformation testInformation)
        {
            // Only a noise mode of 0 means no noise; a null record or a null mode counts as noise
            // mode.
            if (testInformation?.NoiseMode == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns threshold, if Noise mode is true, 65 will be subtract
        /// </summary>
        /// <param name="testInformation">The current application domain object</param>
        public static double GetTestedThreshold(this MatchTestInformation testInformation)
        {
            double value = testInformation?.Threshold ?? double.NaN;

            // In noise mode the stored threshold is 65 higher, so 70 becomes 5. A null record
            // gives NaN.
            if (testInformation != null && IsNoiseMode(testInformation))
                value -= 65;

            return value;
        }
    }
}
