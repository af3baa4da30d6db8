/*
 * Draws a probe calibration waveform from the test view model on a chart and redraws it when the
 * model's TestEntity changes. The public constructor subscribes to PropertyChanged, and Dispose
 * removes that subscription. The handler turns a changed TeoaeDiagnosticTestInformation into a
 * call to UpdateProbeCalibrationChart. That method clears the chart and rebuilds a zero line, the
 * sample curve and two text labels inside the chart area that the designer code creates.
 */
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic;
using QuareVel.TestViewer.Teoae.Common.WindowsForms.Resources;
using QuareVel.UserInterface.WindowsForms.Extensions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraLayout.Utils;

namespace QuareVel.TestViewer.Teoae.Common.WindowsForms
{
    /// <summary>
    /// The view of the TEOAE calibration data.
    /// </summary>
    [ToolboxItem(false)]
    public partial class TeoaeCalibrationViewer : UserControl
    {
        /// <summary>
        /// Held so that Dispose can detach the handler it was given in the constructor.
        /// </summary>
        private readonly ITestViewerViewModel _testViewModel;

        /// <summary>
        /// Stops a second Dispose call from running the body again; it is set only on a disposing
        /// call.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Builds the designer controls; the public constructor chains here so the chart exists
        /// before any event can arrive.
        /// </summary>
        private TeoaeCalibrationViewer()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a <see cref="TeoaeCalibrationViewer"/>.
        /// </summary>
        /// <param name="testViewModel">The view model of the test.</param>
        public TeoaeCalibrationViewer([NotNull] ITestViewerViewModel testViewModel) : this()
        {
            if (testViewModel == null)
            {
                throw new ArgumentNullException(nameof(testViewModel));
            }

            this._testViewModel = testViewModel;
            
            this._testViewModel.PropertyChanged += this.OnViewModelChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (this._isDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (this._testViewModel != null)
                {
                    // Without this, the view model would keep the control reachable and keep
                    // calling the handler after disposal.
                    this._testViewModel.PropertyChanged -= this.OnViewModelChanged;
                }

                this.components?.Dispose();

                this._isDisposed = true;
            }

            base.Dispose(disposing);
        }

        private void OnViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Changes to any other property are ignored.
            if (e.PropertyName == nameof(ITestViewerViewModel.TestEntity))
            {
                // Reads from the sender rather than the stored field; any other entity type
                // becomes null and is dropped by the check below.
                var test = (sender as ITestViewerViewModel)?.TestEntity as TeoaeDiagnosticTestInformation;
                if (test?.CalibrationGraphScale == null || test.FrequencySamplingRate == null)
                {
                    return;
                }

                this.InvokeIfRequired(() =>
                {
                    // The cast is valid because the null check above rejects a missing scale; a
                    // null graph list is handled inside the update.
                    this.UpdateProbeCalibrationChart(test.CalibrationGraphList, (double)test.CalibrationGraphScale, test.FrequencySamplingRate.Value);
                });
            }
        }

        /// <summary>
        /// Update the calibration chart.
        /// </summary>
        public void UpdateProbeCalibrationChart(sbyte[] calibrationGraph, double calibrationGraphScale, double frequencySamplingRate)
        {
            // Clearing comes first, so empty data or a missing area leaves a blank chart rather
            // than a stale plot.
            this.calibrationChart.Series.Clear();
            
            this.calibrationChart.Annotations.Clear();
            // No calibration graph data to show, simply return.
            if (calibrationGraph == null || calibrationGraph.Length == 0)
            {
                return;
            }

            // This name must match the one set in InitializeComponent, or nothing is drawn.
            ChartArea area = this.calibrationChart.ChartAreas.FindByName("calibrationChartArea");
            if (area == null)
            {
                return;
            }

            // Border and both axes are hidden; only the lines and the two labels show.
            area.BorderWidth = 0;

            area.AxisX.LabelStyle.Enabled = false;
            area.AxisX.IsLogarithmic = false;
            area.AxisX.MajorGrid.Enabled = false;
            area.AxisX.Enabled = AxisEnabled.False;

            area.AxisY.LabelStyle.Enabled = false;
            area.AxisY.IsLogarithmic = false;
            area.AxisY.MajorGrid.Enabled = false;
            area.AxisY.Enabled = AxisEnabled.False;

            // Converts a rate in Hz to samples per millisecond, e.g. 48000 Hz gives 48.
            var samplesPerMs = frequencySamplingRate / 1000d;

            // The zero line's length in ms: 400 samples at 48 per ms gives (400 + 112) / 48 ≈
            // 10.67.
            var zeroLineLength = (calibrationGraph.Length + 112) / samplesPerMs;

            // One thirteenth of that length (≈0.82 in the example); 13 of these reach the zero
            // line's end, and the labels are placed at multiples of it.
            var timeScale = zeroLineLength / 13d;

            var zeroLineSeries = new Series
            {
                ChartArea = "calibrationChartArea",
                ChartType = SeriesChartType.Line,
                Color = Color.Black
            };
            zeroLineSeries.Points.Add(new DataPoint(0, 0));
            zeroLineSeries.Points.Add(new DataPoint(13 * timeScale, 0));
            this.calibrationChart.Series.Add(zeroLineSeries);

            var series = new Series
            {
                ChartType = SeriesChartType.Line
            };
            this.calibrationChart.Series.Add(series);

            // Starts at 0, so when every sample is positive the labels sit on the zero line.
            double minValue = 0;
            for (int i = 0; i < calibrationGraph.Length; i++)
            {
                var value = calibrationGraph[i] * calibrationGraphScale;

                // Sample i is placed at i / samplesPerMs ms with its scaled value; sample 96 of -5
                // at scale 0.5 and 48 per ms gives (2, -2.5).
                var point = new DataPoint(i / samplesPerMs, calibrationGraph[i] * calibrationGraphScale);
                series.Points.Add(point);

                if (value < minValue)
                {
                    minValue = value;
                }
            }

            // Axis coordinates are used, not relative ones, so both labels sit at the curve's
            // lowest value; this one is at x = 0, the next at 6 * timeScale (≈4.92 in the
            // example).
            var textAnnotation1 = new TextAnnotation
            {
                AxisX = area.AxisX,
                AxisY = area.AxisY,
                IsSizeAlwaysRelative = false,
                Y = minValue,
                X = 0 * timeScale,
                Text = AppResources.TeoaeCalibrationViewer_AxisLabelMinimumValue,
                Alignment = ContentAlignment.MiddleLeft
            };
            this.calibrationChart.Annotations.Add(textAnnotation1);

            var textAnnotation2 = new TextAnnotation
            {
                AxisX = area.AxisX,
                AxisY = area.AxisY,
                IsSizeAlwaysRelative = false,
                Y = minValue,
                X = 6 * timeScale,
                Text = AppResources.TeoaeCalibrationViewer_AxisLabelMaximumValue,
                Alignment = ContentAlignment.MiddleLeft
            };
            this.calibrationChart.Annotations.Add(textAnnotation2);
        }
    }
}
