namespace QuareVel.AudiologyTestManagement.Model.Pta
{
    /// <summary>
    /// Defines the stimulus type used in the magic audiogram test.
    /// </summary>
    public enum PtaStimTypes
    {
        /// <summary>
        /// The SIN.
        /// </summary>
        Sin = 0x03,

        /// <summary>
        /// The frequency modulated.
        /// </summary>
        Fm = 0x04,

        /// <summary>
        /// The pulsed sin.
        /// </summary>
        PulsedSin = 0x07,

        /// <summary>
        /// The nbn.
        /// </summary>
        Nbn = 0x06
    }
}
