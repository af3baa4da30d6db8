namespace QuareVel.InstrumentManagement.Model
{
    using System;

    /// <summary>
    ///     Provides constant references to the message ids used by the
    ///     InstrumentMeasurementPreset.
    /// </summary>
    public static class InstrumentMeasurementPresetMessageIds
    {
        /// <summary>
        ///     Gets the category id for all language management
        ///     errors and warnings.
        /// </summary>
        public static Guid CategoryId => new ("25468888-6AB2-477A-8DA3-82CD85125217");

        /// <summary>
        ///     Gets the general database failure.
        /// </summary>
        /// <remarks>
        ///     This id is only set in UI layer to translate ORM Exception.
        ///     ORM exception hase no knowledge about Messages UI and mapping from this exception to error id
        /// </remarks>
        public static Guid GeneralDatabaseFailure => new ("DC608DAC-A352-4264-93A9-AF060CCD98C4");

        /// <summary>
        ///     Gets the concurrency failure.
        /// </summary>
        /// <remarks>
        ///     This id is only set in UI layer to translate ORM Exception.
        ///     ORM exception hase no knowledge about Messages UI and mapping from this exception to error id
        /// </remarks>
        public static Guid ConcurrencyFailure => new ("BCC61A61-D866-438E-870D-D35EE8730488");
    }
}
