using System;
using System.Linq;
using Ap = QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.TestViewer.Common.WindowsForms.Resources;

namespace QuareVel.TestViewer.Dpoae.Common.WindowsForms.Helpers
{
    /// <summary>
    /// Helper class for the DP-Grams.
    /// </summary>
    public static class DpoaeHelper
    {
        /// <summary>
        /// Smurzinski-norm area frequenceis
        /// </summary>
        public static int[] NormativeDataFrequencies = new int[] { 1500, 2000, 3000, 4000, 5000, 6000, 8000 };

        /// <summary>
        /// Fixed frequencies of the diagnostic DP test.
        /// </summary>
        public static int[] DpDiagFixedFrequencies = new int[] { 1000, 1500, 2000, 3000, 4000, 5000, 6000, 8000 };

        /// <summary>
        /// Retrieves the values to draw the normative area around the given point.
        /// </summary>
        /// <param name="frequency">The frequnency of the value to get the norms for.</param>
        /// <param name="stimulusLevel">The mean value to get the norms for.</param>
        /// <param name="mean">The mean value, only correct if this method returns true.</param>
        /// <param name="standardDeviation">The standard deviation, only correct if this method returns true.</param>
        /// <returns>true if the norm values were retrieved.</returns>
        public static bool GetSmurzinskyNormAreaValues(int frequency, int stimulusLevel, out double mean, out double standardDeviation)
        {
            // MinValue marks the outputs as unusable; callers must check the return value before
            // using them.
            mean = double.MinValue;
            standardDeviation = double.MinValue;

            // Norm data exists only for levels 45 to 65; the formula interpolates between these
            // two ends and is not used outside them.
            if (stimulusLevel < 45 || stimulusLevel > 65)
                return false;

            var normDataMeans45 = new float[] {
            9.592f, // 1500
            7.818f, // 2000
            7.359f, // 3000
            9.06f, // 4000
            12.835f, // 5000
            7.94f, // 6000
            0.602f // 8000
            };

            var normDataStdDevs45 = new float[] {
            7.18f, // 1500
            7.305f, // 2000
            5.675f, // 3000
            6.142f, // 4000
            5.217f, // 5000
            6.515f, // 6000
            8.006f  // 8000
            };

            var normDataMeans65 = new float[] {
            12.713f, // 1500
            14.146f, // 2000
            16.49f, // 3000
            17.203f, // 4000
            19.375f, // 5000
            16.491f, // 6000
            9.866f // 8000
            };

            var normDataStdDevs65 = new float[] {
            7.167f, // 1500
            6.971f, // 2000
            5.038f, // 3000
            5.388f, // 4000
            4.13f, // 5000
            4.758f, // 6000
            7.452f  // 8000
            };

            // The norm arrays are indexed in the order of NormativeDataFrequencies, so both must
            // stay in step; 1000 Hz and any other frequency return false.
            var index = Array.FindIndex(NormativeDataFrequencies, (f) => f == frequency);
            if (index < 0)
                return false;

            // Calculate m(l)
            var lDelta = 0.05 * (stimulusLevel - 45);
            // lDelta runs from 0 at level 45 to 1 at level 65, e.g. level 55 gives 0.5 and weights
            // both ends equally.
            var complementLDelta = 1.0 - lDelta;
            // Blends the two means as amplitudes rather than as dB values. Math.Log is the natural
            // log here, so the 0.05 factor and the 20 factor are not exact inverses of each other.
            mean = 20 * Math.Log(complementLDelta * Math.Exp(normDataMeans45[index] * 0.05) + lDelta * Math.Exp(normDataMeans65[index] * 0.05));

            // Calculate s(l)
            standardDeviation = complementLDelta * normDataStdDevs45[index] + lDelta * normDataStdDevs65[index];

            return true;
        }

        /// <summary>
        /// Returns the value for the Noisefloor to be shown, since there is a measurement offset.
        /// </summary>
        /// <param name="value">Original noise level from file.</param>
        /// <returns>The corrected value to be shown.</returns>
        public static double GetCorrectedDpValue(double value)
        {
            // A fixed offset of 44.5 dB; e.g. a stored 50.0 is shown as 5.5.
            return value - 44.5;
        }

        public static AudiologyTestResult GetAudiologyTestResult(int testDetailResult)
		{
            // Every detail value other than Pass and Referred maps to Untestable.
            var result = AudiologyTestResult.Untestable;

            switch (testDetailResult)
            {
                case (int)Ap.JalrovexTestResultDetail.Pass:
                    {
                        result = AudiologyTestResult.Pass;
                        break;
                    }
                case (int)Ap.JalrovexTestResultDetail.Referred:
                    {
                        result = AudiologyTestResult.Refer;
                        break;
                    }
            }

            return result;
        }

		public static System.Drawing.Image GetResultImage(Ap.JalrovexTestResultDetail result)
		{
			switch (result)
			{
				case Ap.JalrovexTestResultDetail.Pass: // Pass
					return AppResources.TestResultPass;
				case Ap.JalrovexTestResultDetail.Referred: // Refer
					return AppResources.TestResultRefer;
				// Every other value, including values not named here, shows the skipped image.
				default: // NT, NONE
					return AppResources.TestResultSkipped;
			}
		}

        /// <summary>
        /// Checks if a test looks like a DPOAE fine structure scan.
        /// Removes doubles.
        /// Checks also if a double test is available.
        /// </summary>
        /// <param name="frequencies">The frequency array.</param>
        /// <param name="maxFrequency">The highest frequency of all tests, 0 if no valid test was found.</param>
        /// <returns>True, a valid fine structure test was found, otherwise false.</returns>
        public static bool IsDpoaeFineStructure(int[] frequencies, out int maxFrequency)
        {
            // Invalid input.
            if (frequencies == null || !frequencies.Any())
            {
                // maxFrequency is 0 only for null or empty input; otherwise it is always the
                // largest value given.
                maxFrequency = 0;
                return false;
            }

            var success = false;

            // Distinct all values and order them.
            var sortedFrequencies = frequencies.Distinct().OrderBy(f => f).ToArray();

            // Set values.
            maxFrequency = sortedFrequencies[sortedFrequencies.Length - 1];

            // Check the conditions for fine structure.
            // Only 10 or more tests or real (OtoRead) data with a 2f1 difference floor of 400 Hz is a valid approach.
            if (sortedFrequencies.Length >= 10 || (sortedFrequencies.Length > 1 && (sortedFrequencies[1] - sortedFrequencies[0]) < 400))
            {
                // Fine structure test available.
                success = true;
            }

            return success;
        }
    }
}
