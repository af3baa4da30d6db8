namespace QuareVel.TransducerManagement.Model
{
    /// <summary>
    /// generische Klassifizierung eines Wandlertypen
    /// </summary>
    public enum GenericTransducerType
    {
        /// <summary>
        /// undefiniert
        /// </summary>
        NotValid,
        /// <summary>
        /// Einschiebekopfhoerer, Anwendung: Audiometrie nach Hughson-Westlake, Tonschwellenaudiometrie
        /// Plattform 2: PAT Datei Typ: 11T
        /// </summary>
        Headphone,
        /// <summary>
        /// Einschiebekopfhoerer, Anwendung: Audiometrie mit Zielhörschwellen
        /// Plattform 2: PAT Datei Typ: 13T
        /// </summary>
        InsertEarPhone,
        /// <summary>
        /// Sonde, Anwendung: Ohremissionen, Vestibulair Evozierte Potenziale, Studioqualitaet TEOAE, DPOAE Messaufbau, DPOAE, TEOAE, TightFit-Messungen
        /// Plattform 2: PAT Datei Typ: 13P, 13E, 13V
        /// </summary>
        EarProbe,
        /// <summary>
        /// Knochenleiter, Anwendung: TAO, Mastoidprobe
        /// Plattform 2: PAT Datei Typ: 11K
        /// </summary>
        BoneConductor,
        /// <summary>
        /// Lautsprecher, Anwendung: TAO
        /// Plattform 2: PAT Datei Typ: 12S
        /// </summary>
        Speaker,
        /// <summary>
        /// BlueBox, Gesichtspolschirm, Kabel, ...
        /// </summary>
        Other,
    }
}
