/*
 * Draws one test's otoacoustic emission results as range columns on a Windows Forms chart, one
 * stimulus level at a time, with a row of check buttons that switches between levels. When the
 * view model raises PropertyChanged for TestEntity, the handler passes the test's arrays to
 * UpdateDpBarChart. That method clears the chart, groups the data by level into
 * _stimulusDataDictionary, and builds a response series, a noise series and result icons for each
 * level through CreateDpBarChartSeries. It then shows the lowest level with ToggleTestRun and
 * assigns the sorted levels to buttons. A later button click reads the level from the button's Tag
 * and swaps the shown series and icons through ToggleSeries and ToggleAnnotation. The update and
 * the click handler share the dictionary, the ear colours and the _isUpdatingData flag, so the
 * click handler only works after an update has filled them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.Helpers;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.Models;
using QuareVel.UserInterface.WindowsForms.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using QuareVel.TestViewer.Common.WindowsForms;
using CommonAppResources = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources;
using AppResources = QuareVel.TestViewer.Dpoae.Common.WindowsForms.Resources.AppResources;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms
{
    /// <summary>
    /// User control that draws otoacoustic emission diagnostic results as one pair of range bars
    /// per test frequency: response and noise floor. One stimulus level is shown at a time, and the
    /// level check buttons switch between them.
    /// </summary>
    public class DpChartViewer : UserControl
    {
        #region Fields
        /// <summary>
        /// Set only by the view-model constructor. It stays null when the control is built from a
        /// frequency array alone, which is why Dispose checks it before unsubscribing.
        /// </summary>
        private readonly ITestViewerViewModel _testViewModel;
        /// <summary>
        /// Set only on a disposing call, so a call with disposing false does not mark the control
        /// as disposed.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// True only while UpdateDpBarChart runs. The click handler returns at once while it is
        /// set.
        /// </summary>
        private bool _isUpdatingData;
        /// <summary>
        /// Keyed by stimulus level. It is rebuilt on every update, and the click handler reads it
        /// to swap series and annotations.
        /// </summary>
        private Dictionary<int, DpStimulusData> _stimulusDataDictionary;
        /// <summary>
        /// Holds the ten designer check buttons in order. The sorted level at index i goes to
        /// button i, and the click handler searches this list by Tag to sync check states.
        /// </summary>
        private readonly List<CheckButton> _levelButtons;
        /// <summary>
        /// Ear colour used to fill the response bars and for the text of the checked button. The
        /// left ear gives blue, and any other value, including null, gives red.
        /// </summary>
        private Color _activeDpBarChartColor;
        /// <summary>
        /// The darker shade of the same ear colour. It becomes the gradient end
        /// (BackSecondaryColor) of the response bars, not the colour of the noise bars.
        /// </summary>
        private Color _activeNoiseChartColor;
        /// <summary>
        /// Equals the number of supported frequencies. Bars sit at x positions 1..n, so the axis
        /// runs from 0 to n + 1.
        /// </summary>
        private readonly int _defaultXAxisMaximum;
        /// <summary>
        /// Cap on how many levels get a button. It is set from _levelButtons.Count at the end of
        /// the frequency constructor, after the list exists.
        /// </summary>
        private readonly int _maximumNumberOfStimulusLevelsSupportedByViewer;
        /// <summary>
        /// Bars are drawn from this value upward, so it is both the Y axis floor and the bottom of
        /// every range column.
        /// </summary>
        private const int MinStimulusLevel = -30;
        /// <summary>
        /// Top of the Y axis. GetUserFriendlyLevelTextForAxis blanks the labels at this value and
        /// at MinStimulusLevel.
        /// </summary>
        private const int MaxStimulusLevel = 30;
        /// <summary>
        /// Y axis labels and ticks fall every 10 between -30 and 30, which gives seven positions.
        /// </summary>
        private const int StimulusLevelViewStepSize = 10;
        /// <summary>
        /// Both bar series fade from their Color on the left to their BackSecondaryColor on the
        /// right.
        /// </summary>
        private const GradientStyle BarGradient = GradientStyle.LeftRight;

        /// <summary>
        /// Set at the start of each update from DpoaeHelper.IsDpoaeFineStructure. When true, the
        /// update clears the chart and returns false.
        /// </summary>
        private bool _isFineStructure;
        /// <summary>
        /// Reset to empty on every update. It is filled only when the level count reaches the
        /// button cap while the control is not visible.
        /// </summary>
        private string _userHintMessage;
        /// <summary>
        /// Sets both the X axis label order and the bar positions, so each bar lines up with its
        /// label.
        /// </summary>
        private readonly int[] _supportedFrequencies;

        #endregion Fields

        #region Constants

        /// <summary>
        /// Right-ear pair. The first colour fills the response bars and the checked button text,
        /// and the second is the gradient end.
        /// </summary>
        private static readonly Color RightEarBarColor1 = Color.Red;
        private static readonly Color RightEarBarColor2 = Color.DarkRed;
        /// <summary>
        /// Left-ear pair, chosen only when the ear equals DeviceEarCode.LeftEar.
        /// </summary>
        private static readonly Color LeftEarBarColor1 = Color.Blue;
        private static readonly Color LeftEarBarColor2 = Color.DarkBlue;

        /// <summary>
        /// Noise bars use this grey pair for both ears, so only the response bars show which ear
        /// was tested.
        /// </summary>
        private static readonly Color NoiseBarColor1 = Color.LightGray;
        private static readonly Color NoiseBarColor2 = Color.SlateGray;

        /// <summary>
        /// Names the single chart area. Every axis setting and annotation in this control is tied
        /// to the area with this name.
        /// </summary>
        private const string ChartAreaName = "dpBarChartArea";

        #endregion Constants

        #region Constructor

        /// <summary>
        /// Required by the Designer
        /// </summary>
        private DpChartViewer()
        {
            // Creates the chart, the ten level buttons and their layout items. Every public
            // constructor chains here first, so the button fields exist before _levelButtons is
            // built from them.
            InitializeComponent();
        }

        /// <summary>
        /// ctor
        /// </summary>
        public DpChartViewer(int[] frequencies, IDevExpressLayoutHelper devExpressLayoutHelper) : this()
        {
            if (frequencies == null)
                throw new ArgumentNullException("frequencies");

            if (devExpressLayoutHelper == null)
                throw new ArgumentNullException("devExpressLayoutHelper");

            // The array reference is stored, not copied, so later changes by the caller alter the
            // labels and bar positions on the next update.
            _supportedFrequencies = frequencies;
            // Noise bars are drawn by default. The property is read only while series are built,
            // so a change takes effect on the next update.
            IsNoiseFloorEnabled = true;
            // Used to show and hide each level button through the layout as well as through the
            // button itself.
            _devExpressLayoutHelper = devExpressLayoutHelper;

            //Dynamically set this based on the number of supported frequencies
            _defaultXAxisMaximum = _supportedFrequencies.Length;

            // Levels are assigned in this order, so the lowest level lands on the leftmost button,
            // which the designer places at x 12.
            _levelButtons = new List<CheckButton>()
            {
                checkButtonStimulusLevel1,
                checkButtonStimulusLevel2,
                checkButtonStimulusLevel3,
                checkButtonStimulusLevel4,
                checkButtonStimulusLevel5,
                checkButtonStimulusLevel6,
                checkButtonStimulusLevel7,
                checkButtonStimulusLevel8,
                checkButtonStimulusLevel9,
                checkButtonStimulusLevel10
            };

            foreach (var levelButton in _levelButtons)
            {
                // One handler serves all ten buttons and reads the chosen level from the sender's
                // Tag.
                levelButton.Click += OnStimulusLevelSelectionClicked;
            }

            // Buttons start hidden and appear only after an update assigns levels to them.
            HideCheckButtons(_levelButtons);

            // Equals the ten designer buttons. At most this many stimulus levels get a button.
            _maximumNumberOfStimulusLevelsSupportedByViewer = _levelButtons.Count;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Read only when UpdateDpBarChart builds the series. Changing it does not redraw the chart
        /// by itself.
        /// </summary>
        public bool IsNoiseFloorEnabled { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Uses the fixed diagnostic frequency set and redraws whenever the view model's TestEntity
        /// changes.
        /// </summary>
        public DpChartViewer(ITestViewerViewModel testViewModel, IDevExpressLayoutHelper devExpressLayoutHelper) : this(DpoaeHelper.DpDiagFixedFrequencies, devExpressLayoutHelper)
        {
            if (testViewModel == null)
                throw new ArgumentNullException("testViewModel");

            if (devExpressLayoutHelper == null)
                throw new ArgumentNullException("devExpressLayoutHelper");

            _testViewModel = testViewModel;
            // Subscribed last, after the chained constructor has built the chart and buttons, so
            // no notification reaches the handler before they exist.
            _testViewModel.PropertyChanged += OnTestViewModelPropertyChanged;
        }

        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Makes a second Dispose call a no-op.
            if (_isDisposed)
                return;

            // Managed cleanup runs only for an explicit dispose. The base call below runs in both
            // cases.
            if (disposing)
            {
                // Unsubscribes so the view model does not keep this control alive or call into it
                // after disposal.
                if (_testViewModel != null)
                    _testViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;

                // Disposes the designer components container. It stays null when the designer adds
                // no components, hence the null-conditional call.
                components?.Dispose();

                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion Overrides

        #region Event Handlers

        /// <summary>
        /// Redraws only for the TestEntity property. Any other property name, or null event
        /// arguments, leaves the chart as it is.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e == null)
                return;

            if (e.PropertyName == "TestEntity")
            {
                // The view model is read from the sender, not from the stored field. A sender of
                // another type, or a TestEntity that is not a DpoaeDiagnosticTestInformation, ends
                // the handler.
                var testViewModel = sender as ITestViewerViewModel;
                var test = testViewModel?.TestEntity as DpoaeDiagnosticTestInformation;
                if(test == null)
                    return;

                // Threshold-mode tests are not drawn by this viewer.
                if (test.DpDiagnosticMode == 3)
                    return;

                // PropertyChanged may be raised off the UI thread, so chart work is marshalled
                // onto the control's thread.
                this.InvokeIfRequired(() =>
                {
                    // Only the pressure part of the parsed settings is used. A value of zero adds
                    // no pressure label to the chart.
                    var pressure = test.GetSettingsParsed().pressure;

                    // Passing null for the chart draws into this control's own chart, and true for
                    // updateFrequencies rebuilds the level buttons.
                    UpdateDpBarChart(
                        test.Ear,
                        test.Frequency2Elements,
                        test.Frequency2NominalLevelElements,
                        test.DpoaeElements,
                        test.NoiseElements,
                        test.SingleResultElements,
                        null,
                        true,
                        pressure);
                });
            }
        }

        #endregion Event Handlers

        /// <summary>
        /// Rebuilds the chart for one test. Requires levels to be no longer than responseLevels and
        /// noiseLevels, and singleResults to be no longer than noiseLevels. A null array argument
        /// throws. Pass a chart to draw into it instead of the control's own chart. Returns false
        /// when there is no chart, for fine-structure data, or when levels is empty, and true after
        /// drawing either data or the no-data notice.
        /// </summary>
        public bool UpdateDpBarChart(
            DeviceEarCode? ear,
            int[] frequencies,
            int[] levels,
            double[] responseLevels,
            double[] noiseLevels,
            JalrovexTestResultDetail[] singleResults,
            Chart chart = null,
            bool updateFrequencies = true,
            int pressure = 0)
        {
            //Manually setting this to only the available bits of each set of arrays, because otherwise it could throw
            //Method may not work correctly if each of them are in different orders
            if (responseLevels.Length < levels.Length)
                throw new ArgumentOutOfRangeException("!(responseLevels.Length >= levels.Length)");

            // For example, 12 levels with 12 response values and 12 noise values pass these
            // checks, while 12 levels with only 11 noise values throw here before anything on the
            // chart changes.
            if (noiseLevels.Length < levels.Length)
                throw new ArgumentOutOfRangeException("!(noiseLevels.Length >= levels.Length)");

            // singleResults is compared only with noiseLevels, not with levels.
            if (noiseLevels.Length < singleResults.Length)
                throw new ArgumentOutOfRangeException("!(noiseLevels.Length >= singleResults.Length)");

            // Falls back to the control's own chart when the caller passes none.
            Chart dpBarChart = chart ?? this.dpBarChart;

            // Reached only when the control's own chart is also null, because a non-null chart
            // argument is always used.
            if (dpBarChart == null)
                return false;

            // Decided from the frequency array alone, before the try block, so the flag is already
            // set when the update returns early.
            _isFineStructure = DpoaeHelper.IsDpoaeFineStructure(frequencies, out var maxFrequency);

            try
            {
                // Stops the button click handler from reacting while buttons are re-tagged and
                // re-checked below. The finally block always resets it.
                _isUpdatingData = true;
                // Cleared on every update and set again only in the too-many-levels branch below.
                _userHintMessage = string.Empty;

                // Any ear other than LeftEar, including null, takes the red right-ear colours.
                _activeDpBarChartColor = ear == DeviceEarCode.LeftEar ? LeftEarBarColor1 : RightEarBarColor1;
                _activeNoiseChartColor = ear == DeviceEarCode.LeftEar ? LeftEarBarColor2 : RightEarBarColor2;

                // The chart and buttons are cleared before the early returns, so unsupported or
                // empty input never leaves the previous test's bars on screen.
                dpBarChart.ChartAreas.Clear();
                dpBarChart.Series?.Clear();
                dpBarChart.Legends?.Clear();
                dpBarChart.Annotations?.Clear();
                // Shown again only by CreateDbLevelCheckButtons, and only for levels found in the
                // new data.
                HideCheckButtons(_levelButtons);

                // Fine-structure data leaves the chart empty, with no notice, and returns false.
                if (_isFineStructure)
                    return false;

                // Annotations refer to these images by name. "Pass", "Refer" and "Skipped" must
                // match the names used in CreateDpBarChartSeries.
                dpBarChart.Images.Clear();

                dpBarChart.Images.Add(new NamedImage("Pass", CommonAppResources.TestResultPass));
                dpBarChart.Images.Add(new NamedImage("Refer", CommonAppResources.TestResultRefer));
                dpBarChart.Images.Add(new NamedImage("Skipped", CommonAppResources.TestResultSkipped));

                // Reset before the empty check, so an early return leaves the click handler with
                // no levels from the previous test.
                _stimulusDataDictionary = new Dictionary<int, DpStimulusData>();
                // Distinct is used only to test for emptiness. The full levels array is passed on
                // to CreateDpStimulusData.
                var distinctLevels = levels.Distinct().ToList();
                if (!distinctLevels.Any())
                    return false;

                // Each key is one stimulus level. Its value carries the SingleTestResults for that
                // level, plus Series and Annotations lists that the loop below adds to.
                _stimulusDataDictionary = DpSingleResultSet.CreateDpStimulusData(frequencies, levels, responseLevels, noiseLevels, singleResults);

                // ChartAreas was cleared at the start of this update, so this lookup returns null
                // and the branch below builds a new area with every axis setting.
                ChartArea dpBarChartArea = dpBarChart.ChartAreas.FindByName(ChartAreaName);

                // An empty dictionary takes the else branch, which draws the no-data notice and
                // still returns true.
                if (_stimulusDataDictionary.Count > 0)
                {
                    Axis axisX;
                    Axis axisY;

                    if (dpBarChartArea == null)
                    {
                        dpBarChartArea = new ChartArea(ChartAreaName);

                        axisX = dpBarChartArea.AxisX;
                        axisY = dpBarChartArea.AxisY;

                        axisX.Enabled = AxisEnabled.True;
                        axisY.IsMarginVisible = true;

                        // A linear X axis, because bar positions are category indexes 1..n, not
                        // frequencies in Hz.
                        axisX.IsLogarithmic = false;
                        axisX.MajorGrid.Enabled = false;
                        var xAxisMax = _defaultXAxisMaximum;

                        //If this is a f=2 sweep OAE, then we may need to increase the NyquistFrequency (X-axis) count
                        if (_isFineStructure)
                        {
                            xAxisMax = Math.Max(xAxisMax, maxFrequency);
                        }

                        // The extra unit leaves half a category of room after the last bar. For
                        // example, 5 frequencies give an X axis from 0 to 6.
                        axisX.Maximum = xAxisMax + 1;
                        axisX.Minimum = 0;

                        axisX.Title = AppResources.DpGramViewer_AxisX_Title;
                        axisX.TitleAlignment = StringAlignment.Far;

                        axisY.Enabled = AxisEnabled.True;
                        axisY.IsLogarithmic = false;
                        axisY.IsMarginVisible = true;
                        axisY.MajorGrid.Enabled = false;

                        // Zooming is off on Y and the Y cursor is disabled below, so the user
                        // cannot change the fixed -30..30 range.
                        axisY.ScaleView.Zoomable = false;

                        // Fixed bounds: the Y range does not follow the data, so every level is
                        // drawn on the same scale.
                        axisY.Maximum = MaxStimulusLevel;
                        axisY.Minimum = MinStimulusLevel;

                        axisY.Title = AppResources.AxisTitle_Ldp_dB_SPL;
                        axisY.TitleAlignment = StringAlignment.Far;

                        axisY.MajorTickMark.Enabled = true;
                        axisY.MajorTickMark.Interval = StimulusLevelViewStepSize;
                        axisY.MinorTickMark.Enabled = false;

                        axisY.IsStartedFromZero = true;

                        axisY.LabelAutoFitMinFontSize = 7;

                        dpBarChartArea.CursorY.IsUserSelectionEnabled = false;
                        dpBarChartArea.CursorY.IsUserEnabled = false;

                        axisY.LabelStyle.Enabled = true;
                        // Number interval types make the label interval of 10 a plain numeric
                        // step, not a date span.
                        axisY.LabelStyle.IntervalType = DateTimeIntervalType.Number;
                        axisY.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Number;
                        axisY.LabelStyle.IsEndLabelVisible = true;
                        axisY.LabelStyle.Interval = StimulusLevelViewStepSize;

                        // The area is added to the chart only after all of its axis settings are
                        // made.
                        dpBarChart.ChartAreas.Add(dpBarChartArea);
                    }
                    else
                    {
                        axisX = dpBarChartArea.AxisX;
                        axisY = dpBarChartArea.AxisY;
                    }


                    //Replace the X-Axis labels with the actual frequencies
                    var k = 1;
                    // Label k spans k ± 0.5, the same 1-based positions CreateDpBarChartSeries
                    // uses for bars. Both walk _supportedFrequencies in the same order.
                    foreach (var supportedFrequency in _supportedFrequencies)
                    {
                        // For example, with frequencies [1000, 2000], the second label spans 1.5
                        // to 2.5 and reads "2".
                        var customLabel = new CustomLabel()
                        {
                            FromPosition = k - 0.5,
                            ToPosition = k + 0.5,
                            LabelMark = LabelMarkStyle.SideMark,
                            GridTicks = GridTickTypes.TickMark,
                            Text = GetUserFriendlyFrequencyText(supportedFrequency)
                        };
                        axisX.CustomLabels.Add(customLabel);
                        k++;
                    }

                    //Replace the Y-Axis labels with legibile units
                    for (var i = MinStimulusLevel; i <= MaxStimulusLevel; i += StimulusLevelViewStepSize)
                    {
                        // Each Y label spans its value ± 2, for example -20 spans -22 to -18. The
                        // loop yields -30, -20, -10, 0, 10, 20 and 30.
                        var customLabel = new CustomLabel()
                        {
                            FromPosition = i - 2,
                            ToPosition = i + 2,
                            //Empty string for the first and last titles (-30 and 30)
                            Text = GetUserFriendlyLevelTextForAxis(i)
                        };
                        axisY.CustomLabels.Add(customLabel);
                    }

                    // The format string receives the supported maximum first and the actual count
                    // second.
                    var numberOfStimulusLevels = _stimulusDataDictionary.Keys.Count;
                    // With ten buttons, ten or more distinct levels set the hint. Levels past the
                    // tenth still get series but never get a button.
                    if (numberOfStimulusLevels >= _maximumNumberOfStimulusLevelsSupportedByViewer)
                    {
                        _userHintMessage = string.Format(AppResources.DpGramViewer_Error_TooManyLevelsInData, _maximumNumberOfStimulusLevelsSupportedByViewer, numberOfStimulusLevels);
                        // While the control is visible, the hint is cleared again, so it stays set
                        // only when the control is hidden.
                        if (Visible)
                            _userHintMessage = string.Empty;
                    }

                    foreach (var kvp in _stimulusDataDictionary)
                    {
                        var stimulusDataValue = kvp.Value;
                        Series dpSeries = null;
                        Series noiseSeries = null;
                        List<Annotation> annotations = null;
                        // Builds one response series, one noise series and their result icons for
                        // each stimulus level. They are stored on the level's data so a level
                        // switch only moves existing objects.
                        CreateDpBarChartSeries(stimulusDataValue.SingleTestResults, _activeDpBarChartColor, _activeNoiseChartColor, IsNoiseFloorEnabled, _supportedFrequencies, out dpSeries, out noiseSeries, out annotations);

                        // The response series is added before the noise series, so ToggleTestRun
                        // puts them on the chart in that order.
                        stimulusDataValue.Series.Add(dpSeries);
                        stimulusDataValue.Series.Add(noiseSeries);
                        stimulusDataValue.Annotations.AddRange(annotations);
                    }

                    // The lowest level is shown first. This matches CreateDbLevelCheckButtons,
                    // which checks the first button after sorting levels in ascending order.
                    var selection = _stimulusDataDictionary.Min(s => s.Key);
                    // Replaces any series on the chart with the chosen level's two series and adds
                    // that level's icons to the chart's annotations.
                    ToggleTestRun(dpBarChart, selection);

                    if (updateFrequencies)
                    {
                        // When false, the buttons stay hidden from the earlier HideCheckButtons
                        // call.
                        CreateDbLevelCheckButtons(_stimulusDataDictionary.Keys.ToList(), _levelButtons, _activeDpBarChartColor, _maximumNumberOfStimulusLevelsSupportedByViewer);
                    }


                    //Add an annotation for the pressure
                    if (pressure != 0)
                    {
                        // The pressure text goes straight onto the chart, not into any level's
                        // annotation list, so switching levels leaves it in place.
                        var dpBarChartAnnotations = dpBarChart.Annotations;
                        if (dpBarChartAnnotations != null)
                        {
                            var pressureAnnotation = new TextAnnotation();

                            // Both axes must be set so that the X and Y below are read in axis
                            // units.
                            pressureAnnotation.AxisX = dpBarChartArea.AxisX;
                            pressureAnnotation.AxisY = dpBarChartArea.AxisY;

                            pressureAnnotation.IsSizeAlwaysRelative = false;
                            // Positions are in axis units, since IsSizeAlwaysRelative is false.
                            // The text anchors at the first frequency position and the top of the
                            // Y axis (30).
                            pressureAnnotation.Y = 30;
                            pressureAnnotation.X = 1;

                            pressureAnnotation.Text = $"Pressurized OAE: {pressure} daPa";
                            pressureAnnotation.Alignment = ContentAlignment.MiddleLeft;

                            dpBarChartAnnotations.Add(pressureAnnotation);
                        }
                    }
                }
                else
                {
                    // No area exists at this point, so a new one is created and then given the
                    // 0..10 range on both axes.
                    dpBarChartArea = dpBarChart.ChartAreas.FindByName(ChartAreaName);
                    if (dpBarChartArea == null)
                    {
                        dpBarChartArea = new ChartArea(ChartAreaName);
                        dpBarChart.ChartAreas.Add(dpBarChartArea);
                    }

                    // The notice uses its own 0..10 coordinate space on both axes.
                    dpBarChartArea.AxisX.IsLogarithmic = false;
                    dpBarChartArea.AxisX.Minimum = 0;
                    dpBarChartArea.AxisX.Maximum = 10;

                    dpBarChartArea.AxisY.Minimum = 0;
                    dpBarChartArea.AxisY.Maximum = 10;

                    var dpBarChartAnnotations = dpBarChart.Annotations;
                    if (dpBarChartAnnotations != null)
                    {
                        // A rectangular callout near the middle of the plot holds the notice text.
                        var annotation = new CalloutAnnotation();

                        annotation.AxisX = dpBarChartArea.AxisX;
                        annotation.AxisY = dpBarChartArea.AxisY;
                        annotation.IsSizeAlwaysRelative = false;

                        annotation.CalloutStyle = CalloutStyle.Rectangle;
                        annotation.BackColor = Color.WhiteSmoke;
                        // The callout covers x from 4 to 7 and y from 3 to 7 in that 0..10 space.
                        annotation.Y = 3;
                        annotation.X = 4;
                        annotation.Height = 4;
                        annotation.Width = 3;

                        annotation.Text = _isFineStructure
                            ? CommonAppResources.Common_NotSupported
                            : CommonAppResources.Common_NoDataToDisplay;

                        annotation.Alignment = ContentAlignment.MiddleCenter;

                        dpBarChartAnnotations.Add(annotation);
                    }

                    // Buttons are also disabled here, so none can be clicked while the notice is
                    // shown.
                    for (var i = 0; i < _levelButtons.Count; i++)
                    {
                        var checkButton = _levelButtons.ElementAt(i);
                        checkButton.Visible = false;
                        checkButton.Enabled = false;
                        _devExpressLayoutHelper.SetVisible(checkButton, false);
                    }
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _isUpdatingData = false;
            }
        }

        /// <summary>
        /// Replaces the chart's series with the chosen level's series and adds that level's
        /// annotations. An unknown level leaves the chart with no series.
        /// </summary>
        private void ToggleTestRun(Chart chart, int stimulusSelection)
        {
            if(chart == null)
                throw new ArgumentNullException("chart");

            if (chart.Series != null && chart.Series.Any())
            {
                chart.Series.Select(s => s.Enabled = false);
                chart.Series.Clear();
            }

            DpStimulusData stimulusData;
            // Annotations are only added here, never removed, so icons from another level stay
            // unless the caller cleared them first, as UpdateDpBarChart does.
            if (_stimulusDataDictionary.TryGetValue(stimulusSelection, out stimulusData))
            {
                if (chart.Series != null)
                {
                    chart.Series.Clear();

                    if(stimulusData!=null && stimulusData.Series.Any())
                    {
                        foreach (var series in stimulusData.Series)
                        {
                            series.Enabled = true;
                            chart.Series.Add(series);
                        }
                    }

                    if (stimulusData != null && stimulusData.Annotations.Any())
                    {
                        foreach (var annotation in stimulusData.Annotations)
                        {
                            chart.Annotations.Add(annotation);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the bars and result icons for one stimulus level. A null testRun throws. An empty
        /// list leaves all three outputs null. The level is taken from the first entry, so every
        /// entry is expected to share the same StimulusLevel2.
        /// </summary>
        public static void CreateDpBarChartSeries(List<DpSingleTestResult> testRun, Color dpSeriesColor, Color noiseSeriesColor,
            bool enableNoiseFloor, int[] supportedFrequencies, out Series dpSeries, out Series noiseSeries,
            out List<Annotation> annotations)
        {
            if (testRun == null)
                throw new InvalidOperationException("!(testRun != null)");

            dpSeries = null;
            noiseSeries = null;
            annotations = null;

            if (!testRun.Any())
                return;

            // A null first entry also returns with all outputs null, even if later entries are not
            // null.
            var anyTestRun = testRun.FirstOrDefault();
            if (anyTestRun == null)
                return;

            try
            {
                // For example, a first entry at level 10 gives the series names Dp10 and Noise10
                // and puts 10 into every tooltip.
                var stimulusLevel = anyTestRun.StimulusLevel2;
                var nominalLevel = stimulusLevel;

                // The names "Dp{level}" and "Noise{level}" are unique per level. ToggleSeries
                // finds series by these names.
                dpSeries = new Series
                {
                    Name = $"Dp{stimulusLevel}",
                    ChartType = SeriesChartType.RangeColumn,
                    BorderWidth = 2,
                    ToolTip = string.Format(AppResources.DpGramViewer_DpStimulusLevelSeries_Tooltip, nominalLevel),
                    Color = dpSeriesColor,
                    BackSecondaryColor = noiseSeriesColor,
                    BackGradientStyle = BarGradient
                };

                //Every stimulus level should generate a series for noise-floor data
                noiseSeries = new Series
                {
                    Name = $"Noise{stimulusLevel}",
                    ChartType = SeriesChartType.RangeColumn,
                    BorderWidth = 2,
                    Color = NoiseBarColor1,
                    ToolTip = string.Format(AppResources.DpGramViewer_DpGramViewer_NoiseFloorSeries_Tooltip, nominalLevel),
                    BackSecondaryColor = NoiseBarColor2,
                    BackGradientStyle = BarGradient,
                    IsVisibleInLegend = false
                };

                // Holds one icon for each frequency that has a result. Each icon's image name
                // picks one of the Pass, Refer or Skipped images registered on the chart.
                annotations = new List<Annotation>();

                //DPOAE values (DP and Noise)
                var i = 1; //x-Axis position
                // Position i advances even when a frequency has no result, so each bar stays under
                // its frequency label.
                foreach (var supportedFrequency in supportedFrequencies)
                {
                    //Find the value matching the frequency of interest
                    var singleTestResult = testRun.FirstOrDefault(t => t.Frequency2 == supportedFrequency);
                    // A frequency with no matching result gets no bars and no icon, so its slot
                    // under the label stays empty.
                    if (singleTestResult == null)
                    {
                        // shift...
                        i++;
                        continue;
                    }

                    // The response bar sits 0.1 to the right and the noise bar 0.1 to the left of
                    // the label. For example, the third frequency gets its response bar at 3.1 and
                    // its noise bar at 2.9. Each column runs from -30 up to the value.
                    var dpDataPoint = new DataPoint(i + 0.10F, new double[]
                    {
                        MinStimulusLevel, //Bottom (0 position)
                        singleTestResult.Dpoae //Top (1 position)
                    });

                    var noiseDataPoint = new DataPoint(i - 0.10F, new double[]
                    {
                        MinStimulusLevel, //Bottom (0 position)
                        singleTestResult.Noise //Top (1 position)
                    });

                    // Every icon anchors to the taller of the two bars, and a tie goes to the
                    // noise point. For example, Dpoae 5 and Noise -2 anchor on the response point,
                    // while Dpoae 3 and Noise 3 anchor on the noise point.
                    if (singleTestResult.TestResult == JalrovexTestResultDetail.Pass)
                    {
                        // Add Pass 'Annotation' (pass image)
                        var passAnnotation = new ImageAnnotation
                        {
                            Image = "Pass",
                            AnchorDataPoint = singleTestResult.Dpoae > singleTestResult.Noise ? dpDataPoint : noiseDataPoint
                        };
                        annotations.Add(passAnnotation);

                        dpSeries.Points.Add(dpDataPoint);
                        // With the noise floor disabled, noise points are left out of the series,
                        // but the icon can still anchor to the noise point when noise is higher.
                        if (enableNoiseFloor)
                            noiseSeries.Points.Add(noiseDataPoint);
                    }
                    else if (singleTestResult.TestResult == JalrovexTestResultDetail.Referred)
                    {
                        // Add Refer 'Annotation' (refer image)
                        var failAnnotation = new ImageAnnotation
                        {
                            Image = "Refer",
                            AnchorDataPoint = singleTestResult.Dpoae > singleTestResult.Noise ? dpDataPoint : noiseDataPoint
                        };
                        annotations.Add(failAnnotation);

                        // Refer and skipped bars get tooltips that include the level and
                        // frequency. Pass bars keep the series tooltip.
                        dpDataPoint.ToolTip = string.Format(AppResources.DpGramViewer_InvalidDpStimulusLevelSeries_Tooltip, nominalLevel, singleTestResult.Frequency2);
                        dpSeries.Points.Add(dpDataPoint);

                        if (enableNoiseFloor)
                        {
                            noiseSeries.Points.Add(noiseDataPoint);
                            noiseDataPoint.ToolTip = string.Format(AppResources.DpGramViewer_InvalidNoiselSeries_Tooltip, nominalLevel, singleTestResult.Frequency2);
                        }
                    }
                    else
                    {
                        // Add Skipped 'Annotation' (skipped image)
                        var skippedAnnotation = new ImageAnnotation
                        {
                            Image = "Skipped",
                            AnchorDataPoint = singleTestResult.Dpoae > singleTestResult.Noise ? dpDataPoint : noiseDataPoint
                        };
                        // Reached for every TestResult other than Pass and Referred.
                        annotations.Add(skippedAnnotation);

                        dpDataPoint.ToolTip = string.Format(AppResources.DpGramViewer_InvalidDpStimulusLevelSeries_Tooltip, nominalLevel, singleTestResult.Frequency2);
                        dpSeries.Points.Add(dpDataPoint);

                        if (enableNoiseFloor)
                        {
                            noiseSeries.Points.Add(noiseDataPoint);
                            noiseDataPoint.ToolTip = string.Format(AppResources.DpGramViewer_InvalidNoiselSeries_Tooltip, nominalLevel, singleTestResult.Frequency2);
                        }
                    }

                    // shift...
                    i++;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region DB Level Checkboxes

        /// <summary>
        /// Assigns sorted levels to buttons in order and ignores levels beyond
        /// numberOfSupportedStimulusLevels. Tag holds the level as an int, which the click handler
        /// reads back. Only the first button is checked and drawn in the ear colour.
        /// </summary>
        private void CreateDbLevelCheckButtons(IEnumerable<int> stimulusLevels, List<CheckButton> stimulusLevelButtons, Color levelColor1,
            int numberOfSupportedStimulusLevels)
        {
            // Null throws. An empty sequence assigns no buttons, so all of them stay hidden from
            // the earlier HideCheckButtons call.
            if (stimulusLevels == null)
                throw new InvalidOperationException("!(stimulusLevels != null)");

            // Sorting puts the lowest level on button 1. For example, levels {20, 0, 10} go to
            // buttons 1 to 3 as 0, 10 and 20, and button 1 (0) starts checked.
            var orderedStimulusLevels = stimulusLevels.OrderBy(l => l).ToList();
            for (var i = 0; i < orderedStimulusLevels.Count(); i++)
            {
                if (i >= numberOfSupportedStimulusLevels)
                    break;

                var checkButton = stimulusLevelButtons.ElementAt(i);

                var level = orderedStimulusLevels[i];

                checkButton.Text = GetUserFriendlyLevelText(level);
                checkButton.Tag = level;

                if (i == 0)
                {
                    checkButton.Checked = true;
                    checkButton.ForeColor = levelColor1;
                }
                else
                {
                    checkButton.Checked = false;
                    checkButton.ForeColor = Color.Black;
                }

                // Enabled is set here because the no-data branch of UpdateDpBarChart disables the
                // buttons.
                checkButton.Enabled = true;
                // Shown through the layout helper as well as on the button, matching how
                // HideCheckButtons hides it.
                _devExpressLayoutHelper.SetVisible(checkButton, true);
            }
        }

        private void HideCheckButtons(List<CheckButton> checkButtons)
        {
            if (checkButtons == null || !checkButtons.Any())
                return;

            for (var i = 0; i < _levelButtons.Count; i++)
            {
                var checkButton = checkButtons.ElementAt(i);
                checkButton.Visible = false;
                checkButton.Checked = false;
                // Hidden through both the button's own Visible property and the layout helper.
                _devExpressLayoutHelper.SetVisible(checkButton, false);
            }
        }

        /// <summary>
        /// Shows the clicked level by walking the whole dictionary: the chosen level's series and
        /// icons are added, and every other level's are removed.
        /// </summary>
        private void OnStimulusLevelSelectionClicked(object sender, EventArgs e)
        {
            // Ignores clicks raised while UpdateDpBarChart is re-checking buttons.
            if (_isUpdatingData || !(sender is CheckButton))
                return;

            var clickedCheckButton = sender as CheckButton;

            // Accepts only the designer level buttons, whose names share this prefix, and only
            // those that an update has tagged.
            if (!clickedCheckButton.Name.StartsWith("checkButtonStimulusLevel")
                || clickedCheckButton.Tag == null)
                return;

            int stimulusSelection;

            try
            {
                // Tag is set to an int in CreateDbLevelCheckButtons. Any other type ends the
                // handler without changing the chart.
                stimulusSelection = (int)clickedCheckButton.Tag;
            }
            catch (InvalidCastException)
            {
                return;
            }

            //Clear out the series from the main chart component
            dpBarChart.Series.Clear();

            foreach (var dpStimulusData in _stimulusDataDictionary)
            {
                var isChecked = dpStimulusData.Key == stimulusSelection;
                // Finds the button for each level by its Tag, which keeps each button's check
                // state and colour in step with the shown series.
                var checkButton = _levelButtons.FirstOrDefault(b => b.Tag != null && (int)b.Tag == dpStimulusData.Key);
                if (checkButton != null)
                {
                    checkButton.Checked = isChecked;
                    checkButton.ForeColor = isChecked ? _activeDpBarChartColor : Color.Black;
                }

                foreach (var series in dpStimulusData.Value.Series)
                {
                    ToggleSeries(series, isChecked, dpBarChart);
                }

                foreach (var annotation in dpStimulusData.Value.Annotations)
                {
                    ToggleAnnotation(annotation, isChecked, dpBarChart);
                }
            }
        }

        /// <summary>
        /// Adds or removes a series, checking by name first so the chart never holds it twice.
        /// </summary>
        private static void ToggleSeries(Series series, bool isChecked, Chart chart)
        {
            if (series == null || chart == null)
                return;

            if (isChecked)
            {
                // The lookup is by name, so a different series object with the same name counts as
                // present and blocks the add.
                var existingSeries = chart.Series.FindByName(series.Name) != null;
                if (!existingSeries)
                {
                    chart.Series.Add(series);
                }
            }
            else
            {
                var existingSeries = chart.Series.FindByName(series.Name) != null;
                if (existingSeries)
                {
                    // Removes this exact object. The name check above only decides whether the
                    // call is made.
                    chart.Series.Remove(series);
                }
            }
        }

        /// <summary>
        /// Adds or removes an annotation, checking by name first so the chart never holds it twice.
        /// </summary>
        private static void ToggleAnnotation(Annotation annotation, bool isChecked, Chart chart)
        {
            if (annotation == null || chart == null)
                return;

            if (isChecked)
            {
                // Follows the same name-based rule as ToggleSeries, applied to the chart's
                // annotation collection.
                var existingAnnotation = chart.Annotations.FindByName(annotation.Name) != null;
                if (!existingAnnotation)
                {
                    chart.Annotations.Add(annotation);
                }
            }
            else
            {
                var existingAnnotation = chart.Annotations.FindByName(annotation.Name) != null;
                if (existingAnnotation)
                {
                    chart.Annotations.Remove(annotation);
                }
            }
        }

        #endregion DB Level Checkboxes

        #region Private

        private static string GetUserFriendlyFrequencyText(int frequency)
        {
            // Values under 1000 are shown as is, and others are divided by 1000. For example, 750
            // becomes "750", 2000 becomes "2" and 1500 becomes "1.5". The decimal separator
            // follows the current culture.
            double adjustedFrequency = frequency < 1000 ? frequency : frequency / 1000d;
            return $"{adjustedFrequency}";
        }

        /// <summary>
        /// For example, -10 gives "-10", while -30 and 30 give empty text.
        /// </summary>
        private static string GetUserFriendlyLevelTextForAxis(int level)
        {
            //On the axis, only show ticks that are in between
            if (level >= MaxStimulusLevel || level <= MinStimulusLevel)
                return string.Empty;

            return $"{level}";
        }

        /// <summary>
        /// Builds the button captions. The level fills the first slot of the resource format.
        /// </summary>
        private static string GetUserFriendlyLevelText(int level)
        {
            return string.Format(AppResources.DpGramViewer_UserFriendlyStimulusLevelLevel, level);
        }

        #endregion Private

        #region Designer Generated Code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private LayoutControl layoutControlRoot;
        /// <summary>
        /// The control's own chart. UpdateDpBarChart uses it when no chart is passed, and the click
        /// handler always uses it.
        /// </summary>
        private Chart dpBarChart;
        private LayoutControlGroup layoutControlGroupRoot;
        private LayoutControlItem layoutControlItemDpChart;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel10;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel9;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel8;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel7;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel6;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel5;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel4;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel3;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel2;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel1;
        /// <summary>
        /// Fills the rest of the button row, to the right of the ten level buttons.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItemLevel1;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlItem layoutControlItem11;
        private LayoutControlItem layoutControlItem12;
        private LayoutControlItem layoutControlItem13;
        private LayoutControlItem layoutControlItem14;
        private LayoutControlItem layoutControlItem15;
        private LayoutControlItem layoutControlItem16;
        private LayoutControlItem layoutControlItem17;
        private LayoutControlItem layoutControlItem8;
        /// <summary>
        /// Shows and hides the level buttons in the layout. It is set by the frequency constructor,
        /// which rejects null.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;

        /// <summary>
        /// Builds a 327 by 436 layout. The chart takes the top 390 pixels, and the ten 20-pixel
        /// buttons sit in a row below it at 24-pixel steps, each starting with the text "1" until
        /// an update relabels it.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControlRoot = new DevExpress.XtraLayout.LayoutControl();
            this.checkButtonStimulusLevel10 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel9 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel8 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel7 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel6 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel5 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel4 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel3 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel2 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel1 = new DevExpress.XtraEditors.CheckButton();
            this.dpBarChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.layoutControlGroupRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemDpChart = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemLevel1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlRoot)).BeginInit();
            this.layoutControlRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dpBarChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDpChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLevel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlRoot
            // 
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel10);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel9);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel8);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel7);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel6);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel5);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel4);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel3);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel2);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel1);
            this.layoutControlRoot.Controls.Add(this.dpBarChart);
            this.layoutControlRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutControlRoot.Name = "layoutControlRoot";
            this.layoutControlRoot.Root = this.layoutControlGroupRoot;
            this.layoutControlRoot.Size = new System.Drawing.Size(327, 436);
            this.layoutControlRoot.TabIndex = 0;
            this.layoutControlRoot.Text = "layoutControl1";
            // 
            // checkButtonStimulusLevel10
            // 
            this.checkButtonStimulusLevel10.Location = new System.Drawing.Point(228, 402);
            this.checkButtonStimulusLevel10.Name = "checkButtonStimulusLevel10";
            this.checkButtonStimulusLevel10.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel10.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel10.TabIndex = 23;
            this.checkButtonStimulusLevel10.Text = "1";
            // 
            // checkButtonStimulusLevel9
            // 
            this.checkButtonStimulusLevel9.Location = new System.Drawing.Point(204, 402);
            this.checkButtonStimulusLevel9.Name = "checkButtonStimulusLevel9";
            this.checkButtonStimulusLevel9.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel9.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel9.TabIndex = 22;
            this.checkButtonStimulusLevel9.Text = "1";
            // 
            // checkButtonStimulusLevel8
            // 
            this.checkButtonStimulusLevel8.Location = new System.Drawing.Point(180, 402);
            this.checkButtonStimulusLevel8.Name = "checkButtonStimulusLevel8";
            this.checkButtonStimulusLevel8.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel8.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel8.TabIndex = 21;
            this.checkButtonStimulusLevel8.Text = "1";
            // 
            // checkButtonStimulusLevel7
            // 
            this.checkButtonStimulusLevel7.Location = new System.Drawing.Point(156, 402);
            this.checkButtonStimulusLevel7.Name = "checkButtonStimulusLevel7";
            this.checkButtonStimulusLevel7.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel7.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel7.TabIndex = 20;
            this.checkButtonStimulusLevel7.Text = "1";
            // 
            // checkButtonStimulusLevel6
            // 
            this.checkButtonStimulusLevel6.Location = new System.Drawing.Point(132, 402);
            this.checkButtonStimulusLevel6.Name = "checkButtonStimulusLevel6";
            this.checkButtonStimulusLevel6.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel6.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel6.TabIndex = 19;
            this.checkButtonStimulusLevel6.Text = "1";
            // 
            // checkButtonStimulusLevel5
            // 
            this.checkButtonStimulusLevel5.Location = new System.Drawing.Point(108, 402);
            this.checkButtonStimulusLevel5.Name = "checkButtonStimulusLevel5";
            this.checkButtonStimulusLevel5.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel5.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel5.TabIndex = 18;
            this.checkButtonStimulusLevel5.Text = "1";
            // 
            // checkButtonStimulusLevel4
            // 
            this.checkButtonStimulusLevel4.Location = new System.Drawing.Point(84, 402);
            this.checkButtonStimulusLevel4.Name = "checkButtonStimulusLevel4";
            this.checkButtonStimulusLevel4.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel4.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel4.TabIndex = 17;
            this.checkButtonStimulusLevel4.Text = "1";
            // 
            // checkButtonStimulusLevel3
            // 
            this.checkButtonStimulusLevel3.Location = new System.Drawing.Point(60, 402);
            this.checkButtonStimulusLevel3.Name = "checkButtonStimulusLevel3";
            this.checkButtonStimulusLevel3.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel3.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel3.TabIndex = 16;
            this.checkButtonStimulusLevel3.Text = "1";
            // 
            // checkButtonStimulusLevel2
            // 
            this.checkButtonStimulusLevel2.Location = new System.Drawing.Point(36, 402);
            this.checkButtonStimulusLevel2.Name = "checkButtonStimulusLevel2";
            this.checkButtonStimulusLevel2.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel2.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel2.TabIndex = 15;
            this.checkButtonStimulusLevel2.Text = "1";
            // 
            // checkButtonStimulusLevel1
            // 
            this.checkButtonStimulusLevel1.Location = new System.Drawing.Point(12, 402);
            this.checkButtonStimulusLevel1.Name = "checkButtonStimulusLevel1";
            this.checkButtonStimulusLevel1.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel1.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel1.TabIndex = 5;
            this.checkButtonStimulusLevel1.Text = "1";
            // 
            // dpBarChart
            // 
            this.dpBarChart.Location = new System.Drawing.Point(12, 12);
            this.dpBarChart.Name = "dpBarChart";
            this.dpBarChart.Size = new System.Drawing.Size(303, 386);
            this.dpBarChart.TabIndex = 4;
            this.dpBarChart.Text = "chart1";
            // 
            // layoutControlGroupRoot
            // 
            this.layoutControlGroupRoot.CustomizationFormText = "layoutControlGroupRoot";
            this.layoutControlGroupRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupRoot.GroupBordersVisible = false;
            this.layoutControlGroupRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemDpChart,
            this.emptySpaceItem1,
            this.layoutControlItemLevel1,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17});
            this.layoutControlGroupRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupRoot.Name = "Root";
            this.layoutControlGroupRoot.Size = new System.Drawing.Size(327, 436);
            this.layoutControlGroupRoot.Text = "Root";
            this.layoutControlGroupRoot.TextVisible = false;
            // 
            // layoutControlItemDpChart
            // 
            this.layoutControlItemDpChart.Control = this.dpBarChart;
            this.layoutControlItemDpChart.CustomizationFormText = "DP Bar Chart";
            this.layoutControlItemDpChart.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemDpChart.Name = "layoutControlItemDpChart";
            this.layoutControlItemDpChart.Size = new System.Drawing.Size(307, 390);
            this.layoutControlItemDpChart.Text = "DP Bar Chart";
            this.layoutControlItemDpChart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDpChart.TextToControlDistance = 0;
            this.layoutControlItemDpChart.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(240, 390);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(67, 26);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemLevel1
            // 
            this.layoutControlItemLevel1.Control = this.checkButtonStimulusLevel1;
            this.layoutControlItemLevel1.CustomizationFormText = "layoutControlItemLevel1";
            this.layoutControlItemLevel1.Location = new System.Drawing.Point(0, 390);
            this.layoutControlItemLevel1.Name = "layoutControlItemLevel1";
            this.layoutControlItemLevel1.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItemLevel1.Text = "layoutControlItemLevel1";
            this.layoutControlItemLevel1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemLevel1.TextToControlDistance = 0;
            this.layoutControlItemLevel1.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.checkButtonStimulusLevel2;
            this.layoutControlItem9.CustomizationFormText = "layoutControlItem9";
            this.layoutControlItem9.Location = new System.Drawing.Point(24, 390);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem9.Text = "layoutControlItem9";
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextToControlDistance = 0;
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.checkButtonStimulusLevel3;
            this.layoutControlItem10.CustomizationFormText = "layoutControlItem10";
            this.layoutControlItem10.Location = new System.Drawing.Point(48, 390);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem10.Text = "layoutControlItem10";
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextToControlDistance = 0;
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.checkButtonStimulusLevel4;
            this.layoutControlItem11.CustomizationFormText = "layoutControlItem11";
            this.layoutControlItem11.Location = new System.Drawing.Point(72, 390);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem11.Text = "layoutControlItem11";
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextToControlDistance = 0;
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.checkButtonStimulusLevel5;
            this.layoutControlItem12.CustomizationFormText = "layoutControlItem12";
            this.layoutControlItem12.Location = new System.Drawing.Point(96, 390);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem12.Text = "layoutControlItem12";
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextToControlDistance = 0;
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.checkButtonStimulusLevel6;
            this.layoutControlItem13.CustomizationFormText = "layoutControlItem13";
            this.layoutControlItem13.Location = new System.Drawing.Point(120, 390);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem13.Text = "layoutControlItem13";
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextToControlDistance = 0;
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.checkButtonStimulusLevel7;
            this.layoutControlItem14.CustomizationFormText = "layoutControlItem14";
            this.layoutControlItem14.Location = new System.Drawing.Point(144, 390);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem14.Text = "layoutControlItem14";
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextToControlDistance = 0;
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.checkButtonStimulusLevel8;
            this.layoutControlItem15.CustomizationFormText = "layoutControlItem15";
            this.layoutControlItem15.Location = new System.Drawing.Point(168, 390);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem15.Text = "layoutControlItem15";
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextToControlDistance = 0;
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.checkButtonStimulusLevel9;
            this.layoutControlItem16.CustomizationFormText = "layoutControlItem16";
            this.layoutControlItem16.Location = new System.Drawing.Point(192, 390);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem16.Text = "layoutControlItem16";
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextToControlDistance = 0;
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.checkButtonStimulusLevel10;
            this.layoutControlItem17.CustomizationFormText = "layoutControlItem17";
            this.layoutControlItem17.Location = new System.Drawing.Point(216, 390);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem17.Text = "layoutControlItem17";
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextToControlDistance = 0;
            this.layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.checkButtonStimulusLevel1;
            this.layoutControlItem8.CustomizationFormText = "layoutControlItemLevel1";
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 390);
            this.layoutControlItem8.Name = "layoutControlItemLevel1";
            this.layoutControlItem8.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem8.Text = "layoutControlItemLevel1";
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextToControlDistance = 0;
            this.layoutControlItem8.TextVisible = false;
            // 
            // DpChartViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControlRoot);
            this.Name = "DpChartViewer";
            this.Size = new System.Drawing.Size(327, 436);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlRoot)).EndInit();
            this.layoutControlRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dpBarChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDpChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLevel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
