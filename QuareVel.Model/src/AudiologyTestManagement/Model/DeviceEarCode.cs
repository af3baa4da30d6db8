namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// Which decevice should be used for the audiology test (legacy).
    /// 
    /// Note: DeviceEarCode.LeftEar, DeviceEarCode.RightEar and DeviceEarCode.BothEars are legacy and only used for backward compatibility in magic audio.
    ///
    /// </summary>
    public enum DeviceEarCode
    {
        /// <summary>
        /// The stimulus is presented at the left ear.
        /// </summary>
        LeftEar = 7,

        /// <summary>
        /// The stimulus is presented at the right ear.
        /// </summary>
        RightEar = 112,

        /// <summary>
        /// The stimulus is presented at both ears.
        /// </summary>
        BothEars = 119,

        /// <summary>
        /// The stimulus is presented on the left loudspeaker.
        /// </summary>
        LeftLoudspeaker = 5,

        /// <summary>
        /// The stimulus is presented on the right loudspeaker.
        /// </summary>
        RightLoudspeaker = 80,

        /// <summary>
        /// The stimulus is presented on both loudspeakers.
        /// </summary>
        BothLoudspeakers = 85,

        /// <summary>
        /// (Obsolete) The stimulus is presented at both ears.
        /// </summary>
        BothEarsObsolete = 28791,

    }
}
