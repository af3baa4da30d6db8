/*
 * Validates and repairs Jewett peak markers stored with an ABR-family test record. It also derives
 * the marker mode, sampling rate and an inter-stimulus value from the record's type code and
 * options. FixJewetts does the core work: it fetches or builds a marker set and copies it into
 * working arrays next to untouched snapshots. It then clamps values into a window computed from
 * the plot start and the trace length, and enforces either uniqueness (ECochG) or minimum spacing
 * (other types). Only the lists that differ from the snapshots are written back, and the method
 * reports whether any were. ECochG records keep one value list shared by all traces plus a
 * per-trace validity matrix, while other types keep one value list and one validity list per
 * marker, indexed by trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.Extensions;
using QuareVel.FlashDataManagement.Model;

namespace QuareVel.AudiologyTestManagement.Extensions.Abr
{
    public static class AbrQuickTestInformationExtensions
    {
        /// <summary>
        /// Trace number, one-based as GetTrace expects, whose length sets the single upper bound
        /// shared by all ECochG markers in FixJewetts.
        /// </summary>
        public const int EcgTraceAlt = 2;
        /// <summary>
        /// Fixed upper limit of the range check in FixJewetts, equal to short.MaxValue; any stored
        /// value above it is reset to the lower bound before further placement.
        /// </summary>
        private const int jewettMarkersMaxValue = 32767;
        /// <summary>
        /// A null record and a Quick ABR record both get NoMarkers; ECochG gets its own mode; every
        /// other type code, including unlisted ones, falls through to Abr.
        /// </summary>
        public static JewettMarkerMode GetMarkerMode(this AbrQuickTestInformation testInformation)
        {
            if (testInformation == null || testInformation.IsQuickAbr())
            {
                return JewettMarkerMode.NoMarkers;
            }
            if (testInformation.IsECochG())
            {
                return JewettMarkerMode.ECochG;
            }
            return JewettMarkerMode.Abr;
        }
        public static bool IsEAbr(this AbrQuickTestInformation testInformation)
        {
            return testInformation.TestTypeCode == FlashDataRecordIdentifiers.EAbrRecord;
        }
        public static bool IsECochG(this AbrQuickTestInformation testInformation)
        {
            return testInformation.TestTypeCode == FlashDataRecordIdentifiers.ECochGRecord;
        }
        public static bool IsQuickAbr(this AbrQuickTestInformation testInformation)
        {
            return testInformation.TestTypeCode == FlashDataRecordIdentifiers.QuickAbrRecord;
        }
        public static bool IsRateModeEnabled(this AbrQuickTestInformation testInformation)
        {
            // A null record or null Options both reach IsAbrOptionEnabled as no value and yield
            // false.
            return IsAbrOptionEnabled(testInformation?.Options, AbrOptions.RateMode);
        }
        public static bool IsHighPassFilter30HzOn(this AbrQuickTestInformation testInformation)
        {
            // eABR records report the 30 Hz high-pass filter as on regardless of the option bits.
            if (IsEAbr(testInformation))
            {
                return true;
            }
            return IsAbrOptionEnabled(testInformation?.Options, AbrOptions.HiPassFilter30HzOn);
        }
        /// <summary>
        /// Treats the stored integer as an AbrOptions bit set; HasFlag is true only when every bit
        /// of option is present, and a missing value means no option is set.
        /// </summary>
        private static bool IsAbrOptionEnabled(int? abrOption, AbrOptions option)
        {
            if (!abrOption.HasValue)
            {
                return false;
            }
            return ((AbrOptions)abrOption.Value).HasFlag(option);
        }
        /// <summary>
        /// The result is never null despite the nullable type: 48000 for eABR, 16000 for every
        /// other type. GetInterStimulusLevel divides this rate by the interval.
        /// </summary>
        public static int? GetSamplingRate(this AbrQuickTestInformation testInformation)
        {
            if (IsEAbr(testInformation))
            {
                return 48000;
            }
            return 16000;
        }
        /// <summary>
        /// eABR divides the rate by the first entry of InterStimulusIntervals, other types by
        /// InterStimulusInterval, and with no interval the result stays null. Example: 16000 / 320
        /// = 50. Because the division is done in float, an interval of 0 gives infinity rather than
        /// an exception.
        /// </summary>
        public static float? GetInterStimulusLevel(this AbrQuickTestInformation testInformation)
        {
            float? interStimulusLevel = null;
            int? samplingRate = testInformation.GetSamplingRate();
            if (samplingRate != null)
            {
                if (IsEAbr(testInformation))
                {
                    if (testInformation.InterStimulusIntervals != null && testInformation.InterStimulusIntervals.Any())
                    {
                        int interStimulusIntervals = testInformation.InterStimulusIntervals.FirstOrDefault();
                        float? rate = samplingRate;
                        float unit = interStimulusIntervals;
                        interStimulusLevel = rate / unit;
                    }
                }
                else if (testInformation.InterStimulusInterval != null)
                {
                    float? rate = samplingRate;
                    float unit = testInformation.InterStimulusInterval.Value;
                    interStimulusLevel = rate / unit;
                }
            }
            return interStimulusLevel;
        }
        /// <summary>
        /// Trace numbers are one-based, 1 through 15; any other number, including 0, yields null.
        /// </summary>
        public static sbyte[] GetTrace(this AbrQuickTestInformation testDetail, int traceNumber)
        {
            switch (traceNumber)
            {
                case 1:
                    {
                        return testDetail.AbrTrace1;
                    }

                case 2:
                    {
                        return testDetail.AbrTrace2;
                    }

                case 3:
                    {
                        return testDetail.AbrTrace3;
                    }

                case 4:
                    {
                        return testDetail.AbrTrace4;
                    }

                case 5:
                    {
                        return testDetail.AbrTrace5;
                    }

                case 6:
                    {
                        return testDetail.AbrTrace6;
                    }

                case 7:
                    {
                        return testDetail.AbrTrace7;
                    }

                case 8:
                    {
                        return testDetail.AbrTrace8;
                    }

                case 9:
                    {
                        return testDetail.AbrTrace9;
                    }

                case 10:
                    {
                        return testDetail.AbrTrace10;
                    }

                case 11:
                    {
                        return testDetail.AbrTrace11;
                    }

                case 12:
                    {
                        return testDetail.AbrTrace12;
                    }

                case 13:
                    {
                        return testDetail.AbrTrace13;
                    }

                case 14:
                    {
                        return testDetail.AbrTrace14;
                    }

                case 15:
                    {
                        return testDetail.AbrTrace15;
                    }

                default:
                    {
                        return null;
                    }
            }
        }
        /// <summary>
        /// Picks the marker set with the newest CreationDate. If the record has none, a default is
        /// built (already passed through FixJewetts) and added to the record's collection, which is
        /// created if null, so later calls return that same set. A null record, or a Quick ABR
        /// record with no stored markers, returns null.
        /// </summary>
        public static AbrQuickJewettMarker GetLatestJewettMarkerOrDefault(this AbrQuickTestInformation testInformation)
        {
            var jewettMarker = testInformation?.AbrQuickJewettMarkers?.OrderByDescending(t => t.CreationDate).FirstOrDefault();
            if (testInformation != null && jewettMarker == null)
            {
                jewettMarker = testInformation.CreateDefaultJewettMarker();
                if (jewettMarker != null)
                {
                    if (testInformation.AbrQuickJewettMarkers == null)
                    {
                        testInformation.AbrQuickJewettMarkers = new System.Collections.ObjectModel.ObservableCollection<AbrQuickJewettMarker>();
                    }
                    testInformation.AbrQuickJewettMarkers.Add(jewettMarker);
                }
            }
            return jewettMarker;
        }
        /// <summary>
        /// Repairs the newest stored marker set, or a freshly created default that
        /// GetLatestJewettMarkerOrDefault has already attached to the record.
        /// </summary>
        public static bool FixJewetts(this AbrQuickTestInformation testInformation)
        {
            return FixJewetts(testInformation, testInformation.GetLatestJewettMarkerOrDefault());
        }
        /// <summary>
        /// Edits jewetts in place and returns true only if at least one value list or flag array
        /// was written back to it.
        /// </summary>
        public static bool FixJewetts(this AbrQuickTestInformation testInformation, AbrQuickJewettMarker jewetts)
        {
            if (testInformation == null || jewetts == null)
            {
                return false;
            }
            if (testInformation.IsQuickAbr())
            {
                return false;
            }
            // A missing trace count and a missing plot start are both read as 0.
            int numberOfTraces = testInformation.NumberOfTraces ?? default(int);
            int numberOfJewettsPerTrace = GetDefaultNumberOfJewettsPerTrace(testInformation);
            int plotStart = testInformation.PlotStart ?? default(int);
            bool isEcochg = testInformation.IsECochG();
            // Lower bound in marker units is the plot start converted by ConvertXValueToJewettMs
            // for ECochG, and 0 for other types. Example: plot start 16 gives 16 / 1.6 = 10.
            int minimalAllowedJewettValue = ConvertXValueToJewettMs(isEcochg ? plotStart : 0);
            bool changed;
            if (isEcochg)
            {
                // ECochG with no traces leaves the markers untouched and reports no change.
                if (numberOfTraces == 0)
                {
                    return false;
                }
                TransferECochGToArrays(numberOfTraces, numberOfJewettsPerTrace, jewetts, out int[] jewettValuesEcochg, out bool missingValuesEcochg, out int[] oldJewettValuesEcochg, out byte[][] jewettValiditiesEcochg, out byte[][] oldJewettValiditiesEcochg);
                int maximalAllowedJewettValue = GetMaximalAllowedJewettMs(testInformation.GetTrace(EcgTraceAlt), plotStart);

                // Holds values already assigned in this pass. Markers are placed in index order,
                // so an earlier marker keeps its spot and a later duplicate moves to the nearest
                // free value. Example: stored 10, 10 in window 0..100 become 10, 11.
                var occupiedEcochg = new HashSet<int>();
                for (int j = 0; j < numberOfJewettsPerTrace; j++)
                {
                    bool changedValue = false;
                    int value = jewettValuesEcochg[j];

                    // Out-of-range values are first reset to the lower bound, so the free-slot
                    // search starts from there.
                    if (value < minimalAllowedJewettValue || value > jewettMarkersMaxValue)
                    {
                        value = minimalAllowedJewettValue;
                        changedValue = true;
                    }

                    // If the window is empty (lower bound above upper bound), the marker falls
                    // back to the lower bound even when that value is already taken.
                    if (!FindEmptyJewettLocation(value, occupiedEcochg, minimalAllowedJewettValue, maximalAllowedJewettValue, out int targetValue))
                    {
                        targetValue = minimalAllowedJewettValue;
                    }
                    jewettValuesEcochg[j] = targetValue;
                    occupiedEcochg.Add(targetValue);

                    changedValue |= value != targetValue;

                    // The validity matrix is indexed [trace][marker], so a moved marker has its
                    // flag cleared in every trace's row.
                    if (changedValue)
                    {
                        for (int i = 0; i < numberOfTraces; i++)
                        {
                            jewettValiditiesEcochg[i][j] = 0;
                        }
                    }
                }
                changed = TransferECochGFromArrays(jewetts, numberOfTraces, jewettValuesEcochg, missingValuesEcochg, oldJewettValuesEcochg, jewettValiditiesEcochg, oldJewettValiditiesEcochg);
            }
            else
            {
                // Value rows 1..N hold one array per marker indexed by trace. Rows 0 and N+1 are
                // still null here and are filled below as per-trace lower and upper bounds for
                // ShiftJewetts.
                TransferToArrays(numberOfTraces, numberOfJewettsPerTrace, jewetts, out int[][] jewettValues, out bool[] missingValues, out int[][] oldJewettValues, out byte[][] jewettValidities, out bool[] missingValidities, out byte[][] oldJewettValidities);
                // 1. Correct the trace data and perform range checks
                for (int i = 0; i < numberOfTraces; i++)
                {
                    for (int j = 1; j <= numberOfJewettsPerTrace; j++)
                    {
                        int value = jewettValues[j][i];
                        // This check uses only the fixed limit; the trace-dependent upper bound is
                        // enforced later by the backward pass in ShiftJewetts.
                        if (value < minimalAllowedJewettValue || value > jewettMarkersMaxValue)
                        {
                            FixValue(i, j, minimalAllowedJewettValue, jewettValues, jewettValidities);
                        }
                    }
                }
                // Row 0 acts as the predecessor of marker 1 in the forward pass, so marker 1
                // cannot end below the lower bound.
                jewettValues[0] = CreateDefaultValueList(numberOfTraces, minimalAllowedJewettValue);
                var maximalAllowedJewettValues = new int[numberOfTraces];
                for (int i = 0; i < numberOfTraces; i++)
                {
                    // GetTrace is one-based, hence i + 1; a missing trace yields an upper bound of
                    // 0 through GetMaximalAllowedJewettMs.
                    var trace = testInformation.GetTrace(i + 1);
                    maximalAllowedJewettValues[i] = GetMaximalAllowedJewettMs(trace, plotStart);
                }
                // Row N+1 acts as the successor of the last marker in the backward pass, capping
                // it at the trace's upper bound.
                jewettValues[numberOfJewettsPerTrace + 1] = maximalAllowedJewettValues;
                // 2. Shift the peaks
                const int shiftDistance = 5;
                ShiftJewetts(numberOfTraces, numberOfJewettsPerTrace, jewettValues, jewettValidities, shiftDistance);
                // Only rows 1..N are written back; the bound rows 0 and N+1 stay local to this
                // call.
                changed = TransferFromArrays(jewetts, numberOfJewettsPerTrace, jewettValues, missingValues, oldJewettValues, jewettValidities, missingValidities, oldJewettValidities);
            }
            return changed;
        }

        /// <summary>
        /// Both arrays are indexed [marker][trace], the reverse of the parameter order, and every
        /// corrected value has its validity cleared.
        /// </summary>
        private static void FixValue(int trace, int jewett, int value, int[][] jewettValues, byte[][] jewettValidities)
        {
            jewettValues[jewett][trace] = value;
            jewettValidities[jewett][trace] = 0;
        }

        /// <summary>
        /// For each trace there are two outcomes. A window narrower than shiftDistance × N puts
        /// marker j at value j. Otherwise a forward pass raises each marker to at least the
        /// previous one plus the gap (marker 1 only to the lower bound), then a backward pass
        /// lowers each marker to at most the next one minus the gap (the last only to the upper
        /// bound). Example: bounds 0..200, markers 50, 52, 90, 95 become 50, 55, 90, 95.
        /// </summary>
        private static void ShiftJewetts(int numberOfTraces, int numberOfJewettsPerTrace, int[][] jewettValues, byte[][] jewettValidities, int shiftDistance)
        {
            for (int i = 0; i < numberOfTraces; i++)
            {
                // With four markers and gap 5, any window under 20 wide takes this branch.
                // Example: bounds 0..15 give markers 1, 2, 3, 4.
                if (jewettValues[numberOfJewettsPerTrace + 1][i] - jewettValues[0][i] < shiftDistance * numberOfJewettsPerTrace)
                {
                    for (int j = 1; j <= numberOfJewettsPerTrace; j++)
                    {
                        if (jewettValues[j][i] != j)
                        {
                            FixValue(i, j, j, jewettValues, jewettValidities);
                        }
                    }
                }
                else
                {
                    for (int j = 1; j <= numberOfJewettsPerTrace; j++)
                    {
                        int shift = j == 1 ? 0 : shiftDistance;
                        int forwardCheckValue = jewettValues[j - 1][i] + shift;
                        if (jewettValues[j][i] < forwardCheckValue)
                        {
                            FixValue(i, j, forwardCheckValue, jewettValues, jewettValidities);
                        }
                    }
                    // Because this branch has a window of at least gap × N, lowering markers here
                    // keeps every gap at least shiftDistance and never pushes a marker below the
                    // lower bound.
                    for (int j = numberOfJewettsPerTrace; j >= 1; j--)
                    {
                        int shift = j == numberOfJewettsPerTrace ? 0 : shiftDistance;
                        int backwardCheckValue = jewettValues[j + 1][i] - shift;
                        if (jewettValues[j][i] > backwardCheckValue)
                        {
                            FixValue(i, j, backwardCheckValue, jewettValues, jewettValidities);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A marker's value list is rewritten when the stored list was shorter than the trace count
        /// or no longer matches its snapshot. Its flag list is handled the same way on its own, so
        /// one can be written without the other.
        /// </summary>
        private static bool TransferFromArrays(AbrQuickJewettMarker jewetts, int numberOfJewettsPerTrace, int[][] newJewettValues, bool[] missingValues, int[][] oldJewettValues, byte[][] newJewettValidities, bool[] missingValidities, byte[][] oldJewettValidities)
        {
            if (jewetts == null)
            {
                throw new ArgumentNullException(nameof(jewetts));
            }
            bool changed = false;
            for (int j = 1; j <= numberOfJewettsPerTrace; j++)
            {
                if (missingValues[j] || !newJewettValues[j].StructuralEquals(oldJewettValues[j]))
                {
                    jewetts.SetJewettValueList(j, newJewettValues[j]);
                    changed = true;
                }
                if (missingValidities[j] || !newJewettValidities[j].StructuralEquals(oldJewettValidities[j]))
                {
                    jewetts.SetJewettValidFlags(j, newJewettValidities[j]);
                    changed = true;
                }
            }
            return changed;
        }
        /// <summary>
        /// Searches outward from value, clamped into the window, for the nearest value not in
        /// occupied, checking one step up before one step down so ties favour the higher value.
        /// Example: occupied {10, 11}, start 10 gives 9. Returns false, leaving insertValue equal
        /// to value, when the window is empty or fully taken.
        /// </summary>
        private static bool FindEmptyJewettLocation(int value, HashSet<int> occupied, int minimalAllowedJewettValue, int maximalAllowedJewettValue, out int insertValue)
        {
            insertValue = value;
            if (minimalAllowedJewettValue > maximalAllowedJewettValue)
            {
                return false;
            }
            int forward = Math.Max(minimalAllowedJewettValue, Math.Min(maximalAllowedJewettValue, value));
            int backward = forward;
            bool forwardEnabled = true;
            bool backwardEnabled = true;
            do
            {
                if (forwardEnabled)
                {
                    if (forward <= maximalAllowedJewettValue)
                    {
                        if (!occupied.Contains(forward))
                        {
                            insertValue = forward;
                            return true;
                        }
                        ++forward;
                    }
                    else
                    {
                        forwardEnabled = false;
                    }
                }
                if (backwardEnabled)
                {
                    if (backward >= minimalAllowedJewettValue)
                    {
                        if (!occupied.Contains(backward))
                        {
                            insertValue = backward;
                            return true;
                        }
                        --backward;
                    }
                    else
                    {
                        backwardEnabled = false;
                    }
                }
            } while (forwardEnabled || backwardEnabled);
            return false;
        }
        /// <summary>
        /// Builds working rows [marker][trace] for markers 1..N; row 0 stays unused in the flag and
        /// snapshot arrays. Stored lists longer than the trace count are truncated, and shorter
        /// ones are zero-padded and flagged missing so that TransferFromArrays rewrites them even
        /// if nothing else changes.
        /// </summary>
        private static void TransferToArrays(int numberOfTraces, int numberOfJewettsPerTrace, AbrQuickJewettMarker jewetts, out int[][] jewettValues, out bool[] missingValues, out int[][] oldJewettValues, out byte[][] jewettValidities, out bool[] missingValidities, out byte[][] oldJewettValidities)
        {
            if (jewetts == null)
            {
                throw new ArgumentNullException(nameof(jewetts));
            }
            // A negative trace count is treated as zero so the array allocations below cannot fail
            // on a negative size.
            numberOfTraces = Math.Max(0, numberOfTraces);
            jewettValues = new int[numberOfJewettsPerTrace + 2][];
            oldJewettValues = new int[numberOfJewettsPerTrace + 1][];
            jewettValidities = new byte[numberOfJewettsPerTrace + 1][];
            oldJewettValidities = new byte[numberOfJewettsPerTrace + 1][];
            missingValues = new bool[numberOfJewettsPerTrace + 1];
            missingValidities = new bool[numberOfJewettsPerTrace + 1];
            for (int j = 1; j <= numberOfJewettsPerTrace; j++)
            {
                jewettValues[j] = new int[numberOfTraces];
                jewettValidities[j] = CreateDefaultValidFlags(numberOfTraces);
                oldJewettValues[j] = new int[numberOfTraces];
                oldJewettValidities[j] = new byte[numberOfTraces];
            }
            for (int j = 1; j <= numberOfJewettsPerTrace; j++)
            {
                int[] valuesX = jewetts.GetJewettValueList(j);
                bool smallerLengthX = valuesX.Length < numberOfTraces;
                missingValues[j] = smallerLengthX;
                Array.Copy(valuesX, jewettValues[j], smallerLengthX ? valuesX.Length : numberOfTraces);
                byte[] validFlagsX = jewetts.GetJewettValidFlagList(j);
                smallerLengthX = validFlagsX.Length < numberOfTraces;
                missingValidities[j] = smallerLengthX;
                Array.Copy(validFlagsX, jewettValidities[j], smallerLengthX ? validFlagsX.Length : numberOfTraces);
                // Snapshots are taken after padding and truncation, so the later comparison sees
                // only the edits FixJewetts makes.
                Array.Copy(jewettValues[j], oldJewettValues[j], numberOfTraces);
                Array.Copy(jewettValidities[j], oldJewettValidities[j], numberOfTraces);
            }
        }
        /// <summary>
        /// Replaces the whole value array when it was missing or differs. The whole validity matrix
        /// is replaced as soon as any of the first numberOfTraces rows differs; extra rows are
        /// never compared but are carried along in the written matrix.
        /// </summary>
        private static bool TransferECochGFromArrays(AbrQuickJewettMarker jewetts, int numberOfTraces, int[] newValues, bool missingValues, int[] oldValues, byte[][] newValidities, byte[][] oldValidities)
        {
            bool changed = false;
            if (missingValues || !newValues.StructuralEquals(oldValues))
            {
                jewetts.EcochgMarkerValueList = newValues;
                changed = true; // consider changes always if we have a new array, even if the values are the same as before
            }
            for (int j = 0; j < numberOfTraces; j++)
            {
                if (!newValidities[j].StructuralEquals(oldValidities[j]))
                {
                    jewetts.SetEcochgValidFlags2D(newValidities);
                    changed = true;
                    break;
                }
            }
            return changed;
        }
        /// <summary>
        /// Divides by 1.6 and rounds to the nearest integer, ties to even, as Convert.ToInt32 does.
        /// Example: 16 gives 10, 4 gives 2.5 and rounds to 2.
        /// </summary>
        private static int ConvertXValueToJewettMs(double xValue)
        { 
            return Convert.ToInt32(xValue / 1.6);
        }
        /// <summary>
        /// The upper bound is the trace's last valid index, shifted by the plot start and
        /// converted; a null or empty trace uses index 0.
        /// </summary>
        private static int GetMaximalAllowedJewettMs(sbyte[] trace, int plotStart)
        { 
            return ConvertSeriesIndexToJewettMsSafely(trace == null ? 0 : Math.Max(trace.Length - 1, 0), plotStart);
        }
        /// <summary>
        /// Rounding can make the converted value map back past index, so this steps down until the
        /// reverse conversion lands within 0..index. Example: index 1, plot start 0: 1 / 1.6 rounds
        /// to 1, but 1 × 1.6 rounds back to 2, so it steps to 0. It gives 0 once the reverse
        /// conversion turns negative.
        /// </summary>
        private static int ConvertSeriesIndexToJewettMsSafely(int index, int? pStart)
        { 
            int jewettMs = ConvertSeriesIndexToJewettMs(index, pStart);
            for (;;)
            { 
                int convertedBackIndex = ConvertJewettMsToSeriesIndex(jewettMs, pStart);
                if (convertedBackIndex >= 0 && convertedBackIndex <= index)
                { 
                    return jewettMs;
                }
                --jewettMs;
                if (convertedBackIndex < 0)
                {
                    break;
                }
            }
            return 0;
        }
        /// <summary>
        /// Reverses ConvertSeriesIndexToJewettMs by multiplying by 1.6, rounding and subtracting
        /// the plot start; the result is negative for values before the plot start.
        /// </summary>
        private static int ConvertJewettMsToSeriesIndex(int jewettValue, int? pStart)
        { 
            int pStartValue = pStart ?? default(int);
            return Convert.ToInt32(jewettValue * 1.6) - pStartValue;
        }
        private static int ConvertSeriesIndexToJewettMs(int index, int? pStart)
        { 
            return ConvertXValueToJewettMs(ConvertSeriesIndexToXValue(index, pStart));
        }
        private static double ConvertSeriesIndexToXValue(int index, int? pStart)
        { 
            int pStartValue = pStart ?? default(int);
            return index + pStartValue;
        }
        /// <summary>
        /// Pads the shared value array and every validity row to N entries with zeros, flagging
        /// padded values as missing, while longer arrays are kept whole. The matrix gets at least
        /// numberOfTraces rows, more if the stored matrix has more. Snapshots are deep clones taken
        /// after padding.
        /// </summary>
        private static void TransferECochGToArrays(int numberOfTraces, int numberOfJewettsPerTrace, AbrQuickJewettMarker jewetts, out int[] jewettValues, out bool missingValues, out int[] oldJewettValues, out byte[][] jewettValidities, out byte[][] oldJewettValidities)
        {
            var jewettValuesX = jewetts.EcochgMarkerValueList;
            if (jewettValuesX == null || jewettValuesX.Length < numberOfJewettsPerTrace)
            {
                missingValues = true;
                jewettValues = new int[numberOfJewettsPerTrace];
                int copiedLength = jewettValuesX?.Length ?? 0;
                if (jewettValuesX != null)
                {
                    Array.Copy(jewettValuesX, jewettValues, jewettValuesX.Length);
                }
                for (int j = copiedLength; j < numberOfJewettsPerTrace; j++)
                {
                    jewettValues[j] = 0;
                }
            }
            else
            {
                missingValues = false;
                jewettValues = (int[])jewettValuesX.Clone();
            }

            // A null stored matrix becomes numberOfTraces null rows, each padded to zeros below.
            var jewettValiditiesX = jewetts.GetEcochgValidFlags2D() ?? new byte[numberOfTraces][];
            int tracesLength = Math.Max(numberOfTraces, jewettValiditiesX.Length);
            jewettValidities = new byte[tracesLength][];
            for (int i = 0; i < tracesLength; i++)
            {
                byte[] validFlagsX = null;
                if (i < jewettValiditiesX.Length)
                {
                    validFlagsX = jewettValiditiesX[i];
                }
                byte[] validFlagsY;
                if ((validFlagsX == null) || (validFlagsX.Length < numberOfJewettsPerTrace))
                {
                    validFlagsY = new byte[numberOfJewettsPerTrace];
                    int copiedLength = 0;
                    if (validFlagsX != null)
                    {
                        copiedLength = validFlagsX.Length;
                        Array.Copy(validFlagsX, validFlagsY, copiedLength);
                    }
                    for (int j = copiedLength; j <  numberOfJewettsPerTrace; j++)
                    {
                        validFlagsY[j] = 0;
                    }
                }
                else
                {
                    validFlagsY = (byte[])validFlagsX.Clone();
                }
                jewettValidities[i] = validFlagsY;
            }

            oldJewettValues = (int[])jewettValues.Clone();
            oldJewettValidities = new byte[jewettValidities.Length][];
            for (int i = 0; i < jewettValidities.Length; i++)
            {
                oldJewettValidities[i] = (byte[])jewettValidities[i].Clone();
            }
        }
        /// <summary>
        /// Sets Id and ReferenceId both to the record's Id and all timestamps to the same local
        /// time. Marker j starts at (j + 1) × 10 in every trace (20, 30, 40, 50 for four markers)
        /// with all flags 0, and the set is then passed through FixJewetts, whose result is
        /// ignored. The set is not attached to the record here, and Quick ABR records get null.
        /// </summary>
        public static AbrQuickJewettMarker CreateDefaultJewettMarker(this AbrQuickTestInformation testInformation)
        {
            if (testInformation.IsQuickAbr())
            {
                return null;
            }
            var testId = testInformation.Id;
            var now = DateTime.Now;
            var jewettMarker = new AbrQuickJewettMarker { Id = testId, ReferenceId = testId, Created = now, Modified = now, CreationDate = now };
            int numberOfTraces = Math.Max(0, testInformation.NumberOfTraces ?? default(int));
            int numberOfJewettsPerTrace = GetDefaultNumberOfJewettsPerTrace(testInformation);
            for (int j = 1; j <= numberOfJewettsPerTrace; j++)
            {
                int[] defaultValues = CreateDefaultValueList(numberOfTraces, (j + 1) * 10);
                byte[] defaultValidFlags = CreateDefaultValidFlags(numberOfTraces);
                jewettMarker.SetJewettValueList(j, defaultValues);
                jewettMarker.SetJewettValidFlags(j, defaultValidFlags);
            }
            testInformation.FixJewetts(jewettMarker);
            return jewettMarker;
        }
        /// <summary>
        /// Returns one entry per trace, each populated with value; FixJewetts also uses it to build
        /// the lower-bound row.
        /// </summary>
        private static int[] CreateDefaultValueList(int numberOfTraces, int value)
        { 
            return new int[numberOfTraces].Populate(value);
        }
        private static byte[] CreateDefaultValidFlags(int numberOfTraces)
        { 
            return new byte[numberOfTraces].Populate((byte)0);
        }
        /// <summary>
        /// Markers per trace by type code: 7 for ECochG, 0 for Quick ABR, and 4 for ABR, eABR and
        /// any unlisted code.
        /// </summary>
        public static int GetDefaultNumberOfJewettsPerTrace(this AbrQuickTestInformation testInformation)
        {
            switch (testInformation.TestTypeCode)
            {
                case FlashDataRecordIdentifiers.ECochGRecord: // ECochG
                    return 7;
                case FlashDataRecordIdentifiers.QuickAbrRecord: // Quick ABR
                    return 0;
                case FlashDataRecordIdentifiers.AbrRecord: // ABR Quick Threshold
                case FlashDataRecordIdentifiers.EAbrRecord: // eABR
                default:
                    return 4;
            }
        }
    }
}
