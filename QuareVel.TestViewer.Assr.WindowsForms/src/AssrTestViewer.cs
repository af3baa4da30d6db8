/*
 * Shows one ASSR test in a user control. The upper area holds a result grid with one column per
 * frequency and, for adaptive tests, a threshold chart page. The lower area shows details for the
 * chosen grid cell: a title, a vertical property grid and a chart. The public constructor chains
 * to the private one, which wires the grid, vertical grid and tab events and starts with the hint
 * text, then subscribes to the view model and places the settings and comment viewers in their
 * tabs. A TestEntity change refills the grid and chart and starts both side viewers with the same
 * test, while focusing a cell maps its column to one AssrPoint and shows its details or the hint.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions.Assr;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Assr.WindowsForms.Resources;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.WindowsForms.Extensions;
using LayoutControl=DevExpress.XtraLayout.LayoutControl;
using HorzAlignment=DevExpress.Utils.HorzAlignment;
using VertAlignment=DevExpress.Utils.VertAlignment;
using FocusedRowChangedEventArgs=DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs;
using CybeVoResources=QuareVel.TestViewer.Common.WindowsForms.Resources.CybeVoResources;

#pragma warning disable 1591

namespace QuareVel.TestViewer.Assr.WindowsForms
{
    public partial class AssrTestViewer : TestViewerBase
    {
        /// <summary>
        /// Taken from the provider service in the public constructor and started with each new
        /// test; it is used with ?. so a null value is skipped.
        /// </summary>
        private readonly ITestSettingsViewer _testSettingsViewer;
        private readonly ITestCommentViewer _testCommentViewer;
        /// <summary>
        /// Used only to show or hide the ear pictures for the sides the test covers.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        /// <summary>
        /// Passed to every helper call that turns device values into displayed values: the result
        /// grid, the threshold chart and the detail chart settings.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _convertFlashToPcDataValueService;
        /// <summary>
        /// Set at the end of Dispose so that later calls return at once.
        /// </summary>
        private bool _instanceDisposed;
        private byte[] _memoryLeak = new byte[1024*1024*50];

        /// <summary>
        /// Builds only the designer layout; no handlers are attached and all services stay null.
        /// </summary>
        private AssrTestViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Device viewer for Assr tests.
        /// </summary>
        /// <param name="viewModel">Object containing all information for the viewer.</param>
        /// <param name="devExpressLayoutHelper">Service for devExpress controls.</param>
        /// <param name="convertFlashToPcDataValueService">Service to convert device data values.</param>
        private AssrTestViewer([NotNull] ITestViewerViewModel viewModel, [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper, [NotNull] IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
            : base(viewModel)
        {
            // These checks run before InitializeComponent, so a missing service fails before any
            // child controls are created.
            if (devExpressLayoutHelper == null) 
                throw new ArgumentNullException("devExpressLayoutHelper");
            if (convertFlashToPcDataValueService == null) 
                throw new ArgumentNullException("convertFlashToPcDataValueService");

            InitializeComponent();

            _devExpressLayoutHelper = devExpressLayoutHelper;
            _convertFlashToPcDataValueService = convertFlashToPcDataValueService;

            // The three grid handlers below all end in DisplayAssrSingleTestDetails, so a click, a
            // row move or a column move each refreshes the detail area for the cell now under
            // focus.
            AssrViewHelper.InitializeAssrFixedModeGrid(_gridControlAssrTest, _gridViewAssr);
            _gridViewAssr.RowCellClick += OnAssrGridViewRowCellClicked;
            _gridViewAssr.FocusedRowChanged += OnAssrGridFocusedRowChanged;
            _gridViewAssr.FocusedColumnChanged += OnAssrGridFocusedColumnChanged;
            
            AssrViewHelper.InitializeAssrDetailGrid(_verticalGridAssrDetail);
            // Resizing the vertical grid re-fits it, and CustomUnboundData supplies display text
            // for its EarCode and DeviceTestResult rows.
            _verticalGridAssrDetail.SizeChanged += OnAssrDetailInfoGridSizeChanged;
            _verticalGridAssrDetail.CustomUnboundData += OnCustomCellValueForUnboundData;

            AssrViewHelper.InitializeAssrAdaptiveChart(_chartAssrThreshold);
            // Switching pages in the upper tab control runs OnAssrResultPageChanging, which shows
            // the hint for any page other than the grid page.
            _tabControlAssrTest.SelectedPageChanging += OnAssrResultPageChanging;
            
            // devExpress Layout Properties
            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Uses MinimumSize as it stands at this point, so scroll bars appear once the control
            // is smaller than that size; later changes to MinimumSize are not followed.
            AutoScrollMinSize = MinimumSize;

            // add image for ears
            _rightEarImage.Image = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Right_Ear;
            _leftEarImage.Image = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Left_Ear;

            // no contextmenu for the image
            var noContextMenu = new ContextMenu();
            // One empty ContextMenu is shared by both pictures and replaces the editor's default
            // menu, so a right-click offers no items.
            _rightEarImage.Properties.ContextMenu = noContextMenu;
            _leftEarImage.Properties.ContextMenu = noContextMenu;

            // Starts with the hint title and with the detail chart and vertical grid hidden until
            // a cell is chosen.
            DisplayAssrDetailsHint();
        }

        /// <summary>
        /// Device viewer for Assr tests.
        /// </summary>
        /// <param name="viewModel">Object containing all information for the viewer.</param>
        /// <param name="testSettingViewerProviderService">Service to get a new instance of the <see cref="ITestSettingsViewer"/>.</param>
        /// <param name="testCommentViewerProviderService">Service to get a new instance of the <see cref="ITestCommentViewer"/></param>
        /// <param name="devExpressLayoutHelper">Service for devExpress controls.</param>
        /// <param name="convertFlashToPcDataValueService">Service to convert device data values.</param>
        public AssrTestViewer(
            [NotNull] ITestViewerViewModel viewModel,
            [NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
            [NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService, 
            [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper,
            [NotNull] IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
            : this(viewModel, devExpressLayoutHelper, convertFlashToPcDataValueService)
        {
            if (viewModel == null)
                throw new ArgumentNullException("viewModel");
            if (testSettingViewerProviderService == null)
                throw new ArgumentNullException("testSettingViewerProviderService");
            if (testCommentViewerProviderService == null)
                throw new ArgumentNullException("testCommentViewerProviderService");

            // From here on, TestEntity changes reach OnTestViewModelPropertyChanged, which is the
            // only path that fills the grids and starts the side viewers.
            ViewModel = viewModel;
            ViewModel.PropertyChanged += OnTestViewModelPropertyChanged;

            // Each provider's Get result is handed, together with the details tab control and its
            // target page, to the base-class helper that places it.
            _testSettingsViewer = testSettingViewerProviderService.Get();
            ApplyTestSettingsViewer(_testSettingsViewer, _tabControlAssrDetails, _tabTestSettings);

            _testCommentViewer = testCommentViewerProviderService.Get();
            ApplyTestCommentViewer(_testCommentViewer, _tabControlAssrDetails, _tabPageComments);
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Make dispose method can only run once.
            if (_instanceDisposed) 
                return;

            // Each handler attached in the constructors is removed here before base disposal, and
            // each control is null-checked first.
            if (ViewModel != null) 
                ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;

            if (_gridViewAssr != null)
            {
                _gridViewAssr.RowCellClick -= OnAssrGridViewRowCellClicked;
                _gridViewAssr.FocusedRowChanged -= OnAssrGridFocusedRowChanged;
                _gridViewAssr.FocusedColumnChanged -= OnAssrGridFocusedColumnChanged;
            }

            if (_verticalGridAssrDetail != null)
            {
                _verticalGridAssrDetail.SizeChanged -= OnAssrDetailInfoGridSizeChanged;
                _verticalGridAssrDetail.CustomUnboundData -= OnCustomCellValueForUnboundData;
            }

            if (_tabControlAssrTest != null)
                _tabControlAssrTest.SelectedPageChanging -= OnAssrResultPageChanging;

            // The settings and comment tab pages are disposed explicitly, then the designer
            // container, then the base class.
            _tabTestSettings?.Dispose();
            _tabPageComments?.Dispose();
            components?.Dispose();
            base.Dispose(disposing);
            // Set only after base disposal returns, so if that throws the flag stays false and a
            // later call runs the body again.
            _instanceDisposed = true;
        }

        /// <summary>
        /// Runs while the upper tab control is about to switch; e.Page is the page being switched
        /// to.
        /// </summary>
        private void OnAssrResultPageChanging(object sender, TabPageChangingEventArgs e)
        {
            if (e == null) 
                return;

            if (e.Page == _pageFixedMode)
            {
                OnAssrGridFocusedColumnChanged(null, null);
                return;
            }

            // Any other target, here the threshold chart page, hides the detail chart and vertical
            // grid and shows the hint.
            DisplayAssrDetailsHint();
        }

        /// <summary>
        /// Reacts only to TestEntity changes whose new value is an AssrTestInformation; any other
        /// property or type is ignored.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
                return;

            if (e.PropertyName == nameof(ITestViewerViewModel.TestEntity))
            {
                var test = (sender as ITestViewerViewModel)?.TestEntity as AssrTestInformation;

                if (test == null)
                    return;

                this.InvokeIfRequired(() =>
                {
                    // The grid and chart update runs first, then both side viewers are started
                    // with the same test object.
                    UpdateTestDetails(test);

                    _testSettingsViewer?.Start(test);
                    _testCommentViewer?.Start(test);
                });
            }
        }

        private void OnAssrGridViewRowCellClicked(object sender, RowCellClickEventArgs e)
        {
            if (e == null)
                return;

            // Uses the clicked cell's row and column directly from the event args.
            DisplayAssrSingleTestDetails(e.RowHandle, e.Column);
        }

        private void OnAssrGridFocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            // Returns at once for a null sender; otherwise the row and column come from the view's
            // current focus, not from the event args.
            if (sender == null)
                return;

            var focusedRowHandle = _gridViewAssr.FocusedRowHandle;
            var focusedColumn = _gridViewAssr.FocusedColumn;
            DisplayAssrSingleTestDetails(focusedRowHandle, focusedColumn);
        }

        private void OnAssrGridFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (sender == null)
                return;

            // The row comes from the event args and the column from the view, since only the row
            // moved.
            var focusedRowHandle = e.FocusedRowHandle;
            var focusedColumn = _gridViewAssr.FocusedColumn;
            DisplayAssrSingleTestDetails(focusedRowHandle, focusedColumn);
        }

        private void OnAssrDetailInfoGridSizeChanged(object sender, EventArgs e)
        {
            (sender as VGridControl)?.BestFit();
        }

        private void DisplayAssrSingleTestDetails(int rowHandle, GridColumn column)
        {
            // int.MinValue is the DevExpress invalid row handle; with no valid row, or with no
            // column, the detail area is left as it is.
            if (rowHandle == int.MinValue || column == null)
                return;

            // A row that is not an AssrResultRow also leaves the detail area unchanged.
            var row = _gridViewAssr.GetRow(rowHandle) as AssrResultRow;

            if (row == null)
                return;

            AssrPoint assrPoint = null;

            // Compares the column's FieldName with the nine result property names, ignoring case,
            // and takes the AssrPoint of the same frequency; a column bound to
            // AssrTestResult1000Hz, for example, selects AssrPoint1000Hz.
            if (String.Compare(column.FieldName, nameof(row.AssrTestResult250Hz), StringComparison.OrdinalIgnoreCase) == 0)
            {
                assrPoint = row.AssrPoint250Hz;
            }
            else if (String.Compare(column.FieldName, nameof(row.AssrTestResult500Hz), StringComparison.OrdinalIgnoreCase) == 0)
            {
                assrPoint = row.AssrPoint500Hz;
            }
            else if (String.Compare(column.FieldName, nameof(row.AssrTestResult1000Hz), StringComparison.OrdinalIgnoreCase) == 0)
            {
                assrPoint = row.AssrPoint1000Hz;
            }
            else if (String.Compare(column.FieldName, nameof(row.AssrTestResult1500Hz), StringComparison.OrdinalIgnoreCase) == 0)
            {
                assrPoint = row.AssrPoint1500Hz;
            }
            else if (String.Compare(column.FieldName, nameof(row.AssrTestResult2000Hz), StringComparison.OrdinalIgnoreCase) == 0)
            {
                assrPoint = row.AssrPoint2000Hz;
            }
            else if (String.Compare(column.FieldName, nameof(row.AssrTestResult3000Hz), StringComparison.OrdinalIgnoreCase) == 0)
            {
                assrPoint = row.AssrPoint3000Hz;
            }
            else if (String.Compare(column.FieldName, nameof(row.AssrTestResult4000Hz), StringComparison.OrdinalIgnoreCase) == 0)
            {
                assrPoint = row.AssrPoint4000Hz;
            }
            else if (String.Compare(column.FieldName, nameof(row.AssrTestResult6000Hz), StringComparison.OrdinalIgnoreCase) == 0)
            {
                assrPoint = row.AssrPoint6000Hz;
            }
            else if (String.Compare(column.FieldName, nameof(row.AssrTestResult8000Hz), StringComparison.OrdinalIgnoreCase) == 0)
            {
                assrPoint = row.AssrPoint8000Hz;
            }

            // Any other column, or a frequency whose point is null, falls through to the hint.
            if (assrPoint != null)
            {
                ShowAssrDetails(row.AssrTestInformation, assrPoint);
                return;
            }

            DisplayAssrDetailsHint();
        }

        /// <summary>
        /// Refreshes everything that depends on the whole test; layout is suspended during the
        /// changes, and the finally resumes it even if a helper throws.
        /// </summary>
        private void UpdateTestDetails([NotNull] AssrTestInformation testInformation)
        {
            if (testInformation == null)
                throw new ArgumentNullException(nameof(testInformation));

            try
            {
                SuspendLayout();
                
                // Set the visibility of the image with the earicon.
                _devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));
                _devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));
                
                // The adaptive check decides both whether the threshold chart page is visible and
                // which page is selected; the result grid is filled in either case.
                var isAdaptiveTest = testInformation.CheckIsAssrAdaptiveTest();
                _pageAssrThresholdChart.PageVisible = isAdaptiveTest;

                // update Grid
                AssrViewHelper.UpdateTestResultsGrid(_gridControlAssrTest, _gridViewAssr, testInformation, _convertFlashToPcDataValueService);

                // check, if it is a adaptive test
                if (isAdaptiveTest)
                {
                    // Adaptive tests retitle the grid page, draw the threshold chart for both
                    // ears, then select the chart page.
                    _pageFixedMode.Text = AppResources.Assr_AdaptiveMode;

                    // update adaptive chart
                    AssrViewHelper.UpdateAssrThresholdChart(testInformation, _chartAssrThreshold, _convertFlashToPcDataValueService,DeviceEarCode.BothEars);

                    // set adaptive tab as active
                    _tabControlAssrTest.SelectedTabPage = _pageAssrThresholdChart;
                }
                else
                {
                    // Fixed tests keep the fixed-mode title and select the grid page, while the
                    // threshold page stays hidden.
                    _pageFixedMode.Text = AppResources.Assr_FixedMode;
                    _tabControlAssrTest.SelectedTabPage = _pageFixedMode;
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Puts the hint text in the title label and hides the chart and vertical grid items;
        /// ShowAssrDetails makes them visible again.
        /// </summary>
        private void DisplayAssrDetailsHint()
        {
            _labelAssrDetailTitle.Text = AppResources.AssrViewer_DisplayDetails;
            _layoutChartAssrDetail.Visibility = LayoutVisibility.Never;
            _layoutGridAssrDetails.Visibility = LayoutVisibility.Never;
        }

        /// <summary>
        /// Fills all three detail parts from one point: the title from its modulation frequency,
        /// the vertical grid bound to the point, and the chart from the test settings plus the
        /// point.
        /// </summary>
        private void ShowAssrDetails(AssrTestInformation assrTestInformation, AssrPoint assrPoint)
        {
            _layoutChartAssrDetail.Visibility = LayoutVisibility.Always;
            _layoutGridAssrDetails.Visibility = LayoutVisibility.Always;

            // show details
            var frequency = assrPoint.Fmod / 100;
            // Four phases by default, and two only when the frequency is below 50 and the point is
            // not flagged for four frequencies. For example, an Fmod of 4000 gives 40, and with
            // IsAssr40HzWith4Frequencies at 0 the title gets 40 and 2; an Fmod of 9000 gives 90
            // and keeps 4.
            var modulationPhases = 4;

            // check for 40 Hz
            if (frequency < 50 && assrPoint.IsAssr40HzWith4Frequencies == 0)
            {
                modulationPhases = 2;
            }

            _labelAssrDetailTitle.Text = String.Format(AppResources.AssrTestViewer_ShowAssrDetails_Title, frequency, modulationPhases);

            // A fresh BindingContext is set before the new one-item source, so the binding to the
            // previous source is not reused.
            _verticalGridAssrDetail.BindingContext = new BindingContext();
            _verticalGridAssrDetail.DataSource = new ObservableCollection<AssrPoint> { assrPoint };
            // Fits again after binding so the rows are sized to the new values.
            _verticalGridAssrDetail.BestFit();

            // The detail chart receives the test's ASSR settings, converted through the service,
            // together with the selected point.
            AssrViewHelper.UpdateAssrDetailChart(_chartAssrDetail,assrTestInformation.GetAssrSetting(_convertFlashToPcDataValueService), assrPoint);
        }

        private void OnCustomCellValueForUnboundData(object sender, CustomDataEventArgs e)
        {
            // Acts only when the grid reads a value; writes to unbound rows are ignored.
            if (e == null || !e.IsGetData)
                return;

            // int.MinValue marks an invalid record index, and a sender that is not a VGridControl
            // has no records to read.
            if (!(sender is VGridControl) || int.MinValue == e.ListSourceRowIndex)
            {
                return;
            }

            var row = ((VGridControl)sender).GetRecordObject(e.ListSourceRowIndex) as AssrPoint;

            if (row == null)
            {
                return;
            }

            // Only rows named EarCode and DeviceTestResult get text here; any other unbound row
            // keeps the value it already has.
            if (e.Row.Name == nameof(AssrPoint.EarCode))
            {
                e.Value = ConvertObjectValue(row.EarCode);
            }

            if (e.Row.Name == nameof(AssrPoint.DeviceTestResult))
            {
                e.Value = ConvertTestDetailResult(row.DeviceTestResult);
            }
        }
        
        /// <summary>
        /// Maps each ear code to its localized resource text; a value not listed shows as an empty
        /// string.
        /// </summary>
        private string ConvertObjectValue(DeviceEarCode earCode)
        {
            switch (earCode)
            {
                case DeviceEarCode.LeftEar:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__LeftEar;
                case DeviceEarCode.RightEar:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__RightEar;
                
                case DeviceEarCode.BothEars:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothEars;

                case DeviceEarCode.LeftLoudspeaker:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__LeftLoudspeaker;
                
                case DeviceEarCode.RightLoudspeaker:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__RightLoudspeaker;

                case DeviceEarCode.BothLoudspeakers:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothLoudspeakers;
                case DeviceEarCode.BothEarsObsolete:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothEarsObsolete;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Maps each point result to localized text; Unclear and any value not listed both show the
        /// Unclear text.
        /// </summary>
        private string ConvertTestDetailResult(AssrPointResult assrPointResult)
        {
            switch (assrPointResult)
            {
                case AssrPointResult.Pass:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Pass;

                case AssrPointResult.Referred:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Referred;

                case AssrPointResult.ProbeError:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__ProbeError;

                case AssrPointResult.Abort:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Abort;

                case AssrPointResult.CalibrationAbort:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationAbort;

                case AssrPointResult.CalibrationError:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationError;

                case AssrPointResult.CalibrationTimeout:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationTimeout;

                case AssrPointResult.ElectrodeLoose:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__ElectrodeLoose;

                case AssrPointResult.CalibrationLeaky:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationLeaky;

                case AssrPointResult.CalibrationNoisy:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationNoisy;

                case AssrPointResult.Unclear:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Unclear;
                
                default:
                    return CybeVoResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Unclear;
            }
        }
    }
}
#pragma warning restore 1591
