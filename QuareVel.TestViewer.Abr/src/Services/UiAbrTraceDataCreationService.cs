using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.TestViewer.Abr.Helper;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.TestViewer.Abr.Services {
    /// <summary>
    /// Turns stored ABR results into display traces, builds weighted averages per stimulus level,
    /// and resets saved trace positions. It holds no instance state.
    /// </summary>
    public class UiAbrTraceDataCreationService {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// Method creating the ABR traces from the ABR test result data
        /// </summary>
        /// <param name="testEntity">The AbrQuickTestInformation object which will be base for the traces to be created</param>
        /// <param name="abrJewettMarker">The ABR quick Jewett marker containing the maker information (can be null if not available)</param>
        /// <param name="traceLabels">Dictionary containing a trace index as defined in AudiologyTestManagement description 
        /// and the associated label as a string object containing the label for the associated trace (can be null if not used)</param>
        /// <param name="traceStyles">Dictionary containing a trace index as defined in AudiologyTestManagement description 
        /// and the associated encoded trace style  as an int object containing the trace style for the associated trace (can be null if not used)</param>
        /// <returns>The created traces as a dictionary on which the key is the created test sequence number containing the UiAbrTrace objects themselves, in its original sorting order (null will be returned when an error happens)</returns>
        public Dictionary<int, UiAbrTrace> Create(AbrQuickTestInformation testEntity, AbrQuickJewettMarker abrJewettMarker, Dictionary<int, string> traceLabels, Dictionary<int, int> traceStyles) {
            // Keyed by the zero-based trace index, not by test sequence number. The sequence
            // number is stored on each trace instead.
            var uiAbrTraces = new Dictionary<int, UiAbrTrace>();
            try {
                // A missing trace count yields zero iterations and an empty dictionary.
                var traceCount = testEntity.NumberOfTraces ?? 0;
                var numberOfJewettsPerTrace = testEntity.GetDefaultNumberOfJewettsPerTrace();
                bool isECochG = testEntity.IsECochG();
                // With ECochG, every trace starts from the same marker value list. That list is
                // cloned per trace below so that traces do not share one array.
                var ecochGsPerTrace = isECochG ? abrJewettMarker?.EcochgMarkerValueList : null;
                var markerMode = testEntity.GetMarkerMode();

                // AbrTraceCount is associated to the ABR trace number as stored in the AudiologyTestManagement (at position 0 = trace 1, etc. till position 127 = trace 128)
                for (var traceIndex = 0; traceIndex < traceCount; traceIndex++) {
                    // Stored traces are numbered from 1, so index 0 reads trace 1. Traces that are
                    // null or empty are skipped, which leaves gaps in the keys.
                    var traceRawData = testEntity.GetTrace(traceIndex + 1);
                    if (traceRawData != null && traceRawData.Length != 0) {
                        string traceLabel = null;
                        // Labels and styles keep their defaults (null and 0) when a dictionary is
                        // null or has no entry for this index.
                        traceLabels?.TryGetValue(traceIndex, out traceLabel);
                        var traceStyle = 0;
                        traceStyles?.TryGetValue(traceIndex, out traceStyle);

                        var jewettMarkerValues = (int[])null;
                        var jewettMarkerStates = (JewettMarkerState[])null;
                        if(abrJewettMarker != null) { 
                            if (isECochG) {
                                // We clone the values in here to avoid an acciental, hard to track overwritten 
                                // value change of the value by another derivative of the values
                                jewettMarkerValues = (int[])ecochGsPerTrace.Clone();
                                // When ECochG is on and a marker object exists but has no ECochG
                                // list, the Clone call throws, and the catch turns that into a
                                // null result.
                                jewettMarkerStates = abrJewettMarker.GetECochGValidFlagsForTrace(traceIndex, numberOfJewettsPerTrace);
                            } else {
                                jewettMarkerValues = abrJewettMarker.GetJewettValuesForTrace(traceIndex, numberOfJewettsPerTrace);
                                jewettMarkerStates = abrJewettMarker.GetJewettValidFlagsForTrace(traceIndex, numberOfJewettsPerTrace);
                            }
                        }

                        var uiAbrTrace = new UiAbrTrace {
                            TraceNumber = traceIndex,
                            AbrTraceRawData = traceRawData,
                            TestId = testEntity.Id,
                            IsVisible = true,
                            StimulusLevel = testEntity.StimulusLevel[traceIndex],
                            TraceLabel = traceLabel,
                            TraceStyle = traceStyle,
                            AbrTraceJewetts = jewettMarkerValues,
                            AbrTraceJewettValidFlags = jewettMarkerStates,
                            MarkerMode = markerMode,
                            PlotStart = testEntity.PlotStart ?? 0
                        };

                        var scalingFactors = testEntity.AbrTraceScalingFactorList;
                        // The scaling factor is optional per trace. A missing or short list leaves
                        // the default value in place.
                        if (scalingFactors != null && traceIndex < scalingFactors.Length) {
                            uiAbrTrace.UsedScalingFactor = scalingFactors[traceIndex];
                        }

                        var weightSumList = testEntity.AbrTraceWeightSum;
                        // The weight works the same way: it stays unset when the list is missing
                        // or too short.
                        if (weightSumList != null && traceIndex < weightSumList.Length) {
                            uiAbrTrace.WeightFactor = weightSumList[traceIndex];
                        }

                        uiAbrTraces.Add(traceIndex, uiAbrTrace);
                    }
                }

                if (isECochG) {
                    // ECochG amplitudes are computed over the whole set before sequence numbers
                    // are assigned.
                    UiAbrTraceHelper.ComputeEcgAmplitudes(uiAbrTraces);
                }

                List<int> sortedDictionaryKeyList = null;
                // For EABR or rate mode, the display order is ascending level with ties broken by
                // trace index. For example, levels {0:60, 1:40, 2:40} give the order 1, 2, 0. In
                // every other mode the order is descending trace index.
                if (testEntity.IsEAbr() || testEntity.IsRateModeEnabled()) {
                    sortedDictionaryKeyList = uiAbrTraces != null
                        ? uiAbrTraces.OrderBy(kv => kv.Value.StimulusLevel).ThenBy(kv => kv.Value.TraceNumber).Select(kv => kv.Value.TraceNumber).ToList()
                        : null;
                }
                else {
                    sortedDictionaryKeyList = uiAbrTraces != null
                        ? uiAbrTraces.OrderByDescending(kv => kv.Value.TraceNumber).Select(kv => kv.Value.TraceNumber).ToList()
                        : null;
                }

                // The position in the sorted list becomes TestSequenceNumber, and visibility and
                // saved positions are looked up by that number.
                for ( int testSequenceNumber = 0; testSequenceNumber < sortedDictionaryKeyList.Count; testSequenceNumber++) {
                    var uiAbrTrace = uiAbrTraces[sortedDictionaryKeyList[testSequenceNumber]];
                    if (uiAbrTrace != null) {
                        uiAbrTrace.TestSequenceNumber = testSequenceNumber;

                        //Set the global visibility state of this trace
                        var isVisible = true;
                        // Bit n of the mask controls sequence number n. In C#, an int shift only
                        // uses the low five bits, so sequence 32 tests the same bit as sequence 0.
                        if (testEntity.AbrTracesToShow != null) {
                            // Use test sequence number here because AbrTracesToShow is defined in test order
                            isVisible = (testEntity.AbrTracesToShow & (1 << uiAbrTrace.TestSequenceNumber)) != 0;
                        }
                        // When no mask is stored, every trace stays visible.
                        uiAbrTrace.IsVisible = isVisible;

                        // Wave V Baseline Correction branch...
                        switch (testEntity.SelectedAbrChartType) {
                            // Saved Y positions are applied only for chart types 0, 1, 2 and 100.
                            // Other types leave YPositionSaved unset.
                            case (int)AbrTraceSortOption.Chronologically:
                            case (int)AbrTraceSortOption.ByStimulusLevel:
                            case (int)AbrTraceSortOption.Overlapped:
                            case (int)AbrTraceSortOption.CustomizedAbrTraces:
                                // Use the saved position in test order
                                uiAbrTrace.YPositionSaved = testEntity.AbrTracesYPositions != null && testEntity.AbrTracesYPositions.Any()
                                    ? (double?)testEntity.AbrTracesYPositions[testSequenceNumber]
                                    : null;
                                // A position list that is shorter than the number of traces
                                // throws. The catch then discards all traces and returns null.
                                break;
                        }
                    }
                }
            }
            catch (Exception e) {
                // Any failure is logged and yields null rather than a partial dictionary, so
                // callers must check for null.
                Logger.Error(e, "Failure while creating ABR traces");
                return null;
            }

            return uiAbrTraces;
        }

        /// <summary>
        /// Method to create a weighted average ABR trace data object
        /// </summary>
        /// <param name="testEntity">The ABR test entity as ABR QuickTest result for which the trace is calculated</param>
        /// <param name="abrTraces">The ABR trace list the calculation will be based on</param>
        /// <param name="realPlotEnd">Count of samples shown in the plot</param>
        /// <param name="useSavePosition">True if save position should be used for stacking (default), false if the position for the weighted trace should be newly defined</param>
        /// <returns>The weighted trace element</returns>
        public Dictionary<int, UiAbrTrace> CreateWeightedAverageAbrTraceData(AbrQuickTestInformation testEntity, IEnumerable<UiAbrTrace> abrTraces, int? realPlotEnd, bool useSavePosition = true) {
            // Result is keyed by stimulus level, one weighted trace per level. A null input gives
            // an empty dictionary.
            Dictionary<int, UiAbrTrace> weightedTraces = new Dictionary<int, UiAbrTrace>();
            if (abrTraces == null) {
                return weightedTraces;
            }

            // Group and sum by level...
            int? testSequenceNumber = null;
            // Order by TestSequenceNumber because it defines the traces order within the plot
            foreach (var abrTrace in abrTraces.OrderBy(at => at.TestSequenceNumber).ToList()) {
                // Get weighed trace if available, otherwise create it
                int level = abrTrace.StimulusLevel;
                UiAbrTrace weightedTrace = null;
                WeightedUiAbrTrace weightedUiAbrTrace = null;
                if (!weightedTraces.TryGetValue(level, out weightedTrace)) {
                    // Weighted traces are numbered 0, 1, 2 … in order of each level's first
                    // appearance in sequence order.
                    testSequenceNumber = (testSequenceNumber == null) ? 0 : testSequenceNumber + 1;
                    weightedUiAbrTrace = new WeightedUiAbrTrace {
                        TestId = testEntity.Id,
                        TraceNumber = (int)testSequenceNumber,
                        TestSequenceNumber = (int)testSequenceNumber,
                        StimulusLevel = abrTrace.StimulusLevel,
                        AverageWeightSum = 0,
                        IsVisible = false
                    };

                    // Saved positions for weighted traces apply only to chart types 3 and 101, and
                    // only when useSavePosition is true.
                    var recalculateWeightedTracesLocation = testEntity.SelectedAbrChartType == (int)AbrTraceSortOption.WeightedAverage || testEntity.SelectedAbrChartType == (int)AbrTraceSortOption.CustomizedWeightedAverageTraces;
                    if (recalculateWeightedTracesLocation && useSavePosition) {
                        // Use saved position for new weighted traces
                        weightedUiAbrTrace.YPositionSaved = (testEntity != null && testEntity.AbrTracesYPositions != null && testEntity.AbrTracesYPositions.Any()) 
                            ? (double?)testEntity.AbrTracesYPositions[(byte)testSequenceNumber]
                            : null;
                    }

                    weightedTrace = weightedUiAbrTrace;
                    weightedTraces.Add(level, weightedTrace);
                }
                else {
                    // The cast is to WeightedUiAbrTrace, matching how the trace was created for
                    // this level.
                    weightedUiAbrTrace = weightedTrace as WeightedUiAbrTrace;
                }

                // The custom imported weighted trace might have a weird amount of values, so we calculate the max. possible one from the traces of its part
                if (abrTrace.IsVisible && weightedUiAbrTrace != null) {
                    // A level becomes visible as soon as one of its traces is visible. Hidden
                    // traces add neither data nor weight.
                    weightedUiAbrTrace.IsVisible = true;

                    var plotStart = testEntity.PlotStart ?? 0;
                    var tracesDuration = 0;
                    // We count the available samples of the measured data (in case of the custom imported weighted data it is a different amount)
                    var tracesSampleCount = abrTrace.AbrTraceRawData.Length;
                    var tracesEnd = tracesSampleCount;

                    // We limit the "valid" area by the currently defined plot end if smaller than already measured!
                    if (realPlotEnd != null) {
                        // The end is limited by the plot end minus PlotStart. For example, with a
                        // plot end of 500, PlotStart 100 and 1000 samples, the loop covers indices
                        // 0 to 400.
                        tracesEnd = Math.Min(tracesEnd, realPlotEnd.Value - plotStart);
                    }

                    // The raw amount of samples defines how much "space" will be available in the imported custom weighted data (which will only have a problem with too less samples, can be ignored here)
                    int maxWeightedTraceSamplesCount = tracesSampleCount;
                    // We limit to max samples of both traces to avoid index out of bounds when rec. trace have a bigger sample count that the weighted trace
                    tracesEnd = Math.Min(tracesSampleCount - 1, tracesEnd);

                    // don't calculate with NaN
                    var scalingFactor = abrTrace.UsedScalingFactor;
                    // A NaN or infinite scaling factor is replaced by 1, so the trace adds its
                    // unscaled values.
                    var traceScaleValue = float.IsNaN(scalingFactor) || float.IsInfinity(scalingFactor) ? 1d : scalingFactor;

                    // When the weighted trace has no trace data (fresh set), we create a matching array
                    if (weightedUiAbrTrace.WeightedData == null || weightedUiAbrTrace.WeightedData.Length == 0) {
                        // The array is sized from the first visible trace of the level. Samples of
                        // a later trace beyond that size are not added.
                        weightedUiAbrTrace.WeightedData = new float[maxWeightedTraceSamplesCount];
                    }

                    // The sum is weighted: each sample adds value × scale × weight, and a missing
                    // weight counts as 0. AverageWeightSum collects the divisor. It becomes null
                    // if any weight is null, because of nullable addition.
                    for (var i = tracesDuration; i <= tracesEnd && i < weightedUiAbrTrace.WeightedData.Length; i++) {
                        // uses the scaling factor of the current trace (using AbrTraceWeightSum[i] is WRONG since the weighted
                        // average does not contain different weightings, but the current SI in each trace);
                        // currentScalingFactors[i] contains the SI that was in effect when trace i was recorded.
                        // If genesis.scalingFactors is normalized, the result is a weighted average in the proper scaling (uV)
                        var traceValue = abrTrace.AbrTraceRawData[i] * traceScaleValue;

                        // we multiply the trace data by the number of averages, because the rec trace is an average of a part only...
                        weightedUiAbrTrace.WeightedData[i] += (float)(traceValue * abrTrace.WeightFactor.GetValueOrDefault());
                    }

                    // Update total number of weighted averages over all groups
                    weightedUiAbrTrace.AverageWeightSum = weightedUiAbrTrace.AverageWeightSum + abrTrace.WeightFactor;
                }
            }

            // The returned data are weighted sums and are not yet divided by AverageWeightSum.
            return weightedTraces;
        }

        /// <summary>
        /// Method to adjust a weighted trace data set with certain changes in an also available single trace data set (e.g. changing the current potential in the single trace
        /// shall be applied to the weighted one as well)
        /// </summary>
        /// <param name="testEntity">The ABR test entity as ABR test result</param>
        /// <param name="abrTraces">The ABR trace list associated to the ABR test result passed</param>
        /// <param name="realPlotEnd">The amount of samples of the plot</param>
        /// <param name="adjustedSingleAbrTrace">The single trace which should provide the source of changes to be applied</param>
        /// <param name="currentWeightedAbrTrace">The weighted trace that should be used as source bases for changes to be applied and will be adjusted (if nothing needs to be adjusted, just return the passed trace)</param>
        /// <returns>The adjusted or original passed weighted trace, depending on if adjustments were needed or not</returns>
        public WeightedUiAbrTrace AdjustWeightedAbrTraceData(AbrQuickTestInformation testEntity, IEnumerable<UiAbrTrace> abrTraces, int? realPlotEnd, UiAbrTrace adjustedSingleAbrTrace, UiAbrTrace currentWeightedAbrTrace) {
            // Get all uiAbrTraces with the same stimulus level
            var traceLevelsToCalculate = abrTraces.Where(t => t.StimulusLevel == adjustedSingleAbrTrace.StimulusLevel).ToList();

            // Update the uiAbrTrace entry with the values of currentWeightedAbrTrace entry
            var result = new WeightedUiAbrTrace {
                TestId = currentWeightedAbrTrace.TestId,
                TraceNumber = currentWeightedAbrTrace.TraceNumber,
                TestSequenceNumber = currentWeightedAbrTrace.TestSequenceNumber,
                StimulusLevel = currentWeightedAbrTrace.StimulusLevel,
                YPositionSaved = currentWeightedAbrTrace.YPositionSaved,
                YPositionAutomaticCalculation = currentWeightedAbrTrace.YPositionAutomaticCalculation,
                YPositionTemporary = currentWeightedAbrTrace.YPositionTemporary,
                CustomLabel = currentWeightedAbrTrace.CustomLabel,
                AverageWeightSum = 0,
                IsVisible = false
            };

            // For chart types 3 and 101 the positions are copied again. They are the same values
            // already set in the initializer above.
            var recalculateWeightedTracesLocation = testEntity.SelectedAbrChartType == (int)AbrTraceSortOption.WeightedAverage || testEntity.SelectedAbrChartType == (int)AbrTraceSortOption.CustomizedWeightedAverageTraces;
            // The adjustment rebuilds the level's sum from every trace with that level, so it
            // picks up the changed single trace.
            if (recalculateWeightedTracesLocation) {
                // Use current position of original trace
                result.YPositionTemporary = currentWeightedAbrTrace.YPositionTemporary;
                result.YPositionSaved = currentWeightedAbrTrace.YPositionSaved;
                result.YPositionAutomaticCalculation = currentWeightedAbrTrace.YPositionAutomaticCalculation;
            }

            // Only visible traces at that level contribute. If none are visible, the result has no
            // data and IsVisible stays false.
            foreach (var traceLevelToCalculate in traceLevelsToCalculate) {
                if (traceLevelToCalculate.IsVisible) {
                    result.IsVisible = true;

                    var plotStart = testEntity.PlotStart ?? 0;
                    var tracesDuration = 0;
                    // We count the available samples of the measured data (in case of the custom imported weighted data it is a different amount)
                    var tracesSampleCount = traceLevelToCalculate.AbrTraceRawData.Length;
                    var tracesEnd = tracesSampleCount;

                    // We limit the "valid" area by the currently defined plot end if smaller than already measured!
                    if (realPlotEnd != null) {
                        // The same plot-end limit is applied as in the weighted average build.
                        tracesEnd = Math.Min(tracesEnd, realPlotEnd.Value - plotStart);
                    }

                    // The raw amount of samples defines how much "space" will be available in the imported custom weighted data (which will only have a problem with too less samples, can be ignored here)
                    int maxWeightedTraceSamplesCount = tracesSampleCount;
                    // We limit to max samples of both traces to avoid index out of bounds when recalculated trace have a bigger sample count that the weighted trace
                    tracesEnd = Math.Min(tracesSampleCount - 1, tracesEnd);

                    // don't calculate with NaN
                    var scalingFactor = traceLevelToCalculate.UsedScalingFactor;
                    // A non-finite scaling factor again falls back to 1.
                    var traceScaleValue = float.IsNaN(scalingFactor) || float.IsInfinity(scalingFactor) ? 1d : scalingFactor;

                    // When the weighted trace has no trace data (fresh set), we create a matching array
                    if (result.WeightedData == null || result.WeightedData.Length == 0) {
                        // The array is sized from the first visible trace at this level.
                        result.WeightedData = new float[maxWeightedTraceSamplesCount];
                    }

                    // Each sample adds value × scale × weight, with the weight defaulting to 0.
                    for (var i = tracesDuration; i <= tracesEnd && i < result.WeightedData.Length; i++) {
                        // uses the scaling factor of the current trace (using AbrTraceWeightSum[i] is WRONG since the weighted
                        // average does not contain different weightings, but the current SI in each trace);
                        // currentScalingFactors[i] contains the SI that was in effect when trace i was recorded.
                        // If genesis.scalingFactors is normalized, the result is a weighted average in the proper scaling (uV)
                        var traceValue = traceLevelToCalculate.AbrTraceRawData[i] * traceScaleValue;

                        // we multiply the trace data by the number of averages, because the rec trace is an average of a part only...
                        result.WeightedData[i] += (float)(traceValue * traceLevelToCalculate.WeightFactor.GetValueOrDefault());
                    }

                    // Update total number of weighted averages over all groups
                    result.AverageWeightSum = result.AverageWeightSum + traceLevelToCalculate.WeightFactor;
                }
            }

            // This always returns a new object, never the trace that was passed in.
            return result;
        }

        /// <summary>
        /// Resets the custom and saved trace positions which will result in positioning the traces on a fixed distance from the zero potential
        /// </summary>
        /// <param name="uiAbrTraces">The UI Traces to be reset</param>
        public void ResetCustomAndSavedPostions(IEnumerable<UiAbrTrace> uiAbrTraces) {
            // Null or empty input is a no-op.
            if (uiAbrTraces == null || !uiAbrTraces.Any()) {
                return;
            }

            foreach (var trace in uiAbrTraces) {
                // Clearing both positions leaves only the automatic position, which
                // AutomaticCalculation does not touch here.
                trace.YPositionTemporary = null;
                trace.YPositionSaved = null;
            }
        }
    }
}
