/*
 * Groups DPOAE measurements from parallel arrays into one DpStimulusData per stimulus level. A
 * first pass creates an empty container for each distinct level with a nonzero frequency. A second
 * pass turns each valid index into a DpSingleTestResult, subtracting DpCorrectionValue from
 * response and noise, and appends it to its level's list. Every array is indexed together with the
 * others, so each must be at least as long as the loop bound.
 */
using System;
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;

namespace QuareVel.TestViewer.Dpoae.Common.WindowsForms.Models
{
	/// <summary>
	/// Reads DpData from input data.
	/// </summary>
	public static class DpSingleResultSet
	{
		/// <summary>
		/// Fills the internal lists by retrieving the values from the test.
		/// </summary>
		public static Dictionary<int, DpStimulusData> CreateDpStimulusData(int[] frequencies, int[] levels,
			double[] responseLevels, double[] noiseLevels, QuareVel.JALROVEX.Model.AudiologyTestInformation.JalrovexTestResultDetail[] singleResults)
		{
			var stimulusDataByLevel = new Dictionary<int, DpStimulusData>();

			try
			{
				for (var i = 0; i < levels.Length; i++)
				{
					// Zero frequencies are skipped, and a repeated level reuses the first
					// container made for it.
					if (frequencies[i] == 0 || stimulusDataByLevel.ContainsKey(levels[i]))
						continue;

					stimulusDataByLevel.Add(levels[i], new DpStimulusData());
				}

				for (var i = 0; i < frequencies.Length; i++)
				{
					// A single non-finite response or noise value drops that whole point.
					if (frequencies[i] == 0 || double.IsInfinity(responseLevels[i]) || double.IsNaN(responseLevels[i])
						|| double.IsInfinity(noiseLevels[i]) || double.IsNaN(noiseLevels[i]))
						continue;

					var singleResult = new DpSingleTestResult()
					{
						Frequency2 = frequencies[i],
						StimulusLevel2 = levels[i],
						Dpoae = responseLevels[i] - DpSingleTestResult.DpCorrectionValue,
						Noise = noiseLevels[i] - DpSingleTestResult.DpCorrectionValue,
						TestResult = singleResults[i],
					};

					DpStimulusData stimulusData = null;
					if (stimulusDataByLevel.TryGetValue(singleResult.StimulusLevel2, out stimulusData))
					{
						stimulusData?.SingleTestResults.Add(singleResult);
					}
				}
			}
			catch (Exception)
			{
				throw;
			}

			// Levels whose points were all rejected remain as keys with empty lists.
			return stimulusDataByLevel;
		}
	}
}
