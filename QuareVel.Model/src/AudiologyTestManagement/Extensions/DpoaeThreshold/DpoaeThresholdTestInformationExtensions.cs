/*
 * Turns the parallel arrays of a DPOAE threshold test into per-point results, groups those results
 * by F2 stimulus level, and collects the sorted set of tested F2 frequencies.
 * GetDpSingleTestResultList shifts the DPOAE and noise arrays through GetCorrectedElements, checks
 * that every array lines up with the F2 array, and builds one result per usable index, with F1
 * derived from F2 by GetF1. GetSingleLevelResults groups that list, and GetTestedFrequencies reads
 * the grouped dictionary, building it itself when none is passed. No state is kept between calls,
 * so each call recomputes everything from the test information.
 */
using System.Collections.Generic;
using System.Linq;
using QuareVel.AudiologyTestManagement.Model.DpoaeDiagnostic;
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;

namespace QuareVel.AudiologyTestManagement.Extensions.DpoaeThreshold
{
    public static class DpoaeThresholdTestInformationExtensions
    {
        /// <summary>
        /// Shifts every raw value by -44.5; for example, 50.0 becomes 5.5. A null input gives null.
        /// </summary>
        public static double[] GetCorrectedElements(this DpoaeThresholdTestInformation dpoaeThresholdTestInformation, double[] elements)
        {
            // The correction value is negated, so FixArrayBy subtracts it. The DPOAE and noise
            // arrays both get this same shift in GetDpSingleTestResultList.
            return FixArrayBy(elements, -DpSingleTestResult.DpCorrectionValue);
        }

        private static double[] FixArrayBy(double[] rawArray, double offset)
        {
            if (rawArray == null)
            {
                return null;
            }
            // Results go into a new array of the same length, so the caller's array keeps its raw
            // values.
            double[] fixedArray = new double[rawArray.Length];
            for (int i = 0; i < fixedArray.Length; i++)
            {
                fixedArray[i] = rawArray[i] + offset;
            }
            return fixedArray;
        }

        /// <summary>
        /// Groups results by F2 stimulus level, with each group ordered by ascending F2 frequency.
        /// </summary>
        public static Dictionary<int, List<DpSingleTestResult>> GetSingleLevelResults(this DpoaeThresholdTestInformation testDetail)
        {
            var testResults = new Dictionary<int, List<DpSingleTestResult>>();
            // A null detail or missing F2 data gives an empty dictionary, never null.
            if (testDetail == null || testDetail.Frequency2Elements == null)
            {
                return testResults;
            }

            // Sorting before grouping gives each list its entries in ascending F2 order. A group
            // is created the first time its level appears. Example: (F2 2000, L2 65), (F2 1000, L2
            // 55) and (F2 4000, L2 65) give {55: [1000], 65: [2000, 4000]}.
            foreach (var testResult in GetDpSingleTestResultList(testDetail).OrderBy(str => str.Frequency2))
            {
                if (!testResults.TryGetValue(testResult.StimulusLevel2, out var strList))
                {
                    strList = new List<DpSingleTestResult>();
                    testResults.Add(testResult.StimulusLevel2, strList);
                }

                strList.Add(testResult);
            }

            return testResults;
        }

        /// <summary>
        /// Pass an already grouped dictionary to skip regrouping; null means it is built here.
        /// </summary>
        public static int[] GetTestedFrequencies(this DpoaeThresholdTestInformation testDetail, Dictionary<int, List<DpSingleTestResult>> singleTestResultDictionary)
        {
            if (singleTestResultDictionary == null)
            {
                // This also works when testDetail is null, because GetSingleLevelResults returns
                // an empty dictionary in that case.
                singleTestResultDictionary = testDetail.GetSingleLevelResults();
            }

            if (singleTestResultDictionary == null || !singleTestResultDictionary.Keys.Any())
            {
                return new int[0];
            }


            // The HashSet drops frequencies that repeat across levels; the result is sorted
            // ascending.
            var frequencies = new HashSet<int>();
            foreach (var strListPair in singleTestResultDictionary)
            {
                // A null group list is skipped instead of throwing, so a dictionary supplied by a
                // caller may contain such entries.
                if (strListPair.Value == null)
                {
                    continue;
                }

                foreach (var singleTestResult in strListPair.Value)
                {
                    frequencies.Add(singleTestResult.Frequency2);
                }
            }

            // Example: groups {55: [1000, 2000], 65: [2000, 4000]} give [1000, 2000, 4000].
            return frequencies.OrderBy(f => f).ToArray();
        }

        public static int[] GetTestedFrequencies(this DpoaeThresholdTestInformation testDetail)
        {
            return testDetail.GetTestedFrequencies(null);
        }

        public static List<DpSingleTestResult> GetDpSingleTestResultList(this DpoaeThresholdTestInformation testDetail)
        {
            var dpSingleTestResultList = new List<DpSingleTestResult>();
            var frequency2Elements = testDetail.Frequency2Elements;
            var frequency2NominalLevelElements = testDetail.Frequency2NominalLevelElements;
            var frequency1NominalLevelElements = testDetail.Frequency1NominalLevelElements;
            var singleResultElements = testDetail.SingleResultElements;
            // The correction runs before validation, so a null DPOAE or noise array stays null and
            // fails the check below.
            var correctedDpoaeElements = testDetail.GetCorrectedElements(testDetail.DpoaeElements);
            var correctedNoiseElements = testDetail.GetCorrectedElements(testDetail.NoiseElements);

            // All present arrays must match the F2 length; any mismatch returns an empty list
            // instead of a partial one. The F1 level array is optional.
            if (frequency2Elements == null ||
                frequency2NominalLevelElements == null ||
                singleResultElements == null ||
                correctedDpoaeElements == null ||
                correctedNoiseElements == null ||
                frequency2Elements.Length != frequency2NominalLevelElements.Length ||
                (frequency1NominalLevelElements != null && frequency2Elements.Length != frequency1NominalLevelElements.Length) ||
                frequency2Elements.Length != singleResultElements.Length ||
                frequency2Elements.Length != correctedDpoaeElements.Length ||
                frequency2Elements.Length != correctedNoiseElements.Length)
            {
                return dpSingleTestResultList;
            }

            // Every array is read at the same index, so position i in each array describes one
            // measured point.
            for (int index = 0; index < frequency2Elements.Length; index++)
            {
                // Skips entries with zero frequency or level, a level over 1000, or non-finite
                // corrected values.
                if (frequency2Elements[index] == 0 ||
                    frequency2NominalLevelElements[index] == 0 ||
                    frequency2NominalLevelElements[index] > 1000 ||
                    double.IsInfinity(correctedDpoaeElements[index]) ||
                    double.IsInfinity(correctedNoiseElements[index]) ||
                    double.IsNaN(correctedDpoaeElements[index]) ||
                    double.IsNaN(correctedNoiseElements[index]))
                {
                    continue;
                }

                // A missing F1 level array gives StimulusLevel1 a value of 0. Frequency1 is always
                // computed from F2 and is never read from stored data.
                var singleTestResult = new DpSingleTestResult
                {
                    StimulusLevel2 = frequency2NominalLevelElements[index],
                    StimulusLevel1 = frequency1NominalLevelElements?[index] ?? 0,
                    Frequency2 = frequency2Elements[index],
                    Frequency1 = GetF1(frequency2Elements[index]),
                    Dpoae = correctedDpoaeElements[index],
                    Noise = correctedNoiseElements[index],
                    TestResult = singleResultElements[index]
                };

                dpSingleTestResultList.Add(singleTestResult);
            }

            return dpSingleTestResultList;
        }

        /// <summary>
        /// F1 is F2 divided by the 1.22 ratio and truncated; for example, 2000 gives 1639.
        /// </summary>
        static int GetF1(double f2, double? ratio = 1.22)
        {
            // A ratio of zero returns 0 instead of dividing. A null ratio also passes this check,
            // but the division then yields null, so the method still returns 0.
            if (ratio != 0)
            {
                var calcF1 = f2 / ratio;
                if (calcF1 != null)
                {
                    // The cast drops the fractional part, truncating toward zero.
                    return (int)calcF1;
                }
            }
            return 0;
        }

    }
}
