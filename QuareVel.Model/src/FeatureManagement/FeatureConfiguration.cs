namespace QuareVel.FeatureManagement
{

    /// <summary>
    ///     Configuration to enable/disable features.
    /// </summary>
    public class FeatureConfiguration
    {

        /// <summary>
        /// Gets or sets a flag that indicates whether or not the ABR Screening is enabled or not.
        /// </summary>
        public bool IsAbrScreeningEnabled { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates whether or not the ASSR Screening is enabled or not.
        /// </summary>
        public bool IsAssrScreeningEnabled { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates whether or not the AEP Screening is enabled or not.
        /// </summary>
        public bool IsAepsEnabled { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates whether or not the DPOAE Screening is enabled or not.
        /// </summary>
        public bool IsDpoaeScreeningEnabled { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates whether or not the TEOAE Screening is enabled or not.
        /// </summary>
        public bool IsTeoaeScreeningEnabled { get; set; }

        /// <summary>
        /// A new configuration enables every screening except AEPS, so callers that want AEPS must
        /// set that flag themselves. The AEPS preset carries both ABR and ASSR values, yet its flag
        /// is set apart from theirs.
        /// </summary>
        public FeatureConfiguration()
        {
            this.IsAbrScreeningEnabled = true;
            this.IsAssrScreeningEnabled = true;
            this.IsAepsEnabled = false;
            this.IsDpoaeScreeningEnabled = true;
            this.IsTeoaeScreeningEnabled = true;
        }

    }
}
