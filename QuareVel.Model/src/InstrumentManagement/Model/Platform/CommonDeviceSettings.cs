namespace QuareVel.InstrumentManagement.Model.Platform
{
    /// <summary>
    /// Every setting is nullable and no constructor assigns one, so a new instance has all values
    /// null, including the impedance limit array. A null is then distinct from an explicit 0 or an
    /// empty array.
    /// </summary>
    public class CommonDeviceSettings
    {
        #region Public Properties

        /// <summary>
        ///     Index of QABR marker position. (LS4/DI6)
        /// </summary>
        public int? QAbrMarkerPosition { get; set; }

        /// <summary>
        ///     QABR Impedance Limit
        /// </summary>
        public int[] QAbrImpedanceLimit { get; set; }

        /// <summary>
        ///     Index of Kartoon mode. (.. / LS4)
        /// </summary>
        public int? CartoonMode { get; set; }

        /// <summary>
        ///     Save incomplete tests. (LS4/DI6)
        /// </summary>
        public int? SaveIncomplete { get; set; }

        /// <summary>
        ///     Firstname or or lastname first. (.. / LS4)
        /// </summary>
        public int? NameOrder { get; set; }

        /// <summary>
        ///     Optionen bei der Messung von zwei Personen. (.. / LS4)
        /// </summary>
        public int? MultiplePatientConfig { get; set; }

        /// <summary>
        ///     GOA bearbeitet mit HOLR08
        /// </summary>
        public int? EPROMLanguage { get; set; }

        /// <summary>
        ///     Anonyme Patienten erlauben r008
        /// </summary>
        public int? SupportAnonymousPatient { get; set; }

        /// <summary>
        ///     Modus (erw./einf.) des Kalibrierungsschritts (nur für DI6 / NMMX)
        /// </summary>
        public int? CalibrationUiMode { get; set; }

        /// <summary>
        ///     Modulliste, nicht PLX-es muss existieren, wenn PLX dreht mit PLX-es
        /// </summary>
        public int? EPROMModuleList { get; set; }

        #endregion
    }
}
