using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement
{
    /// <summary>
    /// Converts <see cref="FlashDataRecordIdentifier"/> values to <see cref="TestType"/> values.
    /// </summary>
    internal class TestTypeConverterService : IConvertTestTypeService
    {
        /// <summary>
        /// Converts a <see cref="FlashDataRecordIdentifier"/> to a <see cref="TestType"/>.
        /// </summary>
        /// <param name="flashRecordIdentifier">The flash record identifier to convert.</param>
        /// <returns>The converted test type.</returns>
        public TestType Convert(FlashDataRecordIdentifier flashRecordIdentifier)
        {
            // Kinds that share a case group must also map to the same signature in
            // TestTypeSignatureConverterService. Keep the two switches in step when adding a kind,
            // or a record can get a category and a signature that disagree.
            switch (flashRecordIdentifier)
            {
                case FlashDataRecordIdentifier.AssrQuickRecord:
                    return TestType.AssrScreening;

                // Both OAE level kinds count as a threshold category here. The signature converter
                // maps them to CybeVoDpoae, not to CybeVoDpoaeThreshold.
                case FlashDataRecordIdentifier.DpoaeFineStructureRecord:
                case FlashDataRecordIdentifier.DpoaeQuickRecord:
                case FlashDataRecordIdentifier.DpoaeThresholdRecord:
                    return TestType.DpoaeThreshold;

                case FlashDataRecordIdentifier.DpoaeDiagnosticRecord:
                    return TestType.DpoaeDiagnostic;

                case FlashDataRecordIdentifier.DpoaeScreeningRecord:
                    return TestType.DpoaeScreening;

                // All four ABR "Type2" kinds, with or without a version, are reflex tests and not
                // ABR.
                case FlashDataRecordIdentifier.ReflexRecord:
                case FlashDataRecordIdentifier.ReflexDecayRecord:
                case FlashDataRecordIdentifier.ReflexLatencyRecord:
                case FlashDataRecordIdentifier.EReflexRecord:
                    return TestType.Reflex;

                case FlashDataRecordIdentifier.TeoaeQuickRecord:
                    return TestType.TeoaeQuick;

                case FlashDataRecordIdentifier.TeoaeScreeningRecord:
                    return TestType.TeoaeScreening;

                case FlashDataRecordIdentifier.TeoaeDiagnosticRecord:
                    return TestType.TeoaeDiagnostic;

                case FlashDataRecordIdentifier.MatchRecord:
                    return TestType.Match;

                // Audio screening and speech records both become Audiogram. Their signatures differ:
                // MagicAudio and Pta.
                case FlashDataRecordIdentifier.MagicAudioRecord:
                case FlashDataRecordIdentifier.PtaRecord:
                    return TestType.Audiogram;

                // ABR screen 3E counts as AbrScreening, but 2E counts as AbrQuick. Its signature
                // groups 3E with 2E instead.
                case FlashDataRecordIdentifier.AbrScreeningRecord:
                case FlashDataRecordIdentifier.AlgoAbrRecord:
                    return TestType.AbrScreening;

                case FlashDataRecordIdentifier.QuickAbrRecord:
                    return TestType.AbrQuick;

                case FlashDataRecordIdentifier.AbrRecord:
                case FlashDataRecordIdentifier.EAbrRecord:
                case FlashDataRecordIdentifier.ECochGRecord:
                    return TestType.AbrQuick;

                case FlashDataRecordIdentifier.AssrRecord:
                    return TestType.Assr;

                case FlashDataRecordIdentifier.SunRecord:
                    return TestType.Sun;

                case FlashDataRecordIdentifier.UstRecord:
                    return TestType.Ust;

                case FlashDataRecordIdentifier.MausRecord:
                    return TestType.Maus;

                case FlashDataRecordIdentifier.EtfNonPerforatedRecord:
                case FlashDataRecordIdentifier.EtfPerforatedRecord:
                    return TestType.Etf;

                case FlashDataRecordIdentifier.TympRecord:
                case FlashDataRecordIdentifier.EtfPatulousRecord:
                    return TestType.Tymp;

                case FlashDataRecordIdentifier.MireRecord:
                    return TestType.Mire;

                case FlashDataRecordIdentifier.BasdRecord:
                    return TestType.Basd;
            }

            // This covers every kind not listed, including MagicScreen1E and the UltHighSpeech
            // kinds. Those kinds still get a signature from the signature converter, so a non-null
            // signature does not imply a valid category.
            return TestType.None;
        }
    }
}
