/*
 * Sets up and fills a Windows Forms chart that displays ABR traces. InitializeChart must run
 * first, because it creates the single chart area under the shared name that AddChartSeries looks
 * up. If that area is missing, AddChartSeries returns without doing anything. ConfigureAxis sets
 * fixed axis ranges, titles and tick labels on the returned area. AddChartSeries rebuilds the
 * series, annotations and Y-axis labels from ready-made per-trace UI objects, choosing the trace
 * set by the viewer's sort option.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using System;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.TestViewer.Abr.Services
{
    public class AbrChartConfigurationService
    {
        #region Members

        /// <summary>
        /// Used only by AddChartSeries, to record exceptions that it swallows.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// Ties InitializeChart, which creates the area under this name, to AddChartSeries, which
        /// finds the area by it.
        /// </summary>
        private readonly string _abrChartAreaName = "ChartArea1";

        /// <summary>
        /// Each pair holds a key into a trace's NormAreaSeries (Item1) and the value passed to
        /// IsNormAreaWaveSelected (Item2); for example, key 1 is checked as wave 3.
        /// </summary>
        private readonly List<Tuple<int, int>> _waveNumbers = new List<Tuple<int, int>> { new Tuple<int, int>(0, 1), new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 5) };

        #endregion

        #region methods

        /// <summary>
        /// Clears annotations, series and areas, so the chart ends with exactly this one area; the
        /// area is returned so the caller can pass it to ConfigureAxis.
        /// </summary>
        public ChartArea InitializeChart(Chart chart)
        {
            chart.Annotations.Clear();
            chart.Series.Clear();
            chart.ChartAreas.Clear();

            var chartArea = CreateStandardChartArea(this._abrChartAreaName);
            chart.ChartAreas.Add(chartArea);

            return chartArea;
        }

        /// <summary>
        /// Configures the axis.
        /// </summary>
        /// <param name="chartArea">The chart area.</param>
        /// <param name="abrTestInformation">The abr quick test information.</param>
        public void ConfigureAxis(ChartArea chartArea, AbrQuickTestInformation abrTestInformation, int axisXMin, int axisXMax, int axisYMin, int axisYMax)
        {
            // A null area or null test information leaves the axes untouched without reporting
            // anything.
            if (chartArea == null || abrTestInformation == null)
                return;

            var isQuickAbr = abrTestInformation.IsQuickAbr();
            var isEAbr = abrTestInformation.IsEAbr();
            var isEcochG = abrTestInformation.IsECochG();
            var isRateMode = abrTestInformation.IsRateModeEnabled();

            #region X-achse

            var axisX = chartArea.AxisX;
            axisX.Minimum = axisXMin;
            axisX.Maximum = axisXMax;
            axisX.MajorGrid.Enabled = true;
            axisX.MajorGrid.LineColor = Color.LightGray;

            // Custom labels are appended here and never cleared by this method, so each call adds
            // to any labels already on the area.
            axisX.CustomLabels.Add(new CustomLabel(0, 2, string.Empty, 0, LabelMarkStyle.None));

            axisX.Title = AbrViewerResources.AbrQuickViewer_AxisXTitle;
            var labelNumbers = new List<int> { 0, 2, 4, 6, 8, 10, 12, 15 };

            foreach (var labelNumber in labelNumbers)
            {
                // Each tick sits at the number times 16. For example, 10 gives position 160, and
                // CreateLabelForXAxis spans that label from 148 to 172 with the text "10".
                axisX.CustomLabels.Add(CreateLabelForXAxis(labelNumber * 16, Convert.ToString(labelNumber)));
            }

            axisX.LabelStyle.Angle = 0;
            axisX.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);

            #endregion

            #region Y-Achse

            var axisY = chartArea.AxisY;
            axisY.Minimum = axisYMin;
            axisY.Maximum = axisYMax;

            // Quick ABR, eABR and ECochG get no title. Otherwise the rate title is used in rate
            // mode, and the standard Y title in all other cases.
            axisY.Title = (isQuickAbr || isEAbr || isEcochG) ? string.Empty : isRateMode ? AbrViewerResources.AbrViewerRateHz : AbrViewerResources.AbrQuickViewer_AxisYTitle;

            axisY.TextOrientation = TextOrientation.Rotated270;

            axisY.IsReversed = false;
            axisY.MajorGrid.Enabled = false;
            axisY.MajorTickMark.Enabled = true;
            axisY.MajorGrid.LineColor = Color.LightGray;
            // This placeholder is wiped out by AddChartSeries, which removes every Y custom label
            // before adding the trace labels.
            axisY.CustomLabels.Add(new CustomLabel(0, 2, string.Empty, 0, LabelMarkStyle.None, GridTickTypes.Gridline));
            axisY.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);

            #endregion
        }

        /// <summary>
        /// Adds the chart series.
        /// </summary>
        /// <param name="chart">The chart.</param>
        /// <param name="abrViewerSettings">The abr viewer settings.</param>
        /// <param name="abrTraces">The abr traces.</param>
        public void AddChartSeries(Chart chart, AbrViewerSettings abrViewerSettings, Dictionary<int, UiAbrTrace> abrTraces, Dictionary<int, UiAbrTrace> weightedTraces)
        {
            // Returns if the chart is null or InitializeChart has not created the named area.
            var chartArea = chart?.ChartAreas?.FindByName(this._abrChartAreaName);

            if (chartArea == null)
                return;

            try
            {
                chart?.Series?.Clear();
                chart?.Annotations?.Clear();

                // Removing from the end keeps the remaining indexes valid while the collection
                // shrinks.
                for (var i = chartArea.AxisY.CustomLabels.Count - 1; i >= 0; i--)
                {
                    chartArea.AxisY.CustomLabels.RemoveAt(i);
                }

                Dictionary<int, UiAbrTrace> traces = null;
                
                // Both weighted sort options show weightedTraces; any other option shows
                // abrTraces. A null abrViewerSettings throws here, and the catch below logs it.
                if (abrViewerSettings.AbrTraceSortOption == (int)AbrTraceSortOption.WeightedAverage
                    || abrViewerSettings.AbrTraceSortOption == (int)AbrTraceSortOption.CustomizedWeightedAverageTraces)
                {
                    traces = weightedTraces;
                }
                else
                {
                    traces = abrTraces;
                }
                if (traces != null)
                {
                    foreach (var trace in traces.Values)
                    {
                        foreach (var waveNumber in this._waveNumbers)
                        {
                            var waveNumberNA = waveNumber.Item1;
                            var waveTypeNA = waveNumber.Item2;

                            Series series = null;
                            // Only wave keys present in the trace are added. Each is enabled only
                            // when the trace is visible and that wave is selected, and these
                            // series go into the collection ahead of the trace's own series.
                            if (trace.NormAreaSeries?.TryGetValue(waveNumberNA, out series) ?? false)
                            {
                                chart.Series?.Add(series);
                                series.Enabled = trace.IsVisible && abrViewerSettings.IsNormAreaWaveSelected(waveTypeNA);
                            }
                        }

                        if (trace.AbrTraceSeries != null)
                        {
                            chart.Series?.Add(trace.AbrTraceSeries);
                        }

                        if (trace.LabelAnnotation != null)
                        {
                            chart.Annotations.Add(trace.LabelAnnotation);
                        }

                        // Adding and then removing the label leaves Y labels only for visible
                        // traces.
                        if (trace.CustomLabel != null)
                        {
                            chartArea.AxisY.CustomLabels.Add(trace.CustomLabel);

                            if (!trace.IsVisible)
                            {
                                chartArea.AxisY.CustomLabels.Remove(trace.CustomLabel);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so anything added before the failure
                // stays on the chart.
                Logger.Error(e, "Failure while adding ABR chart series.");
            }
            finally
            {
                // Runs on success and failure alike; chart is non-null here because the area
                // lookup succeeded.
                chart.Refresh();
            }
        }

        #endregion

        #region private methods

        private static ChartArea CreateStandardChartArea(string name)
        {
            // Zooming and cursor selection are disabled on both axes, so the view stays at the
            // ranges that ConfigureAxis sets.
            var chartArea = new ChartArea
            {
                Name = name,
                Position = { Auto = true },
                AxisY = { ScaleView = { Zoomable = false } },
                AxisX = { ScaleView = { Zoomable = false } },

                CursorX = { IsUserSelectionEnabled = false, LineColor = Color.LightGray },
                CursorY = { IsUserSelectionEnabled = false, LineColor = Color.LightGray }
            };

            return chartArea;
        }

        private static CustomLabel CreateLabelForXAxis(double value, string labelText = null)
        {
            var label = labelText ?? string.Empty;
            // The label spans 12 units on each side of the value and draws a side mark, a tick and
            // a gridline.
            return new CustomLabel(value - 12, value + 12, label, 0, LabelMarkStyle.LineSideMark, GridTickTypes.All);
        }

        #endregion
    }
}
