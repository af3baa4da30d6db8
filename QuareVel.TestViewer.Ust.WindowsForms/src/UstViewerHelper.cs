/*
 * Static helpers turn speech-audiometry test results into display strings. SetThresholdText shifts
 * a stored threshold by a fixed 50% reference chosen by test category, masking mode and test name,
 * then rounds it and formats it with the dB unit from resources. A level of -100 is shown as "--".
 * GetMaxScore turns per-level correct and total counts into percentages and reports the best one
 * with its speech level or SNR. The reference tables and label strings are public, writable
 * statics shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AudiologyTestManagement.Model.Ust;
using QuareVel.TestViewer.Common.WindowsForms.Resources;

namespace QuareVel.TestViewer.Ust.WindowsForms
{
    /// <summary>
    /// Each Freiburger table has 11 entries and each NVA table has 12, so a dB array and its
    /// percentage array can be paired index by index.
    /// </summary>
    public static class UstViewerHelper
    {
        // pc values for the Freiburger list
        public static double[] FreiburgerPc = { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };

        // dB values for the Freiburger list numbers, patient targeted 'normal hearing'
        public static double[] FreiburgerZahlenDb = { 12, 13.7, 15, 16.3, 17.5, 18.4, 20.1, 21.5, 23.2, 25.3, 28.3 };

        // dB values for the Freiburger list words, patient targeted 'normal hearing'
        public static double[] FreiburgerWorteDb =
            {17.1, 19.5, 22.1, 24.3, 26.7, 29.3, 32.3, 35.7, 39.2, 43.0, 47.3};

        #region Old data fixed values for dealing with legacy test results

        // Freiburger list, 50% level of the numbers
        public static double FreiburgerZahlen50 = 18.4;

        public static string ustFbgTestName = "Sprachaudiometrie";
        public static string ustFbgHeader = "Freiburger Sprachtest";
        public static string ustFbgLevel = "Sprachschallpegel [dB]";
        public static string ustFbgSnr = "SNR [dB]";
        public static string ustFbgScore = "Sprachverstehen [%]";
        public static string ustFbgThresh = "HV Zahlen: ";
        public static string ustFbgMaxScore = "Max. Verst.: ";
        public static string ustFbgDbOpt = "dB opt.: ";

        // values for the NVA word lists
        public static double[] NvaListQuietDb = { 9.5, 13.5, 17.5, 19.5, 21.5, 25.5, 29.5, 33.5, 37.5, 41.5, 45.5, 49.5 };
        public static double[] NvaListQuietPc = { 0.6, 2.7, 10.5, 18.7, 25.5, 49.6, 66.0, 82.7, 90.1, 95.5, 97.0, 98.2 };
        public static double[] NvaListNoiseDb =
            {-21.0, -17.0, -13.0, -11.0, -9.0, -7.0, -5.0, -1.0, 3.0, 7.0, 11.0, 15.0};
        public static double[] NvaListNoisePc = { 0.8, 5.2, 27.4, 47.4, 58.7, 68.5, 77.8, 86.7, 93.9, 95.9, 98.2, 98.7 };
        /// <summary>
        /// SetThresholdText subtracts NvaQuiet50 for unmasked NVA tests and NvaNoise50 for masked
        /// ones.
        /// </summary>
        public static double NvaQuiet50 = 25.7; // the database 1 is used for Quiet test, Levels
        public static double NvaNoise50 = -10.1; // the database 8 used for Noise test, SNRs
        public static string ustNvaTestName = "Spraakaudiometrie";
        public static string ustNvaHeader = "NVA woordenlijsten";
        public static string ustNvaLevel = "Audiometerstand (dB)";
        public static string ustNvaSnr = "Signaal/Ruis verhouding (dB)";
        public static string ustNvaScore = "foneemscore (%)";
        public static string ustNvaThresh = "50% shift: ";
        public static string ustNvaMaxScore = "Maximum: ";
        public static string ustNvaDbOpt = "Optimum: ";

        #endregion

        public static string GetThresholdText(double threshold)
        {
            // Rounding is away from zero, so 2.5 gives 3 and -10.5 gives -11; the default banker's
            // rounding would give 2 for 2.5.
            return GetLevelTextWithDb((int)Math.Round(threshold, MidpointRounding.AwayFromZero));
        }

        public static string GetLevelTextWithDb(int? level)
        {
            // A null level gives an empty string. Otherwise the resource format gets the level as
            // argument 0 and the dB unit text as argument 1.
            return level != null
                       ? GetFormattedLevelText(CybeVoResources.Common_Unit_Format, level.GetValueOrDefault())
                       : String.Empty;
        }

        public static string GetLevelText(int level)
        {
            // The "{0}" format ignores the unit argument, so only the number is shown.
            return GetFormattedLevelText("{0}", level);
        }

        static string GetFormattedLevelText(string format, int level)
        {
            // -100 is the "no value" marker and becomes "--" whatever the format.
            return level == -100
                       ? "--"
                       : String.Format(format, level, CybeVoResources.Common_db);
        }

        public static bool isFreiburger(string testName)
        {
            // Matching is case-sensitive, so "freibg" is not treated as Freiburger.
            return (String.Compare("Freibg", testName) == 0);
        }

        /// <summary>
        /// Sets the threshold text.
        /// </summary>
        /// <param name="ti">The test information.</param>
        public static string SetThresholdText(UstTestInformation ti)
        {
            var th = ti.FixedLevelModeThreshold;

            // The -100 marker is checked before any shift, so it passes through unchanged and is
            // shown as "--".
            if (ti.FixedLevelModeThreshold == -100)
                return GetThresholdText(th);

            // Masked example: -8.0 minus NvaNoise50 (-10.1) gives 2.1, shown as 2. Quiet example:
            // 30.0 minus 25.7 gives 4.3, shown as 4.
            if (ti.TestCategory == SpeechTestCategories.ust_dutch_nva_test)
            {
                // NVA test category; newer test, so level and snr can directly read out
                if (ti.MaskingMode > MaskingModeEnum.maskOff)
                {
                    // fixed masking
                    th -= NvaNoise50;
                }
                else
                {
                    th -= NvaQuiet50;
                }
            }
            else if (isFreiburger(ti.TestName))
            {
                // Freiburger test; old test, so norm and offset can be used
                th -= FreiburgerZahlen50;
            }
            // Tests that are neither NVA nor Freiburger are shown unshifted.
            return GetThresholdText(th);
        }

        /// <summary>
        /// Calculates max. score and it's SNR
        /// </summary>
        public static void GetMaxScore(UstTestInformation ti, out string maxVal, out string maxLev)
        {
            // get the maximum value
            double[] thScore = new double[ti.FixedLevelModeNrCorrectItemsList.Length];
            // Both arrays are sized to the full list. Skipped entries shift later results down
            // through cnt, so trailing slots stay 0.
            double[] thLev = new double[ti.FixedLevelModeNrCorrectItemsList.Length];
            int cnt = 0;
            // transform to scoring percentage
            for (int lx = 0; lx < ti.FixedLevelModeNrCorrectItemsList.Length; lx++)
            {
                // Levels with no presented items are skipped, which avoids dividing by zero.
                if (ti.FixedLevelModeNrTotalItemsList[lx] > 0)
                {
                    // For example, 8 correct out of 10 gives 80.
                    thScore[cnt] = 100 * ti.FixedLevelModeNrCorrectItemsList[lx] / ti.FixedLevelModeNrTotalItemsList[lx];
                    // With masking, the level is the SNR, for example speech 65 minus noise 60
                    // gives 5.
                    if (ti.MaskingMode > MaskingModeEnum.maskOff)
                    {
                        // fixed masking
                        thLev[cnt] = ti.FixedLevelModeSpeechLevelList[lx] - ti.FixedLevelModeNoiseLevelList[lx];
                    }
                    else
                    {
                        thLev[cnt] = ti.FixedLevelModeSpeechLevelList[lx];
                    }
                    cnt++;
                }
            }
            // Max also sees the unused zero slots. If every level was skipped, the result is 0 at
            // index 0, and an empty list makes Max throw InvalidOperationException.
            var maxScore = thScore.Max();
            // IndexOf returns the first match, so on a tie the earliest qualifying level wins.
            var maxIndex = thScore.ToList().IndexOf(maxScore);
            var maxSNR = thLev[maxIndex];

            maxVal = String.Format("{0:0} %", maxScore);
            // The "dB" suffix is fixed here, unlike the resource unit used by GetLevelTextWithDb.
            maxLev = String.Format("{0:0} dB", maxSNR);
        }

    }

}
