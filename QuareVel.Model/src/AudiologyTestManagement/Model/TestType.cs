namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// Identifies the test type.
    /// </summary>
    public enum TestType
    {
        /// <summary>
        /// No test type assigned.
        /// </summary>
        None = 0,

        /// <summary>
        /// TEOAE screening test.
        /// </summary>
        TeoaeScreening = 2,

        /// <summary>
        /// ABR screening test.
        /// </summary>
        AbrScreening = 4,

        /// <summary>
        /// DPOAE screening test.
        /// </summary>
        DpoaeScreening = 8,

        /// <summary>
        /// DPOAE diagnostic test.
        /// </summary>
        DpoaeDiagnostic = 16,

        /// <summary>
        /// Audiogram test.
        /// </summary>
        Audiogram = 32,

        /// <summary>
        /// SVIN test.
        /// </summary>
        VocalConsonantVocalInNoise = 64,

        /// <summary>
        /// TEOAE diagnostic test.
        /// </summary>
        TeoaeDiagnostic = 128,

        /// <summary>
        /// TEOAE quick test.
        /// </summary>
        TeoaeQuick = 256,

        /// <summary>
        /// DPOAE threshold test.
        /// </summary>
        DpoaeThreshold = 512,

        /// <summary>
        /// SUN test.
        /// </summary>
        Sun = 1024,

        /// <summary>
        /// ABR quick test.
        /// </summary>
        AbrQuick = 2048,

        /// <summary>
        /// MAUS test.
        /// </summary>
        Maus = 4096,

        /// <summary>
        /// MATCH test.
        /// </summary>
        Match = 8192,

        /// <summary>
        /// ABR diagnostic test.
        /// </summary>
        AbrDiagnostic = 16384,

        /// <summary>
        /// Speech in Noise test.
        /// </summary>
        Ust = 40,

        /// <summary>
        /// ASSR (Auditory Steady State Response) test.
        /// </summary>
        Assr = 41,

        /// <summary>
        /// Tympanometry test.
        /// </summary>
        Tymp = 42,

        /// <summary>
        /// Reflex test.
        /// </summary>
        Reflex = 43,

        /// <summary>
        /// Eustachian Tube Function test.
        /// </summary>
        Etf = 44,

        /// <summary>
        /// Mire test.
        /// </summary>
        Mire = 45,

        /// <summary>
        /// Unlike the entries above it, the codes from 40 upward are plain consecutive numbers and
        /// not single bits, so they must not be combined as flags.
        /// </summary>
        Basd = 46
    }
}
