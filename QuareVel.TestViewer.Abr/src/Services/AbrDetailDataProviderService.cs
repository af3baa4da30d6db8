/*
 * Turns one ABR test record and its displayed traces into rows of formatted text for a details
 * table. The test supplies per-trace lists of stimulus, masking, impedance, frame counts, noise
 * and criterion, all indexed by each trace's number. The traces supply Jewett marker flags and
 * latencies, raw samples and display style. Latencies become millisecond strings and three
 * inter-peak intervals, and one marker also gets a peak-to-peak amplitude measured in the raw
 * samples. Line-style images come from the injected service, which the constructor requires.
 */
using System;
using System.Linq;
using QuareVel.Extensions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TestViewer.Abr.Helper;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;


namespace QuareVel.TestViewer.Abr.Services
{
    public class AbrDetailDataProviderService
    {
        #region Members

        private IProvideChartLineStyleImageService _chartLineStyleImageProviderService;

        #endregion


        public AbrDetailDataProviderService([NotNull] IProvideChartLineStyleImageService chartLineStyleImageProviderService)
        {
            if (chartLineStyleImageProviderService == null)
            {
                throw new ArgumentNullException(nameof(chartLineStyleImageProviderService));
            }

            _chartLineStyleImageProviderService = chartLineStyleImageProviderService;
        }


        /// <summary>
        /// Returns an empty collection when no traces are passed. Otherwise testEntity must be
        /// non-null, and every per-trace list it exposes must reach each trace number used. Hidden
        /// traces are dropped only when suppressHiddenAbrTraces is set, and forReporting narrows
        /// which Jewett markers count as set.
        /// </summary>
        public ObservableCollection<AbrDetailsUiData> Get(
            AbrQuickTestInformation testEntity,
            Dictionary<int, UiAbrTrace> uiAbrTraces,
            bool suppressHiddenAbrTraces = false,
            bool forReporting = false)
        {
            var result = new ObservableCollection<AbrDetailsUiData>();

            var traces = uiAbrTraces?.Keys;

            if (traces == null || !traces.Any())
            {
                return result;
            }

            var stimulusLevels = testEntity.StimulusLevel;
            var maskingLevels = testEntity.MaskingLevel;
            var testOptions = testEntity.Options;
            var abrRejectedFramesList = testEntity.AbrRejectedFramesList;
            var numberOfFramesList = testEntity.NumberOfFramesList;
            var electrodeImpedance1List = testEntity.ElectrodeImpedance1List;
            var electrodeImpedance2List = testEntity.ElectrodeImpedance2List;
            var residualNoiseList = testEntity.ResidualNoiseList;
            var abrCriterionList = testEntity.AbrCriterionList;

            var maskIsUsed = TestHelper.IsAbrOptionEnabled(testOptions, AbrOptions.Masking);
            var isQuickApb = testEntity.IsQuickAbr();
            var isEAbr = testEntity.IsEAbr();
            var isECochG = testEntity.IsECochG();
            var jewettsPerTrace = testEntity.GetDefaultNumberOfJewettsPerTrace();
            var notAvailableText = AbrViewerResources.AbrQuickInformationViewer_NotAvailableText;
            // Quick ABR uses the eHL text, eABR and ECochG show the bare level, rate mode shows a
            // rate in Hz, and every other case uses nHL; masking only uses eHL or nHL.
            var dbFormatString = isQuickApb
                                     ? AbrViewerResources.AbrQuickViewer_DbValueEhl
                                     : isEAbr || isECochG
                                         ? "{0}"
                                         : TestHelper.IsAbrOptionEnabled(testOptions, AbrOptions.RateMode)
                                             ? AbrViewerResources.AbrQuickViewer_RateValueHz
                                             : AbrViewerResources.AbrQuickViewer_DbValueNhl;

            var maskFormatString = isQuickApb ? AbrViewerResources.AbrQuickViewer_DbValueEhl : AbrViewerResources.AbrQuickViewer_DbValueNhl;


            // Highest stimulus first, with ties broken by the latest sequence number. This order
            // still decides rows with equal DbValue text, because the final sort is stable.
            foreach (var abrTrace in uiAbrTraces.Values.OrderByDescending(t => t.StimulusLevel).ThenByDescending(t => t.TestSequenceNumber))
            {
                var traceIndex = abrTrace.TraceNumber;

                // ECochG tests yield a single row, the one for trace number 0.
                if (isECochG && traceIndex != 0)
                {
                    continue;
                }

                var jewettMarkerTexts = new string[0];
                var jewettToJewettValues = new string[0];

                // Quick ABR and ECochG get no Jewett columns; their arrays stay empty, and the
                // check after the row is built then skips them.
                if (!isQuickApb && !isECochG)
                {
                    // At least three slots, so indexes 0 to 2, which the interval calls below use,
                    // always exist.
                    var jewettsToShow = Math.Max(jewettsPerTrace, 3);

                    jewettMarkerTexts = new string[jewettsToShow];
                    jewettToJewettValues = new string[jewettsToShow];

                    var isJewettActiveList = new bool[jewettsToShow];
                    var jewettList = new int[jewettsToShow];

                    var jewettFlagList = abrTrace.AbrTraceJewettValidFlags;
                    var jewettValues = abrTrace.AbrTraceJewetts;

                    // If either array is missing or shorter than the slot count, every marker is
                    // treated as inactive with value 0, so all texts and intervals come out null.
                    var validJewettList = jewettFlagList != null && jewettFlagList.Length >= jewettsToShow
                                          && jewettValues != null && jewettValues.Length >= jewettsToShow;


                    for (var i = 0; i < jewettsToShow; ++i)
                    {
                        isJewettActiveList[i] = validJewettList && IsJewettActive(jewettFlagList[i], forReporting);
                        jewettList[i] = validJewettList ? jewettValues[i] : 0;
                    }

                    for (var i = 0; i < jewettsToShow; ++i)
                    {
                        jewettMarkerTexts[i] = GetJewettText(i, isJewettActiveList, jewettList, abrTrace);
                    }

                    // Latencies are in tenths of a millisecond, and the intervals are slots 1-0,
                    // 2-0 and 2-1. E.g. values 15 and 39 give (39 - 15) / 10.0 = "2.4"; null means
                    // one end is inactive.
                    jewettToJewettValues[0] = GetJewettToJewettValue(1, 0, isJewettActiveList, jewettList);
                    jewettToJewettValues[1] = GetJewettToJewettValue(2, 0, isJewettActiveList, jewettList);
                    jewettToJewettValues[2] = GetJewettToJewettValue(2, 1, isJewettActiveList, jewettList);
                }

                string avgValue;

                // Shows "frames/rejected" when both lists exist, only the frame count when the
                // reject list is missing, and the not-available text otherwise.
                if (abrRejectedFramesList != null && numberOfFramesList != null)
                {
                    avgValue = $"{numberOfFramesList[traceIndex]}/{abrRejectedFramesList[traceIndex]}";
                }
                else if (numberOfFramesList != null)
                {
                    avgValue = $"{numberOfFramesList[traceIndex]}";
                }
                else
                {
                    avgValue = notAvailableText;
                }

                // Impedances are stored in tenths, so 53 shows as 5.3. The criterion is in tenths
                // of a percent, so 875 shows "87.5%", and anything above 1000 is capped at "100%".
                // If no style key matches, TraceStyleImage gets the default of the dictionary's
                // value type.
                var newDetail = new AbrDetailsUiData
                                {
                                    TraceNumber = traceIndex,
                                    IsVisible = abrTrace.IsVisible,
                                    DbValue = string.Format(dbFormatString, AbrChartDataProviderService.StimulusLevelString(stimulusLevels[traceIndex])),
                                    MaskValue = maskIsUsed ? string.Format(maskFormatString, AbrChartDataProviderService.StimulusLevelString(maskingLevels[traceIndex])) : notAvailableText,
                                    Electrode1Impedance = electrodeImpedance1List != null ? string.Format(AbrViewerResources.AbrQuickInformationViewer_ImpedanceValue, Math.Round(electrodeImpedance1List[traceIndex] / 10.0, 1)) : notAvailableText,
                                    Electrode2Impedance = electrodeImpedance2List != null ? string.Format(AbrViewerResources.AbrQuickInformationViewer_ImpedanceValue, Math.Round(electrodeImpedance2List[traceIndex] / 10.0, 1)) : notAvailableText,
                                    Averages = avgValue,
                                    ResidualNoise = residualNoiseList != null ? string.Format(AbrViewerResources.AbrQuickViewer_NanoVoltValue, residualNoiseList[traceIndex]) : notAvailableText,
                                    Criterion = abrCriterionList != null ? string.Format("{0}%", (abrCriterionList[traceIndex] > 1000 ? 100 : Math.Round(abrCriterionList[traceIndex] / 10.0, 1))) : notAvailableText,
                                    TraceLabel = abrTrace.TraceLabel,
                                    TraceStyle = abrTrace.TraceStyle,
                                    TraceStyleImage = _chartLineStyleImageProviderService.Get().FirstOrDefault(x => x.Key == abrTrace.TraceStyle).Value
                                };


                // True only when the Jewett block above ran, since its arrays then hold at least
                // three entries; a fourth slot fills the SN10 column.
                if (jewettMarkerTexts != null && jewettMarkerTexts.Length > 1)
                {
                    newDetail.Jewett1Value = jewettMarkerTexts[0];
                    newDetail.Jewett3Value = jewettMarkerTexts[1];
                    newDetail.Jewett5Value = jewettMarkerTexts[2];

                    if (jewettMarkerTexts.Length > 3)
                    {
                        newDetail.JewettSn10Value = jewettMarkerTexts[3];
                    }

                    newDetail.Jewett3ToJewett1Value = jewettToJewettValues[0];
                    newDetail.Jewett5ToJewett1Value = jewettToJewettValues[1];
                    newDetail.Jewett5ToJewett3Value = jewettToJewettValues[2];
                }

                newDetail.Source = abrTrace;

                if (suppressHiddenAbrTraces == false || newDetail.IsVisible)
                {
                    result.Add(newDetail);
                }
            }

            // Orders by the formatted DbValue text, not by the numeric level.
            result = result.OrderByDescending(d => d.DbValue).ToObservableCollection();

            return result;
        }

        /// <summary>
        /// In reporting mode only the two Active states count; otherwise every state except Removed
        /// counts.
        /// </summary>
        private static bool IsJewettActive(JewettMarkerState flag, bool forReporting = false)
        {
            if (forReporting)
            {
                return flag == JewettMarkerState.Active || flag == JewettMarkerState.ActiveAutoSetByInstrument;
            }
            
            return flag != JewettMarkerState.Removed;
        }
        


        /// <summary>
        /// hi and lo are slot indexes. The result is null unless both slots are active; otherwise
        /// it is their difference in ms with one decimal.
        /// </summary>
        private static string GetJewettToJewettValue(int hi, int lo, bool[] isJewettActive, int[] jewettValues)
        {
            return !isJewettActive[hi] || !isJewettActive[lo] ? null : $"{(jewettValues[hi] - jewettValues[lo]) / 10.0:F1}";
        }

        /// <summary>
        /// Returns 0 for a null list or for an index past its end.
        /// </summary>
        private static int GetJewettValue(int[] jewettValueList, int traceNumber)
        {
            if (jewettValueList == null || traceNumber >= jewettValueList.Length)
            {
                return 0;
            }

            return jewettValueList[traceNumber];
        }

        /// <summary>
        /// Returns null when the trace has no raw samples, or when the slot is out of range or
        /// inactive. For slot 2, when a fourth slot exists, the text also carries a peak-to-peak
        /// amplitude between slots 2 and 3, or "--" if none could be measured.
        /// </summary>
        private static string GetJewettText(int jewett, bool[] jewettActiveFlags, int[] jewettValues, UiAbrTrace uiAbrTrace)
        {
            if (uiAbrTrace?.AbrTraceRawData == null || jewettActiveFlags.Length <= jewett || !jewettActiveFlags[jewett])
            {
                return null;
            }
            
            var jewettValueMs = jewettValues[jewett];
            var jewettValueString = string.Format(AbrViewerResources.AbrQuickLatenciesViewer_JewettValueInMs, jewettValueMs / 10.0);
            var plotStart = uiAbrTrace.PlotStart;

            if (jewett == 2 && jewettActiveFlags.Length > 3)
            {
                var secondJewettIndex = AbrQuickTestHelper.ConvertJewettMsToSeriesIndex(jewettValueMs, plotStart);
                // An inactive fourth marker passes 0, which sends GetJewettAmplitude to its
                // fallback search after the first peak.
                var thirdJewettIndex = jewettActiveFlags[3] ? AbrQuickTestHelper.ConvertJewettMsToSeriesIndex(jewettValues[3], plotStart) : 0;

                var newValue = GetJewettAmplitude(uiAbrTrace, secondJewettIndex, thirdJewettIndex);

                var jewettAmplitudeString = newValue.HasValue
                                                ? string.Format(AbrViewerResources.AbrQuickLatenciesViewer_JewettPeakToPeakInMicroVolt, newValue)
                                                : "--";

                return string.Format(AbrViewerResources.AbrQuickLatenciesViewer_JewettValueTextLong, jewettValueString, jewettAmplitudeString);
            }
                
            return jewettValueString;
        }

        /// <summary>
        /// Works on sums of three adjacent samples. The peak is the largest sum in an
        /// eight-position window around offset1, which must lie strictly between 4 and length - 4,
        /// or the result is null. The trough starts at the peak and is the smallest sum in the same
        /// window around offset2 when that is in range. An offset2 of 1 forces a trough of 0, and
        /// any other offset2 searches the 32 positions after offset1.
        /// </summary>
        private static double? GetJewettAmplitude(UiAbrTrace uiAbrTrace, int offset1, int offset2)
        {
            var data = uiAbrTrace?.AbrTraceRawData;

            if (data == null)
            {
                return null;
            }

            var dataLength = data.Length;
            int max;

            if (offset1 > 4 && offset1 < dataLength - 4)
            {
                var val = -10000;

                // n runs from offset1 - 4 to offset1 + 3; the range check above keeps n - 1 and n
                // + 1 inside the array.
                for (var n = offset1 - 4; n < offset1 + 4; ++n)
                {
                    var wert = data[n - 1] + data[n] + data[n + 1];
                    if (wert > val)
                    {
                        val = wert;
                    }
                }

                max = val;
            }
            else
            {
                return null;
            }

            var min = max;

            if (offset2 > 4 && offset2 < dataLength - 4)
            {
                for (var n = offset2 - 4; n < offset2 + 4; ++n)
                {
                    var wert = data[n - 1] + data[n] + data[n + 1];
                    if (wert < min)
                    {
                        min = wert;
                    }
                }
            }
            else if (offset2 == 1)
            {
                min = 0;
            }
            else
            {
                // Clamped so that n + 1 never passes the last sample.
                var end = Math.Min(offset1 + 32, dataLength - 1);

                for (var n = offset1; n < end; ++n)
                {
                    var wert = data[n - 1] + data[n] + data[n + 1];
                    if (wert < min)
                    {
                        min = wert;
                    }
                }
            }

            // Dividing by 3 brings the triple sums back to one-sample units; the scaled value is
            // floored and then divided by 1000. E.g. max 300, min -150 and scale 2 give floor(450
            // / 3 * 2) / 1000 = 0.3.
            return Math.Floor((max - min) / 3.0 * uiAbrTrace.UsedScalingFactor) / 1000;
        }
    }
}
