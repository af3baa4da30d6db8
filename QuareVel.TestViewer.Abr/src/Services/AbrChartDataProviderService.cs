/*
 * Turns ABR and ECochG trace data into Windows Forms chart series and writes the results back onto
 * the trace objects. Each public Inject method sorts trace numbers and passes them to a private
 * builder. The builder splits the Y range into rows and narrows the caller's X axis bounds. For
 * each trace with data it builds a spline series and stores the series, Jewett marker indices,
 * label annotation and Y-axis label on the trace. Jewett markers are drawn as marker images whose
 * names come from a lazily built lookup keyed by marker number, state and mode. Separate helpers
 * build norm-area range series and the green scaling box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.TestViewer.Abr.Helper;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

namespace QuareVel.TestViewer.Abr.Services
{
    /// <summary>
    /// Instances keep no fields, so one instance can serve any chart. The shared data lives in
    /// static lookup tables, which are built once on first use.
    /// </summary>
    public class AbrChartDataProviderService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// Name of the prepended string to for ecgMarkerName
        /// </summary>
        public static string EcgMarkerPrefix = "marker_ecg_";

        /// <summary>
        /// Lookup table for different marker texts based on marker number, state and mode
        /// The texts are similar to the image names in resources directory
        /// </summary>
        private static readonly Lazy<Dictionary<MarkerTuple, string>> JewettMarkerTexts = new Lazy<Dictionary<MarkerTuple, string>>(PopulateMarkerDictionary);

        /// <summary>
        /// Creates a lookup dictionary for marker texts
        /// </summary>
        /// <returns>marker lookup dictionary</returns>
        private static Dictionary<MarkerTuple, string> PopulateMarkerDictionary()
        {
            var dict = new Dictionary<MarkerTuple, string>();
            // Each state supplies the colour part of a marker name. If a state is missing from
            // MarkerColors, GetMarkerText leaves foreColor null and the label colour is not
            // changed.
            var markerStateStringDictionary = new Dictionary<JewettMarkerState, string>() {
                { JewettMarkerState.Active, "green" },
                { JewettMarkerState.ActiveAutoSetByInstrument, "black" },
                { JewettMarkerState.Inactive, "gray" },
            };

            // ABR keys are one below the array index, so keys -1 to 3 map to these five suffixes.
            // Key -1 gives the bare name, which GetMarkerText uses as its ABR fallback.
            var jewettSuffix = new[] { string.Empty, "_1", "_3", "_5", "_sn10" };
            // ECochG keys are the plain indices 0 to 6, which is the range GetMarkerText clamps to
            // when a lookup misses.
            var ecgSuffix = new[] { "BL", "CM", "SP", "AP", "II", "III", "V" };

            foreach (KeyValuePair<JewettMarkerState, string> markerStateEntry in markerStateStringDictionary)
            {
                JewettMarkerState markerState = markerStateEntry.Key;
                string markerColor = markerStateEntry.Value;

                for (var markerPosition = 0; markerPosition < jewettSuffix.Length; markerPosition++)
                {
                    // For Active and markerPosition 2 the key is (1, Active, Abr) and the name is
                    // marker_green_3.
                    var abrKey = new MarkerTuple(markerPosition - 1, markerState, JewettMarkerMode.Abr);
                    string abrPrefix = "marker_" + markerColor;
                    dict[abrKey] = abrPrefix + jewettSuffix[markerPosition];
                }

                for (var markerPosition = 0; markerPosition < ecgSuffix.Length; markerPosition++)
                {
                    var ecgKey = new MarkerTuple(markerPosition, markerState, JewettMarkerMode.ECochG);
                    // For Inactive and index 0 this gives marker_ecg_gray_BL. Three states times
                    // twelve suffixes yield 36 entries.
                    dict[ecgKey] = EcgMarkerPrefix + markerColor + "_" + ecgSuffix[markerPosition];
                }
            }

            return dict;
        }

        /// <summary>
        /// Maps a trace style code to the marker shape that SetTraceStyle places along a trace.
        /// Codes outside 0 to 3 fall back to MarkerStyle.None there.
        /// </summary>
        public static readonly Lazy<Dictionary<int, MarkerStyle>> MarkerMap = new Lazy<Dictionary<int, MarkerStyle>>(() =>
            new Dictionary<int, MarkerStyle>
            {
                {0, MarkerStyle.None},
                {1, MarkerStyle.Cross},
                {2, MarkerStyle.Diamond},
                {3, MarkerStyle.Square},
            });

        /// <summary>
        /// Label fore colour for each marker state. GetMarkerText reads it only when it also looks
        /// up a marker image.
        /// </summary>
        private static readonly Dictionary<QuareVel.AudiologyTestManagement.Model.Abr.JewettMarkerState, Color?> MarkerColors =
            new Dictionary<QuareVel.AudiologyTestManagement.Model.Abr.JewettMarkerState, Color?>
            {
                { JewettMarkerState.Active, JewettMarkerColors.ActiveMarker },
                { JewettMarkerState.ActiveAutoSetByInstrument, JewettMarkerColors.AutoSetMarker },
                { JewettMarkerState.Inactive, JewettMarkerColors.InactiveMarker },
            };

        /// <summary>
        /// Gets a collection of jewett marker strings.
        /// </summary>
        /// <returns>the marker strings</returns>
        public static IEnumerable<string> GetJewettMarkerTexts() => JewettMarkerTexts.Value.Values;

        /// <summary>
        /// Puts the highest test sequence number first, and the higher trace number first within a
        /// sequence, so the newest trace lands in the top row. axisYMax is taken by value, so only
        /// the X bounds reach the caller.
        /// </summary>
        public void InjectAbrTraceSeriesOrderedChronologically(
            AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> uiAbrTraces,
            int zoomFactor,
            bool showInvalidMarkers,
            int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            // Null or empty input returns at once and leaves axisXMin and axisXMax untouched.
            if (uiAbrTraces == null || !uiAbrTraces.Any())
            {
                return;
            }

            // The trace numbers are read from the values and later used as dictionary keys. Each
            // key must therefore equal its trace's TraceNumber, or the indexer in CreateAbrTraces
            // throws.
            var orderTraceNumbers = uiAbrTraces
                .Values
                .OrderByDescending(t => t.TestSequenceNumber)
                .ThenByDescending(t => t.TraceNumber)
                .Select(t => t.TraceNumber)
                .ToList();

            CreateAbrTraces(orderTraceNumbers, testInformation, uiAbrTraces, false, zoomFactor, showInvalidMarkers, ref axisYMax, ref axisXMin, ref axisXMax);
        }

        /// <summary>
        /// Puts the highest stimulus level in the top row, with sequence and trace number breaking
        /// ties. Unlike the chronological and overlapped variants, this one can let saved or
        /// temporary Y positions replace the automatic rows.
        /// </summary>
        public void InjectAbrTraceSeriesOrderedByStimulusLevel(
            AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> uiAbrTraces,
            bool useSavedPositionData,
            int zoomFactor,
            bool showInvalidMarkers,
            int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            if (uiAbrTraces == null || !uiAbrTraces.Any())
            {
                return;
            }

            var orderTraceNumbers = uiAbrTraces
                .Values
                .OrderByDescending(t => t.StimulusLevel)
                .ThenByDescending(t => t.TestSequenceNumber)
                .ThenByDescending(t => t.TraceNumber)
                .Select(t => t.TraceNumber)
                .ToList();

            CreateAbrTraces(orderTraceNumbers, testInformation, uiAbrTraces, useSavedPositionData, zoomFactor, showInvalidMarkers, ref axisYMax, ref axisXMin, ref axisXMax);
        }

        /// <summary>
        /// Uses the same ordering as the stimulus-level view, which keeps equal levels next to each
        /// other. CreateOverlappedAbrTraces depends on that grouping to put all traces of one level
        /// into a single shared row.
        /// </summary>
        public void InjectAbrTraceSeriesOverlappedAndOrderedByStimulusLevel(
            AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> uiAbrTraces,
            int zoomFactor,
            bool showInvalidMarkers,
            int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            if (uiAbrTraces == null || !uiAbrTraces.Any())
            {
                return;
            }

            var orderTraceNumbers = uiAbrTraces
                .Values
                .OrderByDescending(t => t.StimulusLevel)
                .ThenByDescending(t => t.TestSequenceNumber)
                .ThenByDescending(t => t.TraceNumber)
                .Select(t => t.TraceNumber)
                .ToList();

            CreateOverlappedAbrTraces(orderTraceNumbers, testInformation, uiAbrTraces, zoomFactor, showInvalidMarkers, ref axisYMax, ref axisXMin, ref axisXMax);
        }

        /// <summary>
        /// Weighted traces are ordered by level and then trace number only. The sequence number is
        /// not used here.
        /// </summary>
        public void InjectAbrWeightedTraceSeriesByStimulusLevel(
            AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> weightedUiAbrTraces,
            bool useSavedYPositions,
            int zoomFactor,
            int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            if (weightedUiAbrTraces == null || !weightedUiAbrTraces.Any())
            {
                return;
            }

            var orderTraceNumbers = weightedUiAbrTraces
                .Values
                .OrderByDescending(t => t.StimulusLevel)
                .ThenByDescending(t => t.TraceNumber)
                .Select(t => t.TraceNumber)
                .ToList();

            CreateWeightedAverageAbrTraceSeries(orderTraceNumbers, testInformation, weightedUiAbrTraces, useSavedYPositions, zoomFactor, ref axisYMax, ref axisXMin, ref axisXMax);
        }

        /// <summary>
        /// A missing plot start counts as 0.
        /// </summary>
        public int GetAbrTracePlotStart(int? plotStart) => plotStart ?? 0;

        /// <summary>
        /// The plot end is the configured end, capped by where the trace data ends. Example: start
        /// 20, end 400, length 300 gives min(400, 320) = 320. A null or zero end with a known
        /// length gives 320. A missing length gives 400. With neither a usable end nor a length, 0
        /// is returned.
        /// </summary>
        public int GetAbrTracePlotEnd(int? abrTestPlotStart, int? abrTestPlotEnd, int? abrTraceLength)
        {
            var xMax = 0;

            if (abrTestPlotEnd.HasValue && abrTestPlotEnd != 0 && abrTraceLength.HasValue)
            {
                xMax = Math.Min(abrTestPlotEnd.Value, abrTraceLength.Value + (abrTestPlotStart ?? 0));
            }
            else if (abrTestPlotEnd.HasValue && abrTestPlotEnd != 0)
            {
                // ReSharper disable once PossibleInvalidOperationException
                xMax = abrTestPlotEnd.Value;
            }
            else if (abrTraceLength.HasValue)
            {
                xMax = abrTraceLength.Value + (abrTestPlotStart ?? 0);
            }

            return xMax;
        }

        /// <summary>
        /// Moves the axis minimum up to the later of the current minimum and this trace's start.
        /// Across traces it ends at the latest start.
        /// </summary>
        private static int GetMinimumXPosition(int axisXMin, int abrTraceStart) => Math.Max(axisXMin, abrTraceStart);

        /// <summary>
        /// Moves the axis maximum down to the earlier of the two. The callers pass an int, so xMax
        /// always has a value and the minimum is taken.
        /// </summary>
        private static int GetMaximumXPosition(int? xMax, int abrTraceEnd) => xMax.HasValue ? Math.Min(xMax.Value, abrTraceEnd) : abrTraceEnd;

        /// <summary>
        /// Lays out one row per trace that has raw data, top to bottom in the given order. It
        /// writes TraceHeight, both Y positions, the series, marker indices, annotation and custom
        /// label onto each UiAbrTrace.
        /// </summary>
        private void CreateAbrTraces(
            List<int> orderTraceNumbers,
            AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> uiAbrTraces,
            bool useSavedYPositionData,
            int zoomFactor,
            bool showInvalidMarkers,
            ref int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            // Only traces with raw data take part in the height calculation.
            var amountAbrTraces = uiAbrTraces.Count(kv => kv.Value.AbrTraceRawData != null && kv.Value.AbrTraceRawData.Length > 0);
            // Integer division with one spare slot. For example, axisYMax 1000 with 4 traces gives
            // height 200, and rows at 800, 600, 400 and 200.
            var abrTraceHeight = Convert.ToInt32(axisYMax / (amountAbrTraces + 1));
            // Computed once, so every trace's plot end is stretched far enough to show the
            // furthest last Jewett marker of any trace.
            var maxMarkerXValue = MaxJewettMarkerXValue(orderTraceNumbers, uiAbrTraces);

            var tracePosition = 0;

            foreach (var abrTraceNumber in orderTraceNumbers)
            {
                var uiAbrTrace = uiAbrTraces[abrTraceNumber];
                if (uiAbrTrace.AbrTraceRawData == null ||
                    uiAbrTrace.AbrTraceRawData.Length <= 0)
                {
                    // Skipped traces do not advance tracePosition, so no empty row is left for
                    // them.
                    continue;
                }

                uiAbrTrace.TraceHeight = abrTraceHeight;
                var abrTracePlotStart = GetAbrTracePlotStart(testInformation.PlotStart);
                var abrTracePlotEnd = GetAbrTracePlotEnd(testInformation?.PlotStart, testInformation?.PlotEnd, uiAbrTrace?.AbrTraceRawData?.Length);
                // The end can only grow here. For example, a plot end of 250 and a marker limit of
                // 260 give 260.
                abrTracePlotEnd = Math.Max(maxMarkerXValue, abrTracePlotEnd);
                axisXMin = GetMinimumXPosition(axisXMin, abrTracePlotStart);
                axisXMax = GetMaximumXPosition(axisXMax, abrTracePlotEnd);
                // The automatic position is stored even when a saved position is used below, so
                // the trace always keeps the value of its computed row.
                uiAbrTrace.YPositionAutomaticCalculation = GetYPositionAutomaticCalculation(abrTraceHeight, tracePosition, axisYMax);
                var yPositionAutomaticCalculation = GetYPosition(useSavedYPositionData, uiAbrTrace.YPositionSaved, uiAbrTrace.YPositionTemporary, uiAbrTrace.YPositionAutomaticCalculation.GetValueOrDefault());

                // Text annotations are built only for traces that are neither quick ABR nor
                // ECochG.
                var createAnnotation = !AbrQuickTestInformationExtensions.IsQuickAbr(testInformation) && !AbrQuickTestInformationExtensions.IsECochG(testInformation);
                var abrTraceSeries = CreateAbrTraceSeries(
                    uiAbrTrace,
                    abrTracePlotStart,
                    abrTracePlotEnd,
                    yPositionAutomaticCalculation,
                    zoomFactor,
                    createAnnotation,
                    GetSeriesColor(testInformation.Ear, (int)testInformation.TestTypeCode, uiAbrTrace.TraceNumber),
                    showInvalidMarkers,
                    out var abrTraceMarkerIndices,
                    out var abrTraceLabelAnnotation);
                // Hidden traces still get a full series. Visibility is carried only by Enabled and
                // the annotation's Visible flag.
                abrTraceSeries.Enabled = uiAbrTrace.IsVisible;

                uiAbrTrace.AbrTraceSeries = abrTraceSeries;
                uiAbrTrace.JewettMarkerIndices = abrTraceMarkerIndices;

                if (abrTraceLabelAnnotation != null)
                {
                    abrTraceLabelAnnotation.Visible = uiAbrTrace.IsVisible;
                    uiAbrTrace.LabelAnnotation = abrTraceLabelAnnotation;
                }

                var stimulusLevel = uiAbrTrace.StimulusLevel;
                // Levels of 0 or below get no Y-axis label. Any label left from an earlier build
                // stays on the trace.
                if (stimulusLevel > 0)
                {
                    if (AbrQuickTestInformationExtensions.IsECochG(testInformation))
                    {
                        uiAbrTrace.CustomLabel = GetYAxisLabelsForECochGTrace(stimulusLevel, yPositionAutomaticCalculation);
                    }
                    else
                    {
                        uiAbrTrace.CustomLabel = GetYAxisLabelsForAbrTrace(stimulusLevel, yPositionAutomaticCalculation, uiAbrTrace);
                    }
                }

                tracePosition++;
            }
        }

        /// <summary>
        /// Returns the largest X value among the last Jewett markers, plus 10 points of room. Only
        /// traces with raw data and at least three Jewett entries count, and 0 results when none
        /// qualify. For example, if a last marker converts to X 230, the result is at least 240.
        /// </summary>
        public static int MaxJewettMarkerXValue(List<int> orderTraceNumbers, Dictionary<int, UiAbrTrace> uiAbrTraces)
        {
            var value = 0;
            foreach (var abrTraceNumber in orderTraceNumbers)
            {
                if (uiAbrTraces.TryGetValue(abrTraceNumber, out var uiAbrTrace))
                {
                    if (uiAbrTrace?.AbrTraceRawData != null &&
                        uiAbrTrace.AbrTraceRawData.Length > 0)
                    {
                        if (uiAbrTrace.AbrTraceJewetts is int[] jewetts)
                        {
                            const int minAdditionalMarkerSpace = 10;

                            var jewettsLength = jewetts.Length;
                            if (jewettsLength >= 3)
                            {
                                value = Math.Max(value, AbrQuickTestHelper.ConvertJewettMsToXValue(jewetts[jewettsLength - 1]) + minAdditionalMarkerSpace);
                            }
                        }
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// The colour depends on the ear: red for left, blue for right, black for anything else
        /// including null.
        /// </summary>
        public Color GetSeriesColor(DeviceEarCode? earCode, int? testTypeCode, int numberOfValidAbrTraces)
        {
            var colorToUse = Color.Black;
            if (earCode == DeviceEarCode.LeftEar)
            {
                colorToUse = Color.Red;
            }
            else if (earCode == DeviceEarCode.RightEar)
            {
                colorToUse = Color.Blue;
            }

            // Test type code 32960 forces black when the third argument is 1. Callers here pass
            // the trace number as that argument.
            if (testTypeCode == 32960 && numberOfValidAbrTraces == 1)
            {
                colorToUse = Color.Black;
            }

            return colorToUse;
        }

        /// <summary>
        /// Draws every trace of one stimulus level at the same Y position. The row height comes
        /// from the number of distinct levels, while TraceHeight comes from the number of traces
        /// with data.
        /// </summary>
        private void CreateOverlappedAbrTraces(
            List<int> orderTraceNumbers,
            AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> uiAbrTraces,
            int zoomFactor,
            bool showInvalidMarkers,
            ref int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            // Distinct levels are counted over all traces, including those without raw data, so
            // such a level still reserves a row slot.
            var amountStimulusLevelCombinations = uiAbrTraces.Values.Select(t => t.StimulusLevel).Distinct().Count();
            var stimulusLevelHeight = Convert.ToInt32(axisYMax / (amountStimulusLevelCombinations + 1));
            var amountOfVisibleAbrTraces = uiAbrTraces.Count(kv => kv.Value.AbrTraceRawData != null && kv.Value.AbrTraceRawData.Length > 0);
            // For example, axisYMax 900 with levels 80, 80, 60 gives a row height of 300 and rows
            // at 600 and 300. Three traces with data give a trace height of 225.
            var abrTraceHeight = Convert.ToInt32(axisYMax / (amountOfVisibleAbrTraces + 1));
            var maxMarkerXValue = MaxJewettMarkerXValue(orderTraceNumbers, uiAbrTraces);

            var stimulusPosition = 0;
            int? stimulusLevel = null;

            foreach (var abrTraceNumber in orderTraceNumbers)
            {
                var uiAbrTrace = uiAbrTraces[abrTraceNumber];
                if (uiAbrTrace.AbrTraceRawData == null ||
                    uiAbrTrace.AbrTraceRawData.Length <= 0)
                {
                    continue;
                }

                // The first trace with data sets the starting level without moving to a new row.
                if (stimulusLevel == null)
                {
                    stimulusLevel = uiAbrTrace.StimulusLevel;
                }

                // Because the input is grouped by level, each change of level moves down exactly
                // one row.
                if (stimulusLevel != uiAbrTrace.StimulusLevel)
                {
                    stimulusLevel = uiAbrTrace.StimulusLevel;
                    stimulusPosition++;
                }

                var abrTracePlotStart = GetAbrTracePlotStart(testInformation.PlotStart);
                var abrTracePlotEnd = GetAbrTracePlotEnd(testInformation.PlotStart, testInformation.PlotEnd, uiAbrTrace?.AbrTraceRawData?.Length);
                abrTracePlotEnd = Math.Max(maxMarkerXValue, abrTracePlotEnd);
                axisXMin = GetMinimumXPosition(axisXMin, abrTracePlotStart);
                axisXMax = GetMaximumXPosition(axisXMax, abrTracePlotEnd);
                uiAbrTrace.YPositionAutomaticCalculation = GetYPositionAutomaticCalculation(stimulusLevelHeight, stimulusPosition, axisYMax);
                // Passing false means saved and temporary positions are ignored, so overlapped
                // traces always sit on their automatic row.
                var yPositionAutomaticCalculation = GetYPosition(false, uiAbrTrace.YPositionSaved, uiAbrTrace.YPositionTemporary, uiAbrTrace.YPositionAutomaticCalculation.GetValueOrDefault());

                uiAbrTrace.TraceHeight = abrTraceHeight;
                // An annotation is built again only for traces that already carry one from an
                // earlier build.
                var abrTraceSeries = CreateAbrTraceSeries(
                    uiAbrTrace,
                    abrTracePlotStart,
                    abrTracePlotEnd,
                    yPositionAutomaticCalculation,
                    zoomFactor,
                    uiAbrTrace.LabelAnnotation != null,
                    GetSeriesColor(testInformation.Ear, (int)testInformation.TestTypeCode, uiAbrTrace.TraceNumber),
                    showInvalidMarkers,
                    out var abrTraceMarkerIndices,
                    out var abrTraceLabelAnnotation);

                abrTraceSeries.Enabled = uiAbrTrace.IsVisible;
                uiAbrTrace.AbrTraceSeries = abrTraceSeries;
                uiAbrTrace.JewettMarkerIndices = abrTraceMarkerIndices;

                if (abrTraceLabelAnnotation != null)
                {
                    abrTraceLabelAnnotation.Visible = uiAbrTrace.IsVisible;
                    uiAbrTrace.LabelAnnotation = abrTraceLabelAnnotation;
                }

                var abrStimulusLevel = uiAbrTrace.StimulusLevel;
                if (abrStimulusLevel > 0)
                {
                    if (AbrQuickTestInformationExtensions.IsECochG(testInformation))
                    {
                        uiAbrTrace.CustomLabel = GetYAxisLabelsForECochGTrace(abrStimulusLevel, yPositionAutomaticCalculation);
                    }
                    else
                    {
                        uiAbrTrace.CustomLabel = GetYAxisLabelsForAbrTrace(abrStimulusLevel, yPositionAutomaticCalculation, uiAbrTrace);
                    }
                }
            }
        }

        
        /// <summary>
        /// Places one weighted average trace per stimulus level, rows top to bottom. X bounds come
        /// from the weighted data length and, unlike the raw-trace builders, are not stretched for
        /// Jewett markers.
        /// </summary>
        private void CreateWeightedAverageAbrTraceSeries(
            List<int> orderTraceNumbers,
            AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> weightedAbrTraces,
            bool useSavedYPosition,
            int zoomFactor,
            ref int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            var amountOfStimulusLevels = weightedAbrTraces.Values.Select(t => t.StimulusLevel).Distinct().Count();
            var abrTraceHeight = Convert.ToInt32(axisYMax / (amountOfStimulusLevels + 1));
            var stimulusPosition = 0;
            int? stimulusLevel = null;

            for (var i = 0; i < orderTraceNumbers.Count; i++)
            {
                var weightedAbrTraceNumber = orderTraceNumbers[i];
                // Looks the trace up by TraceNumber rather than by key. An entry that is missing
                // or not a WeightedUiAbrTrace is skipped but still advances stimulusPosition,
                // which leaves an empty row.
                if (!(weightedAbrTraces.Values.FirstOrDefault(wt => wt.TraceNumber == weightedAbrTraceNumber) is WeightedUiAbrTrace weightedUiAbrTrace))
                {
                    stimulusPosition++;
                    continue;
                }

                if (stimulusLevel == null)
                {
                    stimulusLevel = weightedUiAbrTrace.StimulusLevel;
                }

                if (stimulusLevel != weightedUiAbrTrace.StimulusLevel)
                {
                    stimulusLevel = weightedUiAbrTrace.StimulusLevel;
                    stimulusPosition++;
                }

                var abrTracePlotStart = GetAbrTracePlotStart(testInformation.PlotStart);
                // A null WeightedData passes a null length, so GetAbrTracePlotEnd falls back to
                // the configured plot end or 0.
                var abrTracePlotEnd = GetAbrTracePlotEnd(testInformation.PlotStart, testInformation.PlotEnd, weightedUiAbrTrace.WeightedData?.Length);
                axisXMin = GetMinimumXPosition(axisXMin, abrTracePlotStart);
                axisXMax = GetMaximumXPosition(axisXMax, abrTracePlotEnd);
                weightedUiAbrTrace.YPositionAutomaticCalculation = GetYPositionAutomaticCalculation(abrTraceHeight, stimulusPosition, axisYMax);
                var yPositionAutomaticCalculation = GetYPosition(useSavedYPosition, weightedUiAbrTrace.YPositionSaved, weightedUiAbrTrace.YPositionTemporary, weightedUiAbrTrace.YPositionAutomaticCalculation.GetValueOrDefault());

                var stimulusLevelUsed = weightedUiAbrTrace.StimulusLevel;
                if (stimulusLevelUsed > 0)
                {
                    if (AbrQuickTestInformationExtensions.IsECochG(testInformation))
                    {
                        weightedUiAbrTrace.CustomLabel = GetYAxisLabelsForECochGTrace(stimulusLevelUsed, yPositionAutomaticCalculation);
                    }
                    else
                    {
                        weightedUiAbrTrace.CustomLabel = GetYAxisLabelsForAbrTrace(stimulusLevelUsed, yPositionAutomaticCalculation, weightedUiAbrTrace);
                    }
                }

                // The axis label is assigned before this check, so a trace without weighted data
                // still gets a Y-axis label but no series.
                if (weightedUiAbrTrace?.WeightedData != null && weightedUiAbrTrace.WeightedData.Length > 0)
                {
                    // The series name contains the stimulus level, so two weighted traces with the
                    // same level get the same name.
                    var weightedAbrTraceSeries = CreateWeightedAbrTraceSeries(
                        string.Format("abrWeightedTraceLevel_{0}", weightedUiAbrTrace.StimulusLevel),
                        weightedUiAbrTrace.WeightedData,
                        weightedUiAbrTrace.AverageWeightSum,
                        abrTracePlotStart,
                        abrTracePlotEnd,
                        yPositionAutomaticCalculation,
                        zoomFactor);
                    // A null trace here counts as hidden.
                    weightedAbrTraceSeries.Enabled = weightedUiAbrTrace?.IsVisible ?? false;
                    weightedUiAbrTrace.AbrTraceSeries = weightedAbrTraceSeries;
                }
            }
        }

        /// <summary>
        /// Gets the automatic calculation of ABR trace Y position.
        /// </summary>
        /// <param name="abrTraceHeight">the trace height</param>
        /// <param name="tracePosition">the trace position</param>
        /// <param name="yMax">the y axis upper bound</param>
        /// <returns>the Y position of abr trace</returns>
        private double GetYPositionAutomaticCalculation(int abrTraceHeight, int tracePosition, int yMax) => Convert.ToSingle(yMax - abrTraceHeight * (tracePosition + 1));

        /// <summary>
        /// Applies only when useSavedPosition is true. A temporary position wins first, then a
        /// saved position above 0. Otherwise the automatic value is used, and a saved 0 or negative
        /// value is ignored.
        /// </summary>
        public double GetYPosition(
            bool useSavedPosition,
            double? yPositionSaved,
            double? yPositionTemorary,
            double yPositionAutomaticCalculation)
        {
            var yPosition = yPositionAutomaticCalculation;
            if (useSavedPosition && yPositionTemorary != null)
            {
                yPosition = yPositionTemorary.Value;
            }
            else if (useSavedPosition && yPositionSaved != null && yPositionSaved > 0)
            {
                yPosition = yPositionSaved.Value;
            }

            return yPosition;
        }

        /// <summary>
        /// Builds an axis label for an ECochG trace. It throws for negative offsets, which happens
        /// before the level is read.
        /// </summary>
        private static CustomLabel GetYAxisLabelsForECochGTrace(int level, double offsetY)
        {
            if (offsetY < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(offsetY));
            }

            string text;
            // Level 1 gives "R-C", level 2 gives "alt", and every other level gives "R,C".
            switch (level)
            {
                case 1:
                    text = "R-C";
                    break;
                case 2:
                    text = "alt";
                    break;
                default:
                    text = "R,C";
                    break;
            }

            // The label covers a band 8 units high centred on the trace. For example, offset 600
            // spans 596 to 604.
            return new CustomLabel(
                offsetY - 4,
                offsetY + 4,
                text,
                0,
                LabelMarkStyle.LineSideMark,
                GridTickTypes.All);
        }

        /// <summary>
        /// Unpacks the trace for the private overload. usedScalingFactor is the zoom setting, while
        /// the trace's own UsedScalingFactor becomes the per-trace amplitude factor.
        /// </summary>
        public Series CreateAbrTraceSeries(
            UiAbrTrace uiAbrTrace,
            int traceXStartPosition,
            int traceXEndPosition,
            double traceYPosition,
            int usedScalingFactor,
            bool createAnnotation,
            Color seriesColor,
            bool showInvalidMarkers,
            out int[] jewettIndices,
            out TextAnnotation annotation)
        {
            return CreateAbrTraceSeries(
                uiAbrTrace.TraceNumber,
                uiAbrTrace.AbrTraceRawData,
                uiAbrTrace.UsedScalingFactor,
                traceXStartPosition,
                traceXEndPosition,
                traceYPosition,
                usedScalingFactor,
                createAnnotation,
                uiAbrTrace.TraceLabel,
                uiAbrTrace.AbrTraceJewetts,
                uiAbrTrace.AbrTraceJewettValidFlags,
                uiAbrTrace.MarkerMode,
                seriesColor,
                uiAbrTrace.TraceStyle,
                showInvalidMarkers,
                out jewettIndices,
                out annotation);
        }

        /*
         * ChartType: Spline
         * MarkerStyle: Depends on uiAbrTrace.TraceStyle
         * MarkerSize: Hardcoded 10
         * Start positions: traceXStartPosition
         * End position: traceXEndPosition
         * position: yPosition, this moves the AbrTrace up or down (Normal, 3, 5)
         * TraceLabel
         */
        private Series CreateAbrTraceSeries(
            int abrTraceNumber,
            sbyte[] abrTrace,
            float abrTraceScalingFactor,
            int traceXStartPosition,
            int traceXEndPosition,
            double traceYPosition,
            int usedScalingFactor,
            bool createAnnotation,
            string traceLabel,
            int[] abrTraceJewetts,
            JewettMarkerState[] abrTraceJewettFlags,
            JewettMarkerMode markerMode,
            Color seriesColor,
            int traceStyle,
            bool showInvalidMarkers,
            out int[] jewettIndices,
            out TextAnnotation annotation)
        {
            // Set first so the out parameters are defined even when the method returns early with
            // an empty series.
            jewettIndices = new int[0];
            annotation = null;
            // The name is built from the trace number, so it is unique only as long as trace
            // numbers are.
            var newChartObject = new Series($"abrTraceSeries{abrTraceNumber}")
            {
                ChartType = SeriesChartType.Spline,
                Color = seriesColor,
                SmartLabelStyle = new SmartLabelStyle { Enabled = false },
            };

            if (abrTrace == null)
            {
                return newChartObject;
            }

            // For example, zoom 40 gives scalingConst 2. A raw sample of 10 with trace factor 1.5
            // becomes 7.5 before the row offset is added.
            var scalingConst = usedScalingFactor / 20.0;

            var isAbrTraceScalingFactorValid = !float.IsNaN(abrTraceScalingFactor) && !float.IsInfinity(abrTraceScalingFactor);
            // A NaN or infinite trace factor turns off amplitude scaling entirely, so samples are
            // plotted raw with only the row offset.
            var scalingFactor = isAbrTraceScalingFactorValid ? abrTraceScalingFactor : 1;

            var startPosition = 0;
            var seriesDataPoints = newChartObject.Points;

            // Points are limited by both the data and the plot window. For example, length 300,
            // start 0 and end 250 give indices 0 to 250, which is 251 points.
            var endPosition = Math.Min(abrTrace.Length - 1, traceXEndPosition - traceXStartPosition);
            for (var i = startPosition; i <= endPosition; i++)
            {
                var y = Convert.ToDouble(abrTrace[i]);
                if (isAbrTraceScalingFactorValid)
                {
                    y *= scalingFactor / scalingConst;
                }
                y += traceYPosition;

                // The sample index is turned into an X value relative to the plot start.
                // GetTraceIndexCorrespondingToJewettPosition later reads the first point's X as
                // the offset for the reverse mapping.
                var xPosition = AbrQuickTestHelper.ConvertSeriesIndexToXValue(i, traceXStartPosition);
                
                var point = new DataPoint(xPosition, y);
                seriesDataPoints.Add(point);
            }

            // Applied after all points are added, because it marks points by index along the
            // finished series.
            SetTraceStyle(newChartObject, traceStyle);

            // The label is anchored to the first data point, so it follows the trace's row.
            if (createAnnotation && seriesDataPoints.Count > 0)
            {
                annotation = new TextAnnotation
                {
                    Text = traceLabel ?? string.Empty,
                    AnchorDataPoint = seriesDataPoints[0],
                    Alignment = ContentAlignment.MiddleLeft,
                    AnchorAlignment = ContentAlignment.TopLeft,
                    SmartLabelStyle = new AnnotationSmartLabelStyle { Enabled = false },
                };
            }

            var abrTraceJewettCount = abrTraceJewetts?.Length;
            var abrTraceJewettFlagCount = abrTraceJewettFlags?.Length;

            // The lifted comparison is false when either array is null. Markers are drawn only
            // when every Jewett position has a matching state flag.
            if (abrTraceJewettCount > 0 && abrTraceJewettCount == abrTraceJewettFlagCount)
            {
                var convertedJewetts = new List<int>();
                foreach (var jewett in abrTraceJewetts)
                {
                    convertedJewetts.Add(GetTraceIndexCorrespondingToJewettPosition(newChartObject, jewett));
                }

                // All or nothing: if any Jewett position falls outside the series, no marker is
                // drawn and jewettIndices stays empty.
                if (!convertedJewetts.Contains(-1))
                {
                    jewettIndices = convertedJewetts.ToArray();
                    SetJewettMarkers(newChartObject, jewettIndices, abrTraceJewettFlags, markerMode, showInvalidMarkers);
                }
            }

            return newChartObject;
        }

        /// <summary>
        /// Puts the style's marker shape, at size 10, on points 4, 14, 24 and so on. A null series
        /// is ignored.
        /// </summary>
        public void SetTraceStyle(Series abrTraceSeries, int traceStyle)
        {
            var points = abrTraceSeries?.Points;
            if (points == null)
            {
                return;
            }

            if (!MarkerMap.Value.TryGetValue(traceStyle, out var markerStyle))
            {
                markerStyle = MarkerStyle.None;
            }

            for (var i = 4; i < points.Count; i = i + 10)
            {
                var point = points[i];
                point.MarkerSize = 10;
                point.MarkerStyle = markerStyle;
            }
        }

        /// <summary>
        /// Sets the marker image and label colour on one point. A null image name from
        /// GetMarkerText clears the point's image, while a null colour leaves the label colour as
        /// it is.
        /// </summary>
        public static void SetJewettMarker(
            DataPoint point,
            int jewettNumber,
            JewettMarkerState jewettFlag,
            bool showInvalid,
            JewettMarkerMode markerMode)
        {
            var markerText = GetMarkerText(jewettNumber, jewettFlag, showInvalid, out var markerColor, markerMode);

            // Properties are assigned only when the value differs, so repeated calls leave
            // unchanged points alone.
            if (point.MarkerImage != markerText)
            {
                point.MarkerImage = markerText;
            }
            if (markerColor != null)
            {
                if ((Color?)point.LabelForeColor != markerColor)
                {
                    point.LabelForeColor = markerColor.Value;
                }
            }
        }

        /// <summary>
        /// Sets one marker per index, using the array position as the Jewett number. jewettFlags
        /// must be at least as long as jewettIndices, and every index must exist in the series.
        /// </summary>
        public static void SetJewettMarkers(
            Series abrTraceSeries,
            int[] jewettIndices,
            JewettMarkerState[] jewettFlags,
            JewettMarkerMode markerMode,
            bool showInvalid,
            int[] oldIndices = null)
        {
            for (var i = 0; i < jewettIndices.Length; ++i)
            {
                var index = jewettIndices[i];
                // The array position, not the point index, picks the marker name. For ABR,
                // position 0 gives the "_1" image and position 3 gives "_sn10".
                SetJewettMarker(abrTraceSeries.Points[index], i, jewettFlags[i], showInvalid, markerMode);
            }

            if (oldIndices == null)
            {
                return;
            }

            // When earlier indices are given, points that no longer carry a marker have their
            // image cleared. Points still in the new set keep the image just assigned.
            foreach (var oldIndex in oldIndices)
            {
                if (Array.IndexOf(jewettIndices, oldIndex) < 0)
                {
                    var point = abrTraceSeries.Points[oldIndex];
                    if (!string.IsNullOrEmpty(point.MarkerImage))
                    {
                        point.MarkerImage = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a black spline of weighted samples. Each sample is divided by the weight sum when
        /// one is given, then by the zoom constant, and then the row offset is added.
        /// </summary>
        public Series CreateWeightedAbrTraceSeries(
            string traceName,
            float[] abrTrace,
            float? averageWeightSum,
            double plotStart,
            double plotEnd,
            double yPosition,
            int usedScalingFactor)
        {
            var newChartObject = new Series
            {
                ChartType = SeriesChartType.Spline,
                Color = Color.Black,
                Name = traceName,
            };

            if (abrTrace == null)
            {
                return newChartObject;
            }

            var scalingConst = usedScalingFactor / 20.0;
            var startPosition = Math.Max(0, (int)plotStart);
            // With plotStart 0, plotEnd 250 and 300 samples, indices 0 to 250 are drawn.
            var endPosition = Math.Min(abrTrace.Length - 1, (int)plotEnd) - (int)plotStart;

            for (var i = startPosition; i <= endPosition; i++)
            {
                double y = abrTrace[i];
                if (averageWeightSum != null)
                {
                    // For example, a sample of 40 with weight sum 4 and zoom 40 gives 40 / 4 / 2 =
                    // 5 before the offset.
                    y /= (float)averageWeightSum;
                }

                y /= scalingConst;
                y += yPosition;

                // The X value is the sample index shifted by the plot start.
                var point = new DataPoint(i + plotStart, y);
                newChartObject.Points.Add(point);
            }

            return newChartObject;
        }

        /// <summary>
        /// Maps a Jewett position to a point index, using the first point's X value as the offset.
        /// It returns -1 when the index falls outside the points. An empty series always gives -1.
        /// </summary>
        public int GetTraceIndexCorrespondingToJewettPosition(Series abrTraceSeries, int jewettPosition)
        {
            var dataPoints = abrTraceSeries.Points;
            var pointCount = dataPoints.Count;

            var offset = pointCount == 0 ? 0 : Convert.ToInt32(dataPoints[0].XValue);
            var index = AbrQuickTestHelper.ConvertJewettMsToSeriesIndex(jewettPosition, offset);

            if (index < 0 || index >= pointCount)
            {
                return -1;
            }

            return index;
        }

        /// <summary>
        /// Returns the marker image name, or null when the marker should not be shown. Inactive
        /// markers appear only when showInvalidMarker is set, and NoMarkers mode never shows one.
        /// foreColor is filled only when a name is looked up.
        /// </summary>
        public static string GetMarkerText(
            int jewettNumber,
            JewettMarkerState jewettFlag,
            bool showInvalidMarker,
            out Color? foreColor,
            JewettMarkerMode markerMode)
        {
            foreColor = null;
            string markerText = null;
            if (jewettFlag == JewettMarkerState.Active ||
                jewettFlag == JewettMarkerState.ActiveAutoSetByInstrument ||
                (jewettFlag == JewettMarkerState.Inactive && showInvalidMarker))
            {
                if (markerMode != JewettMarkerMode.NoMarkers)
                {
                    var jewettMarkerDict = JewettMarkerTexts.Value;
                    var tuple = new MarkerTuple(jewettNumber, jewettFlag, markerMode);

                    // A miss falls back to a second lookup. ECochG clamps the number to 0..6, and
                    // every other mode uses key -1, which is the bare ABR name.
                    if (!jewettMarkerDict.TryGetValue(tuple, out markerText))
                    {
                        // For example, ECochG number 9 becomes 6 and gives the "_V" image. ABR
                        // number 7 becomes -1 and gives marker_green for an Active state.
                        var ecgIndex = markerMode == JewettMarkerMode.ECochG ? Math.Max(0, Math.Min(6, jewettNumber)) : -1;
                        tuple = new MarkerTuple(ecgIndex, jewettFlag, markerMode);
                        jewettMarkerDict.TryGetValue(tuple, out markerText);
                    }

                    // The colour is taken even when both lookups missed and markerText is null.
                    MarkerColors.TryGetValue(jewettFlag, out foreColor);
                }
            }

            return markerText;
        }

        /// <summary>
        /// Builds a range series shading the norm latency window of one wave between yStart and
        /// yEnd. The out series is always assigned, but it has points only when true is returned.
        /// </summary>
        public bool CreateNormAreaSeries(
            NormAreaSet normAreaSet,
            int stimulusLevel,
            int abrWaveNumber,
            double yStart,
            double yEnd,
            int? interStimulusInterval,
            out Series series,
            bool rateMode = false,
            int? rateModeLevel = null)
        {
            // Wave numbers outside 0 to 5 and negative or reversed Y bounds throw before anything
            // is built.
            if (abrWaveNumber < 0 || abrWaveNumber > 5)
            {
                throw new ArgumentOutOfRangeException(nameof(abrWaveNumber));
            }

            if (yStart < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(yStart));
            }

            if (yEnd < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(yEnd));
            }

            if (yStart < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(yStart));
            }

            if (yStart > yEnd)
            {
                throw new ArgumentOutOfRangeException(nameof(yStart) + ", " + nameof(yEnd));
            }

            // Created before the null check so the out parameter is assigned even when false is
            // returned.
            series = new Series
            {
                ChartType = SeriesChartType.Range,
                Color = Color.PaleTurquoise,
                BackHatchStyle = ChartHatchStyle.Percent50,
                BorderWidth = 0,
            };

            if (normAreaSet == null)
            {
                return false;
            }

            // The rate starts at 10 and, when an interval is given, becomes 16000 divided by it.
            // For example, an interval of 800 gives a rate of 20.
            const int defaultRepetitionRate = 10;
            var calculatedRepetitionRate = defaultRepetitionRate;
            if (interStimulusInterval.HasValue)
            {
                calculatedRepetitionRate = 16000 / interStimulusInterval.Value;
            }

            NormAreaEntity normAreaEntity = null;
            // Normal mode looks up by stimulus level and the calculated rate.
            if (!rateMode)
            {
                normAreaEntity = normAreaSet.GetSingleNormLatencyRange(abrWaveNumber, stimulusLevel, calculatedRepetitionRate);
            }
            else
            {
                // In rate mode rateModeLevel fills the level argument and stimulusLevel fills the
                // third argument. Without rateModeLevel nothing is looked up and false is
                // returned.
                if (rateModeLevel.HasValue)
                {
                    normAreaEntity = normAreaSet.GetSingleNormLatencyRange(abrWaveNumber, rateModeLevel.Value, stimulusLevel);
                }
            }

            if (normAreaEntity == null)
            {
                return false;
            }

            // Start and end are multiplied by 16 to give X values. Both points share the same Y
            // range, which makes a band.
            series.Points.Add(new DataPoint(normAreaEntity.Start * 16, new[] { yStart, yEnd }));
            series.Points.Add(new DataPoint(normAreaEntity.End * 16, new[] { yStart, yEnd }));

            return true;
        }

        /// <summary>
        /// Returns the scaling bar and its top and bottom ticks, all drawn at one X position. The
        /// ticks get the position truncated to int, so 100.7 becomes 100.
        /// </summary>
        public IEnumerable<Series> CreateScalingSeries(double xPosition, float nanoVoltValue = 0f)
        {
            return new List<Series>
            {
                CreateScalingAreaSeries(xPosition, nanoVoltValue),
                CreateScalingTopSeries((int)xPosition),
                CreateScalingBottomSeries((int)xPosition),
            };
        }

        /// <summary>
        /// A thin green range from 75 to 95 at two adjacent X values just left of xPosition.
        /// Negative positions throw.
        /// </summary>
        public static Series CreateScalingAreaSeries(double xPosition, float nanoVoltValue = 0f)
        {
            if (xPosition < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(xPosition));
            }

            var series = new Series
            {
                ChartType = SeriesChartType.Range,
                Color = Color.Green,
            };

            // For example, xPosition 100 puts the bar at X 91 and 92.
            series.Points.Add(new DataPoint(xPosition - 9, new double[] { 95, 75 }));
            series.Points.Add(new DataPoint(xPosition - 8, new double[] { 95, 75 }));

            if (nanoVoltValue != 0)
            {
                // The value is shown divided by 1000 with the micro-volt abbreviation resource.
                // For example, 500 shows as 0.5. A value of 0 leaves the bar unlabelled.
                series.Points[0].Label = $"{nanoVoltValue / 1000} {AbrViewerResources.TestViewer__MicroVoltAbrevation}";
                series.Points[0].LabelForeColor = Color.Green;
            }

            return series;
        }

        /// <summary>
        /// This will create the lower bound of the scaling box (which looks like a Н).
        /// </summary>
        /// <param name="scalingXPosition">Starting point x position</param>
        /// <returns>Series containing the botom scaling box series</returns>
        public static Series CreateScalingBottomSeries(int scalingXPosition)
        {
            if (scalingXPosition < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(scalingXPosition));
            }

            var series = new Series
            {
                ChartType = SeriesChartType.Spline,
                Color = Color.Green,
            };

            // Eight points from xShift to xShift + 7 form a horizontal tick at Y 75. For example,
            // position 100 spans X 88 to 95 and covers the bar at 91 and 92.
            var xShift = scalingXPosition - 12;

            for (var i = 0; i <= 7; i++)
            {
                series.Points.Add(new DataPoint(xShift + i, 75));
            }

            return series;
        }

        /// <summary>
        /// This will create the upper bound of the scaling box (which looks like a Н).
        /// </summary>
        /// <param name="scalingXPosition">Starting point x position</param>
        /// <returns>Series containing the top scaling box series</returns>
        public static Series CreateScalingTopSeries(int scalingXPosition)
        {
            if (scalingXPosition < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(scalingXPosition));
            }

            var series = new Series
            {
                ChartType = SeriesChartType.Spline,
                Color = Color.Green,
            };

            // Same X span as the bottom tick, at Y 95, which closes the top of the bar.
            var xShift = scalingXPosition - 12;

            for (var i = 0; i <= 7; i++)
            {
                series.Points.Add(new DataPoint(xShift + i, 95));
            }

            return series;
        }

        /// <summary>
        /// Same 8-unit band as the ECochG label, with the level as text. Callers pass the trace as
        /// the Tag, so the label can be traced back to its trace.
        /// </summary>
        private static CustomLabel GetYAxisLabelsForAbrTrace(int stimulusLevel, double offsetY, object tag = null)
        {
            if (offsetY < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(offsetY));
            }

            return new CustomLabel(offsetY - 4, offsetY + 4, StimulusLevelString(stimulusLevel), 0, LabelMarkStyle.LineSideMark, GridTickTypes.All) { Tag = tag };
        }

        /// <summary>
        /// Shows the level as a plain number, except that -99 and 157 are shown as "--".
        /// </summary>
        public static string StimulusLevelString(int stimulusLevel)
        {
            var displayString = Convert.ToString(stimulusLevel);
            if (stimulusLevel == -99 ||
                stimulusLevel == 157)
            {
                displayString = "--";
            }

            return displayString;
        }

        //Fake Tuple as C# 4.0 sucks...
        internal class MarkerTuple : Tuple<int, JewettMarkerState, JewettMarkerMode>
        {
            /// <summary>
            /// Tuple supplies value equality and hashing over all three components, which the
            /// marker dictionary relies on to find entries built separately.
            /// </summary>
            public MarkerTuple(int jewettNumber, JewettMarkerState jewettState, JewettMarkerMode markerMode)
                : base(jewettNumber, jewettState, markerMode)
            {
            }
        }
    }
}
