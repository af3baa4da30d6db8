using System;
using System.Linq;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Sun;
using QuareVel.JALROVEX.Model.Extensions.Extensions;
using QuareVel;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Sun
{
    /// <summary>
    /// Provides extension methods for <see cref="SunTestInformation"/>
    /// </summary>
    public static class SunTestInformationExtensions
    {
        /// <summary>
        /// Gets whether the test was done with adaptive mode.
        /// </summary>
        public static bool GetIsAdaptiveMode(this SunTestInformation testInformation)
        {
            if (testInformation == null)
                return false;

            return testInformation.LevelMode == SunLevelMode.Adaptive;
        }

        /// <summary>
        /// Gets the value which contains score and total number as text.
        /// </summary>
        public static string GetScoreText(this SunTestInformation testInformation)
        {
            // A null record counts as not adaptive, so null falls through to the format below and
            // prints " / " with both values empty.
            bool isAdaptiveMode = testInformation.GetIsAdaptiveMode();
            string scoreText = "--";
            if (!isAdaptiveMode)
                scoreText = string.Format("{0} / {1}", testInformation?.Score, testInformation?.TotalNr);

            return scoreText;
        }

        /// <summary>
        /// Translates the stored test result into the final text
        /// that is displayed to the user.
        /// </summary>
        public static string GetTestResultText(this SunTestInformation testInformation)
        {
            if (testInformation == null)
                throw new ArgumentNullException(nameof(testInformation));

            SunTestResult testResult = SunTestResult.None;
            // A stored value that cannot be read as a result is treated like a missing one and
            // falls back to Unknown.
            try
            {
                if (testInformation.TestResult.HasValue)
                    testResult = (SunTestResult)testInformation.TestResult.Value;
            }
            catch (InvalidCastException)
            {
            }

            string text;

            // The colour suffix is added to the resource text, so each result carries its colour
            // as well as its words.
            switch (testResult)
            {
                case SunTestResult.ValidResponse:
                    text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticValidResponse + " - green";
                    break;

                case SunTestResult.InvalidResponse:
                    text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticInvalidResponse + " - red";
                    break;

                case SunTestResult.None:
                default:
                    text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticUnknownResponse + " - yellow";
                    break;
            }

            return text;
        }

        /// <summary>
        /// Gets the name of the level label based on the level mode.
        /// </summary>
        public static string GetLevelLabelText(this SunTestInformation testInformation)
        {
            if (testInformation == null)
                throw new ArgumentNullException(nameof(testInformation));

            // A null LevelMode gets the fixed-mode label, the same as an explicit fixed mode.
            if (testInformation.LevelMode != null)
                if (testInformation.LevelMode == SunLevelMode.Adaptive)
                    return AsagModelExtensionResources.SunDetailSubReport_AdaptiveModeLabelText.AppendIfNotExist(":");

            return AsagModelExtensionResources.SunDetailSubReport_FixedModeLabelText.AppendIfNotExist(":");
        }

        /// <summary>
        /// Gets the threshold based on the level mode. 
        /// In fixed mode it returns the c level set in the test information.
        /// In adaptive mode it returns the calculated value as avarage from SNRL6 - SNRLn.
        /// </summary>
        /// <param name="testInformation">testInformaion instance</param>
        public static string GetThresholdText(this SunTestInformation testInformation)
        {
            if (testInformation == null)
                throw new ArgumentNullException(nameof(testInformation));

            string dbSnrUnit = AsagModelExtensionResources.Common_DbSnr;
            string emptyValue = AsagModelExtensionResources.SunTestInformation_ThresholdTextValue_Empty;

            if (testInformation.GetIsAdaptiveMode())
            {
                if (testInformation.SignalNoiseRatiosList != null && testInformation.SignalNoiseRatiosList.Any())
                {
                    float sum = 0;
                    // The loop bound is inclusive, so with TotalNr 20 and TrainingItems 5 the
                    // limit is 25 and indices 6 through 25 are summed.
                    int limit = (testInformation.TotalNr ?? 0) + (testInformation.TrainingItems ?? 0);

                    // Ratios before index 6 are left out of the average, as the summary describes
                    // (SNRL6 onward).
                    for (int i = 6; i <= limit; i++)
                    {
                        // A list shorter than the limit ends the sum early, but the divisor below
                        // still uses the full limit.
                        if (i >= testInformation.SignalNoiseRatiosList.Length)
                            break;

                        sum += testInformation.SignalNoiseRatiosList[i];
                    }

                    // The divisor is the number of indices from 6 to the limit: limit 25 gives 20,
                    // so a sum of -80 gives -4.0.
                    double value = Math.Round(sum / (limit - 5d), 1);
                    return $"{value:F1} {dbSnrUnit}";
                }

                // An adaptive test with no stored ratios still shows the unit after the empty
                // placeholder.
                return emptyValue + " " + dbSnrUnit;
            }

            // Fixed mode, and also a null LevelMode, shows the stored test level in dB HL rather
            // than a signal-to-noise value.
            return $"{testInformation.TestLevel} {AsagModelExtensionResources.Common_DbHl}";
        }

        /// <summary>
        /// Gets the noise type text. Defaults to broad band noise if not set.
        /// </summary>
        public static string GetNoiseTypeText(this SunTestInformation testInformation)
        {
            if (testInformation == null)
                throw new ArgumentNullException(nameof(testInformation));

            string broadbandNoiseString = AsagModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise;
            // Any non-zero flag means broadband noise and zero means low-pass noise; only a
            // missing flag falls back to the broadband default.
            if (testInformation.UseOldBroadBandNoise.HasValue)
                return testInformation.UseOldBroadBandNoise.Value != 0
                    ? AsagModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise
                    : AsagModelExtensionResources.SunTestViewer_NoiseType_LowPassNoise;

            return broadbandNoiseString;
        }

        /// <summary>
        /// Returns result based on score per language. Returns Success, Failed or Unknown.
        /// </summary>
        public static SunTestResult GetHitRelatedTestResult(this SunTestInformation testInformation)
        {
            if (testInformation == null)
                throw new ArgumentNullException(nameof(testInformation));

            // has an already calculated result 
            if (testInformation.TestResult != null)
                return (SunTestResult)testInformation.TestResult.Value;

            SunTestResult hitRelatedTestResult = SunTestResult.None;

            if (testInformation.LanguageId == SunLanguageId.Italian ||
                testInformation.LanguageId == SunLanguageId.EnglishUs)
            {
                // Italian and US English pass at 9 or more and fail below 7; a score of 7 or 8
                // stays Unknown.
                if (testInformation.Score >= 9)
                    hitRelatedTestResult = SunTestResult.ValidResponse;
                else if (testInformation.Score < 7)
                    hitRelatedTestResult = SunTestResult.InvalidResponse;
                else
                    hitRelatedTestResult = SunTestResult.None;

                return hitRelatedTestResult;
            }

            if (testInformation.LanguageId == SunLanguageId.German ||
                testInformation.LanguageId == SunLanguageId.Spanish)
            {
                // German and Spanish pass at 11 or more and fail below 8; a score of 8 to 10 stays
                // Unknown.
                if (testInformation.Score >= 11)
                    hitRelatedTestResult = SunTestResult.ValidResponse;
                else if (testInformation.Score < 8)
                    hitRelatedTestResult = SunTestResult.InvalidResponse;
                else
                    hitRelatedTestResult = SunTestResult.None;

                return hitRelatedTestResult;
            }

            // Other languages, and a missing language, have no score rule and return Unknown.
            return hitRelatedTestResult;
        }

        /// <summary>
        /// Gets the language name for the given contained language id.
        /// </summary>
        /// <returns>The language based on language id, or Unknown, if it cannot be determined.</returns>
        public static string GetLanguageName(this SunTestInformation testInformation)
        {
            SunLanguageId? testInformationLanguageId = testInformation?.LanguageId;
            if (testInformationLanguageId != null)
                switch (testInformationLanguageId)
                {
                    case SunLanguageId.German:
                        return AsagModelExtensionResources.SunTestInformation_TestLanguage_German;

                    case SunLanguageId.Italian:
                        return AsagModelExtensionResources.SunTestInformation_TestLanguage_Italian;

                    case SunLanguageId.EnglishUs:
                        return AsagModelExtensionResources.SunTestInformation_TestLanguage_English_US;

                    case SunLanguageId.French:
                        return AsagModelExtensionResources.SunTestInformation_TestLanguage_French;

                    case SunLanguageId.Spanish:
                        return AsagModelExtensionResources.SunTestInformation_TestLanguage_Spanish;

                    case SunLanguageId.Russian:
                        return AsagModelExtensionResources.SunTestInformation_TestLanguage_Russian;

                    case SunLanguageId.Hindi:
                        return AsagModelExtensionResources.SunTestInformation_TestLanguage_Hindi;
                }

            // A null record, a missing id or an id without a case here all get the Italian default
            // text.
            return AsagModelExtensionResources.SunTestInformation_TestLanguage_Italian_Default;
        }

        /// <summary>
        /// Gets the character set name for the given contained character set id.
        /// </summary>
        /// <returns>The character set name based on character set id, or Latin as fallback,
        /// if it cannot be determined.</returns>
        public static string GetCharacterSetName(this SunTestInformation testInformation)
        {
            SunCharacterSetId? testInformationCharacterSetId = testInformation?.CharactersetId;
            if (testInformationCharacterSetId != null)
                switch (testInformationCharacterSetId)
                {
                    case SunCharacterSetId.Greek:
                        return AsagModelExtensionResources.SunTestInformation_CharacterSet_Greek;

                    case SunCharacterSetId.Farsi:
                        return AsagModelExtensionResources.SunTestInformation_CharacterSet_Farsi;

                    case SunCharacterSetId.Hindi:
                        return AsagModelExtensionResources.SunTestInformation_CharacterSet_Hindi;

                    case SunCharacterSetId.Russian:
                        return AsagModelExtensionResources.SunTestInformation_CharacterSet_Russian;
                }

            // A null record, a missing id or any id without a case here, Latin included, get the
            // Latin name.
            return AsagModelExtensionResources.SunTestInformation_CharacterSet_Latin;
        }
    }
}
