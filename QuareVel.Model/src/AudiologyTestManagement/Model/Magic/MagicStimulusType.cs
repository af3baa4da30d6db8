namespace QuareVel.AudiologyTestManagement.Model.Magic
{
    /// <summary>
    /// Provides identifiers for the magic stimulus.
    /// </summary>
    public enum MagicStimulusType
    {
        /// <summary>
        /// Frequency modulated speech characteristics corresponding 
        /// </summary>
        Fm = 0x464D,

        /// <summary>
        /// For complete audio SIN or FM stimulus is available
        /// </summary>
        Sin = 0x5349
    }
}
