/*
 * Expands a MAGIC screening test into points, each holding a frequency, a level and a result, with
 * one point for each tested frequency at each tested level. GetPointList picks the levels, either
 * from per-frequency bit masks in FlashSettings on newer firmware or from ScreeningLevel alone,
 * and then sets each point's result. The export methods drop points whose result is None and each
 * takes one field. Every call rebuilds the list in the same order, so for unchanged test
 * information their arrays line up index by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.AudiologyTestManagement.Model.Magic.Screen;

namespace QuareVel.AudiologyTestManagement.Extensions.Magic.Screen
{
	public static class MagicScreenTestInformationExtensions
	{
		public static IEnumerable<MagicScreenPoint> GetPointListWithoutNones(
			this MagicScreenTestInformation magicScreenTestInformation)
		{
			return GetPointList(magicScreenTestInformation).Where(p => p.Result != MagicSingleTestResult.None);
		}

		public static int[] GetExportResultList(this MagicScreenTestInformation magicScreenTestInformation)
		{
			return GetPointListWithoutNones(magicScreenTestInformation).Select(p => (int)p.Result).ToArray();
		}

		public static int[] GetExportFrequencyList(this MagicScreenTestInformation magicScreenTestInformation)
		{
			return GetPointListWithoutNones(magicScreenTestInformation).Select(p => p.Frequency).ToArray();
		}

		public static int[] GetExportLevelList(this MagicScreenTestInformation magicScreenTestInformation)
		{
			return GetPointListWithoutNones(magicScreenTestInformation).Select(p => p.Level).ToArray();
		}

		public static List<MagicScreenPoint> GetPointList(this MagicScreenTestInformation magicScreenTestInformation)
		{
			// Bit n of a frequency's mask stands for allLevels[n], so these seven values are the
			// only levels the masks can select.
			int[] allLevels = { 20, 25, 30, 35, 40, 45, 60 };
			List<MagicScreenPoint> magicScreenPointList = new List<MagicScreenPoint>();
			List<int> flattenLevels = new List<int>();
			// A level is kept once if at least one frequency has its bit set, and the break stops
			// it being added again. For example, a mask of binary 101 keeps 20 and 30.
			if (magicScreenTestInformation.FirmwareVersion > 4744 && magicScreenTestInformation.FlashSettings != null)
			{
				for (int testLevelIndex = 0; testLevelIndex < allLevels.Length; testLevelIndex++)
				{
					for (int testFrequencyIndex = 0; testFrequencyIndex < magicScreenTestInformation.FrequencyTestList.Length; testFrequencyIndex++)
					{
						if (magicScreenTestInformation.IsLevelConfiguredForMeasurementAtFrequency(testLevelIndex, testFrequencyIndex))
						{
							flattenLevels.Add(allLevels[testLevelIndex]);
							break;
						}
					}
				}
			}
			else
			{
				flattenLevels.Add(magicScreenTestInformation.ScreeningLevel);
			}

			int[] levels = flattenLevels.ToArray();

			// If no level is configured, levels is empty and the method returns an empty list.
			foreach (int levelInLevels in levels)
			{
				int levelIndex = Array.IndexOf(allLevels, levelInLevels);
				for (int freqIndex = 0; freqIndex < magicScreenTestInformation.FrequencyTestList.Length; freqIndex++)
				{
					MagicSingleTestResult magicSingleResult = MagicSingleTestResult.None;
					try
					{
						// The per-level comparison is used only with two or more levels. A single
						// level, even one taken from the masks, uses the stored threshold result
						// directly.
						if (levels.Length > 1 && magicScreenTestInformation.FlashSettings != null)
						{
							if (magicScreenTestInformation.IsLevelConfiguredForMeasurementAtFrequency(levelIndex, freqIndex))
							{
								// A level below the frequency's history value counts as a valid
								// response. An equal level takes the stored threshold result, and
								// a higher level counts as invalid. A level not configured at that
								// frequency stays None.
								switch (levelInLevels.CompareTo((int)magicScreenTestInformation.AudioHistoryList[freqIndex]))
								{
									case -1:
										magicSingleResult = MagicSingleTestResult.ValidResponse;
										break;
									case 0:
										magicSingleResult = (MagicSingleTestResult)magicScreenTestInformation.AudiogramThresholds[freqIndex];
										break;
									default:
										magicSingleResult = MagicSingleTestResult.InvalidResponse;
										break;
								}
							}
						}
						else
						{
							magicSingleResult = (MagicSingleTestResult)magicScreenTestInformation.AudiogramThresholds[freqIndex];
						}
					}
					catch (InvalidCastException)
					{
					}
					// Points are added even when the result is None, including points whose casts
					// threw InvalidCastException. The export methods filter them out.
					MagicScreenPoint magicScreenPoint = new MagicScreenPoint(magicScreenTestInformation.FrequencyTestList[freqIndex], levelInLevels, magicSingleResult);
					magicScreenPointList.Add(magicScreenPoint);
				}
			}

			return magicScreenPointList;
		}

		private static bool IsLevelConfiguredForMeasurementAtFrequency(this MagicScreenTestInformation magicScreenTestInformation, int levelIndex, int frequencyIndex)
		{
			bool levelConfiguredForMeasurementAtFrequency = (magicScreenTestInformation.FlashSettings[8 + frequencyIndex] & (1 << levelIndex)) != 0;
			return levelConfiguredForMeasurementAtFrequency;
		}
	}
}
