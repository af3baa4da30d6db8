using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Model;
using System;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement
{
    /// <summary>
    /// Provides conversions between a <see cref="FlashDataRecordIdentifier"/> and the corresponding test type signature.
    /// </summary>
    internal class TestTypeSignatureConverterService : IConvertTestTypeSignatureService
    {
        /// <summary>
        /// Converts a <see cref="FlashDataRecordIdentifier"/> to a test type signature.
        /// </summary>
        /// <param name="flashDataRecordIdentifier">The flash record identifier to convert.</param>
        /// <returns>The converted test type signature.</returns>
        public Guid? Convert(FlashDataRecordIdentifier flashDataRecordIdentifier)
        {
            // A kind may map to a signature while the category converter returns Invalid for it.
            // MagicScreen1E and UltHighSpeech1E/2E are such kinds.
            switch (flashDataRecordIdentifier)
            {
                // Kinds from the "AbrTestType", "OaeTestType" and "OaeTestFreq...Missing2"
                // families map to AccuScreen3 signatures. Their neighbours map to CybeVo ones.
                case FlashDataRecordIdentifier.AbrScreeningRecord:
                    return TestTypeSignatures.AccuScreen3AbrScreening;

                case FlashDataRecordIdentifier.DpoaeScreeningRecord:
                    return TestTypeSignatures.AccuScreen3DpoaeScreening;

                case FlashDataRecordIdentifier.TeoaeScreeningRecord:
                    return TestTypeSignatures.AccuScreen3TeoaeScreening;

                // The versioned OAE level kind shares its signature with the unversioned level
                // kinds below. Its category is Dpoae, while theirs is DpoaeThreshold.
                case FlashDataRecordIdentifier.DpoaeDiagnosticRecord:
                    return TestTypeSignatures.CybeVoDpoae;

                case FlashDataRecordIdentifier.DpoaeFineStructureRecord:
                case FlashDataRecordIdentifier.DpoaeQuickRecord:
                    return TestTypeSignatures.CybeVoDpoae;

                // The compact threshold kind is the only OAE level kind with the threshold
                // signature.
                case FlashDataRecordIdentifier.DpoaeThresholdRecord:
                    return TestTypeSignatures.CybeVoDpoaeThreshold;

                case FlashDataRecordIdentifier.MagicScreenRecord:
                    return TestTypeSignatures.CybeVoMagicScreen;

                case FlashDataRecordIdentifier.ReflexRecord:
                case FlashDataRecordIdentifier.ReflexDecayRecord:
                case FlashDataRecordIdentifier.ReflexLatencyRecord:
                case FlashDataRecordIdentifier.EReflexRecord:
                    return TestTypeSignatures.CybeVoReflex;

                // The category converter maps this kind to Pta, but it gets the MagicAudio
                // signature, not CybeVoPta.
                case FlashDataRecordIdentifier.MagicAudioRecord:
                    return TestTypeSignatures.CybeVoMagicAudio;

                case FlashDataRecordIdentifier.SunRecord:
                    return TestTypeSignatures.CybeVoSun;

                case FlashDataRecordIdentifier.TeoaeQuickRecord:
                    return TestTypeSignatures.CybeVoTeoaeScreening;

                case FlashDataRecordIdentifier.TeoaeDiagnosticRecord:
                    return TestTypeSignatures.CybeVoTeoaeDiagnostic;

                case FlashDataRecordIdentifier.PtaRecord:
                    return TestTypeSignatures.CybeVoPta;

                // AbrScreen1E is the only ABR screen kind with this signature. The 2E, 3E and SRT
                // kinds share CybeVoAbr.
                case FlashDataRecordIdentifier.AlgoAbrRecord:
                    return TestTypeSignatures.Algo7IAabr;

                case FlashDataRecordIdentifier.AbrRecord:
                case FlashDataRecordIdentifier.QuickAbrRecord:
                case FlashDataRecordIdentifier.EAbrRecord:
                case FlashDataRecordIdentifier.ECochGRecord:
                    return TestTypeSignatures.CybeVoAbr;

                case FlashDataRecordIdentifier.AssrRecord:
                    return TestTypeSignatures.CybeVoAssr;

                // The combined audio/ASSR screen has its own signature, separate from
                // CybeVoAssr.
                case FlashDataRecordIdentifier.AssrQuickRecord:
                    return TestTypeSignatures.PathAssrScreening;

                // The suppression tuning and ultra-high speech kinds share one signature. Only
                // suppression tuning has a category (Ust).
                case FlashDataRecordIdentifier.UstRecord:
                case FlashDataRecordIdentifier.LiveSpeechRecord:
                case FlashDataRecordIdentifier.CdPlayerRecord:
                    return TestTypeSignatures.CybeVoUst;

                case FlashDataRecordIdentifier.MatchRecord:
                    return TestTypeSignatures.CybeVoMatch;

                case FlashDataRecordIdentifier.MausRecord:
                    return TestTypeSignatures.CybeVoMaus;

                case FlashDataRecordIdentifier.EtfNonPerforatedRecord:
                case FlashDataRecordIdentifier.EtfPerforatedRecord:
                    return TestTypeSignatures.CybeVoEtf;

                case FlashDataRecordIdentifier.TympRecord:
                case FlashDataRecordIdentifier.EtfPatulousRecord:
                    return TestTypeSignatures.CybeVoTymp;

                case FlashDataRecordIdentifier.MireRecord:
                    return TestTypeSignatures.CybeVoMire;

                case FlashDataRecordIdentifier.BasdRecord:
                    return TestTypeSignatures.CybeVoBasd;
            }

            // No signature means the kind is not recognised. Callers must handle null rather than
            // expecting an empty Guid.
            return null;
        }
    }
}
