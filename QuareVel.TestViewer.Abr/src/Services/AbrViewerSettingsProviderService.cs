/*
 * Moves ABR viewer state between a view model, a flat AbrViewerSettings object and the persisted
 * AbrQuickTestInformation. Store snapshots the view model. CreateSettingsFromTestInformation
 * builds settings from stored test data, and Set writes settings back into it. Set calls marker
 * setters only where a value actually differs. Trace visibility is packed as one bit per sequence
 * number and norm areas as three bits. Jewett marker data for ABR is laid out as arrays indexed
 * first by marker, then by trace. ECochG uses a single value row plus flag rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.Extensions;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Viewer;
using QuareVel.TestViewer.Abr.Viewer.UiData;

namespace QuareVel.TestViewer.Abr.Services
{
    public class AbrViewerSettingsProviderService
    {
        /// <summary>
        /// A null view model yields freshly constructed default settings, not null.
        /// </summary>
        public AbrViewerSettings Store(AbrViewModel abrViewModel)
        {
            AbrViewerSettings result = new AbrViewerSettings();

            if (abrViewModel == null)
            {
                return result;
            }

            result.ScalingFactor = abrViewModel.ScalingFactor;
            result.NormAreaId = abrViewModel.SelectedNormAreaSet?.Id;

            // Bit 0 is wave 1, bit 1 is wave 3 and bit 2 is wave 5. For example, waves 1 and 5
            // selected give 0b101 = 5.
            int normAreaFlags = 0;
            if (abrViewModel.IsNormAreaWave1Selected) normAreaFlags |= 0b_00_0001;
            if (abrViewModel.IsNormAreaWave3Selected) normAreaFlags |= 0b_00_0010;
            if (abrViewModel.IsNormAreaWave5Selected) normAreaFlags |= 0b_00_0100;
            result.NormAreasToShow = normAreaFlags;

            // A null trace dictionary counts as empty, giving AbrTraceToShow = 0.
            var tracesToShow = (abrViewModel.UiAbrTraces?.Values.ToList()) ?? new List<UiAbrTrace>();
            int abrTracesFlags = 0;
            foreach (UiAbrTrace uiAbrTrace in tracesToShow)
            {
                if (uiAbrTrace?.IsVisible ?? false)
                {
                    // Each visible trace sets the bit at its TestSequenceNumber. For example,
                    // visible sequence numbers 0 and 3 give 0b1001 = 9. C# takes an int shift
                    // count modulo 32, so sequence number 33 would set the same bit as 1.
                    abrTracesFlags |= 1 << uiAbrTrace.TestSequenceNumber;
                }
            }
            result.AbrTraceToShow = abrTracesFlags;

            result.AbrTraceSortOption = (int) abrViewModel.AbrTraceSortOption;

            // For both weighted-average sort options, the stored Y positions come from the
            // weighted traces; otherwise they come from the plain traces.
            bool isWeightedChart = abrViewModel.AbrTraceSortOption == AbrTraceSortOption.WeightedAverage ||
                                   abrViewModel.AbrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces;
            result.AbrTracesYPositions = GetYStorePositions(isWeightedChart ? abrViewModel.UiWeightedAbrTraces : abrViewModel.UiAbrTraces);

            Dictionary<int, UiAbrTrace> tracesDictionary = abrViewModel.UiAbrTraces;

            // Styles, and the labels below, are keyed by the trace dictionary key; entries with a
            // null trace are left out.
            Dictionary<int, int> traceStyles = new Dictionary<int, int>();
            if (tracesDictionary != null)
            {
                foreach (KeyValuePair<int, UiAbrTrace> trace in tracesDictionary)
                {
                    var traceValue = trace.Value;
                    if (traceValue != null)
                    {
                        int traceKey = trace.Key;
                        traceStyles[traceKey] = traceValue.TraceStyle;
                    }
                }
            }
            result.AbrTraceStyles = traceStyles;

            Dictionary<int, string> traceLabels = new Dictionary<int, string>();
            if (tracesDictionary != null)
            {
                foreach (KeyValuePair<int, UiAbrTrace> trace in tracesDictionary)
                {
                    var traceValue = trace.Value;
                    if (traceValue != null)
                    {
                        int traceKey = trace.Key;
                        traceLabels[traceKey] = traceValue.TraceLabel;
                    }
                }
            }
            result.AbrTraceLabels = traceLabels;

            // Without a trace dictionary, AbrTraceJewetts and AbrTraceFlags keep whatever a new
            // AbrViewerSettings holds.
            if (tracesDictionary != null)
            {
                var abrInformation = abrViewModel.AbrTestEntity;
                int markerNumberOfJewettsPerTrace = abrInformation.GetDefaultNumberOfJewettsPerTrace();

                int numberOfTraces = tracesDictionary.Count;

                int[][] jewetts;
                byte[][] flags;

                // ECochG keeps one row of marker values, taken only from the trace stored under
                // key 2. It keeps one flag row per trace index from 0 to count − 1.
                if (abrInformation.IsECochG())
                {
                    // The row is zero-filled and then copied up to the shorter length. With 4
                    // markers and a 6-element source, only the first 4 values are kept; with a
                    // 2-element source, the last 2 stay 0.
                    int[] traceJewetts = new int[markerNumberOfJewettsPerTrace].Populate(0);
                    if (tracesDictionary.TryGetValue(2, out UiAbrTrace ecochgUiTrace))
                    {
                        var traceJewettList = ecochgUiTrace.AbrTraceJewetts;
                        if (traceJewettList != null)
                        {
                            Array.Copy(traceJewettList, traceJewetts, Math.Min(markerNumberOfJewettsPerTrace, traceJewettList.Length));
                        }
                    }
                    jewetts = new[] { traceJewetts };
                    // A trace index with no dictionary entry, or with null flags, keeps an
                    // all-zero flag row.
                    flags = new byte[numberOfTraces][];
                    for (int traceIndex = 0; traceIndex < numberOfTraces; traceIndex++)
                    {
                        byte[] localFlags = new byte[markerNumberOfJewettsPerTrace].Populate((byte) 0);
                        flags[traceIndex] = localFlags;
                        if (tracesDictionary.TryGetValue(traceIndex, out UiAbrTrace traceData))
                        {
                            var jewettFlags = traceData.AbrTraceJewettValidFlags;
                            if (jewettFlags != null)
                            {
                                for (int i = 0; i < Math.Min(markerNumberOfJewettsPerTrace, jewettFlags.Length); i++)
                                {
                                    localFlags[i] = (byte) jewettFlags[i];
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The ABR layout is marker-major: 5 markers and 3 traces give 5 rows of 3
                    // entries. Each entry is the value of that marker for that trace.
                    jewetts = new int[markerNumberOfJewettsPerTrace][];
                    flags = new byte[markerNumberOfJewettsPerTrace][];
                    for (int markerNumber = 0; markerNumber < markerNumberOfJewettsPerTrace; markerNumber++)
                    {
                        jewetts[markerNumber] = new int[numberOfTraces].Populate(0);
                        flags[markerNumber] = new byte[numberOfTraces].Populate((byte) 0);
                    }

                    foreach (var trace in tracesDictionary.Values)
                    {
                        int traceNumber = trace.TraceNumber;
                        // Traces whose TraceNumber is at or beyond the dictionary count are
                        // dropped, and their columns stay 0.
                        if (traceNumber < numberOfTraces)
                        {
                            int[] traceJewetts = trace.AbrTraceJewetts;
                            JewettMarkerState[] jewettFlags = trace.AbrTraceJewettValidFlags;
                            // A trace contributes only when both its values and its flags are
                            // present. The loop length follows the values array and the marker
                            // count.
                            if (traceJewetts != null && jewettFlags != null)
                            {
                                for (int i = 0; i < Math.Min(markerNumberOfJewettsPerTrace, traceJewetts.Length); i++)
                                {
                                    jewetts[i][traceNumber] = traceJewetts[i];
                                    flags[i][traceNumber] = (byte) jewettFlags[i];
                                }
                            }
                        }
                    }
                }

                result.AbrTraceJewetts = jewetts;
                result.AbrTraceFlags = flags;
            }

            return result;
        }

        /// <summary>
        /// Builds settings purely from persisted test fields; a null input returns default
        /// settings.
        /// </summary>
        public AbrViewerSettings CreateSettingsFromTestInformation(AbrQuickTestInformation abrTestInformation)
        {
            AbrViewerSettings result = new AbrViewerSettings();

            if (abrTestInformation == null)
            {
                return result;
            }

            // When no scaling value is stored, quick ABR defaults to 200 and other tests to 500.
            result.ScalingFactor = abrTestInformation.SelectedScalingValue ?? (abrTestInformation.IsQuickAbr() ? 200 : 500);
            result.NormAreaId = abrTestInformation.NormAreaId;
            result.NormAreasToShow = abrTestInformation.NormAreasToShow;

            result.AbrTraceToShow = abrTestInformation.AbrTracesToShow;

            // ECochG is always sorted chronologically. Other tests use the stored chart type and
            // fall back to chronological when none is stored.
            result.AbrTraceSortOption = abrTestInformation.IsECochG() ? (int) AbrTraceSortOption.Chronologically : abrTestInformation.SelectedAbrChartType ?? (int) AbrTraceSortOption.Chronologically;

            result.AbrTracesYPositions = abrTestInformation.AbrTracesYPositions;

            var traceStyles = new Dictionary<int, int>();
            // Only tests that are neither quick ABR nor ECochG carry styles and labels; all others
            // get empty dictionaries.
            if (!abrTestInformation.IsQuickAbr() && !abrTestInformation.IsECochG())
            {
                // Array index becomes the dictionary key, and a null list yields no entries.
                int[] traceStyleList = abrTestInformation.AbrTraceStyleList ?? new int[0];
                for (int traceNumber = 0; traceNumber < traceStyleList.Length; traceNumber++)
                {
                    traceStyles[traceNumber] = traceStyleList[traceNumber];
                }
            }

            result.AbrTraceStyles = traceStyles;

            var traceLabels = new Dictionary<int,string>();
            if (!abrTestInformation.IsQuickAbr() && !abrTestInformation.IsECochG())
            {
                var jewettMarker = abrTestInformation.GetLatestJewettMarkerOrDefault();
                if (jewettMarker != null)
                {
                    int traceCount = abrTestInformation.NumberOfTraces ?? 0;
                    for (int traceNumber = 0; traceNumber < traceCount; traceNumber++)
                    {
                        // Dictionary keys are 0-based, while the marker's trace numbers start at
                        // 1, hence the +1.
                        traceLabels[traceNumber] = jewettMarker.GetTraceLabel(traceNumber + 1);
                    }
                }
            }

            result.AbrTraceLabels = traceLabels;

            // Both arrays stay null when the test has no Jewett marker.
            GetJewettInfo(abrTestInformation, out int[][] jewetts, out byte[][] flags);
            result.AbrTraceJewetts = jewetts;
            result.AbrTraceFlags = flags;

            return result;
        }

        /// <summary>
        /// Reads the latest Jewett marker into the same two layouts that Store produces: one ECochG
        /// value row with 2D flags, or marker-major rows for ABR.
        /// </summary>
        private static void GetJewettInfo(AbrQuickTestInformation abrTestInformation, out int[][] jewetts, out byte[][] flags)
        {
            jewetts = null;
            flags = null;

            var jewettMarker = abrTestInformation.GetLatestJewettMarkerOrDefault();
            if (jewettMarker == null)
            {
                return;
            }

            if (abrTestInformation.IsECochG())
            {
                jewetts = new[] { jewettMarker.EcochgMarkerValueList};
                flags = jewettMarker.GetEcochgValidFlags2D();
            }
            else
            {
                int numberOfJewetts = abrTestInformation.GetDefaultNumberOfJewettsPerTrace();
                jewetts = new int[numberOfJewetts][];
                flags = new byte[numberOfJewetts][];

                for (int markerNumber = 0; markerNumber < numberOfJewetts; markerNumber++)
                {
                    // The marker API numbers markers from 1, while array rows start at 0.
                    jewetts[markerNumber] = jewettMarker.GetJewettValueList(markerNumber + 1);
                    flags[markerNumber] = jewettMarker.GetJewettValidFlagList(markerNumber + 1);
                }
            }
        }

        /// <summary>
        /// Writes settings back into the test information; both arguments are dereferenced
        /// immediately, so neither may be null.
        /// </summary>
        public void Set(AbrQuickTestInformation abrTestInformation, AbrViewerSettings abrViewerSettings)
        {
            abrTestInformation.SelectedScalingValue = abrViewerSettings.ScalingFactor;
            abrTestInformation.NormAreaId = abrViewerSettings.NormAreaId;
            abrTestInformation.NormAreasToShow = abrViewerSettings.NormAreasToShow;
            abrTestInformation.AbrTracesToShow = abrViewerSettings.AbrTraceToShow;
            abrTestInformation.SelectedAbrChartType = abrViewerSettings.AbrTraceSortOption;
            abrTestInformation.AbrTracesYPositions = abrViewerSettings.AbrTracesYPositions;

            if (!abrTestInformation.IsQuickAbr() && !abrTestInformation.IsECochG())
            {
                int[] storedAbrTraceStyles = null;
                Dictionary<int, int> abrTraceStyles = abrViewerSettings.AbrTraceStyles;
                if (abrTraceStyles != null && abrTraceStyles.Any())
                {
                    // The sparse dictionary becomes a dense array sized by the largest key + 1,
                    // with gaps left at 0. For example, keys {0, 2} give length 3 with index 1 =
                    // 0. A null or empty dictionary stores null.
                    storedAbrTraceStyles = new int[abrTraceStyles.Keys.Max() + 1].Populate(0);
                    foreach (KeyValuePair<int, int> abrTraceStyle in abrTraceStyles)
                    {
                        storedAbrTraceStyles[abrTraceStyle.Key] = abrTraceStyle.Value;
                    }
                }

                abrTestInformation.AbrTraceStyleList = storedAbrTraceStyles;
            }

            // Labels and Jewett data are applied to the latest marker; each setter runs only when
            // its stored value differs.
            var jewettMarker = abrTestInformation.GetLatestJewettMarkerOrDefault();

            if (!abrTestInformation.IsQuickAbr() && !abrTestInformation.IsECochG())
            {
                Dictionary<int, string> abrTraceLabels = abrViewerSettings.AbrTraceLabels;
                if (jewettMarker != null && abrTraceLabels != null)
                {
                    foreach (KeyValuePair<int, string> kvp in abrTraceLabels)
                    {
                        // 0-based settings key to 1-based marker trace number.
                        int traceNumber = kvp.Key + 1;
                        string traceLabel = kvp.Value;
                        if (!string.Equals(jewettMarker.GetTraceLabel(traceNumber), traceLabel))
                        {
                            jewettMarker.SetTraceLabel(traceNumber, traceLabel);
                        }
                    }
                }
            }

            int[][] abrTraceJewetts = abrViewerSettings.AbrTraceJewetts;
            byte[][] abrTraceFlags = abrViewerSettings.AbrTraceFlags;

            // Jewett data is written only when a marker exists and both settings arrays are
            // present.
            if (jewettMarker != null && abrTraceJewetts != null && abrTraceFlags != null)
            {
                int numberOfJewetts = abrTestInformation.GetDefaultNumberOfJewettsPerTrace();

                if (abrTestInformation.IsECochG())
                {
                    // Only the first row is used as the ECochG value list.
                    if (abrTraceJewetts.Length > 0 && !SequenceEquals(jewettMarker.EcochgMarkerValueList, abrTraceJewetts[0]))
                    {
                        jewettMarker.EcochgMarkerValueList = abrTraceJewetts[0];
                    }

                    byte[][] jewettEcochgFlags = jewettMarker.GetEcochgValidFlags2D();
                    // The flag "success" here means the flags must be written. That is the case
                    // when the marker has no flags yet, or when any of its rows differs from the
                    // settings row at the same index. The settings therefore need at least as many
                    // flag rows as the marker holds.
                    bool success = false;
                    if (jewettEcochgFlags == null)
                    {
                        success = true;
                    }
                    else
                    {
                        for (int i = 0; i < jewettEcochgFlags.Length; i++)
                        {
                            if (!SequenceEquals(jewettEcochgFlags[i], abrTraceFlags[i]))
                            {
                                success = true;
                                break;
                            }
                        }
                    }

                    if (success)
                    {
                        jewettMarker.SetEcochgValidFlags2D(abrTraceFlags);
                    }
                }
                else
                {
                    // Marker numbers 1..numberOfJewetts read settings rows 0..n−1, so both
                    // settings arrays need at least that many rows.
                    for (int markerNumber = 1; markerNumber <= numberOfJewetts; markerNumber++)
                    {
                        var jewettValueList = jewettMarker.GetJewettValueList(markerNumber);
                        var newValue = abrTraceJewetts[markerNumber - 1];
                        if (!SequenceEquals(jewettValueList, newValue))
                        {
                            jewettMarker.SetJewettValueList(markerNumber, newValue);
                        }

                        var jewettValidFlagList = jewettMarker.GetJewettValidFlagList(markerNumber);
                        var newValidFlag = abrTraceFlags[markerNumber - 1];
                        // The tolerant comparison accepts a stored list with one extra trailing
                        // entry, so that case alone does not trigger a rewrite.
                        if (!SpecialSequenceEquals(jewettValidFlagList, newValidFlag))
                        {
                            jewettMarker.SetJewettValidFlags(markerNumber, newValidFlag);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True for the same reference or both null, false if only one is null; otherwise compares
        /// length, then each element with object.Equals.
        /// </summary>
        private static bool SequenceEquals<T>(T[] a, T[] b)
        {
            if (a == b) return true;
            if (a == null || b == null) return false;
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (!Equals(a[i], b[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// Also reports equal when a is exactly one longer than b, a's length is even, and the
        /// first b.Length bytes match. For example, lengths 6 and 5 compare 5 bytes, while 5 and 4
        /// return false. Only the first argument may be the longer one.
        /// </summary>
        private bool SpecialSequenceEquals(byte[] a, byte[] b)
        {
            if (a == b) return true;
            if (a == null || b == null) return false;

            bool isECOCHG = a.Length == b.Length + 1 && a.Length%2 == 0;
            if (a.Length != b.Length && !isECOCHG) return false;
            int len = a.Length - (isECOCHG ? 1 : 0);
            for (int i = 0; i < len; i++)
            {
                if (a[i] != b[i]) return false;
            }

            return true;
        }

        /// <summary>
        /// Yields one byte per trace ordered by TestSequenceNumber, not by dictionary key; a null
        /// dictionary yields an empty array.
        /// </summary>
        private byte[] GetYStorePositions(Dictionary<int, UiAbrTrace> abrTraceDictionary)
        {
            byte[] result = new byte[0];

            if (abrTraceDictionary == null)
            {
                return result;
            }

            result = new byte[abrTraceDictionary.Count];

            List<UiAbrTrace> uiAbrTraceList = abrTraceDictionary.Values.OrderBy(uit => uit.TestSequenceNumber).ToList();

            for (int i = 0; i < uiAbrTraceList.Count; i++)
            {
                result[i] = GetYTraceStorePosition(uiAbrTraceList[i]);
            }

            return result;
        }

        /// <summary>
        /// A temporary position wins over a saved one, which wins over an automatic one; with none
        /// of them set, 0 is used.
        /// </summary>
        private byte GetYTraceStorePosition(UiAbrTrace uiAbrTrace)
        {
            double? currentYPosition = null;

            if (uiAbrTrace.YPositionTemporary != null)
            {
                currentYPosition = uiAbrTrace.YPositionTemporary;
            }
            else if (uiAbrTrace.YPositionSaved != null)
            {
                currentYPosition = uiAbrTrace.YPositionSaved;
            }
            else if (uiAbrTrace.YPositionAutomaticCalculation != null)
            {
                currentYPosition = uiAbrTrace.YPositionAutomaticCalculation;
            }

            if (currentYPosition == null)
            {
                currentYPosition = 0.0d;
            }

            var maximumValue = 255;

            // Values are capped at 255 first. Convert.ToByte then rounds half to even, so 12.7
            // gives 13 and 2.5 gives 2. Values below −0.5, and NaN, throw, and the catch maps them
            // to 0.
            if (currentYPosition > maximumValue)
            {
                currentYPosition = maximumValue;
            }

            byte result;
            try
            {
                result = System.Convert.ToByte(currentYPosition);
            }
            catch (Exception)
            {
                result = 0;
            }

            return result;
        }

    }
}
