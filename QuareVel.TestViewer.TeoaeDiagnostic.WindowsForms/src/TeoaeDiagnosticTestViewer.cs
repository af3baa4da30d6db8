/*
 * Shows one TEOAE diagnostic test in a tab control. The result tab holds ear icons, artefact and
 * stability percentages, a result line with an image, a per-band signal/noise column chart and a
 * noise/signal waveform chart; calibration, settings and comment viewers fill the other tabs. The
 * full constructor chains to the helper-only one, so InitializeComponent has run before any tab is
 * filled, and then it subscribes to the view model's PropertyChanged. A TestEntity change of the
 * right type reaches UpdateTestDetails, which sets the labels and calls the static
 * UpdateStackedChart and UpdateWaveChart. Each chart call rebuilds its chart or shows a "no data"
 * callout. Dispose detaches the handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Services.Extensions;
using QuareVel.TestViewer.Teoae.Common.WindowsForms;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.WindowsForms.Extensions;

namespace QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms
{
  using AudiologyTestManagement.Model.TeoaeDiagnostic;
  using DevExpress.XtraEditors;
  using System.Windows.Forms.DataVisualization.Charting;

  /// <summary>
  /// This class represents a TEOAE diagnostic test viewer between display and view model.
  /// </summary>
  [ToolboxItem(false)]
  public sealed partial class TeoaeDiagnosticTestViewer
    : TestViewerBase
  {
    #region Fields
    
    /// <summary>
    /// Used only to show or hide each ear icon according to the side of the test.
    /// </summary>
    private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
    /// <summary>
    /// Assigned only by the full constructor. UpdateTestDetails reads it, and that method is
    /// reached only through the PropertyChanged subscription the same constructor makes.
    /// </summary>
    private readonly IProvideTestResultTextService _testResultService;
    /// <summary>
    /// Set only when Dispose runs with disposing true, so later Dispose calls return at once
    /// without unsubscribing or disposing tabs a second time.
    /// </summary>
    private bool _isDisposed;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="TeoaeDiagnosticTestViewer"/> class.
    /// </summary>
    /// <param name="devExpressLayoutHelper">The dev express layout helper.</param>
    /// <exception cref="ArgumentNullException">If any parameter is <see langword="null" />.</exception>
    public TeoaeDiagnosticTestViewer(
      [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
    {
      // Checked before InitializeComponent, so a null helper fails before any control is created.
      if (devExpressLayoutHelper == null)
      {
        throw new ArgumentNullException(nameof(devExpressLayoutHelper));
      }

      _devExpressLayoutHelper = devExpressLayoutHelper;

      // Must run first: every control used below, including the tabs filled by the full
      // constructor, is created here.
      this.InitializeComponent();

      this.Dock = DockStyle.Fill;
      this.AutoScroll = true;
      // Makes scroll bars appear once the control is shrunk below its minimum size instead of
      // squeezing the layout.
      this.AutoScrollMinSize = MinimumSize;

      this._rightEarImage.Image = Common.WindowsForms.Resources.AppResources.Right_Ear;
      this._leftEarImage.Image = Common.WindowsForms.Resources.AppResources.Left_Ear;

      // One empty menu is shared by both ear pictures. Right-clicking them then shows this menu
      // instead of the editor's own image menu.
      var emptyContextMenu = new ContextMenu();
      this._rightEarImage.Properties.ContextMenu = emptyContextMenu;
      this._leftEarImage.Properties.ContextMenu = emptyContextMenu;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TeoaeDiagnosticTestViewer"/> class.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <param name="testSettingViewerProviderService">The test setting viewer provider service.</param>
    /// <param name="testCommentViewerProviderService">The test comment viewer provider service.</param>
    /// <param name="testResultService">The test result service.</param>
    /// <param name="devExpressLayoutHelper">The dev express layout helper.</param>
    /// <exception cref="ArgumentNullException">If any parameter is <see langword="null" />.</exception>
    public TeoaeDiagnosticTestViewer(
      [NotNull] ITestViewerViewModel viewModel,
      [NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
      [NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
      [NotNull] IProvideTestResultTextService testResultService,
      [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
      : this(
        devExpressLayoutHelper)
    {
      // The remaining checks run after the chained constructor, so the designer controls already
      // exist when one of them throws.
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

      if (testResultService == null)
      {
        throw new ArgumentNullException(nameof(testResultService));
      }

      this.ViewModel = viewModel;
      this._testResultService = testResultService;
      // The matching unsubscribe is in Dispose. Without it the view model would keep calling into
      // a disposed viewer.
      viewModel.PropertyChanged += OnTestViewModelPropertyChanged;
      // The calibration viewer gets the same view model, so it sees the same test changes
      // independently of this class.
      var calibrationViewer = new TeoaeCalibrationViewer(viewModel) { Dock = DockStyle.Fill };
      this.tabCalibration.Controls.Add(calibrationViewer);

      var testSettingViewer = testSettingViewerProviderService.Get();
      // The provider's viewer is placed into the prepared tab through the shared base-class
      // helper. The comment viewer below is added the same way.
      this.ApplyTestSettingsViewer(testSettingViewer, this.testInformation, this.tabAdditionalTestInformation);

      var commentViewer = testCommentViewerProviderService.Get();
      this.ApplyTestCommentViewer(commentViewer, this.testInformation, this.tabComments);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="Control" /> and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      // Guards against repeated disposal. Only a disposing call sets the flag, so a
      // finalizer-style call with false can still be followed by a real one.
      if (this._isDisposed)
      {
        return;
      }

      if (disposing)
      {
        if (this.ViewModel != null)
        {
          this.ViewModel.PropertyChanged -= this.OnTestViewModelPropertyChanged;
        }
        // These two tabs host viewers supplied by the providers and are disposed explicitly here,
        // alongside the designer container.
        this.tabAdditionalTestInformation?.Dispose();
        this.tabComments?.Dispose();
        this.components?.Dispose();
        this._isDisposed = true;
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Called when [test view model property changed].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
    private void OnTestViewModelPropertyChanged(
      object sender,
      PropertyChangedEventArgs e)
    {
      // Only TestEntity changes matter. Any other property name, or a null argument, leaves the
      // display unchanged.
      if (e == null)
      {
        return;
      }

      if (string.Equals(e.PropertyName, nameof(ITestViewerViewModel.TestEntity)))
      {
        var viewModel = sender as ITestViewerViewModel;
        // The test is read from the sender, not from the ViewModel property. A sender of another
        // type, a null entity or a non-diagnostic test returns early, so the previous display
        // stays visible.
        if (!(viewModel?.TestEntity is TeoaeDiagnosticTestInformation test))
        {
          return;
        }

        // PropertyChanged may be raised on a thread other than the control's, so the control
        // updates go through InvokeIfRequired.
        this.InvokeIfRequired(() => this.UpdateTestDetails(test));
      }
    }

    /// <summary>
    /// Updates the test details.
    /// </summary>
    /// <param name="testDetail">The test detail.</param>
    private void UpdateTestDetails(TeoaeDiagnosticTestInformation testDetail)
    {
      // The event handler never passes null, because its type check rejects it. On null only the
      // two charts switch to their "no data" callouts; labels and icons keep their old content.
      if (testDetail == null)
      {
        UpdateStackedChart(null, this.stackedChart);
        UpdateWaveChart(null, this.waveForm);
        return;
      }

      // Visibility is set per side independently, so both icons can be visible or hidden at once,
      // depending on what TestHelper reports.
      this._devExpressLayoutHelper.SetVisible(this._rightEarImage, TestHelper.IsRightSide(testDetail));
      this._devExpressLayoutHelper.SetVisible(this._leftEarImage, TestHelper.IsLeftSide(testDetail));

      // The "##0" format rounds to a whole number, and its final 0 placeholder makes zero show as
      // "0 %" rather than an empty string.
      this.artefactLabel.Text = $"{testDetail.Artefact:##0} %";
      this.stabilityLabel.Text = $"{testDetail.Stability:##0} %";
      
      // Text and image both come from the result service for the same TestResult, so the label's
      // icon and wording stay consistent.
      this.testResultLabel.Text = this._testResultService.GetCommonAndDetailTestResult(testDetail.TestResult);
      this.testResultLabel.Appearance.Image = this._testResultService.GetTestResultImage(testDetail.TestResult);

      UpdateStackedChart(testDetail, this.stackedChart);
      UpdateWaveChart(testDetail, this.waveForm);
    }

    /// <summary>
    /// Updates the stacked chart.
    /// </summary>
    /// <param name="testDetail">The test detail.</param>
    /// <param name="chart">The chart.</param>
    public static void UpdateStackedChart(
      [CanBeNull] TeoaeDiagnosticTestInformation testDetail,
      [NotNull] Chart chart)
    {
      // Five frequency windows, one column pair per window. Their index plus one is the X position
      // that the custom labels below mark as 1, 1.5, 2, 3 and 4 kHz.
      var centerFrequencies = new[] { 1000, 1500, 2000, 3000, 4000 };

      // Annotations are cleared here, like the wave chart, so each call starts from an empty chart.
      chart.Annotations.Clear();
      // Series and annotations are removed before the area lookup, so a missing area leaves an
      // empty chart rather than stale data.
      chart.Series.Clear();
      chart.AntiAliasing = AntiAliasingStyles.All;

      // The name must match the chart area created in the designer. If it is missing, the method
      // draws nothing.
      var area = chart.ChartAreas.FindByName("teoaeStacked");
      if (area == null)
      {
        return;
      }
      
      // With no signal bins the chart shows a placeholder, even when ILO lists for version 14 or
      // later exist.
      if (testDetail == null
          || (testDetail.FftBinsSignalList.Length == 0))
      {
        // Both axes become linear 0–10, so the callout below is laid out in axis units. It spans X
        // 4–7 and Y 3–7 and sits near the centre.
        area.AxisX.IsLogarithmic = false;
        area.AxisX.Minimum = 0;
        area.AxisX.Maximum = 10;
        area.AxisY.Minimum = 0;
        area.AxisY.Maximum = 10;

        chart.Annotations.Add(
          new CalloutAnnotation
          {
            AxisX = area.AxisX,
            AxisY = area.AxisY,
            IsSizeAlwaysRelative = false,
            CalloutStyle = CalloutStyle.Rectangle,
            BackColor = Color.WhiteSmoke,
            Y = 3,
            X = 4,
            Height = 4,
            Width = 3,
            Text = Common.WindowsForms.Resources.AppResources.Common_NoDataToDisplay,
            Alignment = ContentAlignment.MiddleCenter
          });

        return;
      }

      area.AxisX.LabelStyle.Enabled = true;
      // This replaces the designer's logarithmic axis that starts at 500. A range of 0–6 with
      // linear scaling holds positions 1 to 5 plus half-column margins, and zero could not appear
      // on a logarithmic axis.
      area.AxisX.Minimum = 0;
      area.AxisX.Maximum = 6;
      area.AxisX.Interval = 1;
      area.AxisX.IntervalOffsetType = DateTimeIntervalType.Number;
      // With interval 1 and offset 0.5, ticks fall at 0.5, 1.5 and so on, between the column
      // groups, rather than under them.
      area.AxisX.IntervalOffset = 0.5d;
      area.AxisX.IsLogarithmic = false;
      // Labels are cleared first, because the chart keeps them across calls and repeated updates
      // would otherwise stack duplicates.
      area.AxisX.CustomLabels.Clear();
      area.AxisX.CustomLabels.Add(
        CreateCustomLabelForXAxis(1, "1", Color.Black));
      area.AxisX.CustomLabels.Add(
        CreateCustomLabelForXAxis(2, "1.5", Color.Black));
      area.AxisX.CustomLabels.Add(
        CreateCustomLabelForXAxis(3, "2", Color.Black));
      area.AxisX.CustomLabels.Add(
        CreateCustomLabelForXAxis(4, "3", Color.Black));
      area.AxisX.CustomLabels.Add(
        CreateCustomLabelForXAxis(5, "4", Color.Black));

      area.AxisY.Minimum = 0;
      area.AxisY.Maximum = 100;
      area.AxisY.Title = @"dB SNR";
      area.AxisY.TitleAlignment = StringAlignment.Far;

      var isLeftSide = TestHelper.IsLeftSide(testDetail);

      // Only a left-side test gets left-ear colours. Every other test, including one where neither
      // side is reported, uses right-ear colours.
      var ear0Color = isLeftSide ? DeviceEarColor.LeftEarColor1 : DeviceEarColor.RightEarColor1;
      var ear1Color = isLeftSide ? DeviceEarColor.LeftEarColor2 : DeviceEarColor.RightEarColor2;

      // Holds the signal columns, drawn with the ear's colour gradient. amp0Series holds the noise
      // columns in grey.
      var amp1Series =
        new Series
        {
          ChartArea = "teoaeStacked",
          ChartType = SeriesChartType.RangeColumn,
          BackGradientStyle = GradientStyle.LeftRight,
          BackSecondaryColor = ear0Color,
          Color = ear1Color,
        };

      var amp0Series =
        new Series
        {
          ChartArea = "teoaeStacked",
          ChartType = SeriesChartType.RangeColumn,
          BackGradientStyle = GradientStyle.LeftRight,
          BackSecondaryColor = Color.DimGray,
          Color = Color.DarkGray,
        };

      for (var windowCounter = 0; windowCounter < centerFrequencies.Length; windowCounter++)
      {
        float ampSignalRms;
        float ampNoiseRms;
        // Version 14 and later use the stored ILO values when both lists cover this window.
        // Otherwise the window falls back to averaging FFT bins, so one chart can mix both
        // sources.
        if ((testDetail.Version >= 14)
            && (testDetail.IloNoiseList != null)
            && (testDetail.IloNoiseList.Length > windowCounter) && testDetail.IloNoiseList.Any()
            && (testDetail.IloSignalList != null)
            && (testDetail.IloSignalList.Length > windowCounter) && testDetail.IloSignalList.Any())
        {
          // Stored values are scaled by 0.1, so a stored 235 becomes 23.5 on the 0–100 dB axis.
          ampNoiseRms = (float)(testDetail.IloNoiseList[windowCounter] * 0.1);
          ampSignalRms = (float)(testDetail.IloSignalList[windowCounter] * 0.1);
        }
        else
        {
          var freq = centerFrequencies[windowCounter];
          // The cases give contiguous bin ranges with an exclusive end. For example, 1000 takes
          // bins 7–9 (three bins) and 4000 takes bins 27–37 (eleven bins).
          var startBin = 0;
          var endBin = 38;
          switch (freq)
          {
            case 1000:
              startBin = 7;
              endBin = 10;
              break;
            case 1500:
              startBin = 10;
              endBin = 13;
              break;
            case 2000:
              startBin = 13;
              endBin = 19;
              break;
            case 3000:
              startBin = 19;
              endBin = 27;
              break;
            case 4000:
              startBin = 27;
              endBin = 38;
              break;
            default:
              // Never reached with the current frequency array. Any frequency outside the cases
              // would skip its window, leaving no columns and no annotation.
              continue;
          }

          // Skip and Take tolerate short lists. A list shorter than startBin yields an empty
          // array, which GetAverage turns into 0.
          ampNoiseRms = GetAverage(testDetail.FftBinsNoiseList.Skip(startBin).Take(endBin - startBin).ToArray());
          ampSignalRms = GetAverage(testDetail.FftBinsSignalList.Skip(startBin).Take(endBin - startBin).ToArray());
        }

        var diffAmplitudes = ampSignalRms - ampNoiseRms;

        // Signal sits at +1.1 and noise at +0.9, so for the first window the pair straddles
        // position 1 side by side.
        amp1Series.Points.Add(
          new DataPoint(
            windowCounter + 1.1f,
            ampSignalRms));

        amp0Series.Points.Add(
          new DataPoint(
            windowCounter + 0.9f,
            ampNoiseRms));

        // The signal-minus-noise difference is printed along the top of the axis, at Y 100. For
        // example, signal 23.5 and noise 8.2 give "15.3", and a negative difference keeps its
        // sign.
        chart.Annotations.Add(
          new CalloutAnnotation
          {
            AxisX = area.AxisX,
            AxisY = area.AxisY,
            Y = area.AxisY.Maximum,
            X = windowCounter + 0.7,
            CalloutStyle = CalloutStyle.SimpleLine,
            Text = $"{diffAmplitudes:#0.0}",
            IsSizeAlwaysRelative = true
          });
      }

      // Series are added only after the loop, so the chart never shows a partly filled set of
      // columns.
      chart.Series.Add(amp1Series);
      chart.Series.Add(amp0Series);
    }
    
    /// <summary>
    /// Updates the wave chart.
    /// </summary>
    /// <param name="testDetail">The test detail.</param>
    /// <param name="chart">The chart.</param>
    public static void UpdateWaveChart(
      [CanBeNull] TeoaeDiagnosticTestInformation testDetail,
      [NotNull] Chart chart)
    {
      // Series are not cleared here: each branch below clears them itself. If the area is missing,
      // the previous series stay on screen.
      chart.Legends.Clear();
      chart.Annotations.Clear();
      chart.AntiAliasing = AntiAliasingStyles.All;
      var chartArea = chart.ChartAreas.FindByName("waveFormChartArea");

      if (chartArea != null)
      {
        // FrequencySamplingRate is required to be non-null here, so the 16000 fallback below does
        // not take effect on this path.
        if ((testDetail == null)
            || (testDetail.GraphList == null)
            || (testDetail.GraphList.Length == 0)
            || (testDetail.FrequencySamplingRate == null)
            || (testDetail.GraphScaleList == null)
            || (testDetail.GraphScaleList.Length == 0))
        {
          chartArea.AxisX.IsLogarithmic = false;
          chartArea.AxisX.Minimum = 0;
          chartArea.AxisX.Maximum = 10;
          chartArea.AxisY.Minimum = 0;
          chartArea.AxisY.Maximum = 10;

          chart.Series.Clear();

          chart.Annotations.Add(
            new CalloutAnnotation
            {
              AxisX = chartArea.AxisX,
              AxisY = chartArea.AxisY,
              IsSizeAlwaysRelative = false,
              CalloutStyle = CalloutStyle.Rectangle,
              BackColor = Color.WhiteSmoke,
              Y = 3,
              X = 4,
              Height = 4,
              Width = 3,
              Text = Common.WindowsForms.Resources.AppResources.Common_NoDataToDisplay,
              Alignment = ContentAlignment.MiddleCenter
            });

          return;
        }

        // GraphList holds the noise trace in its first half and the signal trace in its second
        // half. With an odd length, the last element is ignored.
        var dataLength = testDetail.GraphList.Length / 2;

        // Get Sample Rate
        var sampleRate = testDetail.FrequencySamplingRate ?? 16000;
        // At 16000 Hz this is 16 samples per millisecond. Data points are placed in milliseconds
        // by dividing the sample index by it.
        var sampleRatePerMs = (double) sampleRate / 1000;

        chartArea.BorderWidth = 0;

        chartArea.AxisX.LabelStyle.Enabled = false;
        chartArea.AxisX.Minimum = 0;
        // NaN lets the chart choose the maximum from the plotted data.
        chartArea.AxisX.Maximum = double.NaN;
        chartArea.AxisX.IsLogarithmic = false;
        chartArea.AxisX.MajorGrid.Enabled = false;
        chartArea.AxisX.Enabled = AxisEnabled.False;
        chartArea.AxisY.LabelStyle.Enabled = false;
        chartArea.AxisY.IsLogarithmic = false;
        chartArea.AxisY.MajorGrid.Enabled = false;
        chartArea.AxisY.Minimum = -5;
        chartArea.AxisY.Maximum = 5;
        chartArea.AxisY.Enabled = AxisEnabled.False;

        const int DISPLAY_LENGTH_MS = 13;
        // The recorded span in milliseconds, divided by 13. With 512 samples per trace at 16 per
        // ms, the span is 32 ms, so each unit is about 2.46 ms and the 13 units cover the whole
        // span.
        var displayLength = ((double) dataLength / sampleRatePerMs) / DISPLAY_LENGTH_MS;

        chart.Series.Clear();

        var sigmaBandSeries = new Series();

        // Nine points at −3 are followed by nine at +3, both from 5 to 13 units. Together they
        // form the shaded band within the ±5 Y range.
        for (var i = 5; i <= DISPLAY_LENGTH_MS; i++)
        {
          sigmaBandSeries.Points.Add(new DataPoint(i * displayLength, -3));
        }

        for (var i = 5; i <= DISPLAY_LENGTH_MS; i++)
        {
          sigmaBandSeries.Points.Add(new DataPoint(i * displayLength, 3));
        }

        sigmaBandSeries.ChartArea = "waveFormChartArea";
        sigmaBandSeries.ChartType = SeriesChartType.Area;
        sigmaBandSeries.Color = Color.NavajoWhite;
        sigmaBandSeries.ToolTip = "+/- 3 sigma band";
        chart.Series.Add(sigmaBandSeries);

        var zeroLineSeries = new Series();
        zeroLineSeries.Points.Add(new DataPoint(0, 0));
        // 13 units equal the full recorded span, so the zero line runs from the first to the last
        // possible sample.
        zeroLineSeries.Points.Add(new DataPoint(DISPLAY_LENGTH_MS * displayLength, 0));
        zeroLineSeries.ChartArea = "waveFormChartArea";
        zeroLineSeries.ChartType = SeriesChartType.Line;
        zeroLineSeries.Color = Color.Black;
        chart.Series.Add(zeroLineSeries);

        var noiseGraphSeries = new Series();
        var signalGraphSeries = new Series();

        float t = 0;
        // The first 40 samples are never plotted, which at 16 samples per ms is 2.5 ms. If a trace
        // has 40 samples or fewer, both series stay empty.
        for (var i = 40; i < dataLength; i++)
        {
          // Each trace uses its own scale factor: index 0 for noise and index 1 for signal. Both
          // are inverted.
          var noise = (float) (testDetail.GraphScaleList[0] * testDetail.GraphList[i] * -1.0);
          var signal = (float) (testDetail.GraphScaleList[1] * testDetail.GraphList[i + dataLength] * -1.0);

          // Samples 40–59 fade in linearly: t runs from 0 to 19, so sample 40 is zeroed, sample 50
          // is halved and sample 59 keeps 95 %. Full amplitude starts at sample 60.
          if (i < 60)
          {
            noise *= (t / 20f);
            signal *= (t / 20f);
            t++;
          }

          noiseGraphSeries.Points.Add(new DataPoint(i / sampleRatePerMs, noise));
          signalGraphSeries.Points.Add(new DataPoint(i / sampleRatePerMs, signal));
        }

        noiseGraphSeries.ChartArea = "waveFormChartArea";
        noiseGraphSeries.ChartType = SeriesChartType.Line;
        noiseGraphSeries.Color = Color.Blue;
        chart.Series.Add(noiseGraphSeries);

        signalGraphSeries.ChartArea = "waveFormChartArea";
        signalGraphSeries.ChartType = SeriesChartType.Line;
        signalGraphSeries.Color = Color.Red;
        chart.Series.Add(signalGraphSeries);

        // The three labels sit at 0, 5 and 11.8 units of the scaled span, at the level of the
        // band's lower edge. The last one is right-aligned, so its text ends at that point.
        var startMs = new TextAnnotation
        {
          AxisX = chartArea.AxisX,
          AxisY = chartArea.AxisY,
          IsSizeAlwaysRelative = false,
          Y = -3,
          X = 0 * displayLength,
          Text = "0 ms",
          Alignment = ContentAlignment.MiddleLeft
        };

        chart.Annotations.Add(startMs);

        var midMs = new TextAnnotation
        {
          AxisX = chartArea.AxisX,
          AxisY = chartArea.AxisY,
          IsSizeAlwaysRelative = false,
          Y = -3,
          X = 5 * displayLength,
          Text = "5 ms",
          Alignment = ContentAlignment.MiddleLeft
        };

        chart.Annotations.Add(midMs);

        var endMs = new TextAnnotation
        {
          AxisX = chartArea.AxisX,
          AxisY = chartArea.AxisY,
          IsSizeAlwaysRelative = true,
          Y = -3,
          X = 11.8 * displayLength,
          Text = "13 ms",
          Alignment = ContentAlignment.MiddleRight
        };
        
        chart.Annotations.Add(endMs);
      }
    }

    /// <summary>
    /// Creates the custom label for X axis.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="labelText">The label text.</param>
    /// <param name="color">The color.</param>
    /// <returns></returns>
    private static CustomLabel CreateCustomLabelForXAxis(
      double value,
      string labelText,
      Color color)
    {
      // The label covers value ± 0.5, so position 3 spans 2.5–3.5 and shows "2" centred under that
      // column pair.
      return new CustomLabel(value - 0.5, value + 0.5, labelText, 0, LabelMarkStyle.LineSideMark, GridTickTypes.All)
      {
        ForeColor = color
      };
    }

    /// <summary>
    /// This method returns average of array
    /// </summary>
    /// <param name="values"></param>
    /// <returns></returns>
    private static float GetAverage(int[] values)
    {
      var sum = 0;

      if (values == null || values.Length == 0)
      {
        return sum;
      }

      foreach (var v in values)
      {
        sum += v;
      }

      // Integer division happens before the 0.1 scaling, which truncates the mean to one decimal
      // place toward zero. For example, values 3, 4 and 4 sum to 11; 110 divided by 3 gives 36,
      // and the result is 3.6.
      return (float) (10 * sum / values.Length * 0.1);
    }

    #endregion
  }
}
