namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// Details the outcome of an audiology test.
    /// </summary>
    public enum AudiologyTestResultDetail
    {
        /// <summary>
        /// No test result detail.
        /// </summary>
        Empty = 0,

        /// <summary>
        /// The test passed.
        /// </summary>
        Pass = 13175,

        /// <summary>
        /// The test was referred.
        /// </summary>
        Referred = 30583,

        /// <summary>
        /// A probe error occurred.
        /// </summary>
        ProbeError = 29555,

        /// <summary>
        /// The test was aborted.
        /// </summary>
        Abort = 16706,

        /// <summary>
        /// Abort due to calibration.
        /// </summary>
        CalibrationAbort = 16707,

        /// <summary>
        /// Calibration error.
        /// </summary>
        CalibrationError = 17221,

        /// <summary>
        /// Calibration timeout.
        /// </summary>
        CalibrationTimeout = 17236,

        /// <summary>
        /// An electrode is loose.
        /// </summary>
        ElectrodeLoose = 17740,

        /// <summary>
        /// The calibration detected a leak.
        /// </summary>
        CalibrationLeaky = 19526,

        /// <summary>
        /// The calibration detected noise.
        /// </summary>
        CalibrationNoisy = 20035,

        /// <summary>
        /// The result is unclear.
        /// </summary>
        Unclear = 4350,

        /// <summary>
        /// The result is undefined.
        /// </summary>
        Undefined = 30719
    }
}
