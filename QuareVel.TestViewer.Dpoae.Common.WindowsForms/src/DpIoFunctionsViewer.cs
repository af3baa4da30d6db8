/*
 * Draws distortion-product input/output functions as a chart: the response and noise level at each
 * stimulus level, with one set of curves per test frequency, plus a row of checkboxes that show or
 * hide each frequency. A view model's TestEntity change reaches UpdateTestDetails on the UI
 * thread, which passes the test's parallel arrays to UpdateDpIoFunctions. That method filters the
 * samples into _ioFunctionValues and rebuilds the chart area. It then calls CreateIoFunctionSeries
 * to fill four per-frequency series caches, and UpdateFrequencyCheckboxes to bind the checkboxes
 * to those caches by frequency. Toggling a checkbox later adds or removes that frequency's cached
 * series, unless _isUpdatingData shows the change came from the code itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraEditors;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.Resources;
namespace QuareVel.TestViewer.Dpoae.Common.WindowsForms;
[ToolboxItem(false)]
public partial class DpIoFunctionsViewer : UserControl
{
    /// <summary>
    /// Set for the length of UpdateDpIoFunctions so that the CheckedChanged and VisibleChanged
    /// handlers ignore changes that the update itself makes to checkboxes and visibility.
    /// </summary>
    private bool _isUpdatingData;
    /// <summary>
    /// Filtered and corrected samples from the last update, and the only input
    /// CreateIoFunctionSeries reads; it is replaced on each update.
    /// </summary>
    private List<DpSingleTestResult> _ioFunctionValues;
    /// <summary>
    /// Equals the number of checkboxes (eight), so a frequency is only charted if it has its own
    /// checkbox.
    /// </summary>
    private readonly int _maximumNumberOfSupportedFrequenciesInViewer;
    /// <summary>
    /// The four caches below map a frequency in Hz to its series; they are rebuilt together by
    /// CreateIoFunctionSeries and read by the checkbox toggle handler.
    /// </summary>
    private Dictionary<int, Series> _validDpStimulusLevelSeriesCache;
    private Dictionary<int, Series> _invalidDpStimulusLevelSeriesCache;
    private Dictionary<int, Series> _validNoiseFloorSeriesCache;
    private Dictionary<int, Series> _invalidNoiseFloorSeriesCache;
    /// <summary>
    /// Checkboxes in display order; UpdateFrequencyCheckboxes fills them from the first onward in
    /// ascending frequency order and hides the rest.
    /// </summary>
    private readonly List<CheckEdit> _frequencyCheckboxes;
    /// <summary>
    /// Fixed line colour per known test frequency in Hz.
    /// </summary>
    private readonly Dictionary<int, Color> _frequencyColors;
    private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
    /// <summary>
    /// Holds the too-many-frequencies message while the control is hidden; it is emptied when an
    /// update starts or the control becomes visible.
    /// </summary>
    private string _userHintMessage;
    /// <summary>
    /// The Y axis gets custom labels from MinStimulusLevel to MaxStimulusLevel in steps of
    /// StimulusLevelViewStepSize, that is at -30, -20, -10, 0, 10, 20 and 30.
    /// </summary>
    private const int MinStimulusLevel = -30;
    private const int MaxStimulusLevel = 30;
    private const int StimulusLevelViewStepSize = 10;

    public DpIoFunctionsViewer(IDevExpressLayoutHelper devExpressLayoutHelper)
    {
        // The layout helper is needed later to show and hide checkbox layout items, so a null one
        // is rejected before any control is built.
        if (devExpressLayoutHelper == null)
        {
            throw new ArgumentNullException("devExpressLayoutHelper");
        }
        // Must run before the checkbox list below, because that list reads the fields this call
        // creates.
        InitializeComponent();
        _devExpressLayoutHelper = devExpressLayoutHelper;
        // Lets a hint that was kept while hidden be dropped once the control is shown.
        base.VisibleChanged += new EventHandler(OnVisibleChanged);
        _frequencyColors = new Dictionary<int, Color>
        {
            {
                1000,
                Color.DarkRed
            },
            {
                1500,
                Color.DarkOrange
            },
            {
                2000,
                Color.DarkViolet
            },
            {
                3000,
                Color.Red
            },
            {
                4000,
                Color.Blue
            },
            {
                5000,
                Color.DarkOliveGreen
            },
            {
                6000,
                Color.Black
            },
            {
                8000,
                Color.DarkCyan
            }
        };
        _frequencyCheckboxes = new List<CheckEdit>
        {
            checkFrequency1,
            checkFrequency2,
            checkFrequency3,
            checkFrequency4,
            checkFrequency5,
            checkFrequency6,
            checkFrequency7,
            checkFrequency8
        };
        // Every checkbox shares one handler, which finds its frequency through the checkbox Tag
        // that UpdateFrequencyCheckboxes sets.
        foreach (CheckEdit frequencyCheckbox in _frequencyCheckboxes)
        {
            frequencyCheckbox.CheckedChanged += new EventHandler(OnFrequencyVisibilityToggled);
        }
        _maximumNumberOfSupportedFrequenciesInViewer = _frequencyCheckboxes.Count;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpIoFunctionsViewer" /> class.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <exception cref="T:System.ArgumentNullException">Is raised when at least one argument was null.</exception>
    public DpIoFunctionsViewer(ITestViewerViewModel viewModel, IDevExpressLayoutHelper devExpressLayoutHelper)
        : this(devExpressLayoutHelper)
    {
        // The helper-only constructor has already run at this point, so a null view model is
        // rejected only after the controls exist.
        if (viewModel == null)
        {
            throw new ArgumentNullException("viewModel");
        }
        // The control only reacts to view model notifications; nothing is drawn here, so the chart
        // stays empty until TestEntity changes.
        viewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTestViewModelPropertyChanged);
    }

    private void OnTestViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Any property other than TestEntity, and a null argument, is ignored.
        if (e == null || !(e.PropertyName == "TestEntity"))
        {
            return;
        }
        ITestViewerViewModel testViewerViewModel = sender as ITestViewerViewModel;
        // A sender that is not a test viewer view model, or an entity of another test type, is
        // ignored.
        if (testViewerViewModel == null || !(testViewerViewModel.TestEntity is DpoaeDiagnosticTestInformation test))
        {
            return;
        }
        // The notification may come from a worker thread; BeginInvoke queues the update on the UI
        // thread and returns without waiting for it.
        if (base.InvokeRequired)
        {
            BeginInvoke(new MethodInvoker(() =>
            {
                UpdateTestDetails(test);
            }));
        }
        else
        {
            UpdateTestDetails(test);
        }
    }

    private void UpdateTestDetails(DpoaeDiagnosticTestInformation test)
    {
        int? dpDiagnosticMode = test.DpDiagnosticMode;
        // A null mode counts as 0 through GetValueOrDefault, so only mode 3 skips the update and
        // leaves the previous chart in place.
        if (dpDiagnosticMode.GetValueOrDefault() == 3)
        {
            return;
        }
        int? numberOfPoints = test.NumberOfPoints;
        // With no point count, one zero entry per array is passed instead. Its frequency of 0 is
        // filtered out in UpdateDpIoFunctions, so the chart shows the no-data callout and hides
        // all checkboxes.
        if (!numberOfPoints.HasValue || numberOfPoints == 0)
        {
            int[] frequencies = new int[1];
            int[] levels = new int[1];
            double[] responseLevels = new double[1];
            double[] noiseLevels = new double[1];
            JalrovexTestResultDetail[] singleResults = new JalrovexTestResultDetail[1];
            UpdateDpIoFunctions(frequencies, levels, responseLevels, noiseLevels, singleResults);
        }
        else
        {
            UpdateDpIoFunctions(test.Frequency2Elements, test.Frequency2NominalLevelElements, test.DpoaeElements, test.NoiseElements, test.SingleResultElements);
        }
    }

    /// <summary>
    /// This method updates the DP IO functions.
    /// </summary>
    /// <param name="frequencies">The <b>array of frequencies</b> where all elements must be set even if there is no correct value.</param>
    /// <param name="levels">The <b>array of levels</b> where all elements must be set even if there is no correct value.</param>
    /// <param name="responseLevels">The <b>array of response levels</b> where all elements must be set even if there is no correct value. <b>Negative infinity means no signal noticed - set to negative infinity for an invalid result</b>.</param>
    /// <param name="noiseLevels">The <b>array of noise levels</b> where all elements must be set even if there is no correct value. <b>Negative infinity means no signal noticed - set to negative infinity for an invalid result</b>.</param>
    /// <param name="singleResults">The array of single test results.</param>
    /// <exception cref="T:System.ArgumentOutOfRangeException">
    /// Is raised if the number of response levels &lt; levels.
    /// Is raised if the number of noise levels  &lt; levels.
    /// Is raised if the number of noise levels  &lt; singleResults.</exception>
    public void UpdateDpIoFunctions(int[] frequencies, int[] levels, double[] responseLevels, double[] noiseLevels, JalrovexTestResultDetail[] singleResults)
    {
        // The three length checks only compare against levels and singleResults. The loop below
        // reads every array at each index of frequencies, so each array needs at least as many
        // elements as frequencies.
        if (responseLevels.Length < levels.Length)
        {
            throw new ArgumentOutOfRangeException("!(responseLevels.Length >= levels.Length)");
        }
        if (noiseLevels.Length < levels.Length)
        {
            throw new ArgumentOutOfRangeException("!(noiseLevels.Length >= levels.Length)");
        }
        if (noiseLevels.Length < singleResults.Length)
        {
            throw new ArgumentOutOfRangeException("!(noiseLevels.Length >= singleResults.Length)");
        }
        // With no chart or area collection there is nothing to draw into, so the method returns
        // before touching any state.
        if (chartIoFunctions == null || chartIoFunctions.ChartAreas == null)
        {
            return;
        }
        try
        {
            // Raised before the clears and checkbox changes below and lowered in finally, so the
            // toggle handler stays inert even when an exception escapes.
            _isUpdatingData = true;
            _userHintMessage = string.Empty;
            // All areas, series, legends and annotations go first, so each update starts from an
            // empty chart and series from an earlier test never remain.
            chartIoFunctions.ChartAreas.Clear();
            chartIoFunctions.Series?.Clear();
            chartIoFunctions.Legends?.Clear();
            chartIoFunctions.Annotations?.Clear();
            _ioFunctionValues = new List<DpSingleTestResult>();
            for (int i = 0; i < frequencies.Length; i++)
            {
                // A sample is kept only when its frequency is non-zero and both its response and
                // noise are finite numbers. Negative infinity, which marks "no signal", therefore
                // drops the whole sample rather than plotting it.
                if (frequencies[i] != 0 && !double.IsInfinity(responseLevels[i]) && !double.IsNaN(responseLevels[i]) && !double.IsInfinity(noiseLevels[i]) && !double.IsNaN(noiseLevels[i]))
                {
                    // The response and noise are each stored minus
                    // DpSingleTestResult.DpCorrectionValue; the stimulus level and result detail
                    // are copied as given.
                    _ioFunctionValues.Add(new DpSingleTestResult
                    {
                        Frequency2 = frequencies[i],
                        StimulusLevel2 = levels[i],
                        Dpoae = responseLevels[i] - DpSingleTestResult.DpCorrectionValue,
                        Noise = noiseLevels[i] - DpSingleTestResult.DpCorrectionValue,
                        TestResult = singleResults[i]
                    });
                }
            }
            if (_ioFunctionValues.Any())
            {
                // The areas were just cleared, so this lookup finds nothing and a new area is
                // configured on every update that has data.
                ChartArea chartArea = chartIoFunctions.ChartAreas.FindByName("dpIoFunctionChartArea");
                if (chartArea == null)
                {
                    chartArea = new ChartArea("dpIoFunctionChartArea");
                    chartArea.AxisX.LabelStyle.Enabled = true;
                    chartArea.AxisX.LabelStyle.Interval = 10.0;
                    chartArea.AxisX.MajorTickMark.Interval = 10.0;
                    chartArea.AxisX.IsLogarithmic = false;
                    chartArea.AxisX.MajorGrid.Enabled = false;
                    chartArea.AxisX.Enabled = AxisEnabled.True;
                    chartArea.AxisX.Maximum = 65.0;
                    // The minimum is taken over all of levels, filtered samples included. For
                    // example, a lowest level of 35 gives an X axis from 20 to 65, and a lowest
                    // level of 10 gives one from 5 to 65.
                    int minimumLevel = levels.Min();
                    if (minimumLevel > 20)
                    {
                        minimumLevel = 20;
                    }
                    else
                    {
                        minimumLevel -= 5;
                    }
                    chartArea.AxisX.Minimum = minimumLevel;
                    chartArea.AxisX.Title = AppResources.DpIoFunctionsViewer_AxisX_Title;
                    chartArea.AxisX.TitleAlignment = StringAlignment.Far;
                    chartArea.AxisY.LabelStyle.Enabled = true;
                    chartArea.CursorY.IsUserEnabled = false;
                    chartArea.AxisY.LabelStyle.Interval = 10.0;
                    chartArea.AxisY.MajorTickMark.Interval = 10.0;
                    chartArea.AxisY.IsLogarithmic = false;
                    chartArea.AxisY.MajorGrid.Enabled = false;
                    chartArea.AxisY.Enabled = AxisEnabled.True;
                    // The Y range is fixed at -30 to 30 regardless of the data. Values outside it
                    // fall beyond the axis, but the user can zoom on Y through the cursor
                    // selection enabled below.
                    chartArea.AxisY.Maximum = 30.0;
                    chartArea.AxisY.Minimum = -30.0;
                    chartArea.AxisY.Title = AppResources.AxisTitle_Ldp_dB_SPL;
                    chartArea.AxisY.TitleAlignment = StringAlignment.Far;
                    chartArea.AxisY.LabelAutoFitMinFontSize = 7;
                    chartArea.CursorY.IsUserSelectionEnabled = true;
                    chartArea.AxisY.ScaleView.Zoomable = true;
                    chartIoFunctions.ChartAreas.Add(chartArea);
                }
                // Builds seven labels, each covering level ±2. The two outermost, -30 and 30, get
                // empty text from GetUserFriendlyLevelTextForAxis, so only -20 through 20 are
                // printed.
                for (int level = MinStimulusLevel; level <= MaxStimulusLevel; level += StimulusLevelViewStepSize)
                {
                    CustomLabel label = new CustomLabel
                    {
                        FromPosition = level - 2,
                        ToPosition = level + 2,
                        Text = GetUserFriendlyLevelTextForAxis(level)
                    };
                    chartArea.AxisY.CustomLabels.Add(label);
                }
                // Order matters: UpdateFrequencyCheckboxes reads the valid DP cache that
                // CreateIoFunctionSeries has just rebuilt.
                CreateIoFunctionSeries();
                UpdateFrequencyCheckboxes();
            }
            else
            {
                ChartArea emptyChartArea = chartIoFunctions.ChartAreas.FindByName("dpIoFunctionChartArea");
                if (emptyChartArea == null)
                {
                    emptyChartArea = new ChartArea("dpIoFunctionChartArea");
                    chartIoFunctions.ChartAreas.Add(emptyChartArea);
                }
                // A fixed 0 to 10 range on both axes gives the callout below a known coordinate
                // space.
                emptyChartArea.AxisX.IsLogarithmic = false;
                emptyChartArea.AxisX.Minimum = 0.0;
                emptyChartArea.AxisX.Maximum = 10.0;
                emptyChartArea.AxisY.Minimum = 0.0;
                emptyChartArea.AxisY.Maximum = 10.0;
                AnnotationCollection annotations = chartIoFunctions.Annotations;
                if (annotations != null)
                {
                    // IsSizeAlwaysRelative is false, so position and size are in axis units: the
                    // box spans X 4 to 7 and Y 3 to 7 inside the 0 to 10 area.
                    CalloutAnnotation calloutAnnotation = new CalloutAnnotation
                    {
                        AxisX = emptyChartArea.AxisX,
                        AxisY = emptyChartArea.AxisY,
                        IsSizeAlwaysRelative = false,
                        CalloutStyle = CalloutStyle.Rectangle,
                        BackColor = Color.WhiteSmoke,
                        Y = 3.0,
                        X = 4.0,
                        Height = 4.0,
                        Width = 3.0,
                        Text = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Common_NoDataToDisplay,
                        Alignment = ContentAlignment.MiddleCenter
                    };
                    annotations.Add(calloutAnnotation);
                }
                // All checkboxes are unchecked and hidden in both the control and its layout item.
                // Because _isUpdatingData is set, these changes do not reach the series caches.
                for (int k = 0; k < _frequencyCheckboxes.Count; k++)
                {
                    CheckEdit checkEdit = _frequencyCheckboxes.ElementAt(k);
                    checkEdit.Visible = false;
                    checkEdit.Checked = false;
                    _devExpressLayoutHelper.SetVisible(checkEdit, isVisible: false);
                }
            }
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
    /// Gets called when any of the frequency checkboxes is toggled.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    private void OnFrequencyVisibilityToggled(object sender, System.EventArgs e)
    {
        CheckEdit checkEdit;
        // Ignores changes made during an update, and also ignores checkboxes that have no Tag,
        // which are the ones never bound to a frequency.
        if (!_isUpdatingData && sender is CheckEdit && (checkEdit = sender as CheckEdit) != null && checkEdit.Name.StartsWith("checkFrequency") && checkEdit.Tag != null)
        {
            int frequency = 0;
            try
            {
                // The Tag holds the boxed frequency set by UpdateFrequencyCheckboxes; anything
                // else makes the handler do nothing.
                frequency = (int)checkEdit.Tag;
            }
            catch (InvalidCastException)
            {
                return;
            }
            // All four series of the frequency follow the checkbox together. A frequency missing
            // from a cache is skipped without error.
            Series validDpSeries = null;
            if (_validDpStimulusLevelSeriesCache.TryGetValue(frequency, out validDpSeries))
            {
                ToggleSeries(validDpSeries, checkEdit.Checked);
            }
            Series invalidDpSeries = null;
            if (_invalidDpStimulusLevelSeriesCache.TryGetValue(frequency, out invalidDpSeries))
            {
                ToggleSeries(invalidDpSeries, checkEdit.Checked);
            }
            Series validNoiseFloorSeries = null;
            if (_validNoiseFloorSeriesCache.TryGetValue(frequency, out validNoiseFloorSeries))
            {
                ToggleSeries(validNoiseFloorSeries, checkEdit.Checked);
            }
            Series invalidNoiseFloorSeries = null;
            if (_invalidNoiseFloorSeriesCache.TryGetValue(frequency, out invalidNoiseFloorSeries))
            {
                ToggleSeries(invalidNoiseFloorSeries, checkEdit.Checked);
            }
        }
    }

    /// <summary>
    /// <see cref="P:System.Windows.Forms.Control.Visible" /> changed event method.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    /// <remarks>
    /// This method clears the pending user hint when the control becomes visible.
    /// </remarks>
    private void OnVisibleChanged(object sender, System.EventArgs e)
    {
        // Only a transition to visible outside an update clears the message. A hint set while the
        // control is hidden therefore survives until it is shown.
        if (!_isUpdatingData && !string.IsNullOrEmpty(_userHintMessage) && base.Visible)
        {
            _userHintMessage = string.Empty;
        }
    }

    /// <summary>
    /// This method creates the IO function series.
    /// </summary>
    /// <exception cref="T:System.InvalidOperationException">Is raised if _ioFunctionValues is <b>NULL</b>.</exception>
    private void CreateIoFunctionSeries()
    {
        // Must run after UpdateDpIoFunctions has filled _ioFunctionValues; before any update the
        // list is null and this throws.
        if (_ioFunctionValues == null)
        {
            throw new InvalidOperationException("!(this._ioFunctionValues != null)");
        }
        _validDpStimulusLevelSeriesCache = new Dictionary<int, Series>();
        _invalidDpStimulusLevelSeriesCache = new Dictionary<int, Series>();
        _validNoiseFloorSeriesCache = new Dictionary<int, Series>();
        _invalidNoiseFloorSeriesCache = new Dictionary<int, Series>();
        // Groups come out in order of each frequency's first appearance in the samples, not
        // sorted. So the frequency limit below keeps the first eight frequencies met, not the
        // eight lowest.
        IEnumerable<IGrouping<int, DpSingleTestResult>> frequencyGroups = from io in _ioFunctionValues
                                                                          group io by io.Frequency2;
        int frequencyIndex = 0;
        foreach (IGrouping<int, DpSingleTestResult> frequencyGroup in frequencyGroups)
        {
            int frequency = frequencyGroup.Key;
            string userFriendlyFrequencyText = GetUserFriendlyFrequencyText(frequency);
            Color color;
            Series validSeries;
            Series invalidSeries;
            // A ninth distinct frequency stops series creation, so frequencies beyond the limit
            // are never charted. The hint is kept only when the control is hidden; otherwise it is
            // cleared and the method returns. Either way, the series already built for earlier
            // groups stay on the chart.
            if (frequencyIndex >= _maximumNumberOfSupportedFrequenciesInViewer)
            {
                int numberOfFrequencies = _ioFunctionValues.Select((DpSingleTestResult io) => io.Frequency2).Distinct()
                    .Count();
                _userHintMessage = string.Format(AppResources.DpIoFunctionsViewer_Error_TooManyFrequenciesInData, _maximumNumberOfSupportedFrequenciesInViewer, numberOfFrequencies);
                if (!base.Visible)
                {
                    break;
                }
                _userHintMessage = string.Empty;
                return;
            }
            color = Color.Yellow;
            // The colour comes from the per-frequency table, so a given frequency has the same
            // colour in every test.
            _frequencyColors.TryGetValue(frequency, out color);
            // Each frequency gets four series. Finished DP results form a solid line with large
            // crosses, and other DP results become small crosses. Finished noise results form a
            // dashed line, and other noise results become small circles.
            validSeries = new Series
            {
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
                ToolTip = string.Format(Resources.AppResources.DpIoFunctionsViewer_DpStimulusLevelSeries_Tooltip, userFriendlyFrequencyText),
                Color = color,
                MarkerStyle = MarkerStyle.Cross,
                MarkerColor = color,
                MarkerSize = 15,
                MarkerBorderWidth = 1
            };
            invalidSeries = new Series
            {
                ChartType = SeriesChartType.Point,
                BorderWidth = 2,
                Color = color,
                MarkerStyle = MarkerStyle.Cross,
                MarkerColor = color,
                MarkerSize = 7,
                MarkerBorderWidth = 1
            };
            // Keyed by frequency, so a frequency can only appear once in each cache. Grouping
            // guarantees this within one call.
            _validDpStimulusLevelSeriesCache.Add(frequency, validSeries);
            _invalidDpStimulusLevelSeriesCache.Add(frequency, invalidSeries);
            Series validNoiseSeries = new Series
            {
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
                BorderDashStyle = ChartDashStyle.Dash,
                Color = color
            };
            Series invalidNoiseSeries = new Series
            {
                ChartType = SeriesChartType.Point,
                Color = color,
                MarkerStyle = MarkerStyle.Circle,
                MarkerColor = color,
                MarkerSize = 7,
                MarkerBorderWidth = 1
            };
            _validNoiseFloorSeriesCache.Add(frequency, validNoiseSeries);
            _invalidNoiseFloorSeriesCache.Add(frequency, invalidNoiseSeries);
            // Points are sorted by stimulus level so that each line series joins its points from
            // the lowest level to the highest.
            foreach (DpSingleTestResult testResult in frequencyGroup.OrderBy((DpSingleTestResult tr) => tr.StimulusLevel2))
            {
                DataPoint dpDataPoint = new DataPoint(testResult.StimulusLevel2, testResult.Dpoae);
                DataPoint noiseDataPoint = new DataPoint(testResult.StimulusLevel2, testResult.Noise);
                // Only finished results go on the connected line. Every other result is
                // drawn as an isolated marker carrying a tooltip.
                if (testResult.TestResult == JalrovexTestResultDetail.Finished)
                {
                    validSeries.Points.Add(dpDataPoint);
                    validNoiseSeries.Points.Add(noiseDataPoint);
                    continue;
                }
                dpDataPoint.ToolTip = string.Format(Resources.AppResources.DpIoFunctionsViewer_InvalidDpStimulusLevel_MarkerTooltip, testResult.StimulusLevel2, userFriendlyFrequencyText);
                noiseDataPoint.ToolTip = string.Format(Resources.AppResources.DpIoFunctionsViewer_InvalidNoiseFloor_MarkerTooltip, testResult.StimulusLevel2, userFriendlyFrequencyText);
                invalidSeries.Points.Add(dpDataPoint);
                invalidNoiseSeries.Points.Add(noiseDataPoint);
            }
            if (chartIoFunctions.Series != null)
            {
                // Noise series are added first and DP series last, so the DP curves are drawn
                // above the noise floor.
                chartIoFunctions.Series.Add(invalidNoiseSeries);
                chartIoFunctions.Series.Add(validNoiseSeries);
                chartIoFunctions.Series.Add(invalidSeries);
                chartIoFunctions.Series.Add(validSeries);
            }
            frequencyIndex++;
        }
    }

    /// <summary>
    /// This method updates the frequency checkboxes based on the series collections.
    /// </summary>
    /// <exception cref="T:System.InvalidOperationException">
    /// Is raised if _validDpStimulusLevelSeriesCache is <b>NULL</b>.
    /// </exception>
    private void UpdateFrequencyCheckboxes()
    {
        // Must follow CreateIoFunctionSeries in the same update, because the checkboxes are bound
        // to that call's cache.
        if (_validDpStimulusLevelSeriesCache == null)
        {
            throw new InvalidOperationException("!(_validDpStimulusLevelSeriesCache != null)");
        }
        int checkboxIndex = 0;
        // Frequencies are bound in ascending order. For example, data for 2000, 1000 and 4000 Hz
        // gives checkboxes 1 to 3 showing 1 kHz, 2 kHz and 4 kHz, and the remaining five are
        // hidden.
        foreach (KeyValuePair<int, Series> seriesEntry in from d in _validDpStimulusLevelSeriesCache
                                                          orderby d.Key
                                                          select d)
        {
            if (checkboxIndex >= _maximumNumberOfSupportedFrequenciesInViewer)
            {
                break;
            }
            CheckEdit checkEdit = _frequencyCheckboxes.ElementAt(checkboxIndex);
            // Both the layout item and the editor are made visible; the layout helper call keeps
            // the layout control's item in step with the editor.
            _devExpressLayoutHelper.SetVisible(checkEdit, isVisible: true);
            checkEdit.Visible = true;
            int frequency = seriesEntry.Key;
            Series series = seriesEntry.Value;
            checkEdit.Text = GetUserFriendlyFrequencyText(frequency);
            // The Tag is how OnFrequencyVisibilityToggled maps this checkbox back to its cached
            // series.
            checkEdit.Tag = frequency;
            // Checking here does not toggle anything, since _isUpdatingData is set and the series
            // were already added by CreateIoFunctionSeries.
            checkEdit.Checked = true;
            // Uses the frequency's series colour as the text colour, so each checkbox doubles as a
            // legend entry.
            checkEdit.ForeColor = series.Color;
            checkboxIndex++;
        }
        // Checkboxes past the last bound frequency are hidden and unchecked, so boxes left over
        // from an earlier test with more frequencies disappear.
        for (int i = checkboxIndex; i < _frequencyCheckboxes.Count; i++)
        {
            CheckEdit unusedCheckEdit = _frequencyCheckboxes.ElementAt(i);
            unusedCheckEdit.Visible = false;
            unusedCheckEdit.Checked = false;
            _devExpressLayoutHelper.SetVisible(unusedCheckEdit, isVisible: false);
        }
    }

    /// <summary>
    /// This method toggles the visibility of a series.
    /// </summary>
    /// <param name="series">The series.</param>
    /// <param name="isVisible">A flag indicating if the series should be visible.</param>
    private void ToggleSeries(Series series, bool isVisible)
    {
        // A null series is ignored.
        if (series == null)
        {
            return;
        }
        if (isVisible)
        {
            // Adding or removing only when the series' presence differs from the requested state
            // makes repeated toggles harmless: a series is never added twice or removed when
            // absent.
            if (chartIoFunctions.Series.FindByName(series.Name) == null)
            {
                chartIoFunctions.Series.Add(series);
            }
        }
        else if (chartIoFunctions.Series.FindByName(series.Name) != null)
        {
            chartIoFunctions.Series.Remove(series);
        }
    }

    /// <summary>
    /// Gets a user friendly level text for an axis.
    /// </summary>
    /// <param name="level">The level.</param>
    /// <returns>
    /// The formatted level value.
    /// </returns>
    private static string GetUserFriendlyLevelTextForAxis(int level)
    {
        // Values at or beyond ±30 get an empty label, which blanks the text at both ends of the
        // axis.
        if (level >= MaxStimulusLevel || level <= MinStimulusLevel)
        {
            return string.Empty;
        }
        return $"{level}";
    }

    /// <summary>
    /// Gets a user friendly frequency text.
    /// </summary>
    /// <param name="frequency">The frequency.</param>
    /// <returns>The formatted frequency text.</returns>
    private static string GetUserFriendlyFrequencyText(int frequency)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // Frequencies from 1000 Hz upward are shown in kHz rounded to one decimal. For example,
        // 1500 gives 1.5, and 1250 gives 1.2 because Math.Round rounds a midpoint to the even
        // digit by default. Lower values use the Hz format unchanged.
        if (frequency >= 1000)
        {
            double frequencyInKhz = System.Math.Round(frequency / 1000f, 1);
            stringBuilder.AppendFormat(AppResources.DpIoFunctionsViewer_FrequencyDisplay_Khz, frequencyInKhz);
        }
        else
        {
            stringBuilder.AppendFormat(AppResources.DpIoFunctionsViewer_FrequencyDisplay_Hz, frequency);
        }
        return stringBuilder.ToString();
    }
}
