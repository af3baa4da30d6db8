namespace QuareVel.InstrumentManagement.Model.Platform.Algo
{
    using QuareVel.InstrumentManagement.Contracts.Model;

    using System;

    /// <summary>
    ///     Instrument-type specific common settings for algo. This may contain further constraints (i.e.
    ///     this instrument type may not have some properties).
    /// </summary>
    public class AlgoCommonSettings : IProvideEnergyOptionInformation, IProvideDataManagementRule
    {
        #region Public Properties

        /// <inheritdoc />
        [Obsolete("This is not a configuration that goes to the device. The software has to manage this setting somewhere else.")]
        public InstrumentDataDeletionRule DataDeletionRule { get; set; }
        /// <inheritdoc />
        [Obsolete("This is not a configuration that goes to the device. The software has to manage this setting somewhere else.")]
        public InstrumentSynchronizationAvailabilityRule SynchronizationAvailabilityRule { get; set; }

        /// <summary>
        /// This defaults to false. Unlike the settings below, it is a plain bool, so it cannot use
        /// null to mark the setting as not configurable for a device type. The others start at 2
        /// min, 5 min and East, and become null only when set that way.
        /// </summary>
        public bool DisplayQrResultOnDevice { get; set; }

        /// <summary>
        ///     Gets or sets the display timeout in min.
        /// </summary>
        /// <value>
        ///     The display timeout in min. - can be NULL to be not configurable for that device type.
        /// </value>
        public int? DisplayTimeoutMin { get; set; } = 2;

        /// <summary>
        ///     Gets or sets the power timeout in min.
        /// </summary>
        /// <value>
        ///     The power timeout in min. - can be NULL to be not configurable for that device type.
        /// </value>
        public int? PowerTimeoutMin { get; set; } = 5;

        /// <summary>
        ///     Gets or sets the mains frequency of the electricity in the country the instrument is used.
        ///     Since this is also partially language based (i.e. the Chinese EDGES are defaulted differently),
        ///     this might become unused quickly after the selection process.
        /// </summary>
        public InstrumentMainsFrequencyConfiguration? MainsFrequencyConfiguration { get; set; }
            = InstrumentMainsFrequencyConfiguration.Auto;

        #endregion
    }
}
