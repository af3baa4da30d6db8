/*
 * Displays a reflex test result as a WinForms user control. It shows ear images, a header, a
 * pressure label and ipsilateral and contralateral charts, alongside device-information and
 * comment tabs filled by provider services. The public constructor chains to the private one,
 * which builds the designer layout. It then checks its dependencies, subscribes to the view
 * model's PropertyChanged and attaches the settings and comment viewers. When the view model
 * reports a TestEntity change carrying a ReflexTestInformation, the handler calls
 * UpdateTestDetails through InvokeIfRequired to refresh ear visibility, header, pressure text,
 * both charts and the trace tabs. Dispose undoes the subscription and releases the tab pages once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Reflex;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.WindowsForms.Extensions;
using QuareVel.TestViewer.Common.WindowsForms.Resources;

namespace QuareVel.TestViewer.Reflex.WindowsForms
{
    /// <summary>
    /// ToolboxItem(false) keeps the control out of the designer toolbox, since it needs
    /// constructor-injected services.
    /// </summary>
    [ToolboxItem(false)]
    public class ReflexTestViewer : ProvideMonauralTestViewerBase
    {
        /// <summary>
        /// Used to show or hide the ear image layout items instead of setting the controls' Visible
        /// flag directly.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        /// <summary>
        /// Shared by both chart drawings and the trace list in UpdateTestDetails, so charts and tab
        /// counts come from the same conversion.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _convertFlashToFlashToPcDataValueService;

        /// <summary>
        /// Set only on the disposing path so the managed cleanup runs at most once.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;


        /// <summary>
        /// Reached only through the public constructor. The controls must exist from
        /// InitializeComponent before docking, scrolling and the ear images are set.
        /// </summary>
        private ReflexTestViewer(IDevExpressLayoutHelper devExpressLayoutHelper)
        {
            _devExpressLayoutHelper = devExpressLayoutHelper ?? throw new ArgumentNullException(nameof(devExpressLayoutHelper));

            InitializeComponent();

            // enable (== scrolling when windows is too small)
            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Taking the designer's MinimumSize as the scroll minimum makes scrollbars appear as
            // soon as the host shrinks the control below that size.
            AutoScrollMinSize = MinimumSize;

            //   stimulus ear image
            _rightEarImage.Image = AppResources.Right_Ear;
            // Assigned after InitializeComponent, because the PictureEdit controls are created
            // there.
            _leftEarImage.Image = AppResources.Left_Ear;
        }

        /// <summary>
        /// Every dependency is null-checked. The layout helper is checked in the chained
        /// constructor, so it throws before the others.
        /// </summary>
        public ReflexTestViewer(ITestViewerViewModel viewModel,
                                IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
                                IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
                                IConvertFlashToPcDataValueService flashToPcDataConverterService,
                                IDevExpressLayoutHelper devExpressLayoutHelper)
            : this(devExpressLayoutHelper)
        {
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

            if (flashToPcDataConverterService == null)
            {
                throw new ArgumentNullException(nameof(flashToPcDataConverterService));
            }
            _convertFlashToFlashToPcDataValueService = flashToPcDataConverterService;

            ViewModel = viewModel;
            // Must stay paired with the unsubscribe in Dispose, or the view model keeps a
            // reference to this control after it is discarded.
            ViewModel.PropertyChanged += OnTestViewModelPropertyChanged;

            ITestSettingsViewer settingsViewer = testSettingViewerProviderService.Get();
            // TestInformation here is the outer tab control, not test data. The device-information
            // page is the target for the settings viewer.
            ApplyTestSettingsViewer(settingsViewer, TestInformation, tabDeviceInformation);

            ITestCommentViewer commentViewer = testCommentViewerProviderService.Get();
            ApplyTestCommentViewer(commentViewer,
                                   TestInformation,
                                   tabComments);
        }

        /// <summary>
        /// With disposing false the flag stays unset and only base.Dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (ViewModel != null)
                {
                    // ViewModel is checked because Dispose can run without the public constructor
                    // having completed.
                    ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
                }

                // These tab pages are disposed explicitly ahead of the components container.
                tabDeviceInformation?.Dispose();
                tabComments?.Dispose();
                components?.Dispose();
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Only TestEntity changes are handled. If the entity is not a ReflexTestInformation, the
        /// display keeps showing the previous test.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (e.PropertyName == nameof(ITestViewerViewModel.TestEntity))
            {
                // The view model is read from sender, not from the ViewModel property, so a sender
                // of another type yields null and an early return.
                ITestViewerViewModel viewModel = sender as ITestViewerViewModel;
                var test = viewModel?.TestEntity as ReflexTestInformation;
                AudiologyTestInformation audiologyTest = viewModel?.AudiologyTestInformation;

                if (test == null)
                {
                    return;
                }
                // InvokeIfRequired is used because PropertyChanged may be raised off the UI
                // thread, and the controls must be updated on their own thread.
                this.InvokeIfRequired(() => UpdateTestDetails(test, audiologyTest));
            }
        }

        private void UpdateTestDetails(ReflexTestInformation testInformation, AudiologyTestInformation audiologyTestInformation)
        {
            if (testInformation == null)
            {
                throw new ArgumentNullException(nameof(testInformation));
            }

            // Each ear image is shown or hidden independently, so both sides can be visible at
            // once.
            _devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));
            _devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));

            TestResultHeader.Text = testInformation.GetTestDetailName(audiologyTestInformation);

            labelPressure.Text = testInformation.GetPressureText();

            // The third argument is false for the ipsilateral chart and true for the contralateral
            // one. Swapping the two would draw each trace set in the wrong tab.
            ReflexViewerHelper.DrawChartsSubplots(testInformation, chartIpsi, false, _convertFlashToFlashToPcDataValueService, false);
            ReflexViewerHelper.DrawChartsSubplots(testInformation, chartContra, true, _convertFlashToFlashToPcDataValueService, false);

            // Materialised once so the two counts below do not enumerate the conversion twice.
            List<ReflexTrace> tracesList = testInformation.GetReflexTraceList(_convertFlashToFlashToPcDataValueService).ToList();

            int contraLateralTracesCount = tracesList.Count(reflexTrace => reflexTrace.IsContralateral);
            // Every trace that is not contralateral is counted as ipsilateral, so the two counts
            // always add up to the list size.
            int ipsilateralTracesCount = tracesList.Count - contraLateralTracesCount;

            // show contralateral test if at least one contra trace exists and more contra traces exist than ipsi
            tracesTab.SelectedTabPage = contraLateralTracesCount > ipsilateralTracesCount ? tabContra : tabIpsi;
            // Example with 3 contra and 2 ipsi: the contra tab is selected and both tabs are
            // shown. With 2 and 2 the tie selects ipsi. With no traces, ipsi is selected but both
            // pages are hidden.
            tabIpsi.PageVisible = ipsilateralTracesCount > 0;
            tabContra.PageVisible = contraLateralTracesCount > 0;
        }

        #region Vom Designer erzeugter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReflexTestViewer));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState1 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState2 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            this.TestLayout = new DevExpress.XtraLayout.LayoutControl();
            this.tracesTab = new DevExpress.XtraTab.XtraTabControl();
            this.tabIpsi = new DevExpress.XtraTab.XtraTabPage();
            this.chartIpsi = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabContra = new DevExpress.XtraTab.XtraTabPage();
            this.chartContra = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.labelPressure = new DevExpress.XtraEditors.LabelControl();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.TestResultHeader = new DevExpress.XtraEditors.LabelControl();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupTestDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.TestInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            this.tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.layoutDeviceSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutFirmwareBuild = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTestFacility = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeCalibrationDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.level = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.stateIndicatorComponent2 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            ((System.ComponentModel.ISupportInitialize)(this.TestLayout)).BeginInit();
            this.TestLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tracesTab)).BeginInit();
            this.tracesTab.SuspendLayout();
            this.tabIpsi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartIpsi)).BeginInit();
            this.tabContra.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartContra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestInformation)).BeginInit();
            this.TestInformation.SuspendLayout();
            this.tabTestResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).BeginInit();
            this.SuspendLayout();
            // 
            // TestLayout
            // 
            this.TestLayout.AllowCustomization = false;
            this.TestLayout.Controls.Add(this.tracesTab);
            this.TestLayout.Controls.Add(this.labelPressure);
            this.TestLayout.Controls.Add(this._leftEarImage);
            this.TestLayout.Controls.Add(this.TestResultHeader);
            this.TestLayout.Controls.Add(this._rightEarImage);
            resources.ApplyResources(this.TestLayout, "TestLayout");
            this.TestLayout.Name = "TestLayout";
            this.TestLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(392, 101, 250, 350);
            this.TestLayout.OptionsView.UseDefaultDragAndDropRendering = false;
            this.TestLayout.Root = this.layoutGroupTestResultViewer;
            // 
            // tracesTab
            // 
            resources.ApplyResources(this.tracesTab, "tracesTab");
            this.tracesTab.Name = "tracesTab";
            this.tracesTab.SelectedTabPage = this.tabIpsi;
            this.tracesTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabIpsi,
            this.tabContra});
            // 
            // tabIpsi
            // 
            this.tabIpsi.Controls.Add(this.chartIpsi);
            resources.ApplyResources(this.tabIpsi, "tabIpsi");
            this.tabIpsi.Name = "tabIpsi";
            // 
            // chartIpsi
            // 
            chartArea1.Name = "ChartArea1";
            this.chartIpsi.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.chartIpsi, "chartIpsi");
            this.chartIpsi.Name = "chartIpsi";
            // 
            // tabContra
            // 
            this.tabContra.Controls.Add(this.chartContra);
            this.tabContra.Name = "tabContra";
            resources.ApplyResources(this.tabContra, "tabContra");
            // 
            // chartContra
            // 
            chartArea2.Name = "ChartArea1";
            this.chartContra.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this.chartContra, "chartContra");
            this.chartContra.Name = "chartContra";
            // 
            // labelPressure
            // 
            resources.ApplyResources(this.labelPressure, "labelPressure");
            this.labelPressure.Name = "labelPressure";
            this.labelPressure.StyleController = this.TestLayout;
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.TestLayout;
            // 
            // TestResultHeader
            // 
            this.TestResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("TestResultHeader.Appearance.Font")));
            this.TestResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.TestResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.TestResultHeader, "TestResultHeader");
            this.TestResultHeader.Name = "TestResultHeader";
            this.TestResultHeader.StyleController = this.TestLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.TestLayout;
            // 
            // layoutGroupTestResultViewer
            // 
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor")));
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor2 = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor2")));
            this.layoutGroupTestResultViewer.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(this.layoutGroupTestResultViewer, "layoutGroupTestResultViewer");
            this.layoutGroupTestResultViewer.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutGroupTestResultViewer.GroupBordersVisible = false;
            this.layoutGroupTestResultViewer.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemLeftEar,
            this.layoutItemTestResultHeader,
            this.layoutItemRightEar,
            this.layoutGroupTestDetails,
            this.layoutControlItem15});
            this.layoutGroupTestResultViewer.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupTestResultViewer.Name = "Root";
            this.layoutGroupTestResultViewer.Size = new System.Drawing.Size(349, 313);
            this.layoutGroupTestResultViewer.TextVisible = false;
            // 
            // layoutItemLeftEar
            // 
            this.layoutItemLeftEar.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutItemLeftEar, "layoutItemLeftEar");
            this.layoutItemLeftEar.Location = new System.Drawing.Point(0, 0);
            this.layoutItemLeftEar.Name = "layoutControlItem1";
            this.layoutItemLeftEar.Size = new System.Drawing.Size(32, 30);
            this.layoutItemLeftEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemLeftEar.TextToControlDistance = 0;
            this.layoutItemLeftEar.TextVisible = false;
            // 
            // layoutItemTestResultHeader
            // 
            this.layoutItemTestResultHeader.Control = this.TestResultHeader;
            resources.ApplyResources(this.layoutItemTestResultHeader, "layoutItemTestResultHeader");
            this.layoutItemTestResultHeader.Location = new System.Drawing.Point(32, 0);
            this.layoutItemTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutItemTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
            this.layoutItemTestResultHeader.Name = "layoutControlItem2";
            this.layoutItemTestResultHeader.Size = new System.Drawing.Size(265, 30);
            this.layoutItemTestResultHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTestResultHeader.TextToControlDistance = 0;
            this.layoutItemTestResultHeader.TextVisible = false;
            // 
            // layoutItemRightEar
            // 
            this.layoutItemRightEar.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutItemRightEar, "layoutItemRightEar");
            this.layoutItemRightEar.Location = new System.Drawing.Point(297, 0);
            this.layoutItemRightEar.Name = "layoutControlItem3";
            this.layoutItemRightEar.Size = new System.Drawing.Size(32, 30);
            this.layoutItemRightEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRightEar.TextToControlDistance = 0;
            this.layoutItemRightEar.TextVisible = false;
            // 
            // layoutGroupTestDetails
            // 
            resources.ApplyResources(this.layoutGroupTestDetails, "layoutGroupTestDetails");
            this.layoutGroupTestDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem14});
            this.layoutGroupTestDetails.Location = new System.Drawing.Point(0, 233);
            this.layoutGroupTestDetails.Name = "layoutGroupTestDetails";
            this.layoutGroupTestDetails.Size = new System.Drawing.Size(329, 60);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem14.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem14.Control = this.labelPressure;
            resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(305, 17);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(46, 13);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.tracesTab;
            resources.ApplyResources(this.layoutControlItem15, "layoutControlItem15");
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(329, 203);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextToControlDistance = 0;
            this.layoutControlItem15.TextVisible = false;
            // 
            // TestInformation
            // 
            resources.ApplyResources(this.TestInformation, "TestInformation");
            this.TestInformation.Name = "TestInformation";
            this.TestInformation.SelectedTabPage = this.tabTestResult;
            this.TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTestResult,
            this.tabDeviceInformation,
            this.tabComments});
            // 
            // tabTestResult
            // 
            this.tabTestResult.Controls.Add(this.TestLayout);
            this.tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(this.tabTestResult, "tabTestResult");
            // 
            // tabDeviceInformation
            // 
            this.tabDeviceInformation.Name = "tabDeviceInformation";
            resources.ApplyResources(this.tabDeviceInformation, "tabDeviceInformation");
            // 
            // tabComments
            // 
            this.tabComments.Name = "tabComments";
            resources.ApplyResources(this.tabComments, "tabComments");
            // 
            // layoutDeviceSerial
            // 
            resources.ApplyResources(this.layoutDeviceSerial, "layoutDeviceSerial");
            this.layoutDeviceSerial.Location = new System.Drawing.Point(0, 30);
            this.layoutDeviceSerial.Name = "layoutDeviceSerial";
            this.layoutDeviceSerial.Size = new System.Drawing.Size(328, 17);
            this.layoutDeviceSerial.TextSize = new System.Drawing.Size(112, 13);
            this.layoutDeviceSerial.TextToControlDistance = 5;
            // 
            // layoutFirmwareBuild
            // 
            resources.ApplyResources(this.layoutFirmwareBuild, "layoutFirmwareBuild");
            this.layoutFirmwareBuild.Location = new System.Drawing.Point(0, 47);
            this.layoutFirmwareBuild.Name = "layoutFirmwareBuild";
            this.layoutFirmwareBuild.Size = new System.Drawing.Size(328, 17);
            this.layoutFirmwareBuild.TextSize = new System.Drawing.Size(112, 13);
            this.layoutFirmwareBuild.TextToControlDistance = 5;
            // 
            // layoutTestFacility
            // 
            resources.ApplyResources(this.layoutTestFacility, "layoutTestFacility");
            this.layoutTestFacility.Location = new System.Drawing.Point(0, 64);
            this.layoutTestFacility.Name = "layoutTestFacility";
            this.layoutTestFacility.Size = new System.Drawing.Size(328, 17);
            this.layoutTestFacility.TextSize = new System.Drawing.Size(112, 13);
            this.layoutTestFacility.TextToControlDistance = 5;
            // 
            // layoutLocation
            // 
            resources.ApplyResources(this.layoutLocation, "layoutLocation");
            this.layoutLocation.Location = new System.Drawing.Point(0, 81);
            this.layoutLocation.Name = "layoutLocation";
            this.layoutLocation.Size = new System.Drawing.Size(328, 17);
            this.layoutLocation.TextSize = new System.Drawing.Size(112, 13);
            this.layoutLocation.TextToControlDistance = 5;
            // 
            // layoutProbeSerial
            // 
            resources.ApplyResources(this.layoutProbeSerial, "layoutProbeSerial");
            this.layoutProbeSerial.Location = new System.Drawing.Point(0, 98);
            this.layoutProbeSerial.Name = "layoutProbeSerial";
            this.layoutProbeSerial.Size = new System.Drawing.Size(328, 17);
            this.layoutProbeSerial.TextSize = new System.Drawing.Size(112, 13);
            this.layoutProbeSerial.TextToControlDistance = 5;
            // 
            // layoutProbeCalibrationDate
            // 
            resources.ApplyResources(this.layoutProbeCalibrationDate, "layoutProbeCalibrationDate");
            this.layoutProbeCalibrationDate.Location = new System.Drawing.Point(0, 115);
            this.layoutProbeCalibrationDate.Name = "layoutProbeCalibrationDate";
            this.layoutProbeCalibrationDate.Size = new System.Drawing.Size(328, 17);
            this.layoutProbeCalibrationDate.TextSize = new System.Drawing.Size(112, 13);
            this.layoutProbeCalibrationDate.TextToControlDistance = 5;
            // 
            // layoutControlItem1
            // 
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem1.Name = "layoutDeviceSerial";
            this.layoutControlItem1.Size = new System.Drawing.Size(328, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(112, 13);
            this.layoutControlItem1.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem2.Name = "layoutDeviceSerial";
            this.layoutControlItem2.Size = new System.Drawing.Size(328, 17);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(112, 13);
            this.layoutControlItem2.TextToControlDistance = 5;
            // 
            // level
            // 
            this.level.AppearanceCell.Options.UseTextOptions = true;
            this.level.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.level, "level");
            this.level.Name = "level";
            this.level.OptionsColumn.ReadOnly = true;
            // 
            // columnFrequency1
            // 
            this.columnFrequency1.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency1.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency1.Name = "columnFrequency1";
            this.columnFrequency1.OptionsColumn.FixedWidth = true;
            this.columnFrequency1.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency1, "columnFrequency1");
            // 
            // columnFrequency2
            // 
            this.columnFrequency2.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency2.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency2.Name = "columnFrequency2";
            this.columnFrequency2.OptionsColumn.FixedWidth = true;
            this.columnFrequency2.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency2, "columnFrequency2");
            // 
            // columnFrequency3
            // 
            this.columnFrequency3.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency3.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency3.Name = "columnFrequency3";
            this.columnFrequency3.OptionsColumn.FixedWidth = true;
            this.columnFrequency3.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency3, "columnFrequency3");
            // 
            // columnFrequency4
            // 
            this.columnFrequency4.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency4.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency4.Name = "columnFrequency4";
            this.columnFrequency4.OptionsColumn.FixedWidth = true;
            this.columnFrequency4.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency4, "columnFrequency4");
            // 
            // columnFrequency5
            // 
            this.columnFrequency5.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency5.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency5.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency5.Name = "columnFrequency5";
            this.columnFrequency5.OptionsColumn.FixedWidth = true;
            this.columnFrequency5.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency5, "columnFrequency5");
            // 
            // columnFrequency6
            // 
            this.columnFrequency6.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency6.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency6.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency6.Name = "columnFrequency6";
            this.columnFrequency6.OptionsColumn.FixedWidth = true;
            this.columnFrequency6.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency6, "columnFrequency6");
            // 
            // columnFrequency7
            // 
            this.columnFrequency7.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency7.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency7.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency7.Name = "columnFrequency7";
            this.columnFrequency7.OptionsColumn.FixedWidth = true;
            this.columnFrequency7.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency7, "columnFrequency7");
            // 
            // columnFrequency8
            // 
            this.columnFrequency8.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency8.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency8.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency8.Name = "columnFrequency8";
            this.columnFrequency8.OptionsColumn.FixedWidth = true;
            this.columnFrequency8.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency8, "columnFrequency8");
            // 
            // stateIndicatorComponent2
            // 
            this.stateIndicatorComponent2.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 40F);
            this.stateIndicatorComponent2.Name = "responseIndicator_Indicator1";
            this.stateIndicatorComponent2.Size = new System.Drawing.SizeF(75F, 75F);
            this.stateIndicatorComponent2.StateIndex = 0;
            indicatorState1.Name = "Off";
            indicatorState1.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Cancel;
            indicatorState2.Name = "On";
            indicatorState2.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Check;
            this.stateIndicatorComponent2.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
            indicatorState1,
            indicatorState2});
            // 
            // ReflexTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TestInformation);
            this.DoubleBuffered = true;
            this.Name = "ReflexTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.TestLayout)).EndInit();
            this.TestLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tracesTab)).EndInit();
            this.tracesTab.ResumeLayout(false);
            this.tabIpsi.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartIpsi)).EndInit();
            this.tabContra.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartContra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestInformation)).EndInit();
            this.TestInformation.ResumeLayout(false);
            this.tabTestResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl TestLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestResultViewer;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private DevExpress.XtraEditors.PictureEdit _rightEarImage;
        /// <summary>
        /// This item hosts _rightEarImage at x 0, and layoutItemRightEar hosts _leftEarImage at x
        /// 297. The header sits between them.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLeftEar;
        private DevExpress.XtraEditors.LabelControl TestResultHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTestResultHeader;
        private DevExpress.XtraEditors.PictureEdit _leftEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRightEar;
        /// <summary>
        /// The top-level tab control added to this control. It holds the test result, device
        /// information and comments pages in that order.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl TestInformation;
        private DevExpress.XtraTab.XtraTabPage tabDeviceInformation;
        private DevExpress.XtraLayout.LayoutControlItem layoutDeviceSerial;
        private DevExpress.XtraLayout.LayoutControlItem layoutFirmwareBuild;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestFacility;
        private DevExpress.XtraLayout.LayoutControlItem layoutLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutProbeSerial;
        private DevExpress.XtraLayout.LayoutControlItem layoutProbeCalibrationDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraGrid.Columns.GridColumn level;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency1;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency2;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency3;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency4;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency5;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency6;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency7;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency8;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestDetails;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        private DevExpress.XtraEditors.LabelControl labelPressure;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        /// <summary>
        /// Sits inside TestLayout below the header. Its selected page and page visibility are reset
        /// on every UpdateTestDetails call.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl tracesTab;
        private DevExpress.XtraTab.XtraTabPage tabIpsi;
        private DevExpress.XtraTab.XtraTabPage tabContra;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        /// <summary>
        /// Each chart gets one ChartArea named "ChartArea1" in InitializeComponent. The drawing
        /// helper fills the charts per test.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chartIpsi;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartContra;
    }
}
