namespace QuareVel.AudiologyTestManagement.Model.Basd
{
    /// <summary>
    /// Lips Test Modes.
    /// 
    /// 
    /// </summary>
    public enum LippTestMode
    {
        /// <summary>
        /// Dual Tone.
         /// </summary>
        Dt = 30,

        /// <summary>
        /// Dual Tone.
         /// </summary>
        Dl = 31,

        /// <summary>
        /// Dual Frequency.
         /// </summary>
        Df = 32,

        /// <summary>
        /// Dichotic? SAM.
         /// </summary>
        DSam = 33,

        /// <summary>
        /// Wave?.
         /// </summary>
        Wav = 34,

        /// <summary>
        /// BA,GA
         /// </summary>
        BaGa = 35,

        /// <summary>
        /// GA,KA.
         /// </summary>
        GaKa = 36,

        /// <summary>
        /// OU.
         /// </summary>
        Ou = 37,

        /// <summary>
        /// Iy.
         /// </summary>
        Iy = 38
    }

    /// <summary>
    /// Identifies the stimulus presentation mode.
    /// </summary>
    public enum LippPresentationMode
    {
        /// <summary>
        /// Monaural.
        /// </summary>
        Monaural,

        /// <summary>
        /// Binaural.
        /// </summary>
        Binaural,

        /// <summary>
        /// Dichotic.
        /// </summary>
        Dichotic,

        /// <summary>
        /// Interaural.
        /// </summary>
        Interaural
    }
}
