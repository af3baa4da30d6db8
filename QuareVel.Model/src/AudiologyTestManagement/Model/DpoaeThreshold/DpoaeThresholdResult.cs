namespace QuareVel.AudiologyTestManagement.Model.DpoaeThreshold
{
    /// <summary>
    /// Defines the result of a DPOAE Threshold measurement.
    /// </summary>
    public enum DpoaeThresholdResult : short
    {
        /// <summary>
        /// There is no threshold can be shown.
        /// </summary>
        NotHeard = 1,

        /// <summary>
        /// The result has no extrapolated values and all the measured frequencies are out of criteria.
        /// </summary>
        NotExtrapolatedResult = 2,

        /// <summary>
        /// The result has extrapolated values.
        /// </summary>
        ExtrapolatedResult = 3,

        /// <summary>
        /// The result has not extrapolated values and there are frequencies that are out of criteria in the beginning of scale . Such results are called continuous.
        /// </summary>
        NotExtrapolatedWithSkippedLevels = -32766, 

        /// <summary>
        /// The result has extrapolated values and there are frequencies that are out of criteria in the beginning of scale . Such results are called continuous.
        /// </summary>
        ExtrapolatedWithSkippedLevels = -32765, 

        /// <summary>
        /// There is no threshold can be shown and required to be grey.
        /// </summary>
        NotHeardGrey = -32767,
    }
}
