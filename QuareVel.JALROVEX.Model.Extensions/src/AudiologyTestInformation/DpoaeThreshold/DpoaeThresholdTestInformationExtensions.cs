using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeThreshold;

public static class DpoaeThresholdTestInformationExtensions
{
    public static double[]? GetCorrectedElements(this QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold.DpoaeThresholdTestInformation dpoaeThresholdTestInformation, double[]? elements)
    {
        // Every DPOAE and noise value is shifted by the same -44.5 dB; for example a raw 10.0
        // becomes -34.5.
        return FixArrayBy(elements, -44.5);
    }

    private static double[]? FixArrayBy(double[]? rawArray, double d)
    {
        if (rawArray is null) return null;
        // The input is never changed; a new array with the same length is returned.
        var returnValue = new double[rawArray.Length];

        for (var i = 0; i < returnValue.Length; i++)
        {
            returnValue[i] = rawArray[i] + d;
        }
        return returnValue;
    }

    /// <summary>
    /// Returns the test results for each stumulation level in a separate collection,
    /// but only those levels where frequency measurements are contained.
    /// </summary>
    /// <param name="testDetail"></param>
    /// <returns></returns>
    public static Dictionary<int, List<DpSingleTestResult>> GetSingleLevelResults(this DpoaeThresholdTestInformation testDetail)
    {
        var singleTestResultDictionary = new Dictionary<int, List<DpSingleTestResult>>();
        if (testDetail?.Frequency2Elements is null) return singleTestResultDictionary;

        // Workaround: REgardless of the chosen test mode, the DpSingleTestResult could be separated by stimulus level.
        var dpSingleTestResults = testDetail.GetDpSingleTestResultList() ?? [];

        // Results are sorted by F2 before grouping, so each level list comes out in ascending
        // frequency order. Keys are stimulus levels in first-seen order.
        foreach (var str in dpSingleTestResults.Where(str => str is not null).OrderBy(str=>str.Frequency2))
        {
            if (!singleTestResultDictionary.TryGetValue(str.StimulusLevel2,out var levelSingleResultList))
            {
                levelSingleResultList =
                    [];
                singleTestResultDictionary.Add(str.StimulusLevel2, levelSingleResultList);
            }
            levelSingleResultList?.Add(str);
        }

        return singleTestResultDictionary;
    }

    /// <summary>
    /// Returns the frequencies that have measurements in this particular DPOAE test.
    /// </summary>
    /// <param name="testDetail"></param>
    /// <param name="singleTestResultDictionary"></param>
    /// <returns></returns>
    public static int[] GetTestedFrequencies(this QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold.DpoaeThresholdTestInformation testDetail, Dictionary<int, List<DpSingleTestResult>>? singleTestResultDictionary)
    {
        // When no dictionary is passed, it is rebuilt from the test details; an empty dictionary
        // gives an empty array.
        singleTestResultDictionary ??= testDetail.GetSingleLevelResults();

        if (singleTestResultDictionary is null || ! singleTestResultDictionary.Keys.Any()) return [];

        HashSet<int> frequencyHashset = new();
        foreach (var (_, value) in singleTestResultDictionary)
        {
            if (value is not null)
            {
                foreach (var item in value)
                {
                    if (item is not null) frequencyHashset.Add(item.Frequency2);
                }
            }
        }
        // The hash set removes frequencies that occur at more than one level; the result is sorted
        // ascending.
        return frequencyHashset.OrderBy(f=>f).ToArray();
    }
    /// <summary>
    /// Returns the frequencies that have measurements in this particular DPOAE test.
    /// </summary>
    /// <param name="testDetail"></param>
    /// <returns></returns>
    public static int[] GetTestedFrequencies(this QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold.DpoaeThresholdTestInformation testDetail)
    {
        return testDetail.GetTestedFrequencies(null);
    }

    public static List<DpSingleTestResult> GetDpSingleTestResultList(this DpoaeThresholdTestInformation testDetail)
    {
        List<DpSingleTestResult> dpSingleTestResultList = new();

        if (testDetail is null) return dpSingleTestResultList;

        int[]? f2Array = testDetail.Frequency2Elements;
        int[]? nominalLevelArray = testDetail.Frequency2NominalLevelElements;
        int[]? frequency1NominalLevelArray = testDetail.Frequency1NominalLevelElements;
        JalrovexTestResultDetail[]? singleResultArray = testDetail.SingleResultElements;
        double[]? dpoaeCorrected = testDetail.GetCorrectedElements(testDetail.DpoaeElements);
        double[]? noiseCorrected = testDetail.GetCorrectedElements(testDetail.NoiseElements);

        if (f2Array is null ||
            nominalLevelArray is null ||
            singleResultArray is null ||
            dpoaeCorrected is null ||
            noiseCorrected is null)
            return dpSingleTestResultList;

        // All arrays must have the same length as F2; the F1 level array is optional and gives 0
        // when missing. Any mismatch returns an empty list, not partial results.
        bool arraysMapped = f2Array.Length == nominalLevelArray.Length &&
                            (frequency1NominalLevelArray is null ||
                             f2Array.Length == frequency1NominalLevelArray.Length) &&
                            f2Array.Length == singleResultArray.Length &&
                            f2Array.Length == dpoaeCorrected.Length &&
                            f2Array.Length == noiseCorrected.Length;

        if (!arraysMapped) return dpSingleTestResultList;

        for (var i = 0; i < f2Array.Length; i++)
        {
            // bis zu einem Zielpegel von 1000 Dezibel werden Ergebnisse willkommen geheißen
            // Frequenzen mit INFINITY oder NAN-Werten (also alles abgelehnte Ergebnisse) werden nicht aufgenommen
                
                
            if (f2Array[i] == 0 ||
                nominalLevelArray[i] == 0 ||
                nominalLevelArray[i] > 1000 ||
                // for ADMP calculation: list only results that are not infinite or NaN.
                double.IsInfinity(dpoaeCorrected[i]) ||
                double.IsInfinity(noiseCorrected[i]) ||
                double.IsNaN(dpoaeCorrected[i]) ||
                double.IsNaN(noiseCorrected[i]))
                continue;

            DpSingleTestResult newItem = new()
            {
                StimulusLevel2 = nominalLevelArray[i],
                StimulusLevel1 = frequency1NominalLevelArray?[i]??0,
                Frequency2 = f2Array[i],
                Frequency1 = GetF1(f2Array[i]),
                Dpoae = dpoaeCorrected[i],
                Noise = noiseCorrected[i],
                TestResult = singleResultArray[i],
            };

            dpSingleTestResultList.Add(newItem);
        }

            
            
        return dpSingleTestResultList;
    }

    private static int GetF1(double f2, double? ratio = 1.22)
    {
        // A ratio of zero or null gives 0 instead of dividing by zero.
        return (int)((ratio ?? 0) == 0 ? 0 : f2 / (ratio ?? 0));
    }

    /// <summary>
    /// Returns true, if the values of this particular DPOAE test were achieved with frequency modulation.
    /// </summary>
    /// <param name="dpoaeTestInformation"></param>
    /// <returns></returns>
    public static bool IsDpoaeFrequencyModulated(this QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold.DpoaeThresholdTestInformation dpoaeTestInformation)
    {
        // Settings bit 0 (value 1); the other flags use bits 1, 2 and 3. Null settings always give
        // false.
        return dpoaeTestInformation?.Settings is not null && (dpoaeTestInformation.Settings & 1) != 0;
    }

    /// <summary>
    /// Returns true, if the test tool should change both system frequencies simultaneously.
    /// </summary>
    /// <param name="dpoaeTestInformation"></param>
    /// <returns></returns>
    public static bool IsMultiFrequencyDpoae(this QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold.DpoaeThresholdTestInformation dpoaeTestInformation)
    {
        return dpoaeTestInformation?.Settings is not null && (dpoaeTestInformation.Settings & 2) != 0;
    }

    /// <summary>
    /// returns true, if the date/time of each stimuli should be taken from the system, dependingon the given parameter.
    /// </summary>
    /// <param name="dpoaeTestInformation"></param>
    /// <returns></returns>
    public static bool IsPreconfiguredTestTime(this QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold.DpoaeThresholdTestInformation dpoaeTestInformation)
    {
        return dpoaeTestInformation?.Settings is not null && (dpoaeTestInformation.Settings & 4) != 0;
    }

    /// <summary>
    /// Returns true, if the valid DPOAE data samples are achieved when conducting a gnational hearing test.
    /// Else, returns false on ADMP-tests.
    /// </summary>
    /// <param name="dpoaeTestInformation"></param>
    /// <returns></returns>
    public static bool IsAsFastAsPossibleTest(this QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold.DpoaeThresholdTestInformation dpoaeTestInformation)
    {
        return dpoaeTestInformation?.Settings is not null && (dpoaeTestInformation.Settings & 8) != 0;
    }

}
