using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.Extensions;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.Resources;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.Helpers;
using QuareVel.UserInterface.WindowsForms.Extensions;
using Axis = System.Windows.Forms.DataVisualization.Charting.Axis;
using CommonResources = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources;

namespace QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram
{
    /// <summary>
    /// Custom implementation for the DpGram-Viewer
    /// This Viewer is designed to display diagnostic DPOAE-measurements.
    /// </summary>
    public partial class DpGramViewer : UserControl
    {
        #region ------------------ Fields ---------------------
        private readonly ITestViewerViewModel _testViewerViewModel;
        private readonly DpGramViewerViewModel _dpGramViewerViewModel;
        private bool _isDisposed;
        private bool _isUpdatingData;
        private Dictionary<int, DpGramStimulusUiData> _dpDataByStimulus;
        private readonly int _maximumNumberOfSupportedLevelsInViewer;
        private readonly List<CheckEdit> _levelCheckboxes;
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        private string _userHintMessage;

        private const int AlphaTransparency = 200;
        private const int MinStimulusLevel = -30;
        private const int MaxStimulusLevel = 30;
        private const int StimulusLevelViewStepSize = 10;
        private DpGramStimulusUiData _singleSelectionData;
        public bool ShowWideRange;
        #endregion

        #region --------------- Constructor(s) ----------------
        /// <summary>
        /// Private constructor to disable the standard ctor.
        /// </summary>
        private DpGramViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hide constructor; assure mandatory dependencies are set and initializes base properties
        /// </summary>
        /// <param name="devExpressLayoutHelper"></param>
        private DpGramViewer(IDevExpressLayoutHelper devExpressLayoutHelper) : this()
        {
            _devExpressLayoutHelper = devExpressLayoutHelper ?? throw new ArgumentNullException(nameof(devExpressLayoutHelper));
            
            // OnVisibleChanged clears a pending too-many-levels hint once the control becomes
            // visible.
            VisibleChanged += OnVisibleChanged;

            _levelCheckboxes = new List<CheckEdit>
            {
                checkLevel1,
                checkLevel2,
                checkLevel3,
                checkLevel4,
                checkLevel5,
                checkLevel6,
                checkLevel7,
                checkLevel8,
                checkLevel9,
                checkLevel10
            };
            foreach (var levelCheckbox in  _levelCheckboxes)
            {
                // Any check-box that the designer did not create is skipped rather than
                // subscribed.
                if (levelCheckbox != null)
                {
                    levelCheckbox.CheckedChanged += OnLevelVisibilityToggled;
                }
            }

            // The number of designer check-boxes (ten) sets how many stimulus levels the viewer
            // can show.
            _maximumNumberOfSupportedLevelsInViewer = _levelCheckboxes.Count;
        }
        
        /// <summary>
        /// Public ctor for the DpGramViewer and fully configured custom control
        /// </summary>
        /// <param name="testViewerViewModel">Parent test-viewer view-model</param>
        /// <param name="dpGramViewerViewModel">Dp-gram specific view-model</param>
        /// <param name="devExpressLayoutHelper">Dev-Express implementation for obscured layout behavior</param>
        public DpGramViewer(
            ITestViewerViewModel testViewerViewModel,
            DpGramViewerViewModel dpGramViewerViewModel,
            IDevExpressLayoutHelper devExpressLayoutHelper
        ) : this(devExpressLayoutHelper)
        {
            _dpGramViewerViewModel = dpGramViewerViewModel ?? throw new ArgumentNullException(nameof(dpGramViewerViewModel));

            // The parent view-model may be null. Only the dp-gram view-model is required.
            _testViewerViewModel = testViewerViewModel;
            if (_testViewerViewModel != null)
            {
                _testViewerViewModel.PropertyChanged += OnTestViewerViewModelChanged;
            }
            _dpGramViewerViewModel.PropertyChanged += OnDpGramViewerViewModelChanged;
        }

        /// <summary>
        /// Implements the dispose pattern
        /// </summary>
        /// <param name="disposing">whether to release resources</param>
        protected override void Dispose(bool disposing)
        {
            // A second call to Dispose returns here, so the handlers are not detached twice.
            if (_isDisposed)
            {
                return;
            }
            if (disposing)
            {
                if (_testViewerViewModel != null)
                {
                    _testViewerViewModel.PropertyChanged -= OnTestViewerViewModelChanged;
                }
                // Detaching both handlers stops the view-models from keeping this control alive
                // and calling into it after disposal.
                _dpGramViewerViewModel.PropertyChanged -= OnDpGramViewerViewModelChanged;
                components?.Dispose();
                _isDisposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region ------------------- Events --------------------
        /// <summary>
        /// Notification indicator that the dp-gram view-model changed.
        /// It may be safe to reset any internal data-state and refresh the chart whenever this event fires.
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event argument</param>
        private void OnDpGramViewerViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_dpGramViewerViewModel.TestInformation))
            {
                // Property changes may arrive on a worker thread, so the chart update is
                // marshalled onto the UI thread.
                this.InvokeIfRequired(UpdateTestDetails);
            }
        }

        /// <summary>
        /// Notification indicator that the main/parent test view-model changed.
        /// It may be safe to reset any internal data-state and refresh the chart whenever this event fires.
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event argument</param>
        private void OnTestViewerViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            if (e.PropertyName == nameof(ITestViewerViewModel.TestEntity))
            {
                var testViewerViewModel = sender as ITestViewerViewModel;
                // A test entity that is not diagnostic arrives here as null and is passed on as
                // null.
                var testEntity = testViewerViewModel?.TestEntity as DpoaeDiagnosticTestInformation;
                _dpGramViewerViewModel?.Initialize(testEntity);
            }
        }

        /// <summary>
        /// Public method to explicitly refresh the DpGram if the underlying data source has become modified.
        /// </summary>
        public void UpdateTestDetails()
        {
            var testInformation = _dpGramViewerViewModel.TestInformation as DpoaeDiagnosticTestInformation;
            // A test with zero points is treated the same as no test and shows the no-data
            // callout.
            if (testInformation == null || testInformation.NumberOfPoints == null || testInformation.NumberOfPoints == 0)
            {
                UpdateDpGram((DpoaeDiagnosticTestInformation)null, null);
                return;
            }
            UpdateDpGram(testInformation, null);
        }
        #endregion

        #region ----------- UI Update implementation business logic -------------
        /// <summary>
        /// Updates the given chart with the test results from the specified <see cref="DpoaeDiagnosticTestInformation"/>.
        /// </summary>
        /// <param name="test">The Dpoae diagnostic test.</param>
        /// <param name="chart">The chart that should be updated.</param>
        /// <param name="isUiUpdate">if set to <c>true</c> [is a user interface update]; otherwise it is only a chart update.</param>
        /// <returns>A dictionary containing the actual plotted values.</returns>
        public Dictionary<int, DpGramStimulusUiData> UpdateDpGram(DpoaeDiagnosticTestInformation test, Chart chart = null, bool isUiUpdate = true)
        {
            var singleTestResultDictionary = test.GetSingleLevelResults();
            // The pressure comes from the parsed test settings, and any value other than 0 adds
            // the pressurized annotation.
            return UpdateDpGram(test, test?.GetSettingsParsed().pressure ?? 0, singleTestResultDictionary, chart, isUiUpdate);
        }

        /// <summary>
        /// Updates the given chart with the test results from the specified <see cref="DpoaeThresholdTestInformation"/>.
        /// </summary>
        /// <param name="test">The Dpoae threshold test.</param>
        /// <param name="chart">The chart that should be updated.</param>
        /// <param name="isUiUpdate">if set to <c>true</c> [is a user interface update]; otherwise it is only a chart update.</param>
        /// <returns>A dictionary containing the actual plotted values.</returns>
        public Dictionary<int, DpGramStimulusUiData>  UpdateDpGram(DpoaeThresholdTestInformation test, Chart chart = null, bool isUiUpdate = true)
        {
            var singleTestResultDictionary = test.GetSingleLevelResults();
            // Threshold tests pass a pressure of 0, so they never get the pressurized annotation.
            return UpdateDpGram(test, 0, singleTestResultDictionary, chart, isUiUpdate);
        }

        /// <summary>
        /// Updates the given chart with the test results from the specified <see cref="DpoaeThresholdTestInformation"/>
        /// and the given Dictionary that is usually generated via the extension method <see cref="DpoaeDiagnosticTestInformationExtensions.GetSingleLevelResults"/>.
        /// </summary>
        /// <param name="test">The Dpoae test.</param>
        /// <param name="pressure">The pressure of a pressurized test, 0 if none.</param>
        /// <param name="singleTestResultDictionary">Specifies how the test results are ordered on the x axis.</param>
        /// <param name="chart">The chart that should be updated.</param>
        /// <param name="isUiUpdate">if set to <c>true</c> [is a user interface update]; otherwise it is only a chart update.</param>
        /// <returns>A dictionary containing the actual plotted values.</returns>
        private Dictionary<int, DpGramStimulusUiData> UpdateDpGram(
            DpoaeThresholdTestInformation          test,
            int                                    pressure,
            Dictionary<int, List<DpSingleTestResult>> singleTestResultDictionary,
            Chart                                  chart = null,
            bool                                   isUiUpdate = true)
        {
            #region initialize data-set
            var ear = test?.Ear;
            
            chart ??= DpGramChart;
            // If the chart has no area collection, nothing is drawn and an empty dictionary is
            // returned.
            if (chart.ChartAreas == null)
            {
                return new Dictionary<int, DpGramStimulusUiData>();
            }

            #endregion
            // Resets all internal state and indicator flags
            try
            {
                // This is reset in finally, so the check-box handlers work again even if the
                // update throws.
                _isUpdatingData = true;
                _userHintMessage = String.Empty;

                #region reset and clean-up Chart object/state
                // The chart areas are cleared first, so the FindByName below finds nothing and the
                // area and its axes are built again on every call.
                chart.ChartAreas?.Clear();
                chart.Series?.Clear();
                chart.Legends?.Clear();
                chart.Annotations?.Clear();
                #endregion
                
                #region apply values assuming valid data state
                if (singleTestResultDictionary != null && singleTestResultDictionary.Any())
                {
                    // prepare and apply axis ranges to the series
                    var frequencies = test.GetTestedFrequencies(singleTestResultDictionary);
                    var chartArea = chart.ChartAreas.FindByName("dpGramChartArea");
                    if (chartArea == null)
                    {
                        chartArea = new ChartArea("dpGramChartArea");
                        var axisX = chartArea.AxisX;
                        var axisY = chartArea.AxisY;

                        #region X Axis Properties
                        axisX.Enabled = AxisEnabled.True;
                        axisX.LabelStyle.Enabled = true;
                        axisX.LabelStyle.Interval = 0;
                        axisX.IsLogarithmic = true;
                        axisX.IsLabelAutoFit = false;
                        axisX.MajorGrid.Enabled = false;

                        var minimumFrequency = ShowWideRange ? 500 : 800;
                        // The upper frequency is the last tested frequency, but never less than
                        // 10000 Hz. The wide range always uses 500 to 12000 Hz.
                        var maxFrequencyWithMinimum = ShowWideRange ? 12000 : Math.Max(10000, frequencies.Length != 0 ? frequencies[frequencies.Length - 1] : 0);

                        axisX.Maximum = maxFrequencyWithMinimum;
                        axisX.Minimum = minimumFrequency;
                        axisX.Title = AppResources.DpGramViewer_AxisX_Title;
                        axisX.TitleAlignment = StringAlignment.Far;
                        #endregion

                        #region Y Axis Properties
                        axisY.TitleFont = new Font(axisX.TitleFont.FontFamily, 6);
                        axisY.Enabled = AxisEnabled.True;
                        axisY.IsLogarithmic = false;
                        axisY.IsMarginVisible = true;
                        axisY.MajorGrid.Enabled = false;
                        axisY.ScaleView.Zoomable = true;
                        axisY.Maximum = MaxStimulusLevel;
                        axisY.Minimum = MinStimulusLevel;
                        axisY.Title = AppResources.AxisTitle_Ldp_dB_SPL;
                        axisY.TitleAlignment = StringAlignment.Far;
                        axisY.TitleFont = new Font(axisY.TitleFont.FontFamily, 6);

                        axisY.MajorTickMark.Enabled = true;
                        axisY.MajorTickMark.Interval = StimulusLevelViewStepSize;
                        axisY.MinorTickMark.Enabled = false;

                        chartArea.CursorY.IsUserSelectionEnabled = true;
                        chartArea.CursorY.IsUserEnabled = false;
                        axisY.LabelStyle.Enabled = true;
                        axisY.IsLabelAutoFit = false;
                        axisY.LabelStyle.IsEndLabelVisible = true;
                        axisY.LabelStyle.Interval = StimulusLevelViewStepSize;

                        chart.ChartAreas.Add(chartArea);
                        #endregion
                    }
                    // This is the base of the X axis logarithm, which the custom label positions
                    // below have to use.
                    var logarithmicBase = chartArea.AxisX.LogarithmBase; // store so we can apply it to the Custom Label conversion
                    
                    #region apply custom axis labels
                    // create custom labels for frequency
                    var dpDiagFrequencies = DpoaeHelper.DpDiagFixedFrequencies;
                    foreach (var frequency in dpDiagFrequencies)
                    {
                        var customLabel = new CustomLabel
                        {
                            FromPosition = Math.Log((double)frequency / 1.5, logarithmicBase), // add some within bounds because if the labels are out-of-bounds, they simply don't show up
                            ToPosition = Math.Log((double)frequency * 1.5, logarithmicBase), // add some within bounds because if the labels are out-of-bounds, they simply don't show up
                            LabelMark = LabelMarkStyle.SideMark,
                            GridTicks = GridTickTypes.TickMark,
                            Text = GetUserFriendlyFrequencyText(frequency)
                        };
                        chartArea.AxisX.CustomLabels.Add(customLabel);
                    }

                    // create custom labels for level
                    for (int level = MinStimulusLevel; level <= MaxStimulusLevel; level += StimulusLevelViewStepSize)
                    {
                        var levelLabel = new CustomLabel
                        {
                            FromPosition = level - 2, // add some half way so we can render a grid-line
                            ToPosition = level + 2, // add some half way so we can render a grid-line
                            Text = GetUserFriendlyLevelTextForAxis(level)
                        };
                        chartArea.AxisY.CustomLabels.Add(levelLabel);
                    }
                    #endregion

                    // prepare an iterate the value series to be fed into the figure
                    var dpDataByStimulus = CreateDpGramSeriesCache(ear, singleTestResultDictionary);
                    _dpDataByStimulus = dpDataByStimulus;
                    ApplyDpGramValues(chart, dpDataByStimulus, isUiUpdate);

                    // update annotations for the charts
                    if (pressure != 0)
                    {
                        // The annotation is placed in axis units at 1000 Hz and at the top of the
                        // level axis (30).
                        if (chart.Annotations is { } annotations)
                        {
                            annotations.Add(new TextAnnotation
                            {
                                AxisX = chartArea.AxisX,
                                AxisY = chartArea.AxisY,
                                IsSizeAlwaysRelative = false,
                                Y = MaxStimulusLevel,
                                X = 1000,
                                Text = $"Pressurized OAE: {pressure} daPa",
                                Alignment = ContentAlignment.MiddleLeft
                            });
                        }
                    }
                    
                    // update the user-interface legend accordingly.
                    if (isUiUpdate)
                    {
                        UpdateDbLevelCheckboxes();
                    }
                    else
                    {
                        // chart-only update: bind the legend directly to the chart, bypassing the UI check-boxes
                        CreateChartLegend(chart, dpDataByStimulus);
                    }
                }
                else
                {
                    // no values present; disable all controls by exception
                    var chartArea = chart.ChartAreas.FindByName("dpGramChartArea");
                    if (chartArea == null)
                    {
                        chartArea = new ChartArea("dpGramChartArea");
                        chart.ChartAreas.Add(chartArea);
                    }
                    // With no data, the axes become linear from 0 to 10, and the callout position
                    // and size below are in these axis units.
                    chartArea.AxisX.IsLogarithmic = false;
                    chartArea.AxisX.Minimum = 0.0;
                    chartArea.AxisX.Maximum = 10.0;
                    chartArea.AxisY.Minimum = 0.0;
                    chartArea.AxisY.Maximum = 10.0;

                    if (chart.Annotations is { } annotations)
                    {
                        annotations.Add(new CalloutAnnotation
                        {
                            AxisX = chartArea.AxisX,
                            AxisY = chartArea.AxisY,
                            IsSizeAlwaysRelative = false,
                            CalloutStyle = CalloutStyle.Rectangle,
                            BackColor = Color.WhiteSmoke,
                            Y = 3,
                            X = 4,
                            Height = 4,
                            Alignment = ContentAlignment.MiddleCenter,
                            Width = 3,
                            Text = CommonResources.Common_NoDataToDisplay
                        });
                    }
                    
                    // With no data, every level check-box is hidden, unchecked and collapsed in
                    // the layout.
                    for (var i = 0; i < _levelCheckboxes.Count; i++)
                    {
                        var levelCheckbox = _levelCheckboxes.ElementAt(i);
                        levelCheckbox.Visible = false;
                        levelCheckbox.Checked = false;
                        _devExpressLayoutHelper.SetVisible(levelCheckbox, false);
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                Debug.WriteLine("Exception while updating DPGram: "+e.Message);
                // A bare throw rethrows the exception with its original stack trace after it is
                // logged.
                throw;
            }
            finally
            {
                _isUpdatingData = false;
            }
            
            // return the used Dp-Gram plot values
            return _dpDataByStimulus;
        }
        
        /// <summary>
        /// Handles toggling a stimulus level (visibility)
        /// </summary>
        /// <param name="sender">Event sender, check <see cref="CheckEdit"/></param>
        /// <param name="e">Event argument, check <see cref="EventArgs"/></param>
        private void OnLevelVisibilityToggled(object sender, EventArgs e)
        {
            // The guard skips programmatic Checked changes made while the chart is rebuilt, for
            // example in UpdateDbLevelCheckboxes and in the no-data branch. Without it, each of
            // those changes would toggle series halfway through setup.
            if (_isUpdatingData || !(sender is CheckEdit))
            {
                return;
            }
            var checkEdit = sender as CheckEdit;
            // Only the level check-boxes with a Tag are handled. The Tag is set to the stimulus
            // level in UpdateDbLevelCheckboxes.
            if (!checkEdit.Name.StartsWith("checkLevel") || checkEdit.Tag == null)
            {
                return;
            }
            // Retrieve the stimulus level associated with this check-box.
            int stimulusLevel;
            try
            {
                // The Tag is boxed as an int, so the unboxing cast only works for an int value.
                stimulusLevel = (int)checkEdit.Tag;
            }
            catch (InvalidCastException)
            {
                return; // unexpected!
            }
            
            // check whether any level has been selected
            // if nothing is selected we need to clear all labels
            // and toggle off the noise key.
            
            var anyLevelSelected = _levelCheckboxes.Count(_ => _.Checked) != 0; 
            // When no box is checked, the series, annotations and legend are all cleared, and the
            // X axis is switched to linear.
            if (anyLevelSelected == false)
            {
                DpGramChart.Series.Clear();
                DpGramChart.Annotations.Clear();
                DpGramChart.Legends.Clear();
                DpGramChart.ChartAreas[0].AxisX.IsLogarithmic = false;
            }
            else
            {
                DpGramChart.ChartAreas[0].AxisX.IsLogarithmic = true;
            }
            
            // check whether more than one selection has been selected
            var showSingleSelection = _levelCheckboxes.Count(_ => _.Checked) > 1; 
            // With zero or one box checked, the one checked level gets its normative range and
            // grey noise area, and its dashed noise line is removed.
            if (showSingleSelection == false)
            {
                // Safely get the first checked check-box.
                var firstCheckedCheckbox = _levelCheckboxes.FirstOrDefault(_ => _.Checked);
                if (firstCheckedCheckbox != null)
                {
                    var checkedLevel = (int)firstCheckedCheckbox.Tag;
                    // If a level has no entry, pointsOnChart stays null and nothing is toggled.
                    _dpDataByStimulus.TryGetValue(checkedLevel, out var pointsOnChart);
                    if (pointsOnChart != null)
                    {
                        if (pointsOnChart.NoiseSeriesArea != null)
                        {
                            ToggleSeries(pointsOnChart.NoiseSeriesArea, true, DpGramChart);
                        }
                        if (pointsOnChart.NoiseSeries != null)
                        {
                            ToggleSeries(pointsOnChart.NoiseSeries, false, DpGramChart);
                        }
                        if (pointsOnChart.NormativeData != null)
                        {
                            ToggleSeries(pointsOnChart.NormativeData, true, DpGramChart);
                        }
                        if (pointsOnChart.ResponseSeries != null)
                        {
                            // The response series is removed and added again so it moves to the
                            // end of the series collection. It is then drawn after the normative
                            // and noise-area ranges, on top of them.
                            ToggleSeries(pointsOnChart.ResponseSeries, false, DpGramChart);
                            ToggleSeries(pointsOnChart.ResponseSeries, true, DpGramChart);
                        }
                        // This is cached so the ranges added above can be removed again once a
                        // second level is checked.
                        _singleSelectionData = pointsOnChart;
                    }
                }
            }
            else
            {
                // resurface the cached single-selection data points
                // basically undoing everything above.
                if (_singleSelectionData != null)
                {
                    if (_singleSelectionData.NormativeData != null)
                    {
                        ToggleSeries(_singleSelectionData.NormativeData, false, DpGramChart);
                    }
                    if (_singleSelectionData.NoiseSeriesArea != null)
                    {
                        ToggleSeries(_singleSelectionData.NoiseSeriesArea, false, DpGramChart);
                    }
                    if (_singleSelectionData.NoiseSeries != null)
                    {
                        ToggleSeries(_singleSelectionData.NoiseSeries, true, DpGramChart);
                    }
                    // The cache is cleared so the restore runs only once until a single level is
                    // selected again.
                    _singleSelectionData = null;
                }
            }
            
            // Toggle the series in the chart if data the check-box is associated with stimulus data
            if (_dpDataByStimulus.TryGetValue(stimulusLevel, out var toggledLevelPoints))
            {
                if (toggledLevelPoints.ResponseSeries != null)
                {
                    ToggleSeries(toggledLevelPoints.ResponseSeries, checkEdit.Checked, DpGramChart);
                }
                if (toggledLevelPoints.NoiseSeries != null)
                {
                    // A noise line is shown only while the box is checked and more than one level
                    // is selected, which matches the rule in ApplyDpGramValues.
                    ToggleSeries(toggledLevelPoints.NoiseSeries, (checkEdit.Checked && showSingleSelection), DpGramChart);
                }
            }
            
            // update transparency of series according to the amount of visible levels.
            ApplyChartTransparency(DpGramChart, AlphaTransparency);
        }
        
        /// <summary>
        /// Notification/event handler for when this <see cref="UserControl"/>'s <see cref="Control.Visible"/> value changes.
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event argument</param>
        private void OnVisibleChanged(object sender, EventArgs e)
        {
            if (_isUpdatingData)
            {
                return;
            }
            if (!string.IsNullOrEmpty(_userHintMessage) && Visible)
            {
                _userHintMessage = string.Empty;
            }
        }
        
        /// <summary>
        /// Method that computes all chart-related data for the different test-levels.
        /// </summary>
        /// <param name="ear">Ear enum-type to compute the color-schema from.</param>
        /// <param name="singleTestResultDictionary">Corrected frequency data</param>
        /// <returns></returns>
        private Dictionary<int, DpGramStimulusUiData> CreateDpGramSeriesCache(DeviceEarCode? ear, Dictionary<int, List<DpSingleTestResult>> singleTestResultDictionary)
        {
            if (singleTestResultDictionary == null)
            {
                throw new ArgumentNullException(nameof(singleTestResultDictionary));
            }
            var dbIndex = 0;
            // Right ears are drawn in blue, and every other value, including null, in red.
            var baseColor = ear == DeviceEarCode.RightEar ? Color.Blue : Color.Red;
            var currentCount = 0;
            var totalCount = singleTestResultDictionary.Keys.Count;
            var dpDataByStimulus = new Dictionary<int, DpGramStimulusUiData>();
            foreach (var stimulusLevelGroup in singleTestResultDictionary)
            {
                // Retrieve the list of test-results for this stimulus-level
                var stimulusId = stimulusLevelGroup.Key;
                var stimulusLevel = stimulusId;
                
                // limit the number of allowed stimulus-levels in the user-interface
                // exit gracefully in case we exceed the UI restriction...
                if (dbIndex >= _maximumNumberOfSupportedLevelsInViewer)
                {
                    var count = singleTestResultDictionary.Keys.Count;
                    _userHintMessage = string.Format(AppResources.DpGramViewer_Error_TooManyLevelsInData, _maximumNumberOfSupportedLevelsInViewer, count);
                    // The hint is kept only while the control is hidden. When the control becomes
                    // visible, it is cleared again, either here or in OnVisibleChanged.
                    if (!Visible) break;
                    // note: may be an error but we still want to render/show the chart...
                    _userHintMessage = string.Empty;
                    break; // do not render more plot levels
                }
                
                // define the output UI model
                var dpDataItem = new DpGramStimulusUiData
                {
                    SeriesForeColor = baseColor
                };
                // Add throws on a duplicate key. The keys come from the source dictionary, so each
                // level appears only once.
                dpDataByStimulus.Add(stimulusId, dpDataItem);

                #region DP creator series - response, noise, normative
                // define the DPOAE response series for the current stimulus-level.
                dpDataItem.ResponseSeries = new Series
                {
                    Name = $"Response_{stimulusLevel}",
                    ChartType = SeriesChartType.Line,
                    BorderWidth = 2,
                    ToolTip = string.Format(AppResources.DpGramViewer_DpStimulusLevelSeries_Tooltip, stimulusLevel),
                    Color = baseColor,
                    MarkerStyle = ear == DeviceEarCode.RightEar ? MarkerStyle.Cross : MarkerStyle.Circle,
                    MarkerColor = baseColor,
                    MarkerSize = ear == DeviceEarCode.RightEar ? 12 : 7,
                    MarkerBorderWidth = ear != DeviceEarCode.RightEar ? 1 : 0
                };
                
                // normative data by stimulus
                dpDataItem.NormativeData = new Series
                {
                    Name = $"Normative_{stimulusLevel}",
                    ChartType = SeriesChartType.Range,
                    BorderWidth = 1,
                    BorderColor = Color.DarkGray,
                    Color = Color.PaleGreen,
                    IsVisibleInLegend = false
                };

                // define the series for the noise
                dpDataItem.NoiseSeries = new Series
                {
                    Name = $"Noise_{stimulusLevel}",
                    ChartType = SeriesChartType.Line,
                    BorderWidth = 1,
                    BorderDashStyle = ChartDashStyle.Dash,
                    Color = baseColor,
                    ToolTip = string.Format(AppResources.DpGramViewer_DpGramViewer_NoiseFloorSeries_Tooltip, stimulusLevel),
                    MarkerStyle = MarkerStyle.None,
                    IsVisibleInLegend = false
                };
                dpDataItem.NoiseSeriesArea = new Series
                {
                    Name = $"NoiseArea_{stimulusLevel}",
                    ChartType = SeriesChartType.Range,
                    BorderWidth = 1,
                    Color = Color.LightGray,
                    IsVisibleInLegend = false
                };
                #endregion
                // prepare and fill the data points
                var discard = false;
                foreach (var singleTestResult in stimulusLevelGroup.Value)
                {
                    var dpoaeResultPoint = new DataPoint(singleTestResult.Frequency2, singleTestResult.Dpoae);
                    var noisePoint = new DataPoint(singleTestResult.Frequency2, singleTestResult.Noise);
                    // This is a range point spanning from -30, the bottom of the level axis, up to
                    // the noise value, so the grey noise area fills everything below the noise
                    // floor.
                    var noiseAreaPoint = new DataPoint(singleTestResult.Frequency2, new[] {-30, singleTestResult.Noise});

                    // The tooltip shows the response rounded to one decimal, for example 4.56
                    // becomes 4.6.
                    var freqPreciseText = $" {singleTestResult.Frequency2} Hz: {Math.Round(singleTestResult.Dpoae, 1)} dB";
                    dpoaeResultPoint.ToolTip = string.Format(AppResources.DpGramViewer_DpStimulusLevelSeries_Tooltip, freqPreciseText);
                    // A point that comes right after a point that did not finish is also greyed,
                    // and the flag is then cleared. For the results finished, failed, finished,
                    // finished, the 2nd and 3rd points are grey and the 4th keeps its colour.
                    if (discard)
                    {
                        dpoaeResultPoint.Color = Color.DarkGray;
                        discard = false;
                    }
                    // An unfinished result greys its own response point and marker, and sets the
                    // flag so the next point is greyed too.
                    if (singleTestResult.TestResult != JalrovexTestResultDetail.Finished)
                    {
                        dpoaeResultPoint.Color = Color.DarkGray;
                        dpoaeResultPoint.MarkerColor = Color.DarkGray;
                        discard = true;
                    }
                    dpDataItem.ResponseSeries.Points.Add(dpoaeResultPoint);
                    dpDataItem.NoiseSeries.Points.Add(noisePoint);
                    dpDataItem.NoiseSeriesArea.Points.Add(noiseAreaPoint);
                }

                #region add normative data based on the currently computed level and frequency
                // compute normative data by frequency
                var dpDiagFrequencies = DpoaeHelper.NormativeDataFrequencies;
                foreach (var frequency in dpDiagFrequencies)
                {
                    double avg, stdDev;
                    // The normative band is avg ± stdDev. For example, avg 5 and stdDev 3 give a
                    // range from 2 to 8. Frequencies without norm data are left out of the band.
                    var dataExists = DpoaeHelper.GetSmurzinskyNormAreaValues(frequency, stimulusLevel, out avg, out stdDev);
                    if (dataExists)
                    {
                        var normPoint = new DataPoint(frequency, new[] {avg - stdDev, avg + stdDev});
                        dpDataItem.NormativeData.Points.Add(normPoint);
                    }
                }
                #endregion

                currentCount++;
                // The colour for the next level is moved toward black by currentCount/totalCount.
                // Each blend starts from the colour that is already darkened, so the darkening
                // adds up. With 4 levels the factors are 0.25, 0.5, 0.75 and 1.0, and the last one
                // only affects a colour that is never used.
                var blendFactor = currentCount / (float)totalCount;
                baseColor = baseColor.Lerp(Color.Black, blendFactor);
                dbIndex++;
            }
            return dpDataByStimulus;
        }

        /// <summary>
        /// Populates the series with the appropriate levels
        /// </summary>
        /// <param name="chart">Chart to be populated</param>
        /// <param name="data">Data for the chart</param>
        /// <param name="useAlphaTransparency">Whether to apply transparency to the series within the Chart</param>
        private void ApplyDpGramValues(Chart chart, Dictionary<int, DpGramStimulusUiData> data, bool useAlphaTransparency)
        {
            // A null chart or null data leaves the chart unchanged.
            if (chart == null || data == null)
            {
                return;
            }
            chart.Series?.Clear();
            chart.Annotations?.Clear();
            chart.Legends?.Clear();

            // With a single level, the normative range and the grey noise area are drawn, and the
            // noise line is left out. With several levels, only the response and dashed noise
            // lines are drawn.
            var multiSelection = data.Count > 1;
            foreach (var item in data)
            {
                // Add or remove the series depending on the selection mode
                if (item.Value.NoiseSeriesArea != null)
                    ToggleSeries(item.Value.NoiseSeriesArea, !multiSelection, chart); // only in single-selection mode
                if (item.Value.NormativeData != null)
                {
                    ToggleSeries(item.Value.NormativeData, !multiSelection, chart);
                }
                if (item.Value.ResponseSeries != null)
                {
                    ToggleSeries(item.Value.ResponseSeries, true, chart);
                }
                if (item.Value.NoiseSeries != null)
                {
                    ToggleSeries(item.Value.NoiseSeries, multiSelection, chart);   // only in multi-selection mode.
                }
            }

            // apply alpha transparency so we can potentially see each series behind the other one...
            if (useAlphaTransparency)
            {
                ApplyChartTransparency(chart, AlphaTransparency);
            }
        }

        /// <summary>
        /// Applies the given alpha (transparency) to each visible item
        /// </summary>
        /// <param name="chart">Chart</param>
        /// <param name="alpha">Alpha value from 0 to 255, where 255 is fully opaque.</param>
        private void ApplyChartTransparency(Chart chart, byte alpha)
        {
            // Only the point colours are changed here, so each point keeps its own colour,
            // including the grey discarded points, and only the alpha is replaced.
            foreach (var series in chart.Series)
            {
                foreach (var point in series.Points)
                {
                    point.Color = Color.FromArgb(alpha, point.Color);
                }
            }
        }
        
        /// <summary>
        /// Prepares and updates the check-boxes in the Chart-legend.
        /// </summary>
        /// <exception cref="InvalidOperationException">Parameter 'this._dpDataByStimulus' cannot be null.</exception>
        private void UpdateDbLevelCheckboxes()
        {
            // assert preconditions
            if (_dpDataByStimulus == null)
            {
                // This needs CreateDpGramSeriesCache to have run first, because the check-boxes
                // are built from its result.
                throw new InvalidOperationException("!(this._dpDataByStimulus != null)");
            }
            
            // Step 1: Check which items are visible - update the names of the check-boxes.
            var dbIndex = 0;
            // The check-boxes are filled in ascending level order, so box n holds the n-th lowest
            // level. Its Tag carries that level back to OnLevelVisibilityToggled.
            foreach (var dpDataItem in _dpDataByStimulus.OrderBy(d => d.Key))
            {
                if (dbIndex >= _maximumNumberOfSupportedLevelsInViewer)
                {
                    break;
                }
                var checkBox = _levelCheckboxes.ElementAt(dbIndex);
                _devExpressLayoutHelper.SetVisible(checkBox, true);  // expand layout if previously hidden
                checkBox.Visible = true;
                var level = dpDataItem.Key;
                checkBox.Text = GetUserFriendlyLevelText(level);
                checkBox.Tag = level;
                // Setting Checked here raises CheckedChanged, which is ignored while
                // _isUpdatingData is set.
                checkBox.Checked = true;
                checkBox.ForeColor = dpDataItem.Value.SeriesForeColor;
                dbIndex++;
            }
            
            // Step 2: hide the remaining check-boxes
            for (var i = dbIndex; i < _levelCheckboxes.Count; i++)
            {
                var levelCheckbox = _levelCheckboxes.ElementAt(i);
                levelCheckbox.Visible = false;
                levelCheckbox.Checked = false;
                _devExpressLayoutHelper.SetVisible(levelCheckbox, false);
            }
        }

        /// <summary>
        /// Creates a legend for the given Chart
        /// </summary>
        private void CreateChartLegend(Chart chart, Dictionary<int, DpGramStimulusUiData> dpDataByStimulus)
        {
            var dbIndex = 0;
            var orderedDpDataByStimulus = dpDataByStimulus.OrderBy(d => d.Key);
            
            // update and bind legend to response series
            chart.Legends?.Clear();
            var dbLegend = chart.Legends?.Add("dbLegend");
            if (dbLegend != null)
            {
                dbLegend.LegendStyle = LegendStyle.Table;
                // Charts wider than 350 px dock the legend to the right, and narrower charts dock
                // it at the bottom.
                dbLegend.Docking = chart.Width > 350 ? Docking.Right : Docking.Bottom;
            }
            
            foreach (var dpDataItem in orderedDpDataByStimulus)
            {
                // This uses the same limit of ten levels as the check-boxes, so the legend and the
                // boxes cover the same levels.
                if (dbIndex >= _maximumNumberOfSupportedLevelsInViewer)
                {
                    return;
                }
                var stimulusLevel = dpDataItem.Key;
                // Only the response series joins the legend. The other series have
                // IsVisibleInLegend set to false.
                dpDataItem.Value.ResponseSeries.Legend = "dbLegend";
                dpDataItem.Value.ResponseSeries.LegendText = GetUserFriendlyLevelText(stimulusLevel);
                dbIndex++;
            }
        }
        #endregion
        
        #region ---------------- Utilities ------------------
        /// <summary>
        /// Adds/removes the specified <see cref="Series"/> to/from the specified <see cref="Chart"/>
        /// </summary>
        /// <param name="series">The series.</param>
        /// <param name="isVisible">if set to <c>true</c> add the series to the chart, otherwise remove it.</param>
        /// <param name="chart">The chart.</param>
        private void ToggleSeries(Series series, bool isVisible, Chart chart)
        {
            if (series == null)
            {
                return;
            }
            if (isVisible)
            {
                // The lookup is by name, so adding a series that is already on the chart does
                // nothing.
                var existingSeries = chart.Series.FindByName(series.Name);
                var hasSeriesAlready = existingSeries != null;
                if (!hasSeriesAlready)
                {
                    chart.Series?.Add(series);
                }
            }
            else
            {
                // Remove the series here. To make the chart look like it's the only series.
                var existingSeries = chart.Series.FindByName(series.Name);
                var hasSeriesAlready = existingSeries != null;
                if (hasSeriesAlready)
                {
                    // The series is removed only if one with its name is present.
                    chart.Series?.Remove(series);
                }
            }
        }

        /// <summary>
        /// Compute a user friendly and compact value string for the frequency axis created in the Chart.
        /// </summary>
        /// <param name="frequency"></param>
        /// <returns></returns>
        private static string GetUserFriendlyFrequencyText(int frequency)
        {
            // Frequencies of 1000 Hz and above are shown in kHz: 2000 becomes "2", 1500 becomes
            // "1.5" and 750 stays "750".
            var freqComputed = (frequency >= 1000 ? frequency / 1000.0 : frequency);
            return $"{freqComputed}";
        }

        /// <summary>
        /// Convert a backing stimulus level in dB SPL (or HL) into a compact number to be used to create a custom y-axis label.
        /// </summary>
        /// <param name="level">the backing stimulus level from -30 to 30 dB SPL (or HL)</param>
        /// <returns></returns>
        private static string GetUserFriendlyLevelTextForAxis(int level)
        {
            // The end values -30 and 30 get empty labels, so only -20 to 20 are printed.
            if (level >= MaxStimulusLevel || level <= MinStimulusLevel)
            {
                return String.Empty;
            }
            return $"{level}";
        }

        /// <summary>
        /// Convert a backing stimulus level in dB SPL (or HL) into a compact user-eye-friendly string representation
        /// that can be presented in the check-boxes and/or dp-gram legend.
        /// </summary>
        /// <param name="level">the backing stimulus level from -30 to 30 dB SPL (or HL)</param>
        /// <returns></returns>
        private static string GetUserFriendlyLevelText(int level)
        {
            return string.Format(AppResources.DpGramViewer_UserFriendlyStimulusLevelLevel, level);
        }
        #endregion
        
        #region ---------------- Internals ------------------
        /// <summary>Class <c>DpGramStimulusUiData</c> defines a grouping of UI elements/structures applied to 
        /// this Viewer.
        /// </summary>
        public class DpGramStimulusUiData
        {
            public Color SeriesForeColor { get; set; }
            public Series NormativeData { get; set; }
            public Series ResponseSeries { get; set; }
            public Series NoiseSeries { get; set; }
            public Series NoiseSeriesArea { get; set; }
            public Legend ResponseLegend { get; set; }
        }
        #endregion
    }
}
