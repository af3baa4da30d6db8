namespace QuareVel.AudiologyTestManagement.Model.Assr
{
    /// <summary>
    /// Defines the type of an <see cref="P:HearingThreshold"/> value of an ASSR test point.
    /// </summary>
    public enum AssrPointResult
    {
        /// <summary>
        /// The test point has empty result (No Test).
        /// </summary>
        Empty = 0,

        /// <summary>
        /// The hearing threshold of the <see cref="AssrPoint" /> value is worse than the stored value in the <see cref="AssrPoint.HearingThreshold" /> field; and it is not masked.
        /// </summary>
        Worsethan = 2561,

        /// <summary>
        /// The hearing threshold of the <see cref="AssrPoint" /> value has been obtained by the ASSR measurement instrument, and has the same quality as the value stored in the <see cref="AssrPoint.HearingThreshold" /> field; and it is not masked.
        /// </summary>
        Simple = 2562,

        /// <summary>
        /// The hearing threshold of the <see cref="AssrPoint" /> value is better than the stored value in the <see cref="AssrPoint.HearingThreshold" /> field; and it is not masked.
        /// </summary>
        BetterEqual = 2564,
        
        /// <summary>
        /// The test point is pass (no referral).
        /// </summary>
        Pass = 13175,

        /// <summary>
        /// The test point is referred to diagnostic.
        /// </summary>
        Referred = 30583,

        /// <summary>
        /// The test point measurment was not performed because the condition (ex. screening frequency) was not fullfilled.
        /// </summary>
        ProbeError = 29555,

        /// <summary>
        /// The test point measurment was aborted.
        /// </summary>
        Abort = 16706,

        /// <summary>
        /// Abort due to calibration error.
        /// </summary>
        CalibrationAbort = 16707,

        /// <summary>
        /// The measurment is incomplet due to calibration error.
        /// </summary>
        CalibrationError = 17221,

        /// <summary>
        /// Abort due to calibration timeout.
        /// </summary>
        CalibrationTimeout = 17236,

        /// <summary>
        /// The measurment is incomplet due to an electrode problem.
        /// </summary>
        ElectrodeLoose = 17740,

        /// <summary>
        /// The measurment is incomplet due to a calibration problem.
        /// </summary>
        CalibrationLeaky = 19526,

        /// <summary>
        /// The measurment is incomplet due to a calibration problem.
        /// </summary>
        CalibrationNoisy = 20035,

        /// <summary>
        /// The measurment is aborted by internal error (not sure).
        /// </summary>
        Unclear = 4350,

        /// <summary>
        /// THe measurment is incomplete by internal error.
        /// </summary>
        Undefined = 30719
    }
}
