namespace QuareVel.AudiologyTestManagement.Model.Assr
{
    /// <summary>
    /// Defines the type of an <see cref="P:HearingThreshold"/> value of an ASSR test point.
    /// </summary>
    [System.Obsolete("Normally AssrPointResult should be used. Is this really the enum you want to use?", true)]
    public enum AssrThresholdTypes
    {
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
        BetterEqual = 2564
    }
}
