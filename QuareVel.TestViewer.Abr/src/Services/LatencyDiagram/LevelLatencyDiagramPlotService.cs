/*
 * Draws a latency diagram onto a Windows Forms chart. It resets the chart and builds one chart
 * area whose X axis is stimulus level, or rate in rate mode, and whose Y axis runs from 0 to 13.
 * It then adds shaded normative ranges for waves I, III and V, followed by point series of the
 * marked wave latencies from each visible trace. The norm set comes from the caller or, when that
 * is null, from the injected provider using the test's norm area id. When printing, the area keeps
 * automatic placement and gains a docked legend.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Services.NormArea;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.TestViewer.Abr.Services.LatencyDiagram {
    public class LevelLatencyDiagramPlotService {
        private readonly StandardNormAreasProviderService _standardNormAreasProviderService;

        /// <summary>
        /// Rejects a null provider. Plot uses the provider only when it is not given a norm set.
        /// </summary>
        public LevelLatencyDiagramPlotService([NotNull] StandardNormAreasProviderService standardNormAreasProviderService) {
            if (standardNormAreasProviderService == null) {
                throw new ArgumentNullException(nameof(standardNormAreasProviderService));
            }

            _standardNormAreasProviderService = standardNormAreasProviderService;
        }

        public void Plot(Dictionary<int, UiAbrTrace> abrTraces, AbrQuickTestInformation testDetail, NormAreaSet normAreaSet, Chart chart, bool isPrinting = false) {
            // Clearing all three collections lets Plot be called again on the same chart without
            // stacking old series or a second area named "ChartArea1". Legends are not cleared
            // here.
            chart.Annotations.Clear();
            chart.Series.Clear();
            chart.ChartAreas.Clear();

            var yChartAreaForLatencyDiagram = new ChartArea("ChartArea1");
            
            #region Setup X-axis
            
            yChartAreaForLatencyDiagram.AxisX.Enabled = AxisEnabled.True;
            yChartAreaForLatencyDiagram.AxisX.MajorGrid.Enabled = false;
            // The X range of 0 to 95, with ticks and labels every 10, fits the norm samples taken
            // at 0, 10, …, 90.
            yChartAreaForLatencyDiagram.AxisX.Maximum = 95;
            yChartAreaForLatencyDiagram.AxisX.Minimum = 0;
            // The same rate mode flag is read again below as rateModeEnabled, where it picks how
            // norm ranges are looked up.
            yChartAreaForLatencyDiagram.AxisX.Title = TestHelper.IsAbrOptionEnabled(testDetail.Options, AbrOptions.RateMode) ? AbrViewerResources.AbrViewerRateHz : AbrViewerResources.AbrViewerLeveldBnHL;
            yChartAreaForLatencyDiagram.AxisX.MajorTickMark.Enabled = true;
            yChartAreaForLatencyDiagram.AxisX.MajorTickMark.Interval = 10;
            yChartAreaForLatencyDiagram.AxisX.LabelStyle.Enabled = true;
            yChartAreaForLatencyDiagram.AxisX.LabelStyle.Interval = yChartAreaForLatencyDiagram.AxisX.MajorTickMark.Interval;
            yChartAreaForLatencyDiagram.AxisX.IsLabelAutoFit = true;
            yChartAreaForLatencyDiagram.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;

            #endregion

            #region Setup Y-axis

            yChartAreaForLatencyDiagram.AxisY.Enabled = AxisEnabled.True;
            yChartAreaForLatencyDiagram.AxisY.IsLogarithmic = false;
            yChartAreaForLatencyDiagram.AxisY.IsMarginVisible = true;
            yChartAreaForLatencyDiagram.AxisY.IsReversed = false;
            yChartAreaForLatencyDiagram.AxisY.MajorGrid.Enabled = false;
            // The Y axis holds latencies after the division by 10 below. It has a tick every 1 and
            // a label every 2.
            yChartAreaForLatencyDiagram.AxisY.Maximum = 13;
            yChartAreaForLatencyDiagram.AxisY.Minimum = 0;
            yChartAreaForLatencyDiagram.AxisY.Title = AbrViewerResources.AbrViewer_LatencyDiagram_YAxisTitle;
            yChartAreaForLatencyDiagram.AxisY.MajorTickMark.Enabled = true;
            yChartAreaForLatencyDiagram.AxisY.MajorTickMark.Interval = 1;
            yChartAreaForLatencyDiagram.AxisY.MinorTickMark.Enabled = false;
            yChartAreaForLatencyDiagram.AxisY.LabelStyle.Enabled = true;
            yChartAreaForLatencyDiagram.AxisY.LabelStyle.Interval = 2;
            yChartAreaForLatencyDiagram.AxisY.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);
            yChartAreaForLatencyDiagram.AxisX.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);

            #endregion

            chart.ChartAreas.Add(yChartAreaForLatencyDiagram);
            
            // On screen the area is fixed at 10–80% across and 5–95% down, which leaves the right
            // fifth free. When printing, the chart lays the area out itself.
            if (!isPrinting) {
                yChartAreaForLatencyDiagram.Position.X = 10f;
                yChartAreaForLatencyDiagram.Position.Y = 5f;
                yChartAreaForLatencyDiagram.Position.Width = 70f;
                yChartAreaForLatencyDiagram.Position.Height = 90f;
            }

            var stimulusLevel = testDetail.StimulusLevel;
            var normArea = normAreaSet;
        
            var rateModeEnabled = TestHelper.IsAbrOptionEnabled(testDetail.Options, AbrOptions.RateMode);
            // A norm set passed by the caller wins. The provider is asked only when none is passed
            // and the test has an id; otherwise no normative series are drawn.
            if (normAreaSet == null) {
                if (testDetail.NormAreaId != null) {
                    normArea = _standardNormAreasProviderService.GetNormArea(testDetail.NormAreaId.Value);
                }
            }

            // Defaults to 10. Otherwise it is 16000 divided by the interval using integer
            // division; for example, an interval of 800 gives 20.
            var isi = 10;
            if (testDetail.InterStimulusInterval != null) {
                isi = 16000 / testDetail.InterStimulusInterval.Value;
            }

            // These three arrays are read at the same index, so wave number, label and marker
            // style stay paired.
            var waveDiagrams = new[] { 1, 3, 5 };
            var waveLabels = new[] { "I", "III", "V" };
            var markerStyles = new[] { MarkerStyle.Square, MarkerStyle.Triangle, MarkerStyle.Circle };

            for (var i = 0; i < 3; i++) {
                if (normArea != null) {
                    var seriesNorm = new Series() {Name = "Normative_" + waveLabels[i], ChartType = SeriesChartType.Range, BorderWidth = 1, BorderColor = Color.DarkGray, Color = Color.PaleGreen, IsVisibleInLegend = false};
                    // Samples ten points along X. In level mode the sample is the level and isi is
                    // the rate. In rate mode the level is fixed to RateModeLevel and the sample is
                    // passed as the rate. If RateModeLevel is null, the series is added with no
                    // points.
                    for (var ll = 0; ll < 100; ll += 10) {
                        NormAreaEntity entity = null;
                        if (!rateModeEnabled) {
                            entity = normArea.GetSingleNormLatencyRange(waveDiagrams[i], ll, isi);
                        }
                        else {
                            if (testDetail.RateModeLevel != null) {
                                entity = normArea.GetSingleNormLatencyRange(waveDiagrams[i], testDetail.RateModeLevel.Value, ll);
                            }
                        }

                        if (entity != null) {
                            // A Range point carries two Y values, start and end, which draw the
                            // shaded band at that X. A null entity simply leaves a gap.
                            var dp = new DataPoint(ll, new[] { entity.Start, entity.End });
                            seriesNorm.Points.Add(dp);
                        }
                    }
                    chart.Series.Add(seriesNorm);                   
                }
            }

            // Series of waves
            if (abrTraces != null) {
                var wavesSeries = new Series[3];
                for (var i = 0; i < 3; i++) {
                    // The colour depends on the ear: blue for the right ear, red for any other
                    // code.
                    wavesSeries[i] = new Series() { Name = "Wave " + waveLabels[i], ChartType = SeriesChartType.Point, Color = testDetail.Ear == DeviceEarCode.RightEar ? System.Drawing.Color.Blue : Color.Red, MarkerStyle = markerStyles[i], MarkerSize=8};
                }

                // Traces are looked up by keys 0 to NumberOfTraces-1. A missing key leaves trace
                // null and is skipped. The trace index also selects its X value from
                // stimulusLevel, in rate mode too.
                for (var i = 0; i < testDetail.NumberOfTraces; i++) {
                    abrTraces.TryGetValue(i,out var trace);
                    if (trace != null && trace.IsVisible) {
                        var jewettValidFlags = trace.AbrTraceJewettValidFlags;
                        var jewetts = trace.AbrTraceJewetts;
                        if (jewettValidFlags != null && jewetts != null) {
                            for (var j = 0; j < 3; j++) {
                                // Only markers set active by the user or by the instrument are
                                // plotted. Entry j goes to the series at index j.
                                if (jewettValidFlags[j] == JewettMarkerState.Active || jewettValidFlags[j] == JewettMarkerState.ActiveAutoSetByInstrument) {
                                    // Divides the stored latency by 10; for example, 56 becomes
                                    // 5.6 on the Y axis.
                                    wavesSeries[j].Points.Add(new DataPoint(stimulusLevel[i], jewetts[j] / 10.0));
                                }
                            }
                        }
                    }
                }

                // Wave series are added after the norm bands, so the points draw on top. Each is
                // added even when it holds no points.
                for (var i = 0; i < 3; i++) {
                    chart.Series.Add(wavesSeries[i] );
                }
            }


            // Norm series are hidden from the legend, so only the three wave series appear in it.
            if (isPrinting) {
                var hkLegend = new Legend() { DockedToChartArea = yChartAreaForLatencyDiagram.Name, IsDockedInsideChartArea = true };
                chart.Legends.Add(hkLegend);
            }
        }
    }
}
