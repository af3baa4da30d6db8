/*
 * Derives display texts and a result category from a SUN test record. GetThresholdText averages
 * the signal-to-noise values from index 6 up to the item count formed by TotalNr plus
 * TrainingItems. The name methods map nullable ids or stored flags to resource strings, with fixed
 * fallbacks when a value is missing or unknown. GetHitRelatedTestResult prefers a stored result
 * and otherwise classifies the score with language-specific thresholds. The methods share no state
 * and can be called in any order.
 */
using System;
using System.Linq;

using JetBrains.Annotations;

using QuareVel.AudiologyTestManagement.Model.Sun;

namespace QuareVel.AudiologyTestManagement.Extensions.Sun
{
    /// <summary>
    ///     Extension methods for <see cref="SunTestInformation" />.
    /// </summary>
    [PublicAPI]
    public static class SunTestInformationExtensions
    {
        /// <summary>Gets the threshold text of the test.</summary>
        public static string GetThresholdText([NotNull] this SunTestInformation testInformation)
        {
            string dbSnrText = ModelExtensionResources.Common_DbSnr;
            string noRsult = ModelExtensionResources.SunTestInformation_ThresholdTextValue_Empty;
            string thresholdText;

            // A null or empty SNR list produces the "no result" text followed by the dB SNR unit
            // instead of a number.
            if (testInformation.SignalNoiseRatiosList != null && testInformation.SignalNoiseRatiosList.Any())
            {
                // evaluate SNRs
                float sum = 0.0f;

                // Index of the last item included in the sum; a missing count is treated as 0.
                int lastFirstItem = (testInformation.TotalNr ?? 0) + (testInformation.TrainingItems ?? 0);

                // The loop starts at index 6, skipping entries 0–5 as the note below explains, and
                // includes lastFirstItem itself.
                for (int n = 6 /* refer comment 1 */; n <= lastFirstItem; n++)
                {
                    // Exits the loop when the list holds fewer entries than the loop range asks
                    // for; the divisor below still uses lastFirstItem - 5.
                    if (n >= testInformation.SignalNoiseRatiosList.Length)
                        break; // a precaution to prevent crash in this code block!
                    sum += testInformation.SignalNoiseRatiosList[n];
                }

                // comment 1: der ersten 6 Worte kann vernachlässigt werden, es kann sich deshalb nicht auf den ersten 10 Worten beziehen!
                double lssn = Math.Round(sum / ((double)lastFirstItem - 5), 1);

                // Example: TotalNr 20 with no training items sums indices 6–20 (15 values) and
                // divides by 15. The mean is rounded to one decimal and formatted with the current
                // culture, e.g. "-4.3" followed by the unit text.
                thresholdText = $"{lssn:F1} {dbSnrText}";
            }
            else
            {
                thresholdText = noRsult + " " + dbSnrText;
            }

            return thresholdText;
        }

        /// <summary>Gets the name of the noise type.</summary>
        public static string GetNoiseTypeText(this SunTestInformation testInformation)
        {
            // Broadband noise is the fallback when no noise flag is stored.
            string noiseTypeOfNoNoseText = ModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise;
            if (testInformation.UseOldBroadBandNoise != null)
            {
                // A stored 0 selects low-pass noise; any other value selects broadband.
                return testInformation.UseOldBroadBandNoise.Value == 0
                           ? ModelExtensionResources.SunTestViewer_NoiseType_LowPassNoise
                           : ModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise;
            }

            return noiseTypeOfNoNoseText;
        }

        /// <summary>Gets the related test Result.</summary>
        public static SunTestResult GetHitRelatedTestResult(this SunTestInformation testInformation)
        {
            // A stored result takes precedence and is cast straight to the enum, so the score is
            // not looked at.
            if (testInformation.TestResult != null)
            {
                return (SunTestResult)testInformation.TestResult.Value;
            }

            // The case guards are tried from top to bottom. German, Italian, US English and French
            // count a score of 9 or more as valid and below 7 as invalid. Spanish and Russian use
            // 11 and 8 instead.
            switch (testInformation.LanguageId)
            {
                case SunLanguageId.German when testInformation.Score >= 9:
                case SunLanguageId.Italian when testInformation.Score >= 9:
                case SunLanguageId.EnglishUs when testInformation.Score >= 9:
                case SunLanguageId.French when testInformation.Score >= 9:
                    return SunTestResult.ValidResponse;

                case SunLanguageId.German when testInformation.Score < 7:
                case SunLanguageId.Italian when testInformation.Score < 7:
                case SunLanguageId.EnglishUs when testInformation.Score < 7:
                case SunLanguageId.French when testInformation.Score < 7:
                    return SunTestResult.InvalidResponse;

                case SunLanguageId.Spanish when testInformation.Score >= 11:
                case SunLanguageId.Russian when testInformation.Score >= 11:
                    return SunTestResult.ValidResponse;

                case SunLanguageId.Spanish when testInformation.Score < 8:
                case SunLanguageId.Russian when testInformation.Score < 8:
                    return SunTestResult.InvalidResponse;

                // Reached for a null or unlisted language such as Hindi, or for a score in the gap
                // between the thresholds, e.g. 7 or 8 in German.
                default:
                    return SunTestResult.None;
            }
        }

        /// <summary>Gets the name of the language.</summary>
        public static string GetLanguageName(this SunTestInformation testInformaton)
        {
            // A null or unlisted id falls through to the Italian default resource, which is a
            // separate resource from the plain Italian name.
            if (testInformaton.LanguageId != null)
            {
                switch (testInformaton.LanguageId.Value)
                {
                    case SunLanguageId.German:
                        return ModelExtensionResources.SunTestInformation_TestLanguage_German;
                    case SunLanguageId.Italian:
                        return ModelExtensionResources.SunTestInformation_TestLanguage_Italian;
                    case SunLanguageId.EnglishUs:
                        return ModelExtensionResources.SunTestInformation_TestLanguage_English_US;
                    case SunLanguageId.French:
                        return ModelExtensionResources.SunTestInformation_TestLanguage_French;
                    case SunLanguageId.Spanish:
                        return ModelExtensionResources.SunTestInformation_TestLanguage_Spanish;
                    case SunLanguageId.Russian:
                        return ModelExtensionResources.SunTestInformation_TestLanguage_Russian;
                    case SunLanguageId.Hindi:
                        return ModelExtensionResources.SunTestInformation_TestLanguage_Hindi;
                }
            }
            // default to "IT"
            return ModelExtensionResources.SunTestInformation_TestLanguage_Italian_Default;
        }

        /// <summary>Gets the name of the character set.</summary>
        public static string GetCharacterSetName(this SunTestInformation testInformation)
        {
            // Latin is returned for a null id and for any id other than the four listed.
            if (testInformation.CharactersetId != null)
            {
                switch (testInformation.CharactersetId.Value)
                {
                    case SunCharacterSetId.Greek:
                        return ModelExtensionResources.SunTestInformation_CharacterSet_Greek;
                    case SunCharacterSetId.Farsi:
                        return ModelExtensionResources.SunTestInformation_CharacterSet_Farsi;
                    case SunCharacterSetId.Hindi:
                        return ModelExtensionResources.SunTestInformation_CharacterSet_Hindi;
                    case SunCharacterSetId.Russian:
                        return ModelExtensionResources.SunTestInformation_CharacterSet_Russian;
                }
            }
            return ModelExtensionResources.SunTestInformation_CharacterSet_Latin;
        }
    }
}
