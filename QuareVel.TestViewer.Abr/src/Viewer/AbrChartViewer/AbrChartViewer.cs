/*
 * Shows the ABR traces of one test in a chart and lets the user drag a whole trace up or down,
 * drag Jewett markers along the time axis, and toggle or highlight traces with the right button.
 * Rendering is driven only by the view model: its PropertyChanged notifications rebuild the chart
 * area, the axes, the scaling series, the norm areas, the trace series and the Y-axis labels from
 * the view model's trace dictionaries. The mouse handlers are attached only when the test allows
 * Jewett movement and the user may modify tests. Mouse down starts either a relocation (a trace
 * label was hit) or a Jewett drag (a marker point was hit). Mouse move edits the chart series in
 * place, and mouse up commits the result through view-model commands. Relocation state is kept in
 * the _relocating fields, and Jewett drag state in a JewettMoveInformation instance.
 */
using DevExpress.XtraLayout.Utils;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.TestViewer.Abr.Helper;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.UserInterface.WindowsForms.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using static DevExpress.Utils.MouseButtonsExtentions;

using Axis = System.Windows.Forms.DataVisualization.Charting.Axis;
using Color = System.Drawing.Color;

namespace QuareVel.TestViewer.Abr.Viewer.AbrChartViewer;

/// <summary>
/// Viewer for the ABR charts.
/// </summary>
// ReSharper disable once UnusedType.Global
public class AbrChartViewer : UserControl
{
    /// <summary>
    /// One logger shared by all instances. It records failures while starting a Jewett drag, while
    /// toggling a marker and while building the chart series.
    /// </summary>
    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

    /// <summary>
    /// Source of the traces, axis ranges, texts and commands. It is left unset by the internal
    /// constructor, which is why several handlers check it for null.
    /// </summary>
    private readonly AbrViewModel _viewModel;
    private readonly IVerifyAccessPermissionService _accessPermissionVerificationService;
    private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;

    /// <summary>
    /// Name of the single chart area that InitializeChart creates. AddChartSeries looks the area up
    /// by this name, so both must use the same value or no series are added.
    /// </summary>
    private readonly string _abrChartAreaName = "ChartArea1";
    /// <summary>
    /// Pairs of (key in a trace's NormAreaSeries dictionary, wave number): key 0 is wave 1, key 1
    /// is wave 3, key 2 is wave 5. AddChartSeries fetches the series by the key and asks for
    /// visibility and selection by the wave number.
    /// </summary>
    private readonly List<Tuple<int, int>> _waveNumbers = new()
        { new Tuple<int, int>(0, 1), new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 5) };

    /// <summary>
    /// True only while OnViewModelPropertyChanged runs. It is reset in a finally block, so an
    /// exception in an update does not leave it set.
    /// </summary>
    private bool _processViewModelChanges;

    // relocating
    private bool _isAbrTraceRelocating;
    /// <summary>
    /// Trace being dragged vertically. It is set on a left press over its Y-axis label and cleared
    /// on the left release.
    /// </summary>
    private UiAbrTrace _relocatingUiAbrTrace;
    /// <summary>
    /// Label currently shown on the Y axis for the dragged trace. Every accepted move replaces the
    /// label with a new CustomLabel, so this field must follow the newest instance or the next
    /// removal by tag would target a stale one.
    /// </summary>
    private CustomLabel _relocatingAbrTraceLabel;
    /// <summary>
    /// Y value, in axis units, under the pointer at the press. Every later pointer position is
    /// measured against it.
    /// </summary>
    private double _relocatingStartY;
    /// <summary>
    /// Holds startY minus the pointer Y of the last accepted move, which is the negative of the
    /// total shift applied so far. It starts at 0 for each drag.
    /// </summary>
    private double _relocatingStartDifference;
    /// <summary>
    /// Highest Y value of the dragged trace after the last shift. Upward moves are rejected once
    /// this plus the delta would reach the axis maximum.
    /// </summary>
    private double? _relocatingAbrTracesMaxY;
    /// <summary>
    /// Lowest Y value of the dragged trace after the last shift. Downward moves are rejected once
    /// this plus the delta would reach the axis minimum.
    /// </summary>
    private double? _relocatingAbrTracesMinY;

    // Jewett
    private const double MinimalJewettDistance = 10;
    /// <summary>
    /// Non-null only while a Jewett marker drag is in progress. It is created on a left press on a
    /// marker, read on every mouse move and cleared on the left release.
    /// </summary>
    private JewettMoveInformation _jewettMoveInfo;

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraLayout.LayoutControl _layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraEditors.LabelControl _labelHeader;
    private DevExpress.XtraLayout.LayoutControlItem _layoutHeaderText;
    private DevExpress.XtraEditors.PictureEdit _picutureEditRightEar;
    private DevExpress.XtraLayout.LayoutControlItem _layoutPicutreEditRightEar;
    private DevExpress.XtraEditors.PictureEdit _pictureEditLeftEar;
    private DevExpress.XtraLayout.LayoutControlItem _layoutPictureEditLeftEar;
    private DevExpress.XtraEditors.LabelControl _labelStatusLine;
    private DevExpress.XtraLayout.LayoutControlItem _layoutNormAreaInfo;
    private System.Windows.Forms.DataVisualization.Charting.Chart _abrChart;
    private DevExpress.XtraLayout.LayoutControlItem _layoutAbrChart;

    /// <summary>
    /// Builds the controls and registers the chart images. It also sets the two ear pictures and
    /// gives both of them the same empty context menu. The view model and the services stay unset
    /// here; the public constructor fills them in after this has run.
    /// </summary>
    internal AbrChartViewer()
    {
        this.InitializeComponent();
        
        var abrChartImageProviderService = new AbrChartImageProviderService();
        // Runs once per instance, before UpdateAbrTraces adds any series to the chart.
        abrChartImageProviderService.AddResourceImages(this._abrChart);

        this._picutureEditRightEar.Image = AppResources.Right_Ear;
        this._pictureEditLeftEar.Image = AppResources.Left_Ear;

        // disable right click on image
        var contextMenu = new ContextMenu();

        // The same empty menu instance is shared by both pictures.
        this._picutureEditRightEar.Properties.ContextMenu = contextMenu;
        this._pictureEditLeftEar.Properties.ContextMenu = contextMenu;
    }

    /// <summary>
    /// Initializes a new <see cref="AbrChartViewer"/> instance from the viewmodel, service and the layout helper.
    /// </summary>
    /// <param name="viewModel">Viewmodel containing the data to be displayed.</param>
    /// <param name="accessPermissionVerificationService">Service to verify access permission for this <see cref="AbrChartViewer"/>.</param>
    /// <param name="devExpressLayoutHelper">Helper class to configure layout.</param>
    public AbrChartViewer([NotNull] AbrViewModel viewModel,
        [NotNull] IVerifyAccessPermissionService accessPermissionVerificationService,
        [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
        : this()
    {
        // These checks run only after this() has already created all the controls.
        if (viewModel is null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        if (accessPermissionVerificationService is null)
        {
            throw new ArgumentNullException(nameof(accessPermissionVerificationService));
        }

        if (devExpressLayoutHelper is null)
        {
            throw new ArgumentNullException(nameof(devExpressLayoutHelper));
        }

        this._viewModel = viewModel;
        this._accessPermissionVerificationService = accessPermissionVerificationService;
        this._devExpressLayoutHelper = devExpressLayoutHelper;

        // Nothing is drawn until the view model raises a notification, because this handler is the
        // only path that fills the chart.
        this._viewModel.PropertyChanged += this.OnViewModelPropertyChanged;
    }


    /// <summary>
    /// Maps each changed view-model property to an update. A new test entity updates the header,
    /// the ear pictures and the mouse handlers. Traces, sort option and scaling factor rebuild the
    /// whole chart. A new norm area set updates the status line and then rebuilds. The highlighted
    /// number changes the border widths, and the wave selection flags redraw. Property names not
    /// listed here are ignored.
    /// </summary>
    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // A null view model happens only for an instance made by the internal constructor alone.
        if (e is null || this._viewModel is null)
        {
            return;
        }

        this._processViewModelChanges = true;

        try
        {
            switch (e.PropertyName)
            {
                case nameof(this._viewModel.AbrTestEntity):
                    this.InvokeIfRequired(this.UpdateAbrTestInformation);
                    break;
                case nameof(this._viewModel.UiAbrTraces):
                    this.InvokeIfRequired(this.UpdateAbrTraces);
                    break;
                case nameof(this._viewModel.AbrTraceSortOption):
                    this.InvokeIfRequired(this.UpdateAbrTraces);
                    break;
                case nameof(this._viewModel.ScalingFactor):
                    this.InvokeIfRequired(this.UpdateAbrTraces);
                    break;
                case nameof(this._viewModel.SelectedNormAreaSet):
                    this.InvokeIfRequired(this.UpdateNormAreaSetInformation);
                    break;
                case nameof(this._viewModel.HighlightedAbrTraceNumber):
                    this.InvokeIfRequired(this.HighlightAbrTraceSeries);
                    break;
                case nameof(this._viewModel.IsNormAreaWave1Selected):
                case nameof(this._viewModel.IsNormAreaWave3Selected):
                case nameof(this._viewModel.IsNormAreaWave5Selected):
                    // These three flags cause only a Refresh of the existing chart, not a rebuild
                    // through UpdateAbrTraces.
                    this.InvokeIfRequired(() => { this._abrChart?.Refresh(); });
                    break;
            }
        }
        finally
        {
            this._processViewModelChanges = false;
        }
    }

    /// <summary>
    /// The left button either starts a relocation, when no data point is hit but a trace label is,
    /// or starts a Jewett drag, when a marker point is hit. The right button over empty chart space
    /// highlights the trace whose Y-axis label is under the pointer. A left press while a Jewett
    /// drag is active is ignored.
    /// </summary>
    private void OnAbrChartMouseDown(object sender, MouseEventArgs e)
    {
        // With the DataPoint filter, ChartElementType.Nothing means no data point lies under the
        // pointer. The code below uses that to choose between the label branch and the marker
        // branch.
        HitTestResult hitPointResult = this._abrChart.HitTest(e.X, e.Y, ChartElementType.DataPoint);
        if (hitPointResult is null)
        {
            return;
        }

        if (e.Button.IsLeft())
        {
            if (this._jewettMoveInfo != null)
            {
                // pressing left mouse button while using right button --> stop moving jewett
                return;
            }

            if (hitPointResult.ChartElementType == ChartElementType.Nothing)
            {
                // no data point was hit, check for the label of an ABR trace

                this._abrChart.Capture = false;
                // Any earlier relocation state is cleared before the label test. A press that
                // misses every label then leaves no stale relocation behind.
                this._isAbrTraceRelocating = false;
                this._relocatingUiAbrTrace = null;
                this._relocatingAbrTraceLabel = null;

                HitTestResult hitCustomLabelResult = this._abrChart.HitTest(e.X, e.Y, ChartElementType.AxisLabels);

                if (hitCustomLabelResult is null)
                {
                    return;
                }

                // Only labels whose Tag is a UiAbrTrace start a relocation. These are the labels
                // AddChartSeries takes from each trace; the empty dummy label has no such tag.
                var axisLabel = hitCustomLabelResult.Object as CustomLabel;

                if (axisLabel?.Tag is not UiAbrTrace uiAbrTrace)
                {
                    return;
                }

                // The command runs before the relocation starts. If it cannot run, the press is
                // ignored and no relocation begins.
                if (this._viewModel?.CreateNewCustomViewCommand?.CanExecute(null) == true)
                {
                    this._viewModel.CreateNewCustomViewCommand.Execute(null);
                }
                else
                {
                    return;
                }

                // Y value in axis units. With the start difference reset to 0, the first mouse
                // move shifts the trace by the full distance from here.
                this._relocatingStartY = this._abrChart.ChartAreas[0].AxisY.PixelPositionToValue(e.Y);
                this._relocatingStartDifference = 0;

                this._relocatingUiAbrTrace = uiAbrTrace;
                // Starting extents of the trace. MouseMove compares them, plus each delta, against
                // the axis range.
                this._relocatingAbrTracesMaxY = uiAbrTrace.AbrTraceSeries.Points.Max(p => p.YValues[0]);
                this._relocatingAbrTracesMinY = uiAbrTrace.AbrTraceSeries.Points.Min(p => p.YValues[0]);
                this._relocatingAbrTraceLabel = axisLabel;
                this._isAbrTraceRelocating = true;
            }
            else
            {
                // jewett moved
                try
                {
                    // Gives the marker's position within the trace's JewettMarkerIndices, or -1
                    // when the clicked point is not a marker.
                    int hitMarkerNumber = this.FindJewett(hitPointResult, out UiAbrTrace uiAbrTrace);
                    if (hitMarkerNumber < 0)
                    {
                        return;
                    }

                    if (!IsJewettChangingAllowed(uiAbrTrace))
                    {
                        // moving jewett borders not allowed
                        return;
                    }

                    Series selectedSeries = uiAbrTrace.AbrTraceSeries;
                    int[] currentJewettIndices = uiAbrTrace.JewettMarkerIndices;
                    // Marker positions are the X values of the series points at the marker
                    // indices. For indices [12, 45, 80], they are the X values of points 12, 45
                    // and 80.
                    double[] currentJewettPositions = new double[currentJewettIndices.Length];
                    for (int i = 0; i < currentJewettIndices.Length; i++)
                    {
                        currentJewettPositions[i] = selectedSeries.Points[currentJewettIndices[i]].XValue;
                    }

                    JewettMarkerMode markerMode = uiAbrTrace.MarkerMode;

                    // the minimum for all of this attempts to normalize ABR1 and ABR-C/E
                    // ABR1 --> min = leftmost datapoint
                    // ABR-S/C/E --> min = 0
                    double leftBound = markerMode == JewettMarkerMode.ECochG
                        ? selectedSeries.Points[0].XValue
                        : 0;

                    // The selected trace's indices and flags are cloned, so the drag edits copies
                    // until mouse up passes them to SetJewettsCommand. Both bounds go through the
                    // same conversion that MouseMove applies to the pointer, so they are compared
                    // in the same units. The right bound is the smaller of the axis maximum and
                    // the last point's X: with an axis maximum of 240 and a last X of 300, it is
                    // 240.
                    this._jewettMoveInfo = new JewettMoveInformation
                    {
                        SelectedMarker = hitMarkerNumber,
                        UiTrace = uiAbrTrace,
                        SelectedSeries = selectedSeries,
                        CurrentJewettIndices = (int[])currentJewettIndices.Clone(),
                        CurrentJewettPositions = currentJewettPositions,
                        CurrentJewettFlags = (JewettMarkerState[])uiAbrTrace.AbrTraceJewettValidFlags.Clone(),
                        LeftBoundForMoves = AbrQuickTestHelper.ConvertXValueToXValueWithJewett(leftBound),
                        RightBoundForMoves = AbrQuickTestHelper.ConvertXValueToXValueWithJewett(
                            Math.Min(
                                this._abrChart.ChartAreas[0].AxisX.Maximum,
                                selectedSeries.Points[selectedSeries.Points.Count - 1].XValue)),
                        MarkerMode = markerMode,
                        HasMouseMoved = false
                    };

                    // In ECochG mode every other trace's series and flag array is kept, keyed like
                    // UiAbrTraces. The flag arrays are stored as the traces' own instances, not
                    // copies. Flag changes during the drag therefore apply to those traces
                    // directly.
                    if (markerMode == JewettMarkerMode.ECochG)
                    {
                        // Add data for other series to "OtherSeries" and "OtherValidities".
                        // They should move together when one is moved.

                        var otherSeries = new Dictionary<int, Series>();
                        var otherValidities = new Dictionary<int, JewettMarkerState[]>();

                        var uiAbrTraces = this._viewModel.UiAbrTraces;

                        if (uiAbrTraces != null)
                        {
                            foreach (KeyValuePair<int, UiAbrTrace> trace in uiAbrTraces)
                            {
                                int traceNumber = trace.Key;
                                UiAbrTrace otherUiTrace = trace.Value;
                                if (otherUiTrace != null && otherUiTrace.TraceNumber != uiAbrTrace.TraceNumber)
                                {
                                    otherSeries[traceNumber] = otherUiTrace.AbrTraceSeries;
                                    otherValidities[traceNumber] = otherUiTrace.AbrTraceJewettValidFlags;
                                }
                            }
                        }

                        this._jewettMoveInfo.OtherSeries = otherSeries;
                        this._jewettMoveInfo.OtherValidities = otherValidities;
                    }

                    // Shows that a drag is active. OnAbrChartMouseUp sets the cursor back to
                    // Default.
                    this.Cursor = Cursors.Hand;
                }
                catch (Exception exception)
                {
                    // Any failure while preparing is logged and the press is treated as ignored.
                    // If the failure happened before the assignment, _jewettMoveInfo stays null
                    // and no drag starts.
                    Logger.Error(exception, "Error while getting DataPoint to Move");
                }
            }
        }
        else if (e.Button.IsRight() && hitPointResult.ChartElementType == ChartElementType.Nothing)
        {
            // The right button acts only on axis labels. A right click on a data point is handled
            // by OnJewettMarkerClicked instead.
            HitTestResult hitCustomLabelResult = this._abrChart.HitTest(e.X, e.Y, ChartElementType.AxisLabels);

            if (hitCustomLabelResult is null)
            {
                return;
            }

            var axisLabel = hitCustomLabelResult.Object as CustomLabel;

            if (axisLabel?.Tag is UiAbrTrace uiAbrTrace == false)
            {
                return;
            }

            // Highlighting is passed to the view model by trace number. The border changes happen
            // later in HighlightAbrTraceSeries, when HighlightedAbrTraceNumber is reported as
            // changed.
            if (this._viewModel.ChangeHighlightedAbrTraceNumberCommand.CanExecute(uiAbrTrace.TraceNumber))
            {
                this._viewModel.ChangeHighlightedAbrTraceNumberCommand.Execute(uiAbrTrace.TraceNumber);
            }
        }
    }

    /// <summary>
    /// In E-ABR and C-ABR (but not in ABR1!), the user is currently not allowed to move Jewett markers in the three modes used for C-ABR.
    /// In the BC mode, moving Jewett markers _is_ allowed.
    /// </summary>
    private static bool IsJewettChangingAllowed(UiAbrTrace trace)
    {
        JewettMarkerMode markerMode = trace.MarkerMode;
        int rateMode = trace.StimulusLevel;

        // Returns false for NoMarkers, and for ECochG unless StimulusLevel is 2. Every other mode
        // is allowed. For example, ECochG with StimulusLevel 0 gives false, while Abr with any
        // level gives true.
        return markerMode != JewettMarkerMode.NoMarkers
               && (markerMode != JewettMarkerMode.ECochG || rateMode == 2);
    }

    /// <summary>
    /// Matches the clicked series against the series of each trace in UiAbrTraces, then looks up
    /// the clicked point index among that trace's marker indices. Only an exact point hit counts.
    /// With marker indices [12, 45, 80], clicking point 45 returns 1 and clicking point 46 returns
    /// -1. The out trace may be set even when -1 is returned.
    /// </summary>
    private int FindJewett(HitTestResult hitPointResult, out UiAbrTrace uiAbrTrace)
    {
        int foundMarkerNumber = -1;
        uiAbrTrace = null;
        if (hitPointResult != null && hitPointResult.PointIndex >= 0)
        {
            Series clickedSeries = hitPointResult.Series;

            if (clickedSeries?.Points != null && clickedSeries.Points.Any())
            {
                uiAbrTrace = this._viewModel?.UiAbrTraces.Values
                    .FirstOrDefault(uat => uat.AbrTraceSeries.Equals(clickedSeries));

                int[] jewettPositions = uiAbrTrace?.JewettMarkerIndices;

                if (jewettPositions?.Length > 0)
                {
                    foundMarkerNumber = Array.IndexOf(jewettPositions, hitPointResult.PointIndex);
                }
            }
        }

        return foundMarkerNumber;
    }

    /// <summary>
    /// Only the left button ends a drag. A relocation ends by clearing its state and running
    /// MoveAbrTraceCommand; the new Y positions are already stored in the trace's
    /// YPositionTemporary by TryMoveSeriesList. A Jewett drag ends by clearing its state first,
    /// then committing only if the mouse actually moved.
    /// </summary>
    private void OnAbrChartMouseUp(object sender, MouseEventArgs e)
    {
        if (e.Button.IsLeft())
        {
            if (this._isAbrTraceRelocating && this._relocatingUiAbrTrace != null)
            {
                // Capture was set to false when the relocation started; it is set back to true
                // here.
                this._abrChart.Capture = true;
                this._isAbrTraceRelocating = false;
                this._relocatingAbrTracesMaxY = null;
                this._relocatingAbrTracesMinY = null;
                this._relocatingAbrTraceLabel = null;
                this._relocatingUiAbrTrace = null;
                this._viewModel?.MoveAbrTraceCommand.Execute(null);
                return;
            }

            JewettMoveInformation jewettMoveInfo = this._jewettMoveInfo;
            if (jewettMoveInfo is null)
            {
                return;
            }

            this.Cursor = Cursors.Default;
            this._jewettMoveInfo = null;
            if (jewettMoveInfo.HasMouseMoved == false)
            {
                // jewett has not been moved --> can be deleted
                return;
            }

            // The parameter holds the trace number, the final marker indices, the edited flags and
            // the other traces' flag arrays. The last one is null outside ECochG mode, because
            // only that mode fills it.
            var parameter = new Tuple<int, int[], JewettMarkerState[], Dictionary<int, JewettMarkerState[]>>(
                jewettMoveInfo.UiTrace.TraceNumber,
                jewettMoveInfo.CurrentJewettIndices,
                jewettMoveInfo.CurrentJewettFlags,
                jewettMoveInfo.OtherValidities);

            this._viewModel?.SetJewettsCommand.Execute(parameter);
        }
    }

    /// <summary>
    /// Has two modes. During a relocation, it shifts the trace, its norm areas and its label
    /// vertically by the distance since the last accepted move. Otherwise it moves the crosshair
    /// cursors and, if a Jewett drag is active, recomputes the marker positions for the pointer X
    /// and redraws the markers of the selected trace, and in ECochG mode of all other traces as
    /// well.
    /// </summary>
    private void OnAbrChartMouseMove(object sender, MouseEventArgs e)
    {
        ChartArea chartArea = this._abrChart.ChartAreas[0];

        if (this._isAbrTraceRelocating && this._relocatingUiAbrTrace != null)
        {
            double currentYValue;
            try
            {
                currentYValue = chartArea.AxisY.PixelPositionToValue(e.Y);
            }
            catch (ArgumentException)
            {
                // If mouse is moved outside the chart, it throws an exception. Don't do anything in that case.
                return;
            }

            // newDifference is the part of the pointer's movement not yet applied. Start Y 50,
            // pointer at 55: d = -5, newDifference = 5. Pointer then at 57: d = -7, newDifference
            // = -5 - (-7) = 2, so the total shift is 7.
            double lastDifference = this._relocatingStartDifference;
            double d = this._relocatingStartY - currentYValue;
            double newDifference = lastDifference - d;

            bool isMoveAllowed = false;

            // An upward shift is allowed if the new top stays below the axis maximum; a downward
            // shift if the new bottom stays above the axis minimum. With Y axis 0..100, top 95 and
            // newDifference 6, the top would be 101, so the move is rejected and the trace stays
            // where it is.
            if (newDifference > 0)
            {
                // The result is null if the extent fields were cleared, and a null result leaves
                // the move disallowed.
                double? max = this._relocatingAbrTracesMaxY + newDifference;
                if (max is not null)
                {
                    isMoveAllowed = chartArea.AxisY.Maximum > max;
                }
            }

            if (!isMoveAllowed && newDifference < 0)
            {
                double? min = this._relocatingAbrTracesMinY + newDifference;
                isMoveAllowed = chartArea.AxisY.Minimum < min;
            }

            if (isMoveAllowed)
            {
                this.TryMoveSeriesList(this._relocatingUiAbrTrace.AbrTraceSeries, newDifference);
                this.TryMoveNormAreas(this._relocatingUiAbrTrace.NormAreaSeries, newDifference);

                if (this.TryMoveYAxisLabel(this._relocatingAbrTraceLabel, newDifference, out CustomLabel newLabel))
                {
                    this._relocatingAbrTraceLabel = newLabel;
                }

                // Stores d, not newDifference. The next move's delta then counts only what has not
                // been applied yet. After a rejected move nothing is stored, so the rejected
                // distance is included in the next delta.
                this._relocatingStartDifference = d;
                this._abrChart.Refresh();
            }

            return;
        }

        // The crosshair follows the pointer whenever no relocation is running, even when no marker
        // is being dragged.
        chartArea.CursorX.SetCursorPixelPosition(new Point(e.X, e.Y), false);
        chartArea.CursorY.SetCursorPixelPosition(new Point(e.X, e.Y), false);

        JewettMoveInformation moveInfo = this._jewettMoveInfo;

        if (moveInfo is null)
        {
            return;
        }

        // The pointer is clamped to the axis range first, so dragging past the chart edges pins
        // the marker to the nearest end instead of failing the conversion.
        double moveX = GetValueFromPixelPosition(chartArea.AxisX, e.X);
        moveX = RestrictToBounds(moveX, moveInfo.LeftBoundForMoves, moveInfo.RightBoundForMoves);
        // correction of pointer offset (because an AxisLabel is displayed instead of the marker)        
        moveX = AbrQuickTestHelper.ConvertXValueToXValueWithJewett(moveX);

        // The value is converted after being restricted, then checked again against the bounds,
        // which use the same converted units. A value that ends up outside them skips this move.
        if (moveX < moveInfo.LeftBoundForMoves || moveX > moveInfo.RightBoundForMoves)
        {
            return;
        }

        // if the sweep count is > 1024 (it usually is), the sweeps must be plotted @ the right X-pos. the trick is to make X = X - pStart, i.e. X-pos = index 
        int pStart = this._viewModel.AbrTestEntity.PlotStart.GetValueOrDefault();
        // Example: moveX 300 with PlotStart 100 gives 200. TryToMoveJewett then uses that as a
        // point index into the selected series.
        double valueForClosestPoint = moveX - pStart;

        // No redraw happens when the position is unchanged or the move is blocked by a
        // neighbouring marker or a bound.
        if (!TryToMoveJewett(moveInfo, valueForClosestPoint, out double[] jewettPositions) || jewettPositions == null)
        {
            // result is invalid
            return;
        }

        // update only when necessary
        int[] jewettIndices = TransferPositionsToIndices(jewettPositions, pStart);

        int[] oldIndices = moveInfo.CurrentJewettIndices;
        JewettMarkerState[] currentFlags = moveInfo.CurrentJewettFlags;
        JewettMarkerMode markerMode = moveInfo.MarkerMode;

        // Flags of markers whose index changed become Inactive before drawing. Markers that did
        // not move keep their state.
        InactivateMovingFlags(currentFlags, oldIndices, jewettIndices);
        AbrChartDataProviderService.SetJewettMarkers(moveInfo.SelectedSeries, jewettIndices, currentFlags, markerMode,
            showInvalid: true, oldIndices);

        // move other traces' Jewett markers
        if (markerMode == JewettMarkerMode.ECochG)
        {
            // In ECochG mode, every other trace gets the same new indices. Its flags are
            // inactivated by comparing against the selected trace's old indices, so all traces
            // change together.
            foreach (int traceNumber in moveInfo.OtherSeries.Keys)
            {
                Series series = moveInfo.OtherSeries[traceNumber];
                currentFlags = moveInfo.OtherValidities[traceNumber];
                InactivateMovingFlags(currentFlags, oldIndices, jewettIndices);
                AbrChartDataProviderService.SetJewettMarkers(series, jewettIndices, currentFlags, markerMode,
                    showInvalid: true, oldIndices);
            }
        }

        // Stored for the next move and for the commit on mouse up. HasMouseMoved makes mouse up
        // send SetJewettsCommand instead of doing nothing.
        moveInfo.CurrentJewettIndices = jewettIndices;
        moveInfo.CurrentJewettPositions = jewettPositions;
        moveInfo.HasMouseMoved = true;
    }

    /// <summary>
    /// Clamps the pixel between the pixel positions of the axis minimum and maximum, then converts
    /// it back to an axis value. With axis 0..240 drawn at pixels 50..550, pointer pixel 600
    /// becomes 550 and returns 240.
    /// </summary>
    private static double GetValueFromPixelPosition(Axis axis, int pixelPosition)
    {
        double min = axis.ValueToPixelPosition(axis.Minimum);
        double max = axis.ValueToPixelPosition(axis.Maximum);

        double boundPosition = Math.Max(min, Math.Min(pixelPosition, max));

        return axis.PixelPositionToValue(boundPosition);
    }

    /// <summary>
    /// Each X position is converted to milliseconds and then to a series index with the plot start
    /// offset. The output keeps the length and order of the input.
    /// </summary>
    private static int[] TransferPositionsToIndices(double[] jewettPositions, int pStart)
    {
        var indices = new int[jewettPositions.Length];
        for (int index = 0; index < jewettPositions.Length; index++)
        {
            double xValue = jewettPositions[index];
            int calculatedJewettMs = AbrQuickTestHelper.ConvertXValueToJewettMs(xValue);
            indices[index] = AbrQuickTestHelper.ConvertJewettMsToSeriesIndex(calculatedJewettMs, pStart);
        }

        return indices;
    }

    /// <summary>
    /// Marks, in place, each marker whose index changed as Inactive. With current indices [10, 40,
    /// 90] and new indices [10, 52, 90], only flag 1 changes. The loop runs over newIndices, so
    /// currentIndices and currentFlags need at least that many entries.
    /// </summary>
    private static void InactivateMovingFlags(JewettMarkerState[] currentFlags, int[] currentIndices,
        int[] newIndices)
    {
        for (int index = 0; index < newIndices.Length; index++)
        {
            if (newIndices[index] != currentIndices[index])
            {
                currentFlags[index] = JewettMarkerState.Inactive;
            }
        }
    }

    /// <summary>
    /// A right click on a marker point toggles that marker through ToggleJewettCommand, using the
    /// (trace number, marker position) pair. It is subject to the same mode rule as dragging. The
    /// right-button branch of OnAbrChartMouseDown acts only when no data point is hit, so the two
    /// handlers do not both act on the same click.
    /// </summary>
    private void OnJewettMarkerClicked(object sender, MouseEventArgs e)
    {
        if (!e.Button.IsRight())
        {
            return;
        }

        HitTestResult hitPointResult = this._abrChart.HitTest(e.X, e.Y, ChartElementType.DataPoint);
        try
        {
            int hitMarkerNumber = this.FindJewett(hitPointResult, out UiAbrTrace uiAbrTrace);
            if (hitMarkerNumber < 0)
            {
                return;
            }

            if (!IsJewettChangingAllowed(uiAbrTrace))
            {
                // toggling jewett borders is not allowed
                return;
            }

            var parameter = new Tuple<int, int>(uiAbrTrace.TraceNumber, hitMarkerNumber);
            if (this._viewModel.ToggleJewettCommand.CanExecute(parameter))
            {
                this._viewModel.ToggleJewettCommand.Execute(parameter);
            }
        }
        catch (SystemException exception)
        {
            // Only SystemException and its subtypes are caught and logged here.
            Logger.Error(exception, "Error while toggling jewett");
        }
    }

    /// <summary>
    /// Moves a <see cref="CustomLabel"/> of an <see cref="Axis"/>.
    /// Does not modify the <see cref="UiData.UiAbrTrace"/> entity here.
    /// </summary>
    /// <param name="relocatingLabel">The label to be moved.</param>
    /// <param name="relocatingDelta">The value to move the label.</param>
    /// <param name="newLabel">The transformed label.</param>
    /// <returns>The label has been moved successfully </returns>
    private bool TryMoveYAxisLabel(CustomLabel relocatingLabel, double relocatingDelta, out CustomLabel newLabel)
    {
        // Both ends of the label range shift by the same delta. From 40 and To 50 with a delta of
        // 3 become 43 and 53, and the text and tag are copied.
        double relocatedFrom = relocatingLabel.FromPosition + relocatingDelta;
        double relocatedTo = relocatingLabel.ToPosition + relocatingDelta;
        newLabel =
            new CustomLabel(relocatedFrom, relocatedTo,
                relocatingLabel.Text, 0, LabelMarkStyle.LineSideMark,
                GridTickTypes.All)
            { Tag = relocatingLabel.Tag };

        // The new label is added only if the old one was found and removed. Otherwise the axis is
        // left unchanged and false is returned.
        if (this.TryRemoveCustomLabelByTag(this._abrChart.ChartAreas[0].AxisY.CustomLabels, relocatingLabel))
        {
            this._abrChart.ChartAreas[0].AxisY.CustomLabels.Add(newLabel);

            // necessary for updating the entities in UiAbrTraces
            if (newLabel.Tag is UiAbrTrace tag)
            {
                // The trace's CustomLabel property is pointed at the moved label, so a later
                // AddChartSeries puts back the moved label rather than the original.
                tag.CustomLabel = newLabel;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Finds the label to remove by comparing tag hash codes, not references, and removes only the
    /// first match. Labels without a tag never match, because their hash code is null. Returns
    /// false for a null list, a null label or a label without a tag.
    /// </summary>
    private bool TryRemoveCustomLabelByTag(IList<CustomLabel> customLabels, CustomLabel customLabel)
    {
        if (customLabels is null || customLabel?.Tag is null)
        {
            return false;
        }

        for (var i = 0; i < customLabels.Count; i++)
        {
            int? tagHashCode = customLabels[i].Tag?.GetHashCode();
            int relocatingHashCode = customLabel.Tag.GetHashCode();

            if (tagHashCode == relocatingHashCode)
            {
                customLabels.RemoveAt(i);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tries to move a <see cref="Series"/> from a <see cref="Chart"/> vertically (by changing the <see cref="DataPoint.YValues"/>).
    /// </summary>
    /// <param name="relocatingSeries">The series to relocate.</param>
    /// <param name="relativeMovementY">The value that the series should be moved.</param>
    private void TryMoveSeriesList(Series relocatingSeries, double relativeMovementY)
    {
        // Shifts every point's first Y value by the delta. The local min starts at the axis
        // minimum and rises to the largest shifted Y; max starts at the axis maximum and falls to
        // the smallest. These become the upper and lower extents that MouseMove checks next time.
        // Needs _relocatingUiAbrTrace to be set, so it is meant only for the relocation branch.
        if (relocatingSeries is null)
        {
            return;
        }

        double min = this._abrChart.ChartAreas[0].AxisY.Minimum;
        double max = this._abrChart.ChartAreas[0].AxisY.Maximum;

        foreach (DataPoint dataPoint in relocatingSeries.Points)
        {
            double newYValue = dataPoint.YValues[0] + relativeMovementY;
            if (newYValue > min)
            {
                min = newYValue;
            }

            if (newYValue <= max)
            {
                max = newYValue;
            }

            dataPoint.SetValueY(newYValue);
        }

        double axisMin = this._abrChart.ChartAreas[0].AxisY.Minimum;
        double axisMax = this._abrChart.ChartAreas[0].AxisY.Maximum;
        // Takes the first non-null of the temporary, saved and automatic positions, adds the
        // delta, and clamps the result to the axis range. Temporary null, saved 40, delta 5 gives
        // 45, or 42 if the axis maximum is 42. If all three are null, the sum is null and stays
        // null.
        double? yPositionUpdated =
            (this._relocatingUiAbrTrace.YPositionTemporary ??
            this._relocatingUiAbrTrace.YPositionSaved ??
            this._relocatingUiAbrTrace.YPositionAutomaticCalculation) +
            relativeMovementY;

        if (yPositionUpdated > axisMax)
        {
            yPositionUpdated = axisMax;
        }

        if (yPositionUpdated <= axisMin)
        {
            yPositionUpdated = axisMin;
        }

        this._relocatingUiAbrTrace.YPositionTemporary = yPositionUpdated;
        this._relocatingAbrTracesMaxY = min;
        this._relocatingAbrTracesMinY = max;
    }

    /// <summary>
    /// Each norm-area point holds a Y range of two values. Both are shifted by the same delta so
    /// the band moves with its trace. Only points with exactly two Y values are written.
    /// </summary>
    private void TryMoveNormAreas(Dictionary<int, Series> normAreaSeries, double relativeMovementY)
    {
        if (normAreaSeries is null || !normAreaSeries.Any())
        {
            return;
        }

        foreach (Series series in normAreaSeries.Values)
        {
            foreach (DataPoint dataPoint in series.Points)
            {
                double dataPointY1 = dataPoint.YValues[0] + relativeMovementY;
                double dataPointY2 = dataPoint.YValues[1] + relativeMovementY;
                try
                {
                    if (dataPoint.YValues.Length == 2)
                    {
                        dataPoint.YValues[0] = dataPointY1;
                        dataPoint.YValues[1] = dataPointY2;
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // skip these, the area is too small for a rectangle
                }
            } // datapoint
        } // series
    }

    /// <summary>
    /// Tries to move a Jewett marker of an ABR wave.
    /// </summary>
    /// <param name="moveInfo">The moving instance of a Jewett marker.</param>
    /// <param name="targetIndex">The value or index newly pointed by the mouse.</param>
    /// <param name="jewettXValues">The transformed Jewett X values with moved one.</param>
    /// <returns>Whether or not the Jewett has been moved successfully.</returns>
    private bool TryToMoveJewett(JewettMoveInformation moveInfo, double targetIndex, out double[] jewettXValues)
    {
        // Works on a clone of the positions, so a rejected move leaves moveInfo unchanged.
        // targetIndex is truncated to an int and used as a point index into the selected series.
        // The X value of that point, clamped to the bounds, is the target.
        int jewettMarkerNumber = moveInfo.SelectedMarker;
        jewettXValues = (double[])moveInfo.CurrentJewettPositions.Clone();

        double oldXValue = jewettXValues[jewettMarkerNumber];
        double leftBound = moveInfo.LeftBoundForMoves;
        double rightBound = moveInfo.RightBoundForMoves;

        double targetXValue = moveInfo.SelectedSeries.Points[(int)targetIndex].XValue;
        targetXValue = RestrictToBounds(targetXValue, leftBound, rightBound);

        // When moving towards lower index values to smaller index
        int directionThree = oldXValue.CompareTo(targetXValue);
        if (directionThree == 0)
        {
            // no change --> no need to update
            return false;
        }

        if (moveInfo.MarkerMode == JewettMarkerMode.Abr)
        {
            // when moving down
            if (directionThree >= 0)
            {
                return this.TryToMoveJewettLeft(jewettMarkerNumber, targetXValue, jewettXValues, leftBound, rightBound);
            }

            // when moving up
            return this.TryToMoveJewettRight(jewettMarkerNumber, targetXValue, jewettXValues, leftBound, rightBound);
        }

        // ECochG markers move on their own, with no spacing rule. The target is rejected only if
        // another marker already sits at exactly that X.
        if (moveInfo.MarkerMode == JewettMarkerMode.ECochG)
        {
            if (Array.IndexOf(jewettXValues, targetXValue) >= 0)
            {
                return false;
            }

            jewettXValues[jewettMarkerNumber] = targetXValue;
            return true;
        }

        // Modes other than Abr and ECochG never move markers.
        return false;
    }

    /// <summary>
    /// Moves a marker right while keeping at least MinimalJewettDistance between neighbours,
    /// pushing the following markers recursively. Positions [20, 50, 80], marker 0 to 45: 55 is
    /// beyond 50, so marker 1 goes to 55 (65 ≤ 80); marker 0 then becomes 55 - 10 = 45, giving [45,
    /// 55, 80]. The last marker moves only if the target is not left of its old position.
    /// </summary>
    private bool TryToMoveJewettRight(int jewettMarkerNumber, double targetXValue, double[] jewettXValues,
        double leftBound, double rightBound)
    {
        targetXValue = RestrictToBounds(targetXValue, leftBound, rightBound);

        double oldValue = jewettXValues[jewettMarkerNumber];

        if (jewettMarkerNumber == jewettXValues.Length - 1)
        {
            if (targetXValue >= oldValue)
            {
                jewettXValues[jewettMarkerNumber] = targetXValue;
                return true;
            }

            return false;
        }

        double nextXValue = jewettXValues[jewettMarkerNumber + 1];

        double lagPosition = targetXValue + MinimalJewettDistance;
        if (lagPosition <= nextXValue)
        {
            jewettXValues[jewettMarkerNumber] = targetXValue;
            return true;
        }

        // The next marker is pushed to exactly the minimal distance. If it cannot move, this
        // marker stays as it is.
        bool lagIsAllowed = this.TryToMoveJewettRight(jewettMarkerNumber + 1, lagPosition, jewettXValues, leftBound,
            rightBound);
        if (!lagIsAllowed)
        {
            // the next Jewett marker cannot be moved. So we can neither move the current one.
            return false;
        }

        // Uses where the next marker actually ended up, since it may have been clamped. Right
        // bound 100, [20, 50, 95], marker 1 to 92: marker 2 is clamped to 100, so marker 1 becomes
        // 90.
        double newValue = jewettXValues[jewettMarkerNumber + 1] - MinimalJewettDistance;
        if (oldValue < newValue)
        {
            jewettXValues[jewettMarkerNumber] = newValue;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Mirror of TryToMoveJewettRight for moves to the left. Positions [20, 50, 80], marker 2 to
    /// 55: 45 is below 50, so marker 1 goes to 45 (35 ≥ 20); marker 2 then becomes 45 + 10 = 55,
    /// giving [20, 45, 55]. The first marker moves only if the target is not right of its old
    /// position.
    /// </summary>
    private bool TryToMoveJewettLeft(int jewettMarkerNumber, double targetXValue, double[] jewettXValues,
        double leftBound, double rightBound)
    {
        targetXValue = RestrictToBounds(targetXValue, leftBound, rightBound);

        double oldValue = jewettXValues[jewettMarkerNumber];

        if (jewettMarkerNumber == 0)
        {
            if (targetXValue <= oldValue)
            {
                jewettXValues[jewettMarkerNumber] = targetXValue;
                return true;
            }

            return false;
        }

        double previousValue = jewettXValues[jewettMarkerNumber - 1];

        double lagValue = targetXValue - MinimalJewettDistance;
        if (lagValue >= previousValue)
        {
            jewettXValues[jewettMarkerNumber] = targetXValue;
            return true;
        }

        bool lagIsAllowed = this.TryToMoveJewettLeft(jewettMarkerNumber - 1, lagValue, jewettXValues, leftBound,
            rightBound);
        if (!lagIsAllowed)
        {
            return false;
        }

        // Based on where the previous marker actually ended up after clamping to the left bound.
        // The move is accepted only if this still moves the marker left.
        double newValue = jewettXValues[jewettMarkerNumber - 1] + MinimalJewettDistance;
        if (oldValue > newValue)
        {
            jewettXValues[jewettMarkerNumber] = newValue;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clamps a value to [leftBound, rightBound]; with bounds 10..200, 5 becomes 10 and 250 becomes
    /// 200. The right check runs last, so if leftBound is greater than rightBound the result is
    /// rightBound.
    /// </summary>
    private double RestrictToBounds(double position, double leftBound, double rightBound)
    {
        double newPosition = position;
        if (newPosition < leftBound)
        {
            newPosition = leftBound;
        }

        if (newPosition > rightBound)
        {
            newPosition = rightBound;
        }

        return newPosition;
    }


    #region chart creation related methods

    /// <summary>
    /// Sets the header text and shows each ear picture for the side the test covers. It attaches
    /// the mouse handlers only when the test allows Jewett movement and the user has the
    /// ModifyTests permission. Without both, the chart is display-only.
    /// </summary>
    private void UpdateAbrTestInformation()
    {
        if (this._viewModel == null)
        {
            return;
        }

        if (this._viewModel.AudiologyTestInformation != null)
        {
            this._labelHeader.Text = this._viewModel.AudiologyTestInformation.TestName;
        }

        this._devExpressLayoutHelper.SetVisible(
            this._picutureEditRightEar, TestHelper.IsRightSide(this._viewModel.AbrTestEntity));

        this._devExpressLayoutHelper.SetVisible(
            this._pictureEditLeftEar, TestHelper.IsLeftSide(this._viewModel.AbrTestEntity));

        if (AbrQuickTestHelper.IsJewettMovementAllowed(this._viewModel.AbrTestEntity) &&
            this._accessPermissionVerificationService.HasPermission(PatientManagementPermissions.ModifyTests))
        {
            // Each handler is removed before it is added, so repeated AbrTestEntity notifications
            // never attach it twice. Removing a handler that is not attached does nothing.
            this._abrChart.MouseClick -= this.OnJewettMarkerClicked;
            this._abrChart.MouseDown -= this.OnAbrChartMouseDown;
            this._abrChart.MouseUp -= this.OnAbrChartMouseUp;
            this._abrChart.MouseMove -= this.OnAbrChartMouseMove;
            this._abrChart.MouseClick += this.OnJewettMarkerClicked;
            this._abrChart.MouseDown += this.OnAbrChartMouseDown;
            this._abrChart.MouseUp += this.OnAbrChartMouseUp;
            this._abrChart.MouseMove += this.OnAbrChartMouseMove;
        }
    }


    /// <summary>
    /// For tests other than ECochG, the status line shows the selected norm area set's name. ECochG
    /// tests show EcgInfo instead, which UpdateAbrTraces sets. Afterwards the chart is fully
    /// rebuilt.
    /// </summary>
    private void UpdateNormAreaSetInformation()
    {
        if (!this._viewModel.AbrTestEntity.IsECochG())
        {
            this._labelStatusLine.Text = this._viewModel.SelectedNormAreaSet.Name;
        }

        this.UpdateAbrTraces();
    }

    /// <summary>
    /// Draws the highlighted trace with border width 3 and every other trace with width 1. It uses
    /// the weighted dictionary for the two weighted-average sort options and UiAbrTraces otherwise,
    /// the same choice AddChartSeries makes. A null highlight number leaves the borders unchanged.
    /// </summary>
    private void HighlightAbrTraceSeries()
    {
        int? highlightedAbrTraceNumber = this._viewModel.HighlightedAbrTraceNumber;

        if (highlightedAbrTraceNumber is null)
        {
            return;
        }

        if (this._viewModel.AbrTraceSortOption == AbrTraceSortOption.WeightedAverage ||
            this._viewModel.AbrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
        {
            for (var i = 0; i < this._viewModel.UiWeightedAbrTraces.Count; i++)
            {
                KeyValuePair<int, UiAbrTrace> traceKeyValuePair =
                    this._viewModel.UiWeightedAbrTraces.ElementAt(i);
                Series clickedAbrTraceSeries = traceKeyValuePair.Value.AbrTraceSeries;

                if (clickedAbrTraceSeries != null)
                {
                    // The trace's TraceNumber is compared with HighlightedAbrTraceNumber, not the
                    // loop index.
                    if (traceKeyValuePair.Value.TraceNumber == highlightedAbrTraceNumber)
                    {
                        clickedAbrTraceSeries.BorderWidth = 3;
                    }
                    else
                    {
                        clickedAbrTraceSeries.BorderWidth = 1;
                    }
                }
            }
        }
        else
        {
            for (var i = 0; i < this._viewModel.UiAbrTraces.Count; i++)
            {
                KeyValuePair<int, UiAbrTrace> traceKeyValuePair = this._viewModel.UiAbrTraces.ElementAt(i);
                Series clickedAbrTraceSeries = traceKeyValuePair.Value.AbrTraceSeries;

                if (clickedAbrTraceSeries != null)
                {
                    if (traceKeyValuePair.Value.TraceNumber == highlightedAbrTraceNumber)
                    {
                        clickedAbrTraceSeries.BorderWidth = 3;
                    }
                    else
                    {
                        clickedAbrTraceSeries.BorderWidth = 1;
                    }
                }
            }
        }

        this._abrChart.Refresh();
    }

    /// <summary>
    /// Clears the chart and recreates its area on every call. When UiAbrTraces is null or empty, it
    /// shows only the no-data callout. It also sets the status text for ECochG and hides the
    /// norm-area line for quick ABR before adding the series.
    /// </summary>
    private void UpdateAbrTraces()
    {
        this.InitializeChart(this._abrChart);

        if (this._viewModel.UiAbrTraces?.Any() != true)
        {
            DisplayNoDataMessage(this._abrChart);
            return;
        }

        if (this._viewModel.AbrTestEntity?.IsECochG() == true)
        {
            this._labelStatusLine.Text = this._viewModel.EcgInfo;
        }

        bool hideNormAreaInfo = this._viewModel.AbrTestEntity?.IsQuickAbr() == true;
        this._layoutNormAreaInfo.Visibility = hideNormAreaInfo ? LayoutVisibility.Never : LayoutVisibility.Always;

        this.AddChartSeries(this._abrChart);
    }


    #region ABR chart methods

    /// <summary>
    /// Does the initial setup of an ABR chart.
    /// </summary>
    /// <param name="chart">The <see cref="Chart"/> to be setup.</param>
    private void InitializeChart(Chart chart)
    {
        // Removing the chart areas also drops their custom labels and cursor settings. The new
        // area is named so that AddChartSeries can find it, and it is the ChartAreas[0] that the
        // mouse handlers and DisplayNoDataMessage use.
        chart.Annotations.Clear();
        chart.Series.Clear();

        chart.ChartAreas.Clear();
        chart.ChartAreas.Add(CreateStandardChartArea(this._abrChartAreaName));
    }

    /// <summary>
    /// Creates a <see cref="ChartArea"/>.
    /// </summary>
    /// <param name="name">Name that is used for identification.</param>
    private static ChartArea CreateStandardChartArea(string name)
        => new()
        {
            Name = name,
            Position = { Auto = true },
            AxisY =
            {
                ScaleView =
                {
                    Zoomable = false
                }
            },
            AxisX =
            {
                ScaleView =
                {
                    Zoomable = false
                }
            },
            CursorX =
            {
                IsUserSelectionEnabled = false,
                LineColor = Color.LightGray
            },
            CursorY =
            {
                IsUserSelectionEnabled = false,
                LineColor = Color.LightGray
            }
        };

    /// <summary>
    /// Configures the Axis of an ABR chart.
    /// </summary>
    /// <param name="chartArea">The <see cref="ChartArea"/> containing the axis.</param>
    private void ConfigureAxis(ChartArea chartArea)
    {
        // Sets the X range from AxisXMin/AxisXMax and the Y range from AxisYMin/AxisYMax, then
        // adds the axis labels. X labels are placed at millisecond steps 0, 2, 4, 6, 8, 10, 12 and
        // 15, each at step × 16 on the axis: 15 becomes 240, and its label spans 228..252 through
        // CreateLabelForXAxis. Nothing here clears the X labels, so it depends on InitializeChart
        // having created a fresh area.
        if (chartArea is null || this._viewModel is null)
        {
            return;
        }

        bool isQuick = this._viewModel.AbrTestEntity?.IsQuickAbr() == true;
        bool isE = this._viewModel.AbrTestEntity?.IsEAbr() == true;
        bool isECochG = this._viewModel.AbrTestEntity?.IsECochG() == true;
        _ = this._viewModel.AbrTestEntity?.Options;
        bool isRate = this._viewModel.AbrTestEntity?.IsRateModeEnabled() == true;

        // configuring Axis X
        Axis chartX = chartArea.AxisX;

        chartX.Minimum = this._viewModel.AxisXMin;
        chartX.Maximum = this._viewModel.AxisXMax;

        chartX.MajorGrid.Enabled = true;
        chartX.MajorGrid.LineColor = Color.LightGray;

        // dummy labels for moving jewett ticks
        chartX.CustomLabels.Add(new CustomLabel(0, 2, string.Empty, 0, LabelMarkStyle.None));

        chartX.Title = AbrViewerResources.AbrQuickViewer_AxisXTitle;
        
        var millisecondSteps = new List<int>();
        millisecondSteps.Add(0);
        millisecondSteps.Add(2);
        millisecondSteps.Add(4);
        millisecondSteps.Add(6);
        millisecondSteps.Add(8);
        millisecondSteps.Add(10);
        millisecondSteps.Add(12);
        millisecondSteps.Add(15);
        foreach (int step in millisecondSteps)
        {
            chartX.CustomLabels.Add(CreateLabelForXAxis(step * 16d, Convert.ToString(step)));
        }
        
        chartX.LabelStyle.Angle = 0;
        chartX.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9f);

        // configuring Axis Y
        Axis chartY = chartArea.AxisY;

        chartY.Minimum = this._viewModel.AxisYMin;
        chartY.Maximum = this._viewModel.AxisYMax;

        // The Y title is empty for quick, E or ECochG tests. Otherwise it shows the rate title
        // when rate mode is on, or the standard title. The non-short-circuit | gives the same
        // result as || for these bools.
        chartY.Title = isQuick | isE | isECochG
            ? string.Empty
            : isRate
                ? AbrViewerResources.AbrViewerRateHz
                : AbrViewerResources.AbrQuickViewer_AxisYTitle;

        chartY.TextOrientation = TextOrientation.Rotated270;
        chartY.IsReversed = false;
        chartY.MajorGrid.Enabled = false;
        chartY.MajorTickMark.Enabled = true;
        chartY.MajorGrid.LineColor = Color.LightGray;

        // dummy labels for moving jewett ticks
        chartY.CustomLabels.Add(new CustomLabel(0, 2, string.Empty, 0, LabelMarkStyle.None, GridTickTypes.Gridline));

        chartY.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9f);
    }

    /// <summary>
    /// Creates a <see cref="CustomLabel"/> for the x axis.
    /// </summary>
    /// <param name="value">The value of the label.</param>
    /// <param name="labelText">The label text.</param>
    /// <returns>A label with given parameters.</returns>
    public static CustomLabel CreateLabelForXAxis(double value, string labelText = null)
        => new(
            value - 12,
            value + 12,
            string.IsNullOrEmpty(labelText) ? string.Empty : labelText,
            0,
            LabelMarkStyle.LineSideMark,
            GridTickTypes.All);

    /// <summary>
    /// Adds the scaling, norm area and ABR trace series to a chart.
    /// </summary>
    /// <param name="chart">The chart.</param>
    private void AddChartSeries(Chart chart)
    {
        // Needs the area created by InitializeChart; without it nothing is added. The Y labels are
        // cleared before ConfigureAxis adds its dummy Y label. Then the scaling series and, for
        // each trace, its norm areas, trace series, annotation and Y label are added.
        ChartArea chartArea = chart?.ChartAreas?.FindByName(this._abrChartAreaName);

        if (chartArea is null)
        {
            return;
        }

        try
        {
            chart?.Series?.Clear();

            // Removal runs from the end so the remaining indices stay valid while items are
            // removed.
            for (int i = chartArea.AxisY.CustomLabels.Count - 1; i >= 0; i--)
            {
                chartArea.AxisY.CustomLabels.RemoveAt(i);
            }

            Dictionary<int, UiAbrTrace> uiAbrTraces = null;

            // The two weighted-average sort options show the weighted traces. Every other option
            // shows UiAbrTraces.
            if (this._viewModel.AbrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces ||
                this._viewModel.AbrTraceSortOption == AbrTraceSortOption.WeightedAverage)
            {
                uiAbrTraces = this._viewModel?.UiWeightedAbrTraces;
            }
            else
            {
                uiAbrTraces = this._viewModel?.UiAbrTraces;
            }

            this.ConfigureAxis(chartArea);

            var scalingDataSeries = this._viewModel.ScalingDataSeries;
            if (scalingDataSeries is not null && scalingDataSeries.Any())
            {
                foreach (Series series in scalingDataSeries)
                {
                    chart?.Series?.Add(series);
                }
            }

            if (uiAbrTraces is not null)
            {
                foreach (UiAbrTrace uiAbrTrace in uiAbrTraces.Values)
                {
                    // norm areas
                    foreach (var tuple in this._waveNumbers)
                    {
                        var graphicalNormAreaIndex = tuple.Item1;
                        var normAreaWaveNumber = tuple.Item2;

                        Series normAreaSeries = null;
                        // A norm area is enabled only when the trace shows that wave and the view
                        // model has the wave selected. A missing key in NormAreaSeries simply
                        // skips that wave.
                        if (uiAbrTrace.NormAreaSeries?.TryGetValue(graphicalNormAreaIndex, out normAreaSeries) ==
                            true)
                        {
                            chart.Series?.Add(normAreaSeries);
                            normAreaSeries.Enabled = uiAbrTrace.IsNormAreaVisible(normAreaWaveNumber) &&
                                                     this._viewModel.IsNormAreaWaveSelected(normAreaWaveNumber);
                        }
                    }

                    // ABR trace
                    if (uiAbrTrace.AbrTraceSeries != null)
                    {
                        // The trace series is added even when the trace is not visible. Only its
                        // annotation and its Y label depend on IsVisible.
                        chart.Series?.Add(uiAbrTrace.AbrTraceSeries);

                        if (uiAbrTrace.LabelAnnotation != null)
                        {
                            chart.Annotations?.Add(uiAbrTrace.LabelAnnotation);
                            uiAbrTrace.LabelAnnotation.Visible = uiAbrTrace.IsVisible;
                        }
                    }

                    if (uiAbrTrace.CustomLabel != null)
                    {
                        // Adding and then removing leaves hidden traces without a Y label, so they
                        // cannot be grabbed for relocation or highlighting.
                        chartArea.AxisY.CustomLabels.Add(uiAbrTrace.CustomLabel);
                        if (!uiAbrTrace.IsVisible)
                        {
                            chartArea.AxisY.CustomLabels.Remove(uiAbrTrace.CustomLabel);
                        }
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // A failure part way through is logged. The finally block still refreshes the chart,
            // which may then show only the series added before the failure.
            Logger.Error(exception, "Failure while adding ABR chart series");
        }
        finally
        {
            chart.Refresh();
        }
    }

    /// <summary>
    /// Adds a chart message to the chart when there is no raw data to display.
    /// </summary>
    /// <param name="chart">The chart on which the message should be added.</param>
    private static void DisplayNoDataMessage(Chart chart)
    {
        // Resets the first area to a linear 0..10 range on both axes. It places a callout at X 4,
        // Y 3 with width 3 and height 4. Because IsSizeAlwaysRelative is false, these values are
        // in axis units, not percentages.
        if (chart is null)
        {
            return;
        }

        Axis axisX = chart.ChartAreas[0].AxisX;
        Axis axisY = chart.ChartAreas[0].AxisY;

        axisX.IsLogarithmic = false;

        axisX.Minimum = 0;
        axisX.Maximum = MinimalJewettDistance;
        axisY.Minimum = 0;
        axisY.Maximum = MinimalJewettDistance;

        chart.Annotations.Add(new CalloutAnnotation
        {
            AxisX = axisX,
            AxisY = axisY,

            IsSizeAlwaysRelative = false,
            CalloutStyle = CalloutStyle.Rectangle,
            BackColor = Color.WhiteSmoke,
            Y = 3,
            X = 4,
            Height = 4,
            Width = 3,
            Text = AbrViewerResources.AbrQuickViewer_NoDataForChart,
            Alignment = ContentAlignment.MiddleCenter
        });
    }

    #endregion ABR chart methods

    #endregion chart creation related methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a 380 × 390 group. The right-ear picture sits at top left (0,0), the header beside
    /// it at (32,0) with width 296, and the left-ear picture at top right (328,0). The chart fills
    /// (0,30) at 360 × 320, and the status line runs along the bottom at (0,350). Texts, fonts and
    /// colours come from the resource manager.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrChartViewer));
        this._layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
        this._abrChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
        this._labelStatusLine = new DevExpress.XtraEditors.LabelControl();
        this._pictureEditLeftEar = new DevExpress.XtraEditors.PictureEdit();
        this._picutureEditRightEar = new DevExpress.XtraEditors.PictureEdit();
        this._labelHeader = new DevExpress.XtraEditors.LabelControl();
        this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
        this._layoutHeaderText = new DevExpress.XtraLayout.LayoutControlItem();
        this._layoutPicutreEditRightEar = new DevExpress.XtraLayout.LayoutControlItem();
        this._layoutPictureEditLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
        this._layoutNormAreaInfo = new DevExpress.XtraLayout.LayoutControlItem();
        this._layoutAbrChart = new DevExpress.XtraLayout.LayoutControlItem();
        ((System.ComponentModel.ISupportInitialize)(this._layoutControl1)).BeginInit();
        this._layoutControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._abrChart)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._pictureEditLeftEar.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._picutureEditRightEar.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._layoutHeaderText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._layoutPicutreEditRightEar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._layoutPictureEditLeftEar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._layoutNormAreaInfo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._layoutAbrChart)).BeginInit();
        this.SuspendLayout();
        // 
        // _layoutControl1
        // 
        this._layoutControl1.Controls.Add(this._abrChart);
        this._layoutControl1.Controls.Add(this._labelStatusLine);
        this._layoutControl1.Controls.Add(this._pictureEditLeftEar);
        this._layoutControl1.Controls.Add(this._picutureEditRightEar);
        this._layoutControl1.Controls.Add(this._labelHeader);
        resources.ApplyResources(this._layoutControl1, "_layoutControl1");
        this._layoutControl1.Name = "_layoutControl1";
        this._layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
        this._layoutControl1.Root = this.layoutControlGroup1;
        // 
        // _abrChart
        // 
        resources.ApplyResources(this._abrChart, "_abrChart");
        this._abrChart.Name = "_abrChart";
        // 
        // _labelStatusLine
        // 
        this._labelStatusLine.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_labelStatusLine.Appearance.Font")));
        resources.ApplyResources(this._labelStatusLine, "_labelStatusLine");
        this._labelStatusLine.Name = "_labelStatusLine";
        this._labelStatusLine.StyleController = this._layoutControl1;
        // 
        // _pictureEditLeftEar
        // 
        resources.ApplyResources(this._pictureEditLeftEar, "_pictureEditLeftEar");
        this._pictureEditLeftEar.Name = "_pictureEditLeftEar";
        this._pictureEditLeftEar.Properties.AllowFocused = false;
        this._pictureEditLeftEar.Properties.AllowScrollViaMouseDrag = false;
        this._pictureEditLeftEar.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_pictureEditLeftEar.Properties.Appearance.BackColor")));
        this._pictureEditLeftEar.Properties.Appearance.Options.UseBackColor = true;
        this._pictureEditLeftEar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this._pictureEditLeftEar.Properties.ReadOnly = true;
        this._pictureEditLeftEar.StyleController = this._layoutControl1;
        // 
        // _picutureEditRightEar
        // 
        resources.ApplyResources(this._picutureEditRightEar, "_picutureEditRightEar");
        this._picutureEditRightEar.Name = "_picutureEditRightEar";
        this._picutureEditRightEar.Properties.AllowFocused = false;
        this._picutureEditRightEar.Properties.AllowScrollViaMouseDrag = false;
        this._picutureEditRightEar.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_picutureEditRightEar.Properties.Appearance.BackColor")));
        this._picutureEditRightEar.Properties.Appearance.Options.UseBackColor = true;
        this._picutureEditRightEar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this._picutureEditRightEar.Properties.ReadOnly = true;
        this._picutureEditRightEar.StyleController = this._layoutControl1;
        // 
        // _labelHeader
        // 
        this._labelHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_labelHeader.Appearance.Font")));
        this._labelHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        this._labelHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        resources.ApplyResources(this._labelHeader, "_labelHeader");
        this._labelHeader.Name = "_labelHeader";
        this._labelHeader.StyleController = this._layoutControl1;
        // 
        // layoutControlGroup1
        // 
        resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
        this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        this.layoutControlGroup1.GroupBordersVisible = false;
        this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this._layoutHeaderText,
            this._layoutPicutreEditRightEar,
            this._layoutPictureEditLeftEar,
            this._layoutNormAreaInfo,
            this._layoutAbrChart});
        this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
        this.layoutControlGroup1.Name = "layoutControlGroup1";
        this.layoutControlGroup1.Size = new System.Drawing.Size(380, 390);
        this.layoutControlGroup1.TextVisible = false;
        // 
        // _layoutHeaderText
        // 
        this._layoutHeaderText.Control = this._labelHeader;
        resources.ApplyResources(this._layoutHeaderText, "_layoutHeaderText");
        this._layoutHeaderText.Location = new System.Drawing.Point(32, 0);
        this._layoutHeaderText.Name = "_layoutHeaderText";
        this._layoutHeaderText.ShowInCustomizationForm = false;
        this._layoutHeaderText.Size = new System.Drawing.Size(296, 30);
        this._layoutHeaderText.TextSize = new System.Drawing.Size(0, 0);
        this._layoutHeaderText.TextToControlDistance = 0;
        this._layoutHeaderText.TextVisible = false;
        // 
        // _layoutPicutreEditRightEar
        // 
        this._layoutPicutreEditRightEar.Control = this._picutureEditRightEar;
        resources.ApplyResources(this._layoutPicutreEditRightEar, "_layoutPicutreEditRightEar");
        this._layoutPicutreEditRightEar.Location = new System.Drawing.Point(0, 0);
        this._layoutPicutreEditRightEar.Name = "_layoutPicutreEditRightEar";
        this._layoutPicutreEditRightEar.Size = new System.Drawing.Size(32, 30);
        this._layoutPicutreEditRightEar.TextSize = new System.Drawing.Size(0, 0);
        this._layoutPicutreEditRightEar.TextToControlDistance = 0;
        this._layoutPicutreEditRightEar.TextVisible = false;
        // 
        // _layoutPictureEditLeftEar
        // 
        this._layoutPictureEditLeftEar.Control = this._pictureEditLeftEar;
        resources.ApplyResources(this._layoutPictureEditLeftEar, "_layoutPictureEditLeftEar");
        this._layoutPictureEditLeftEar.Location = new System.Drawing.Point(328, 0);
        this._layoutPictureEditLeftEar.Name = "_layoutPictureEditLeftEar";
        this._layoutPictureEditLeftEar.Size = new System.Drawing.Size(32, 30);
        this._layoutPictureEditLeftEar.TextSize = new System.Drawing.Size(0, 0);
        this._layoutPictureEditLeftEar.TextToControlDistance = 0;
        this._layoutPictureEditLeftEar.TextVisible = false;
        // 
        // _layoutNormAreaInfo
        // 
        this._layoutNormAreaInfo.Control = this._labelStatusLine;
        resources.ApplyResources(this._layoutNormAreaInfo, "_layoutNormAreaInfo");
        this._layoutNormAreaInfo.Image = ((System.Drawing.Image)(resources.GetObject("_layoutNormAreaInfo.Image")));
        this._layoutNormAreaInfo.Location = new System.Drawing.Point(0, 350);
        this._layoutNormAreaInfo.Name = "_layoutNormAreaInfo";
        this._layoutNormAreaInfo.Size = new System.Drawing.Size(360, 20);
        this._layoutNormAreaInfo.TextSize = new System.Drawing.Size(0, 0);
        this._layoutNormAreaInfo.TextToControlDistance = 0;
        this._layoutNormAreaInfo.TextVisible = false;
        // 
        // _layoutAbrChart
        // 
        this._layoutAbrChart.Control = this._abrChart;
        resources.ApplyResources(this._layoutAbrChart, "_layoutAbrChart");
        this._layoutAbrChart.Location = new System.Drawing.Point(0, 30);
        this._layoutAbrChart.Name = "_layoutAbrChart";
        this._layoutAbrChart.Size = new System.Drawing.Size(360, 320);
        this._layoutAbrChart.TextSize = new System.Drawing.Size(0, 0);
        this._layoutAbrChart.TextToControlDistance = 0;
        this._layoutAbrChart.TextVisible = false;
        // 
        // AbrChartViewer
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this._layoutControl1);
        this.Name = "AbrChartViewer";
        ((System.ComponentModel.ISupportInitialize)(this._layoutControl1)).EndInit();
        this._layoutControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this._abrChart)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._pictureEditLeftEar.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._picutureEditRightEar.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._layoutHeaderText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._layoutPicutreEditRightEar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._layoutPictureEditLeftEar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._layoutNormAreaInfo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._layoutAbrChart)).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Snapshot and working state of one Jewett drag. It is built on the press, updated on each
    /// accepted move, and read by mouse up to decide whether to commit.
    /// </summary>
    private class JewettMoveInformation
    {
        /// <summary>
        /// Position of the dragged marker within the indices, positions and flags arrays.
        /// </summary>
        public int SelectedMarker { get; set; }

        /// <summary>
        /// Series indices of all markers. They are replaced after each accepted move and sent to
        /// SetJewettsCommand on release.
        /// </summary>
        public int[] CurrentJewettIndices { get; set; }

        /// <summary>
        /// X values of the markers, in the same order as the indices. TryToMoveJewett clones and
        /// edits them.
        /// </summary>
        public double[] CurrentJewettPositions { get; set; }

        /// <summary>
        /// Clone of the selected trace's flags. Markers whose index changes during the drag become
        /// Inactive here.
        /// </summary>
        public JewettMarkerState[] CurrentJewettFlags { get; set; }

        /// <summary>
        /// Left limit for the marker, in the units that ConvertXValueToXValueWithJewett produces.
        /// It is the first point's X in ECochG mode and 0 otherwise.
        /// </summary>
        public double LeftBoundForMoves { get; set; }

        /// <summary>
        /// Right limit, in the same units: the smaller of the axis maximum and the last point's X.
        /// </summary>
        public double RightBoundForMoves { get; set; }

        /// <summary>
        /// Stays false until a move is accepted. If it is still false on release, nothing is
        /// committed.
        /// </summary>
        public bool HasMouseMoved { get; set; }

        public UiAbrTrace UiTrace { get; set; }

        public Series SelectedSeries { get; set; }

        public JewettMarkerMode MarkerMode { get; set; }

        /// <summary>
        /// Filled only in ECochG mode and null otherwise. MouseMove reads it only inside its ECochG
        /// branch.
        /// </summary>
        public Dictionary<int, Series> OtherSeries { get; set; }

        /// <summary>
        /// The other traces' own flag arrays, keyed like OtherSeries. They are passed to
        /// SetJewettsCommand, and are null outside ECochG mode.
        /// </summary>
        public Dictionary<int, JewettMarkerState[]> OtherValidities { get; set; }
    }
}
