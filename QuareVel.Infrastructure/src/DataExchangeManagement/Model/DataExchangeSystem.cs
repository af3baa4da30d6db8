namespace QuareVel.DataExchangeManagement.Model {
    /// <summary>
    /// Listing of all possible data exchange systems.
    /// </summary>
    public enum DataExchangeSystem {
        /// <summary>
        /// Empty is 0, the default of an unset field; the other values follow declaration order.
        /// </summary>
        Empty,
        Type1077Instrument,
        GdtFlatFile,
        Excel,
        HiTrack,
        Oz,
        EScreenerPlus,
        NhsHamburg,
        AudioSc
    }
}
