using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.Extensions.Extensions;
using QuareVel.JALROVEX.Model.FlashData;
using TraceMarkerMode = QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.JewettMarkerMode;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Abr
{
    /// <summary>
    /// Provides extension methods for <see cref="AbrQuickTestInformation"/>.
    /// </summary>
    public static class AbrQuickTestInformationExtensions
    {
        #region trace references
        /// <summary>
        /// Defines the number of the trace used for marker display
        /// and maximal index calculation in ECOCHG recordings. This is the second trace.
        /// </summary>
        public const int EcgTraceAlt = 2;
        #endregion

        #region marker mode

        /// <summary>
        /// Gets the mode used for marker display within the provided
        /// <paramref name="testInformation"/>.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns>The mode used for marker display within the provided
        /// <paramref name="testInformation"/>.</returns>
        public static TraceMarkerMode GetMarkerMode(this AbrQuickTestInformation testInformation)
        {
            // if the test information is null, the marker mode cannot be determined
            // -> return the default mode for safety
            if (testInformation == null) return TraceMarkerMode.NoMarkers;
            // Quick-ABR is checked first, so a type code matching it is never reported as ECochG.
            if (testInformation.IsQuickAbr()) return TraceMarkerMode.NoMarkers;
            if (testInformation.IsECochG()) return TraceMarkerMode.ECochG;
            return TraceMarkerMode.Abr;
        }
        #endregion

        #region type

        /// <summary>
        /// Determines whether the type of this test information is an eABR test.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns>True if the type of this test information is an eABR test, false otherwise.</returns>
        public static bool IsEAbr(this AbrQuickTestInformation testInformation)
        {
            if (testInformation == null) return false;
            return testInformation.TestTypeCode == FlashDataRecordIdentifier.EAbrRecord;
        }

        /// <summary>
        /// Determines whether the type of this test information is an electro cochleography test.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns>True if the type of this test information is an electro cochleography test, false otherwise.</returns>
        public static bool IsECochG(this AbrQuickTestInformation testInformation)
        {
            if (testInformation == null) return false;
            return testInformation.TestTypeCode == FlashDataRecordIdentifier.ECochGRecord;
        }

        /// <summary>
        /// Determines whether the type of this test information is of Quick-ABR.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns>True if the type of this test information is of Quick-ABR, false otherwise.</returns>
        public static bool IsQuickAbr(this AbrQuickTestInformation testInformation)
        {
            if (testInformation == null) return false;
            return testInformation.TestTypeCode == FlashDataRecordIdentifier.QuickAbrRecord;
        }
        #endregion

        #region some Abr options

        /// <summary>
        /// Determines whether the rate mode (<see cref="AbrOptions.RateMode"/>)
        /// is enabled in the given <paramref name="testInformation"/>.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns>True if rate mode is enabled, false otherwise.</returns>
        public static bool IsRateModeEnabled(this AbrQuickTestInformation testInformation)
        {
            return IsAbrOptionEnabled(testInformation?.Options, AbrOptions.RateMode);
        }

        /// <summary>
        /// Determines whether the high-pass filter 30Hz is on depending on test
        /// information type and option.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns>True if the high-pass filter 30Hz is on, false otherwise.</returns>
        public static bool IsHighPassFilter30HzOn(this AbrQuickTestInformation testInformation)
        {
            // eABR always reports the 30 Hz high-pass filter as on, whatever its option bits are.
            if (IsEAbr(testInformation)) return true;
            return IsAbrOptionEnabled(testInformation?.Options, AbrOptions.HiPassFilter30HzOn);
        }

        private static bool IsAbrOptionEnabled(int? abrOption,
            AbrOptions option)
        {
            // Missing options mean no flag is set.
            if (!abrOption.HasValue) return false;
            var options = (AbrOptions)abrOption.Value;
            // HasFlag is true only when all bits of the option are set in the value.
            return options.HasFlag(option);
        }
        #endregion

        #region sampling rate related

        /// <summary>
        /// Returns the sampling rate of the test information type.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns>The sampling rate of the test information type.</returns>
        public static int? GetSamplingRate(this AbrQuickTestInformation testInformation)
        {
            // Every type other than eABR, including a null test information, reports 16000.
            return IsEAbr(testInformation) ? 48000 :
                16000;
        }

        /// <summary>
        /// Return the inter-stimulus level.
        /// eABR has a two-tier arrangement of intervals.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns>The inter-stimulus level.</returns>
        public static float? GetInterStimulusLevel(this AbrQuickTestInformation testInformation)
        {
            float? interStimulusLevel = default;
            // When testInformation is null this receives 16000, and the null-conditional checks
            // below then leave the result null.
            var samplingRate = testInformation.GetSamplingRate();
            if (samplingRate != null)
            {
                if (IsEAbr(testInformation))
                {
                    if (testInformation?.InterStimulusIntervals != null &&
                        testInformation.InterStimulusIntervals.Any())
                    {
                        // Only the first of the eABR intervals is used. Example: 48000 / 480 =
                        // 100.
                        var stimulatingFrequency = 
                            testInformation.InterStimulusIntervals.FirstOrDefault();
                        float? samplingsPerUnit = samplingRate;
                        float interStimulusInterval = stimulatingFrequency;
                        // A zero interval gives float infinity (or NaN for 0/0) rather than an
                        // exception.
                        interStimulusLevel = samplingsPerUnit / interStimulusInterval;
                    }
                }
                else
                {
                    if (testInformation?.InterStimulusInterval != null)
                    {
                        float? samplingsPerUnit = samplingRate;
                        float interStimulusInterval = 
                            testInformation.InterStimulusInterval.Value;
                        // Example: 16000 / 40 = 400.
                        interStimulusLevel = samplingsPerUnit / interStimulusInterval;
                    }
                }
            }
            return interStimulusLevel;
        }
        #endregion

        /// <summary>
        /// Returns the trace with the according number from the test information.
        /// </summary>
        /// <param name="testDetail">The test information.</param>
        /// <param name="traceNumber">The trace number. Valid values range from 1 - 15</param>
        /// <returns>The trace.</returns>
        public static sbyte[] GetTrace(this AbrQuickTestInformation testDetail, int traceNumber)
        {
            // Trace numbers outside 1..15 also return null.
            if (testDetail == null) return null;

            switch (traceNumber)
            {
                case 1:
                    return testDetail.AbrTrace1;
                case 2:
                    return testDetail.AbrTrace2;
                case 3:
                    return testDetail.AbrTrace3;
                case 4:
                    return testDetail.AbrTrace4;
                case 5:
                    return testDetail.AbrTrace5;
                case 6:
                    return testDetail.AbrTrace6;
                case 7:
                    return testDetail.AbrTrace7;
                case 8:
                    return testDetail.AbrTrace8;
                case 9:
                    return testDetail.AbrTrace9;
                case 10:
                    return testDetail.AbrTrace10;
                case 11:
                    return testDetail.AbrTrace11;
                case 12:
                    return testDetail.AbrTrace12;
                case 13:
                    return testDetail.AbrTrace13;
                case 14:
                    return testDetail.AbrTrace14;
                case 15:
                    return testDetail.AbrTrace15;
            }

            return null;
        }

        /// <summary>
        /// Takes the Jewett values stored inside of the test information and moves Jewetts which are located
        /// right of the trace end to the end of the trace.
        /// Moves jewetts which were stored with an invalid value or which have a value smaller than
        /// the start value of the trace to the beginning of the trace.
        /// Moves jewetts which are too close to each other apart.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <param name="jewetts">The new jewetts.</param>
        /// <returns>True if the new jewetts contain different data compared to <paramref name="jewetts"/>, false otherwise.</returns>
        public static bool FixJewetts(this AbrQuickTestInformation testInformation, AbrQuickJewettMarker jewetts)
        {
            if (testInformation == null) return false;
            if (jewetts == null) return false;
            // Quick-ABR has no markers (zero per trace), so there is nothing to repair.
            if (testInformation.IsQuickAbr()) return false;

            // A missing NumberOfTraces counts as 0. The ECochG branch then returns false, and the
            // ABR branch runs its loops zero times.
            var numberOfTraces = testInformation.NumberOfTraces.GetValueOrDefault();
            var numberOfJewettsPerTrace = GetDefaultNumberOfJewettsPerTrace(testInformation);
            var plotStart = testInformation.PlotStart.GetValueOrDefault();
            var isECochG = testInformation.IsECochG();
            // Only ECochG limits markers to the plot start. Other types allow values down to 0.
            var minimalAllowedJewettValue = isECochG ? plotStart : 0;
            // Example: a plot start of 16 gives 16 / 1.6 = 10 ms units.
            var minimalAllowedJewettValuesInMs = ConvertXValueToJewettMs(minimalAllowedJewettValue);
            bool hasChanged;

            if (isECochG)
            {
                if (numberOfTraces == 0) return false;

                TransferECochGToArrays(numberOfTraces, numberOfJewettsPerTrace, jewetts,
                    out var jewettValues, out var missingValues, out var oldJewettValues,
                    out var jewettValidities, out var oldJewettValidities);

                // this is the 2nd trace, which is the only one plotted
                var maximalAllowedValue =
                    GetMaximalAllowedJewettMs(GetTrace(testInformation, EcgTraceAlt),
                        plotStart);
                // Records positions already assigned in this pass. It starts empty, so the first
                // marker always keeps its clamped value.
                var occupiedPositions = new HashSet<int>();

                for (int i = 0; i < numberOfJewettsPerTrace; i++)
                {
                    var changed = false;
                    var jewettValue = jewettValues[i];

                    // An ECochG value outside [minimum, 32767] is reset to the minimum in jewett
                    // ms units. The comparison is against the ms-converted minimum, not the raw
                    // plot start as in the ABR branch.
                    if (jewettValue < minimalAllowedJewettValuesInMs || jewettValue > 32767)
                    {
                        jewettValue = minimalAllowedJewettValuesInMs;
                        changed = true;
                    }

                    // ECochG markers share one value list across traces and may not occupy the
                    // same position. Each marker takes the nearest free position, searching
                    // alternately right then left. Markers are placed in index order, so earlier
                    // markers win contested positions.
                    if (!FindEmptyJewettLocation(jewettValue, occupiedPositions,
                            minimalAllowedJewettValuesInMs,
                            maximalAllowedValue, out var freeSlot))
                    {
                        // When no free position exists, for example because the range is empty or
                        // full, the marker falls back to the minimum, even if that position is
                        // already occupied.
                        freeSlot = minimalAllowedJewettValuesInMs;
                    }

                    jewettValues[i] = freeSlot;
                    occupiedPositions.Add(freeSlot);
                    changed |= (jewettValue != freeSlot);

                    // Only moved markers lose validity, and they lose it on every trace, because
                    // one ECochG value is shared by all traces.
                    if (!changed) continue;
                    for (var j = 0; j < numberOfTraces; j++)
                    {
                        jewettValidities[j][i] = 0; // set as invalid
                    }
                }

                hasChanged = TransferECochGFromArrays(jewetts, numberOfTraces, jewettValues, missingValues,
                    oldJewettValues, jewettValidities, oldJewettValidities);
            }
            else
            {
                // Rows 1..n of jewettValues hold the markers, each row indexed by trace. Row 0 is
                // later filled with the minimal allowed value and row n+1 with the per-trace
                // maximum, so every marker has a neighbour on both sides for ShiftJewetts.
                TransferToArrays(numberOfTraces, numberOfJewettsPerTrace, jewetts,
                    out var jewettValues, out var missingValues, out var oldJewettValues,
                    out var jewettValidities, out var missingValidities,
                    out var oldJewettValidities);

                for (var trace = 0; trace < numberOfTraces; ++trace)
                {
                    // step 1: move jewetts with an invalid value to the minimal allowed value
                    for (var i = 1; i <= numberOfJewettsPerTrace; ++i)
                    {
                        var jewettValue = jewettValues[i][trace];
                        // This check compares against the raw minimal value, not the ms-converted
                        // one used in the ECochG branch. The value 32767 is the upper bound kept
                        // by both branches.
                        if (jewettValue < minimalAllowedJewettValue ||
                            jewettValue > 32767) 
                            FixValue(trace, i, minimalAllowedJewettValue, jewettValues, jewettValidities);
                    }
                }

                // step 2: store the minimal allowed jewett values in front of the first jewett
                jewettValues[0] = CreateDefaultValueList(numberOfTraces,
                    minimalAllowedJewettValue);

                // The upper limit is computed per trace from that trace's own sample count. A
                // missing trace yields the value for sample index 0.
                var maximalValidJewettValues = new int[numberOfTraces];
                for (var trace = 0; trace < numberOfTraces; ++trace)
                {
                    var series = GetTrace(testInformation, trace + 1);
                    maximalValidJewettValues[trace] = GetMaximalAllowedJewettMs(
                        series, plotStart);
                }

                // store behind the last jewett the maximal valid jewett values
                jewettValues[numberOfJewettsPerTrace + 1] = maximalValidJewettValues;
                
                // shift Jewetts which are too close to each other
                const int shiftDistance = 5;
                ShiftJewetts(numberOfTraces, numberOfJewettsPerTrace, jewettValues, jewettValidities,
                    shiftDistance);
                
                // restore test information Jewett values
                hasChanged = TransferFromArrays(jewetts, numberOfJewettsPerTrace,
                    jewettValues,
                    missingValues, oldJewettValues, jewettValidities, missingValidities,
                    oldJewettValidities);
            }

            return hasChanged;
        }

        /// <summary>
        /// Fixes a single value, at <paramref name="trace" />:<paramref name="jewett" />. 
        /// for the <paramref name="jewettValues" /> and <paramref name="jewettValidities" /> arrays.
        /// </summary>
        /// <param name="trace">The current trace.</param>
        /// <param name="jewett">The jewett value.</param>
        /// <param name="value">The repaired jewett value.</param>
        /// <param name="jewettValues">The values array.</param>
        /// <param name="jewettValidities">The validities array.</param>
        private static void FixValue(int trace, int jewett, int value, int[][] jewettValues,
            byte[][] jewettValidities)
        {
            jewettValues[jewett][trace] = value;
            jewettValidities[jewett][trace] = 0;
        }

        /// <summary>
        /// Shifts Jewetts in <paramref name="jewettValuesArray"/> which are too close to each other.
        /// </summary>
        /// <param name="numberOfTraces">The number of traces.</param>
        /// <param name="numberOfJewettsPerTrace">The number of jewetts for each trace.</param>
        /// <param name="jewettValuesArray">The Jewett values.</param>
        /// <param name="jewettValiditiesArray">The Jewett validities.</param>
        /// <param name="shiftDistance">The shift distance, defines how many samples should lie between Jewetts.</param>
        private static void ShiftJewetts(int numberOfTraces,
            int numberOfJewettsPerTrace,
            int[][] jewettValuesArray,
            byte[][] jewettValiditiesArray,
            int shiftDistance)
        {
            for (var trace = 0; trace < numberOfTraces; ++trace)
            {
                // distance between the minimal and the maximal valid jewett value
                var distance = jewettValuesArray[numberOfJewettsPerTrace + 1][trace]
                               - jewettValuesArray[0][trace];
                // If the usable range cannot hold every marker at shiftDistance spacing, the
                // markers are not spread out. Each one is reset to its own index (1, 2, 3, ...)
                // and marked invalid. Example: with 4 markers and shiftDistance 5, a range under
                // 20 triggers this reset.
                if (distance < shiftDistance * numberOfJewettsPerTrace)
                {
                    // the data is to bad to allow a full repair
                    // therefore just reset the data to the default, 
                    // so that the user has a point to start
                    for (var i = 1; i <= numberOfJewettsPerTrace; ++i)
                    {
                        // A marker already at its index default keeps its current validity flag.
                        if (jewettValuesArray[i][trace] == i) continue;
                        FixValue(trace, i, i, jewettValuesArray, jewettValiditiesArray);
                    }

                    continue;
                }

                // move the jewett marker which are closer to their predecessor as the
                // shiftDistance
                for (var i = 1; i <= numberOfJewettsPerTrace; ++i)
                {
                    // The first marker is only held at or above the minimal value in row 0 and
                    // needs no gap. Later markers must lie at least shiftDistance after their
                    // predecessor, which may already have been moved in this pass.
                    var specificShiftDistance = i == 1 ? 0 : shiftDistance;
                    var compareShiftTo = jewettValuesArray[i - 1][trace]
                                         + specificShiftDistance;
                    if (jewettValuesArray[i][trace] >= compareShiftTo)
                        continue;

                    FixValue(trace, i, compareShiftTo, jewettValuesArray,
                        jewettValiditiesArray);
                }

                // move the jewett marker which are closer to their successor as the
                // shiftDistance
                for (var i = numberOfJewettsPerTrace; i >= 1; --i)
                {
                    // The last marker only has to stay at or below the maximum in row n+1. Earlier
                    // markers must lie at least shiftDistance before their successor. This pass
                    // runs after the forward pass, so the upper bound wins when both cannot hold.
                    var specificShiftDistance = i == numberOfJewettsPerTrace ? 0 : shiftDistance;
                    var compareShiftTo = jewettValuesArray[i + 1][trace]
                        - specificShiftDistance;
                    if (jewettValuesArray[i][trace] <= compareShiftTo)
                        continue;

                    FixValue(trace, i, compareShiftTo, jewettValuesArray,
                        jewettValiditiesArray);
                }
            }
        }

        /// <summary>
        /// Restores the Jewett values of the old Jewett test information <paramref name="jewetts"/>
        /// if a different Jewett value at a specific trace can be found at an
        /// arbitrary index in <paramref name="newJewettValues" />.
        /// </summary>
        /// <param name="jewetts">The old Jewett test information.</param>
        /// <param name="numberOfJewettsPerTrace">number of Jewetts to transfer</param>
        /// <param name="newJewettValues">repaired Jewett values</param>
        /// <param name="missingValues">
        /// If missing values, true. If data arrays have been extended to contain enough
        /// values, true is passed to this parameter instead of false
        /// </param>
        /// <param name="oldJewettValues">old values</param>
        /// <param name="newJewettValidities">repaired validities</param>
        /// <param name="missingValidities">If missing validities, true.</param>
        /// <param name="oldJewettValidities">old validity values</param>
        /// <returns>True if <paramref name="jewetts" /> was changed, false otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">jewetts</exception>
        private static bool TransferFromArrays(AbrQuickJewettMarker jewetts, int numberOfJewettsPerTrace, int[][] newJewettValues, bool[] missingValues,
            int[][] oldJewettValues,
            byte[][] newJewettValidities, bool[] missingValidities, byte[][] oldJewettValidities)
        {
            if (jewetts == null) throw new ArgumentNullException(nameof(jewetts));

            // Last Entry  in the following traces is irrelevant as it represents the maximal valid
            // Jewett values which are not stored in the test information
            bool changed = false;
            // Row 0 and row n+1 are helper bounds and are never written back.
            for (var jewettMarkerIndex = 1;
                 jewettMarkerIndex <= numberOfJewettsPerTrace;
                 ++jewettMarkerIndex)
            {
                // A row that was padded because the stored list was too short is always written
                // back, even if the padded values equal the old ones. This lets the stored list
                // reach full length.
                if (missingValues[jewettMarkerIndex]
                    || !newJewettValues[jewettMarkerIndex]
                        .StructuralEquals(oldJewettValues[jewettMarkerIndex]))
                {
                    jewetts.SetJewettValueList(jewettMarkerIndex, newJewettValues[jewettMarkerIndex]);
                    changed = true;
                }

                if (missingValidities[jewettMarkerIndex] || !newJewettValidities[jewettMarkerIndex]
                        .StructuralEquals(oldJewettValidities[jewettMarkerIndex]))
                {
                    jewetts.SetJewettValidFlags(jewettMarkerIndex,
                        newJewettValidities[jewettMarkerIndex]);
                    changed = true;
                }
            }

            return changed;
        }

        /// <summary>
        /// Finds an empty Jewett location for a given <paramref name="value"/>.
        /// When <paramref name="value"/> is not empty in <paramref name="occupied"/>, it shifts to the right and left side until an empty
        /// location has been found or <paramref name="minimalAllowedJewettValue"/> and <paramref name="maximalAllowedJewettValue"/> exceeds.
        /// </summary>
        /// <param name="value">The Jewett value to place (in ms).</param>
        /// <param name="occupied">Set of occupied positions</param>
        /// <param name="minimalAllowedJewettValue">The smallest allowed Jewett value (in ms).</param>
        /// <param name="maximalAllowedJewettValue">The largest allowed Jewett value  (in ms).</param>
        /// <param name="insertValue">Value to which <paramref name="value"/> should be moved.</param>
        /// <returns>true, if a free location could be found, false otherwise.</returns>
        private static bool FindEmptyJewettLocation(int value, HashSet<int> occupied, int minimalAllowedJewettValue,
            int maximalAllowedJewettValue, out int insertValue)
        {
            insertValue = value;
            // An empty range, where the minimum lies above the maximum, means no position can be
            // found. insertValue then keeps the unclamped input.
            if (minimalAllowedJewettValue > maximalAllowedJewettValue) return false;

            // ensure that the value itself is inside the maximal allowed jewett values
            var clampedValue = Math.Max(minimalAllowedJewettValue,
                Math.Min(maximalAllowedJewettValue, value));

            var rightSearchPosition = clampedValue;
            var leftSearchPosition = clampedValue;
            var searchRightSide = true;
            var searchLeftSide = true;
            // Each round tries one position on the right first, then one on the left. On a tie in
            // distance the higher position wins. The loop ends once both sides have left the
            // range.
            do
            {
                if (searchRightSide)
                {
                    if (rightSearchPosition <= maximalAllowedJewettValue)
                    {
                        if (!occupied.Contains(rightSearchPosition))
                        {
                            insertValue = rightSearchPosition;
                            return true;
                        }

                        rightSearchPosition++;
                    }
                    else
                    {
                        searchRightSide = false;
                    }
                }

                if (searchLeftSide)
                {
                    if (leftSearchPosition >= minimalAllowedJewettValue)
                    {
                        if (!occupied.Contains(leftSearchPosition))
                        {
                            insertValue = leftSearchPosition;
                            return true;
                        }

                        leftSearchPosition--;
                    }
                    else
                    {
                        searchLeftSide = false;
                    }
                }

            }
            while (searchRightSide | searchLeftSide);

            return false;
        }

        /// <summary>
        /// Transfers the Jewett data from the Jewett test <paramref name="jewetts"/> to multiple arrays. For ECOCHG
        /// no y2-variants are transferred.
        /// </summary>
        /// <param name="numberOfTraces">number of traces</param>
        /// <param name="numberOfJewettsPerTrace">number of Jewetts per trace</param>
        /// <param name="jewetts">The Jewett test data.</param>
        /// <param name="jewettValues">The Jewett values.</param>
        /// <param name="missingValues">If true, then <paramref name="jewettValues"/> were filled out with 0.</param>
        /// <param name="oldJewettValues">an exact copy of the Jewett values</param>
        /// <param name="jewettValidities">The validities for the <paramref name="jewettValues"/>.</param>
        /// <param name="missingValidities">If true, then <paramref name="jewettValidities"/> were filled out with 0.</param>
        /// <param name="oldJewettValidities">an exact copy of the validity defaults.</param>
        /// <exception cref="ArgumentNullException"><paramref name="jewetts" /> is null.</exception>
        private static void TransferToArrays(int numberOfTraces, int numberOfJewettsPerTrace,
            AbrQuickJewettMarker jewetts,
            out int[][] jewettValues, out bool[] missingValues, out int[][] oldJewettValues, out byte[][] jewettValidities, out bool[] missingValidities, out byte[][] oldJewettValidities)
        {
            if (jewetts == null) throw new ArgumentNullException(nameof(jewetts));

            // A negative trace count becomes 0 and yields empty per-trace rows.
            numberOfTraces = Math.Max(0, numberOfTraces);

            // This row array is two longer than the marker count to make room for the row 0 and
            // row n+1 bounds. The old arrays need only rows 1..n.
            jewettValues = new int[numberOfJewettsPerTrace + 2][];
            oldJewettValues = new int[numberOfJewettsPerTrace + 1][];
            jewettValidities = new byte[numberOfJewettsPerTrace + 1][];
            oldJewettValidities = new byte[numberOfJewettsPerTrace + 1][];
            missingValues = new bool[numberOfJewettsPerTrace + 1];
            missingValidities = new bool[numberOfJewettsPerTrace + 1];

            for (var i = 1; i <= numberOfJewettsPerTrace; ++i)
            {
                jewettValues[i] = new int[numberOfTraces];
                // Validities start at 0 (invalid), so positions missing from a short stored list
                // stay invalid.
                jewettValidities[i] = CreateDefaultValidFlags(numberOfTraces);

                oldJewettValues[i] = new int[numberOfTraces];
                oldJewettValidities[i] = new byte[numberOfTraces];
            }

            for (var i = 1; i <= numberOfJewettsPerTrace; ++i)
            {
                var jewettValueList = jewetts.GetJewettValueList(i);
                // A stored list longer than the trace count is truncated to numberOfTraces. Only a
                // shorter list counts as missing.
                var missing = jewettValueList.Length < numberOfTraces;
                missingValues[i] = missing;
                Array.Copy(jewettValueList, jewettValues[i], missing ? jewettValueList.Length : numberOfTraces);

                var jewettValidityList = jewetts.GetJewettValidFlagList(i);
                missing = jewettValidityList.Length < numberOfTraces;
                missingValidities[i] = missing;
                Array.Copy(jewettValidityList, jewettValidities[i], missing ? jewettValidityList.Length : numberOfTraces);

                // The snapshot is taken after the padding, so a comparison alone cannot detect
                // padding. The missing flags cover that case.
                Array.Copy(jewettValues[i], oldJewettValues[i], numberOfTraces);
                Array.Copy(jewettValidities[i], oldJewettValidities[i], numberOfTraces);
            }
        }

        /// <summary>
        /// Restored the ECOCHG Jewett data in the Jewett test <paramref name="jewetts"/>.
        /// </summary>
        /// <param name="jewetts">The Jewett test data.</param>
        /// <param name="newValues">new ECOCHG Jewett values</param>
        /// <param name="numberOfTraces">The number of traces</param>
        /// <param name="missingValues">If true, then <paramref name="jewetts"/> were filled out with 0.</param>
        /// <param name="oldValues">an exact copy of the ECOCHG Jewett values</param>
        /// <param name="newValidities">The validities for the <paramref name="newValues"/>.</param>
        /// <param name="oldValidities">an exact copy of the validity defaults.</param>
        /// <returns>True if <paramref name="jewetts"/> were changed, false otherwise.</returns>
        private static bool TransferECochGFromArrays(AbrQuickJewettMarker jewetts, int numberOfTraces, int[] newValues, bool missingValues, int[] oldValues, byte[][] newValidities,
            byte[][] oldValidities)
        {
            bool hasChanged = false;
            // As in TransferFromArrays, a padded value list is written back even when the values
            // compare equal.
            if (missingValues || !newValues.StructuralEquals(oldValues))
            {
                jewetts.EcochgMarkerValueList = newValues;
                hasChanged = true;
            }

            // Only the first numberOfTraces flag lists are compared. Extra lists beyond the trace
            // count are written back only when an earlier list changed.
            for (var trace = 0; trace < numberOfTraces; trace++)
            {
                // When any trace's flags differ, the whole 2D flag set is written once.
                if (newValidities[trace].StructuralEquals(oldValidities[trace])) continue;

                jewetts.SetEcochgValidFlags2D(newValidities);
                hasChanged = true;
                break;
            }

            return hasChanged;
        }

        /// <summary>
        /// Converts X values to Jewett values on ms.
        /// </summary>
        /// <param name="xValue">The x value.</param>
        /// <returns>The x values as Jewett value in ms.</returns>
        private static int ConvertXValueToJewettMs(double xValue)
        {
            // One jewett ms unit corresponds to 1.6 x-units, and Convert.ToInt32 rounds half to
            // even. Example: 16 / 1.6 = 10, and 4 / 1.6 = 2.5, which rounds to 2.
            return Convert.ToInt32(xValue / 1.6);
        }

        /// <summary>
        /// Returns the largest allowed jewett value for a given <paramref name="trace"/> by calculating the jewett value of the last
        /// sample of the trace.
        /// </summary>
        /// <param name="trace">The trace to check.</param>
        /// <param name="plotStart">The plot start.</param>
        /// <returns>The largest allowed jewett value.</returns>
        private static int GetMaximalAllowedJewettMs(sbyte[] trace, int plotStart)
        {
            // An empty or null trace is treated as having its last sample at index 0.
            var sampleIndex = trace == null ? 0 : Math.Max(trace.Length - 1, 0);
            var maxJewettValue =
                ConvertSeriesIndexToJewettMsSafely(sampleIndex, plotStart);

            return maxJewettValue;
        }

        /// <summary>
        /// Converts the series <paramref name="index"/> to jewett value in ms.
        /// </summary>
        /// <param name="index">index of point in series</param>
        /// <param name="pStart">start of plot (screen relative)</param>
        /// <returns>The series index in ms as Jewett value.</returns>
        private static int ConvertSeriesIndexToJewettMsSafely(int index, int? pStart)
        {
            // Rounding in both directions can map the ms value back past the last sample. The
            // value is stepped down until its index lies within 0..index. Example: with plot start
            // 0, index 159 gives round(99.375) = 99, and 99 * 1.6 = 158.4, which rounds to 158, so
            // 99 is accepted.
            var jewettValue = ConvertSeriesIndexToJewettMs(index, pStart);
            int checkIndex;
            do
            {
                checkIndex = ConvertJewettMsToSeriesIndex(jewettValue, pStart);
                if (checkIndex >= 0 && checkIndex <= index) return jewettValue;
                jewettValue--;
            }
            while (checkIndex >= 0);

            // This returns 0 when every candidate maps before the start of the series.
            return 0;
        }

        /// <summary>
        /// Converts the <paramref name="jewettValue"/> in ms to the according series index.
        /// </summary>
        /// <param name="jewettValue">The Jewett values.</param>
        /// <param name="pStart">start of plot (screen relative)</param>
        /// <returns>The equivalent series index.</returns>
        private static int ConvertJewettMsToSeriesIndex(int jewettValue, int? pStart)
        {
            var pointStart = pStart ?? default;
            // Example: 10 ms with plot start 16 gives round(16.0) - 16 = index 0.
            return Convert.ToInt32(jewettValue * 1.6) - pointStart;
        }

        /// <summary>
        /// Converts the series <paramref name="index"/> to jewett value.
        /// </summary>
        /// <param name="index">index of point in series</param>
        /// <param name="pStart">start of plot (screen relative)</param>
        /// <returns>The series index as Jewett value.</returns>
        private static int ConvertSeriesIndexToJewettMs(int index, int? pStart)
        {
            var xValue = ConvertSeriesIndexToXValue(index, pStart);
            return ConvertXValueToJewettMs(xValue);
        }

        /// <summary>
        /// Converts the series <paramref name="index"/> to an x value only taking
        /// into account the plot offset.
        /// </summary>
        /// <param name="index">index of point in series</param>
        /// <param name="pStart">start of plot (screen relative)</param>
        /// <returns>The x value.</returns>
        private static double ConvertSeriesIndexToXValue(int index, int? pStart)
        {
            var pointStart = pStart ?? default;
            return index + pointStart;
        }

        /// <summary>
        /// Transfer ECochG-specific Jewett data from the Jewett test <paramref name="jewetts" /> to the
        /// specified collections.
        /// </summary>
        /// <param name="numberOfTraces">count of traces to consider</param>
        /// <param name="numberOfJewettsPerTrace">number of Jewetts to transfer</param>
        /// <param name="jewetts">The Jewett test data.</param>
        /// <param name="jewettValues">The ECOCHG Jewett values.</param>
        /// <param name="missingValues">If true, then <paramref name="jewetts" /> were filled out with 0.</param>
        /// <param name="oldJewettValues">an exact copy of the ECOCHG Jewett values</param>
        /// <param name="jewettValidities">The validities for the <paramref name="jewettValues" />.</param>
        /// <param name="oldJewettValidities">an exact copy of the validity defaults.</param>
        private static void TransferECochGToArrays(int numberOfTraces, int numberOfJewettsPerTrace,
            AbrQuickJewettMarker jewetts, out int[] jewettValues, out bool missingValues, out int[] oldJewettValues,
            out byte[][] jewettValidities, out byte[][] oldJewettValidities)
        {
            var originalJewettValueList = jewetts.EcochgMarkerValueList;

            // A value list that is null or too short is padded with 0 up to the marker count. 0
            // may lie below the minimum, and FixJewetts then repairs it.
            if (originalJewettValueList == null ||
                originalJewettValueList.Length < numberOfJewettsPerTrace)
            {
                missingValues = true;
                jewettValues = new int[numberOfJewettsPerTrace];

                if (originalJewettValueList == null)
                {
                    for (var i = 0; i < numberOfJewettsPerTrace; ++i) jewettValues[i] = 0;
                }
                else
                {
                    Array.Copy(originalJewettValueList, jewettValues, originalJewettValueList.Length);
                    for (var i = originalJewettValueList.Length; i < numberOfJewettsPerTrace; ++i) jewettValues[i] = 0;
                }
            }
            else
            {
                missingValues = false;
                // The list is cloned so that repairs do not touch the stored list until it is
                // written back. A longer stored list keeps its extra entries.
                jewettValues = (int[])originalJewettValueList.Clone();
            }

            // unfortunately, in reality, the number of y2 flag lists is not equal to the number
            // of traces, therefore taking max here, to transfer all values
            jewettValidities = jewetts.GetEcochgValidFlags2D() ?? new byte[numberOfTraces][];
            // Each flag list is sized for the marker count. FixJewetts invalidates flags through
            // indices [trace][marker], which must exist for every trace.
            var numberOfFlagLists = Math.Max(numberOfTraces, jewettValidities.Length);
            var flags = new byte[numberOfFlagLists][];
            for (var i = 0; i < numberOfFlagLists; ++i)
            {
                byte[] originalValidity = null;
                
                if (i < jewettValidities.Length) originalValidity = jewettValidities[i];

                byte[] newValidity;
                if (originalValidity == null || originalValidity.Length < numberOfJewettsPerTrace)
                {
                    newValidity = new byte[numberOfJewettsPerTrace];
                    int start;
                    if (originalValidity == null)
                    {
                        start = 0;
                    }
                    else
                    {
                        start = originalValidity.Length;
                        Array.Copy(originalValidity, newValidity, start);
                    }
                    
                    for (var j = start; j < numberOfJewettsPerTrace; ++j) newValidity[j] = 0;
                }
                else
                {
                    newValidity = (byte[])originalValidity.Clone();
                }

                flags[i] = newValidity;
            }

            jewettValidities = flags;

            // The snapshots are taken after padding, so they describe the padded data, not the
            // stored data.
            oldJewettValues = (int[])jewettValues.Clone();

            oldJewettValidities = new byte[jewettValidities.Length][];
            for (int i = 0; i < jewettValidities.Length; ++i)
            {
                oldJewettValidities[i] = (byte[])jewettValidities[i].Clone();
            }
        }

        /// <summary>
        /// Creates the default Jewett marker test information associated to the specified
        /// <paramref name="testInformation"/>.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <exception cref="System.ArgumentNullException">testInformation</exception>
        /// <remarks>The <see cref="AbrQuickTestInformation.Options"/> are not
        /// considered because those contain further information about the high-pass
        /// filter which does not affect the applied defaults.
        /// If the default values for a new test information should be replaced, then the
        /// options should be considered there.
        /// </remarks>
        /// <returns>The Jewett marker test information.</returns>
        public static AbrQuickJewettMarker CreateDefaultJewettMarker(this AbrQuickTestInformation testInformation)
        {
            // Unlike most helpers here, a null argument throws instead of returning a default.
            if (testInformation == null) throw new ArgumentNullException(nameof(testInformation));
            if (testInformation.IsQuickAbr()) return null;

            var id = testInformation.Id;
            // Local time is used. All three timestamps share one value.
            var date = DateTime.Now;
            var jewetts = new AbrQuickJewettMarker
            {
                Id = id,
                ReferenceId = id,
                Created = date,
                Modified = date,
                CreationDate = date
            };

            var numberOfTraces = Math.Max(0, testInformation.NumberOfTraces.GetValueOrDefault());
            var numberOfJewettsPerTrace = GetDefaultNumberOfJewettsPerTrace(testInformation);

            for (var i = 1; i <= numberOfJewettsPerTrace; ++i)
            {
                // Default marker i is placed at (i + 1) * 10 on every trace. Example: the 4 ABR
                // markers get 20, 30, 40 and 50.
                var values = CreateDefaultValueList(numberOfTraces, (i + 1) * 10);
                var validity = CreateDefaultValidFlags(numberOfTraces);
                jewetts.SetJewettValueList(i, values);
                jewetts.SetJewettValidFlags(i, validity);
            }

            // fixes values if necessary (eg eCochG)
            testInformation.FixJewetts(jewetts);

            return jewetts;
        }

        /// <summary>
        /// Creates an array of the specified <paramref name="numberOfTraces" /> size
        /// containing the specified <paramref name="value" />.
        /// </summary>
        /// <param name="numberOfTraces">The number of traces, aka trace count.</param>
        /// <param name="value">The value.</param>
        /// <returns>An array containing <paramref name="value" />.</returns>
        private static int[] CreateDefaultValueList(int numberOfTraces, int value)
        {
            return new int[numberOfTraces].Populate(value);
        }

        /// <summary>
        /// Creates an array of the specified <paramref name="numberOfTraces" /> size
        /// containing the 0 value.
        /// </summary>
        /// <param name="numberOfTraces">The number of traces (aka trace count).</param>
        /// <returns>An array containing 0.</returns>
        private static byte[] CreateDefaultValidFlags(int numberOfTraces)
        {
            // The value 0 means invalid, matching FixValue.
            return new byte[numberOfTraces].Populate((byte)0);
        }

        /// <summary>
        /// Gets the default number of Jewetts per trace which is used by struct and other sources like the quality view.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns>The number of Jewett marker per trace.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="testInformation" /> is null.</exception>
        public static int GetDefaultNumberOfJewettsPerTrace(this AbrQuickTestInformation testInformation)
        {
            if (testInformation == null) throw new ArgumentNullException(nameof(testInformation));

            // Unknown type codes fall back to the ABR count of 4. Quick-ABR returns 0, which
            // leaves every marker loop empty.
            switch (testInformation.TestTypeCode)
            {
                case FlashDataRecordIdentifier.ECochGRecord:
                    return 7;
                case FlashDataRecordIdentifier.QuickAbrRecord:
                    return 0;
                case FlashDataRecordIdentifier.EAbrRecord:
                case FlashDataRecordIdentifier.AbrRecord:
                    return 4;
                default:
                    return 4;
            }
        }
    }
}
