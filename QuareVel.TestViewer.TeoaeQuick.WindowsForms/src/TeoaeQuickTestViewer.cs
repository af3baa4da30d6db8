/*
 * Shows one quick TEOAE test: the full constructor chains to the layout-helper constructor, which
 * runs InitializeComponent, and then puts the calibration, settings and comment viewers into tabs
 * and subscribes to the view model's PropertyChanged. When TestEntity changes, the handler passes
 * the entity to UpdateTestDetails. UpdateTestDetails fills the ear icons, the artefact and
 * stability percentages, the progress bar and the result text and image. It then redraws the two
 * charts through the static UpdateSpectrumChart and UpdateWaveChart. Dispose removes the
 * subscription again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic;
using QuareVel.AudiologyTestManagement.Model.TeoaeQuick;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.ExceptionManagement.Services;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.WindowsForms.Extensions;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Services.Extensions;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.TestViewer.Teoae.Common.WindowsForms;

namespace QuareVel.TestViewer.TeoaeQuick.WindowsForms
{
	/// <summary>
	/// TEOAE quick test viewer
	/// </summary>
	[ToolboxItem(false)]
	public sealed partial class TeoaeQuickTestViewer : TestViewerBase
    {
        #region Private fields

        /// <summary>
        /// Shows or hides the ear icons. Both constructors set it, because the full constructor
        /// chains to the first one.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;

        /// <summary>
        /// Only the full constructor sets this. Only that constructor also subscribes to the view
        /// model, so UpdateTestDetails, which reads this field, runs only on instances built that
        /// way.
        /// </summary>
        private readonly IProvideTestResultTextService _testResultTextService;

        /// <summary>
        /// Stops the managed cleanup in Dispose from running a second time.
        /// </summary>
        private bool _isDisposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TeoaeQuickTestViewer"/> class.
        /// </summary>
        public TeoaeQuickTestViewer([NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
        {
	        if (devExpressLayoutHelper == null)
	        {
		        throw new ArgumentNullException(nameof(devExpressLayoutHelper));
	        }

	        // Must come before any use of _rightEarImage, _leftEarImage or the other designer
	        // fields, which are null until it has run.
	        InitializeComponent();

	        _devExpressLayoutHelper = devExpressLayoutHelper;

	        Dock = DockStyle.Fill;
	        AutoScroll = true;
	        // MinimumSize comes from the resources applied in InitializeComponent, so scroll bars
	        // appear once the control is made smaller than that.
	        AutoScrollMinSize = MinimumSize;

	        _rightEarImage.Image = AppResources.Right_Ear;
	        _leftEarImage.Image = AppResources.Left_Ear;

	        // One empty menu is shared by both ear icons and takes the place of the picture
	        // editors' built-in menu, so right-clicking an icon offers no commands.
	        ContextMenu emptyContextMenu = new ContextMenu();
	        _rightEarImage.Properties.ContextMenu = emptyContextMenu;
	        _leftEarImage.Properties.ContextMenu = emptyContextMenu;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="TeoaeQuickTestViewer"/> class.
		/// </summary>
		/// <param name="viewModel">The test viewer view model.</param>
		/// <param name="testSettingViewerProviderService">The test setting viewer provider service.</param>
		/// <param name="testCommentViewerProviderService">The test comment viewer provider service.</param>
		/// <param name="testResultTextService">The test result text service.</param>
		/// <param name="devExpressLayoutHelper">The DevExpress layout helper.</param>
		public TeoaeQuickTestViewer([NotNull] ITestViewerViewModel viewModel,
			[NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
			[NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
			[NotNull] IProvideTestResultTextService testResultTextService,
			[NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
			: this(devExpressLayoutHelper)
		{
			// These checks run after the chained constructor, so devExpressLayoutHelper is already
			// validated and the designer controls already exist.
			if (viewModel == null)
			{
				throw new ArgumentNullException(nameof(viewModel));
			}

			if (testSettingViewerProviderService == null)
			{
				throw new ArgumentNullException(nameof(testSettingViewerProviderService));
			}

			if (testCommentViewerProviderService == null)
			{
				throw new ArgumentNullException(nameof(testCommentViewerProviderService));
			}

			if (testResultTextService == null)
			{
				throw new ArgumentNullException(nameof(testResultTextService));
			}

			ViewModel = viewModel;

			_testResultTextService = testResultTextService;

			// Without this subscription the view never redraws. Dispose removes it with the same
			// handler.
			ViewModel.PropertyChanged += OnTestViewModelPropertyChanged;

			// The calibration tab gets the same view model instance as this viewer.
			TeoaeCalibrationViewer calibrationViewer = new TeoaeCalibrationViewer(viewModel)
			{
				Dock = DockStyle.Fill
			};

			tabCalibration.Controls.Add(calibrationViewer);

			// Each provider's Get is called once per viewer. The returned viewer goes to the
			// base-class helper together with the tab control and the page that should host it.
			ITestSettingsViewer testSettingsViewer = testSettingViewerProviderService.Get();

			ApplyTestSettingsViewer(testSettingsViewer, testInformation, tabAdditionalTestInformation);

			ITestCommentViewer testCommentViewer = testCommentViewerProviderService.Get();

			ApplyTestCommentViewer(testCommentViewer, testInformation, tabComments);
		}
		#endregion

		#region Protected & private methods

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
        {
            // Once managed cleanup has run, later calls return here and also skip base.Dispose.
            if (_isDisposed)
            {
	            return;
            }

            if (disposing)
            {
	            // ViewModel stays null when only the layout-helper constructor was used, and then
	            // there is no subscription to remove.
	            if (ViewModel != null)
	            {
		            ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
	            }
				// The pages hosting the settings and comment viewers are disposed here, along with
				// the designer's component container.
				tabAdditionalTestInformation?.Dispose();
	            tabComments?.Dispose();
				components?.Dispose();
	            _isDisposed = true;
            }

            base.Dispose(disposing);
        }

		/// <summary>
		/// Called while a test gets viewed to update the displayed content.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
		private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e == null)
			{
				return;
			}

			// Other property changes are ignored. The entity is read from the sender rather than
			// from ViewModel, and anything that is not a TeoaeQuickTestInformation leaves the
			// display unchanged.
			if (e.PropertyName == nameof(ViewModel.TestEntity))
			{
				ITestViewerViewModel viewModel = sender as ITestViewerViewModel;

				TeoaeQuickTestInformation test = viewModel?.TestEntity as TeoaeQuickTestInformation;

				if (test == null)
				{
					return;
				}

				// The update goes through InvokeIfRequired, so that the controls are changed from
				// their own thread even when the event is raised on another one.
				this.InvokeIfRequired(() => UpdateTestDetails(test));
			}
		}

		/// <summary>
		/// Updates the test details.
		/// </summary>
		/// <param name="testDetail">The test detail.</param>
		private void UpdateTestDetails(TeoaeQuickTestInformation testDetail)
		{
			// This handler never passes null, because it returns earlier. A null argument would
			// still reset both charts to their no-data callout.
			if (testDetail == null)
			{
				UpdateSpectrumChart(null, spectrumChart);

				UpdateWaveChart(null, waveForm);

				return;
			}

			_devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(testDetail));

			_devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testDetail));

			// The trailing 0 in ##0 forces at least one digit, so a zero value shows as "0 %" and
			// not just " %".
			artefactLabel.Text = $@"{testDetail.Artefact:##0} %";

			stabilityLabel.Text = $@"{testDetail.Stability:##0} %";

			// Removing the layout's StyleController lets the look-and-feel settings below take
			// effect. All of this styling is applied again on every update.
			teoaeProgress.StyleController = null;
			teoaeProgress.Properties.ProgressKind = ProgressKind.Vertical;
			// A height of 0 leaves the height unrestricted, so only the width is capped, at 20
			// pixels.
			teoaeProgress.MaximumSize = new Size(20, 0);
			teoaeProgress.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			teoaeProgress.Properties.LookAndFeel.Style = LookAndFeelStyle.Office2003;
			teoaeProgress.Properties.ProgressViewStyle = ProgressViewStyle.Solid;
			teoaeProgress.Properties.Minimum = 0;
			teoaeProgress.Properties.Maximum = 100;

			// The bar is full when Teoae reaches 8, and null counts as 0. With integer division,
			// Teoae 3 gives 300 / 8 = 37. Teoae 10 gives 125, which the next line caps at 100.
			int calculation = 100 * (testDetail.Teoae ?? 0) / 8;
			teoaeProgress.EditValue = Math.Min(calculation, 100);

			AudiologyTestResultDetail testResult;

			try
			{
				if (testDetail.TestResult.HasValue)
				{
					testResult = testDetail.TestResult.Value;
				}
			}
			catch (InvalidCastException)
			{
			}

			// The nullable result goes unchanged to the text service, which supplies both the
			// caption and the image.
			testResultLabel.Text = _testResultTextService.GetCommonAndDetailTestResult(testDetail.TestResult);

			testResultLabel.Appearance.Image = _testResultTextService.GetTestResultImage(testDetail.TestResult);

			UpdateSpectrumChart(testDetail, spectrumChart);

			UpdateWaveChart(testDetail, waveForm);
		}

		/// <summary>
		/// Updates the wave chart.
		/// </summary>
		/// <param name="testDetail">The test detail.</param>
		/// <param name="chart">The chart to update the series in.</param>
		public static void UpdateWaveChart(TeoaeQuickTestInformation testDetail, Chart chart)
		{
			// Legends and annotations are cleared on every call, so the millisecond labels or the
			// callout of an earlier test do not pile up. Series are cleared inside each branch.
			chart.Legends.Clear();
			chart.Annotations.Clear();
			chart.AntiAliasing = AntiAliasingStyles.All;

			// The name matches the chart area created in the designer. If no area has that name,
			// the chart is left with its old series.
			ChartArea mainArea = chart.ChartAreas.FindByName("waveFormChartArea");

			if (mainArea != null)
			{
				// An empty GraphList, a missing sampling rate or a null testDetail all lead to the
				// no-data callout instead. Series are cleared on both paths, so no earlier
				// series stays in the chart.
				if ((testDetail != null) && (testDetail.GraphList.Length != 0) && testDetail.FrequencySamplingRate.HasValue)
				{
					// GraphList holds two channels back to back, and region is the length of one.
					// For example, 512 values give region 256, and channel two starts at index
					// 256.
					int region = testDetail.GraphList.Length / 2;

					// Sample i is placed at i / freqsmp. If the rate is given in Hz, 16000 gives
					// 16 samples per millisecond, which matches the "ms" labels.
					double freqsmp = (testDetail.FrequencySamplingRate ?? 16.0) / 1000;

					mainArea.BorderWidth = 0;
					mainArea.AxisX.LabelStyle.Enabled = false;
					mainArea.AxisX.Minimum = 0;
					// NaN lets the chart pick the X maximum from the data.
					mainArea.AxisX.Maximum = double.NaN;
					mainArea.AxisX.IsLogarithmic = false;
					mainArea.AxisX.MajorGrid.Enabled = false;
					mainArea.AxisX.Enabled = AxisEnabled.False;

					mainArea.AxisY.LabelStyle.Enabled = false;
					mainArea.AxisY.IsLogarithmic = false;
					mainArea.AxisY.MajorGrid.Enabled = false;
					// The fixed ±5 range holds the ±3 band, and the labels sit at -4.
					mainArea.AxisY.Minimum = -5;
					mainArea.AxisY.Maximum = 5;
					mainArea.AxisY.Enabled = AxisEnabled.False;

					// This splits the span region / freqsmp into 13 equal steps that place the
					// band, the zero line and the labels. For example, region 256 with freqsmp 16
					// gives 16 / 13 ≈ 1.23 per step.
					double mult = (region / freqsmp) / 13;

					chart.Series.Clear();

					Series sigmaBandSeries = new Series();

                    // Lower edge: nine points at -3 for steps 5 to 13. The next loop adds nine
                    // points at +3 over the same x values.
                    for (int i = 5; i <= 13; i++)
                    {
	                    sigmaBandSeries.Points.Add(new DataPoint(i * mult, -3));
                    }

                    for (int i = 5; i <= 13; i++)
                    {
	                    sigmaBandSeries.Points.Add(new DataPoint(i * mult, 3));
                    }

					sigmaBandSeries.ChartArea = "waveFormChartArea";
					sigmaBandSeries.ChartType = SeriesChartType.Area;
					sigmaBandSeries.Color = Color.NavajoWhite;
					sigmaBandSeries.ToolTip = @"+/- 3 sigma band";

					chart.Series.Add(sigmaBandSeries);

					// The zero line spans the whole 13-step width.
					Series zeroLineSeries = new Series();
					zeroLineSeries.Points.Add(new DataPoint(0, 0));
					zeroLineSeries.Points.Add(new DataPoint(13 * mult, 0));

					zeroLineSeries.ChartArea = "waveFormChartArea";
					zeroLineSeries.ChartType = SeriesChartType.Line;
					zeroLineSeries.Color = Color.Black;

					chart.Series.Add(zeroLineSeries);


                    Series series1 = new Series();
                    Series series2 = new Series();

                    // This fades in the first 20 plotted samples. Sample 40 is scaled by 0/20,
                    // sample 41 by 1/20, sample 59 by 19/20, and from 60 on samples are drawn at
                    // full scale.
                    float multiplier = 0;

                    // Samples below index 40 are never drawn. If region is 40 or less, only the
                    // band and the zero line appear. Each channel uses its own entry in
                    // GraphScaleList, so that list needs at least two values.
                    for (int i = 40; i < region; i++)
                    {
	                    // Both channels are scaled and then negated before plotting.
	                    float x = (float)((testDetail.GraphScaleList[0] * testDetail.GraphList[i]) * -1);
	                    float y = (float)((testDetail.GraphScaleList[1] * testDetail.GraphList[i + region]) * -1);

	                    if (i < 60)
	                    {
							x *= (multiplier / 20);
							y *= (multiplier / 20);

							multiplier++;
						}

                        series1.Points.Add(new DataPoint(i / freqsmp, x));
                        series2.Points.Add(new DataPoint(i / freqsmp, y));
                    }

					series1.ChartArea = "waveFormChartArea";
					series1.ChartType = SeriesChartType.Line;
					series1.Color = Color.Blue;
					chart.Series.Add(series1);

					series2.ChartArea = "waveFormChartArea";
					series2.ChartType = SeriesChartType.Line;
					series2.Color = Color.Red;
					chart.Series.Add(series2);

					// The labels use axis coordinates (IsSizeAlwaysRelative false), so X is in the
					// same units as the data points.
					chart.Annotations.Add(new TextAnnotation
					{
						AxisX = mainArea.AxisX,
						AxisY = mainArea.AxisY,
						IsSizeAlwaysRelative = false,
						Y = -4,
						X = 0 * mult,
						Text = "0 ms",
						Alignment = ContentAlignment.MiddleLeft
					});

					chart.Annotations.Add(new TextAnnotation
					{
						AxisX = mainArea.AxisX,
						AxisY = mainArea.AxisY,
						IsSizeAlwaysRelative = false,
						Y = -4,
						X = 5 * mult,
						Text = "5 ms",
						Alignment = ContentAlignment.MiddleLeft
					});

					chart.Annotations.Add(new TextAnnotation
					{
						AxisX = mainArea.AxisX,
						AxisY = mainArea.AxisY,
						IsSizeAlwaysRelative = false,
						Y = -4,
						X = 12 * mult,
						Text = "13 ms",
						Alignment = ContentAlignment.MiddleRight
					});
				}
				else
				{
					// Fixed 0–10 axes give the callout below a known place: X 4, Y 3, 3 wide and 4
					// high.
					mainArea.AxisX.IsLogarithmic = false;
					mainArea.AxisX.Minimum = 0;
					mainArea.AxisX.Maximum = 10;

					chart.Series.Clear();

					mainArea.AxisY.Minimum = 0;
					mainArea.AxisY.Maximum = 10;

					chart.Annotations.Add(new CalloutAnnotation
					{
						AxisX = mainArea.AxisX,
						AxisY = mainArea.AxisY,
						IsSizeAlwaysRelative = false,
						CalloutStyle = CalloutStyle.Rectangle,
						BackColor = Color.WhiteSmoke,
						Y = 3,
						X = 4,
						Height = 4,
						Width = 3,
						Text = AppResources.Common_NoDataToDisplay,
						Alignment = ContentAlignment.MiddleCenter
					});
				}
			}
		}

		/// <summary>
		/// Updates the spectrum chart.
		/// </summary>
		/// <param name="testDetail">The test detail.</param>
		/// <param name="chart">The chart to update.</param>
		public static void UpdateSpectrumChart(TeoaeQuickTestInformation testDetail, Chart chart)
		{
			// Unlike UpdateWaveChart, this method rejects a null chart before touching it.
			if (chart == null)
			{
				throw ExceptionFactory.Instance.CreateException<ArgumentNullException>(nameof(chart));
			}

			// Clearing happens before the data check, so both the data path and the no-data path
			// start from an empty chart.
			chart.Series.Clear();

			chart.Annotations.Clear();

			chart.AntiAliasing = AntiAliasingStyles.All;

			ChartArea openTestChart = chart.ChartAreas.FindByName("teoaeSpectrum");

			if (openTestChart != null)
			{
				// If either list is null, empty or has no positive value, the no-data callout
				// appears, even when the other list has data.
				if ((testDetail == null) || (testDetail.FftBinsSignalList == null) || (testDetail.FftBinsSignalList.Length == 0) || (testDetail.FftBinsSignalList.Max() <= 0) || (testDetail.FftBinsNoiseList == null) || (testDetail.FftBinsNoiseList.Length == 0) || (testDetail.FftBinsNoiseList.Max() <= 0))
				{
					openTestChart.AxisX.IsLogarithmic = false;
					openTestChart.AxisX.Minimum = 0;
					openTestChart.AxisX.Maximum = 10;

					openTestChart.AxisY.Minimum = 0;
					openTestChart.AxisY.Maximum = 10;

					chart.Annotations.Add(new CalloutAnnotation
					{
						AxisX = openTestChart.AxisX,
						AxisY = openTestChart.AxisY,
						IsSizeAlwaysRelative = false,
						CalloutStyle = CalloutStyle.Rectangle,
						BackColor = Color.WhiteSmoke,
						Y = 3,
						X = 4,
						Height = 4,
						Width = 3,
						Text = AppResources.Common_NoDataToDisplay,
						Alignment = ContentAlignment.MiddleCenter
					});
				}
				else
				{
					// These settings replace the designer's axis minimum of 500. The axis then
					// runs from 0.7 to 4.5 on a base-10 log scale.
					openTestChart.AxisX.LabelStyle.Enabled = true;
					openTestChart.AxisX.LabelStyle.Format = @"{0:0.#}";
					openTestChart.AxisX.Minimum = 0.7;
					openTestChart.AxisX.Maximum = 4.5;
					openTestChart.AxisX.Interval = 1;
					openTestChart.AxisX.IsLogarithmic = true;
					openTestChart.AxisX.LogarithmBase = 10;

					// The labels are cleared first so that repeated updates do not add the same
					// labels twice.
					openTestChart.AxisX.CustomLabels.Clear();
					openTestChart.AxisX.CustomLabels.Add(AddLogarithmicLabel(0.7));
					openTestChart.AxisX.CustomLabels.Add(AddLogarithmicLabel(1));
					openTestChart.AxisX.CustomLabels.Add(AddLogarithmicLabel(1.5));
					openTestChart.AxisX.CustomLabels.Add(AddLogarithmicLabel(2));
					openTestChart.AxisX.CustomLabels.Add(AddLogarithmicLabel(3));
					openTestChart.AxisX.CustomLabels.Add(AddLogarithmicLabel(4));

					openTestChart.AxisY.Minimum = 0;

					// The Y axis tops out at the higher of the two peaks. For example, a signal
					// maximum of 40 and a noise maximum of 25 give 40.
					int signalCount = testDetail.FftBinsSignalList.Max();
					int noiseCount = testDetail.FftBinsNoiseList.Max();

					openTestChart.AxisY.Maximum = Math.Max(signalCount, noiseCount);

					Series signalSeries = new Series();

					// Bin k is plotted at k × 125 / 1000, so bin 8 lands at 1.0 and bin 36 at 4.5.
					// Bin 0 is skipped, because 0 cannot be placed on a log axis. Bins past 36
					// fall beyond the axis maximum.
					int i = 0;

					foreach (int t in testDetail.FftBinsSignalList)
					{
						if (i > 0)
						{
							signalSeries.Points.Add(new DataPoint(i / 1000.0, t));
						}

						i += 125;
					}

					signalSeries.ChartArea = "teoaeSpectrum";
					signalSeries.ChartType = SeriesChartType.Area;

					// Only LeftEar draws red. Every other ear value, including any that is neither
					// left nor right, draws blue.
					if (testDetail.Ear == DeviceEarCode.LeftEar)
					{
						signalSeries.Color = Color.Red;
					}
					else
					{
						signalSeries.Color = Color.Blue;
					}

					chart.Series.Add(signalSeries);

					Series noiseSeries = new Series();

					i = 0;

					// Noise uses the same bin-to-axis mapping. It is added after the signal
					// series, so it is drawn over it.
					foreach (int t in testDetail.FftBinsNoiseList)
					{
						if (i > 0)
						{
							noiseSeries.Points.Add(new DataPoint(i / 1000.0, t));
						}

						i += 125;
					}

					noiseSeries.ChartArea = "teoaeSpectrum";
					noiseSeries.ChartType = SeriesChartType.Area;
					noiseSeries.Color = Color.LightGray;

					chart.Series.Add(noiseSeries);
				}
			}
		}

		/// <summary>
		/// Adds a log label to the chart
		/// </summary>
		/// <param name="value">A base label for the log scale</param>
		/// <returns>A custom chart label</returns>
		private static CustomLabel AddLogarithmicLabel(double value)
		{
			// Each label covers value / 2 to value × 2 in log10 units, centred on log10(value).
			// For value 1 that is about -0.301 to 0.301.
			double from = Math.Log10(value / 2);
			double to = Math.Log10(value * 2);

#pragma warning disable SA1009 // Closing parenthesis should be spaced correctly
			// ToString uses the current culture, so 1.5 may appear as "1,5".
			return new CustomLabel(from, to, value.ToString(), 0, LabelMarkStyle.LineSideMark, GridTickTypes.All);
#pragma warning restore SA1009 // Closing parenthesis should be spaced correctly
		}

		#endregion
	}
}
