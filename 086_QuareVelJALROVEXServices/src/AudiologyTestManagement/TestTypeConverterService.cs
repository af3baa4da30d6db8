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
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAudioScreenAssrScreen1E:
                    return TestType.AssrScreening;

                // Both OAE level kinds count as a threshold category here. The signature converter
                // maps them to CybeVoDpoae, not to CybeVoDpoaeThreshold.
                case FlashDataRecordIdentifier.FlashRecordEchoTestOaeLevelType:
                case FlashDataRecordIdentifier.FlashRecordEchoTestOaeLevelTypeBasic:
                case FlashDataRecordIdentifier.FlashRecordEchoTestThresholdTypeCompact:
                    return TestType.DpoaeThreshold;

                case FlashDataRecordIdentifier.FlashRecordEchoTestOaeLevelTypeVersion:
                case FlashDataRecordIdentifier.FlashRecordOaeTestTypeDpoaeScreen1E:
                    return TestType.Dpoae;

                // All four ABR "Type2" kinds, with or without a version, are reflex tests and not
                // ABR.
                case FlashDataRecordIdentifier.FlashRecordAbrTestNormalType2Version:
                case FlashDataRecordIdentifier.FlashRecordAbrTestNormalType2VersionMissing:
                case FlashDataRecordIdentifier.FlashRecordAbrTestType2Version:
                case FlashDataRecordIdentifier.FlashRecordAbrTestType2VersionMissing:
                    return TestType.Reflex;

                case FlashDataRecordIdentifier.FlashRecordOaeTestFreqTypeScreen:
                case FlashDataRecordIdentifier.FlashRecordOaeTestFreqTypeScreenMissing2:
                    return TestType.Teoae;

                case FlashDataRecordIdentifier.FlashRecordOaeTestFreqTypeScreenMissing1:
                    return TestType.TeoaeDiagnostic;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTest2:
                    return TestType.MatchTest;

                // Audio screening and speech records both become Pta. Their signatures differ:
                // MagicAudio and Pta.
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAudioScreen1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeSpeech1E:
                    return TestType.Pta;

                // ABR screen 3E counts as plain Abr, but 2E counts as AbrThreshold. Its signature
                // groups 3E with 2E instead.
                case FlashDataRecordIdentifier.FlashRecordAbrTestTypeAbrScreen1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAbrScreen1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAbrScreen3E:
                    return TestType.Abr;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAbrScreen2E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeSrtAbrScreen1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeSrtAbrScreen2E:
                    return TestType.AbrThreshold;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeAssrScreen1E:
                    return TestType.Assr;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeSun1E:
                    return TestType.Sun;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeSuppressionTuning1E:
                    return TestType.Ust;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTeoaeMausScreen1E:
                    return TestType.MausScreen;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTeoaeEtfScreen1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTeoaeEtfScreen2E:
                    return TestType.Etf;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTeoaeTympScreen1E:
                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeTeoaeTympScreen2E:
                    return TestType.Tymp;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeMireScreen1E:
                    return TestType.Mire;

                case FlashDataRecordIdentifier.FlashRecordAudxTestTypeBasdScreen1E:
                    return TestType.Basd;
            }

            // This covers every kind not listed, including MagicScreen1E and the UltHighSpeech
            // kinds. Those kinds still get a signature from the signature converter, so a non-null
            // signature does not imply a valid category.
            return TestType.Invalid;
        }
    }
}
