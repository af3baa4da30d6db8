/*
 * Short-backed test kinds. The first group is single bits from 2 to 16384, and the second group is
 * explicit codes from 40 to 129.
 */
namespace QuareVel.AudiologyTestManagement.Model.Enums
{
    public enum TestType : short
    {
        None                   = 0,
        /// <summary>
        /// Each member up to AbrDiagnostic is one bit; the next bit, 1 &lt;&lt; 15 or 32768, would
        /// not fit in short.
        /// </summary>
        TeoaeScreening          = 1 << 1,
        AbrScreening           = 1 << 2,
        DpoaeScreening          = 1 << 3,
        DpoaeDiagnostic         = 1 << 4,
        Audiogram              = 1 << 5,
        VocalConsonantVocalInNoise = 1 << 6,
        TeoaeDiagnostic         = 1 << 7,
        TeoaeQuick              = 1 << 8,
        DpoaeThreshold          = 1 << 9,
        Sun                    = 1 << 10,
        AbrQuick                = 1 << 11,
        Maus                   = 1 << 12,
        Match                  = 1 << 13,
        AbrDiagnostic           = 1 << 14,
        /// <summary>
        /// From here the values are plain codes, not bits. Ust is 40, which is Audiogram (32) plus
        /// DpoaeScreening (8), so HasFlag(Audiogram) is true for Ust.
        /// </summary>
        Ust                    = 0x28,
        Assr                   = 0x29,
        AssrScreening          = 0x33,
        Tymp                   = 0x2A,
        Reflex                 = 0x2B,
        Etf                    = 0x2C,
        Mire                   = 0x2D,
        Basd                   = 0x2E,
        Aeps                   = 0x64,
        BoneConductionTest158  = 0x65,
        BoneConductionTest168  = 0x66,
        STS                    = 0x79,
        STSFixed               = 0x7A,
        DPOAE                  = 0x7B,
        DPOAFE                 = 0x7C,
        DPAFD                  = 0x7D,
        Dpgram                 = 0x7E,
        Oaereport              = 0x7F,
        /// <summary>
        /// UpDownSubThreshold, 0x80, equals TeoaeDiagnostic (1 &lt;&lt; 7, 128), so a stored 128
        /// cannot tell the two apart.
        /// </summary>
        UpDownSubThreshold     = 0x80,
        UpDownSubThresholdBoundary = 0x81
    }
}
