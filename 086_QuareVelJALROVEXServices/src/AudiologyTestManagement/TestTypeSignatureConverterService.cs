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
                case FlashDataRecordIdentifier.FlashRecordAbrTestTypeAbrScreen1E:
                    return TestTypeSignatures.AccuScreen3AbrScreening;

                case FlashDataRecordIdentifier.FlashRecordOaeTestTypeDpoaeScreen1E:
                    return TestTypeSignatures.AccuScreen3DpoaeScreening;

                case FlashDataRecordIdentifier.FlashRecordOaeTestFreqTypeScreenMissing2:
                    return TestTypeSignatures.AccuScreen3TeoaeScreening;

                // The versioned OAE level kind shares its signature with the unversioned level
                // kinds below. Its category is Dpoae, while theirs is DpoaeThreshold.
                case FlashDataRecordIdentifier.FlashRecordEchoTestOaeLevelTypeVersion:
                    return TestTypeSignatures.CybeVoDpoae;

                case FlashDataRecordIdentifier.FlashRecordEchoTestOaeLevelType:
                case FlashDataRecordIdentifier.FlashRecordEchoTestOaeLevelTypeBasic:
                    return TestTypeSignatures.CybeVoDpoae;

                // The compact threshold kind is the only OAE level kind with the threshold
                // signature.
                case FlashDataRecordIdentifier.FlashRecordEchoTestThresholdTypeCompact:
                    return TestTypeSignatures.CybeVoDpoaeThreshold;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeMagicScreen1E:
                    return TestTypeSignatures.CybeVoMagicScreen;

                case FlashDataRecordIdentifier.FlashRecordAbrTestNormalType2Version:
                case FlashDataRecordIdentifier.FlashRecordAbrTestNormalType2VersionMissing:
                case FlashDataRecordIdentifier.FlashRecordAbrTestType2Version:
                case FlashDataRecordIdentifier.FlashRecordAbrTestType2VersionMissing:
                    return TestTypeSignatures.CybeVoReflex;

                // The category converter maps this kind to Pta, but it gets the MagicAudio
                // signature, not CybeVoPta.
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAudioScreen1E:
                    return TestTypeSignatures.CybeVoMagicAudio;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeSun1E:
                    return TestTypeSignatures.CybeVoSun;

                case FlashDataRecordIdentifier.FlashRecordOaeTestFreqTypeScreen:
                    return TestTypeSignatures.CybeVoTeoaeScreening;

                case FlashDataRecordIdentifier.FlashRecordOaeTestFreqTypeScreenMissing1:
                    return TestTypeSignatures.CybeVoTeoaeDiagnostic;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeSpeech1E:
                    return TestTypeSignatures.CybeVoPta;

                // AbrScreen1E is the only ABR screen kind with this signature. The 2E, 3E and SRT
                // kinds share CybeVoAbr.
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAbrScreen1E:
                    return TestTypeSignatures.Algo7IAabr;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAbrScreen2E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAbrScreen3E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeSrtAbrScreen1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeSrtAbrScreen2E:
                    return TestTypeSignatures.CybeVoAbr;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAssrScreen1E:
                    return TestTypeSignatures.CybeVoAssr;

                // The combined audio/ASSR screen has its own signature, separate from
                // CybeVoAssr.
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAudioScreenAssrScreen1E:
                    return TestTypeSignatures.PathAssrScreening;

                // The suppression tuning and ultra-high speech kinds share one signature. Only
                // suppression tuning has a category (Ust).
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeSuppressionTuning1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeUltHighSpeech1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeUltHighSpeech2E:
                    return TestTypeSignatures.CybeVoUst;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTest2:
                    return TestTypeSignatures.CybeVoMatch;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTeoaeMausScreen1E:
                    return TestTypeSignatures.CybeVoMaus;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTeoaeEtfScreen1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTeoaeEtfScreen2E:
                    return TestTypeSignatures.CybeVoEtf;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTeoaeTympScreen1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTeoaeTympScreen2E:
                    return TestTypeSignatures.CybeVoTymp;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeMireScreen1E:
                    return TestTypeSignatures.CybeVoMire;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeBasdScreen1E:
                    return TestTypeSignatures.CybeVoBasd;
            }

            // No signature means the kind is not recognised. Callers must handle null rather than
            // expecting an empty Guid.
            return null;
        }
    }
}
