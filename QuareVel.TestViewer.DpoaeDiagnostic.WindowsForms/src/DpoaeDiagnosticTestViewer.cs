/*
 * Shows one DPOAE diagnostic test: a header with the test name, ear icons, a read-only grid of dB
 * rows against six frequency columns drawn as pass, refer or diagnostic icons, and tabs that host
 * chart, DP-gram, IO-function, settings and comments viewers. The public constructor chains to a
 * private one, which checks the services and builds the controls. It then sets the view model,
 * subscribes to PropertyChanged and fills each tab with a child viewer that shares that view
 * model. When TestEntity changes to a DpoaeDiagnosticTestInformation, the handler moves to the UI
 * thread and UpdateTestDetails refreshes the display, while Dispose unsubscribes and releases the
 * tabs once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram;
using QuareVel.UserInterface.Contracts.Gui.Services.Images;
using QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Helpers;
using Resources = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources;
using DpChartViewer = QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.DpChartViewer;
using TestHelper = QuareVel.TestViewer.Common.WindowsForms.Common.Helpers.TestHelper;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms
{
    /// <summary>
    /// Marking the item false keeps this control out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class DpoaeDiagnosticTestViewer : ProvideMonauralTestViewerBase
    {
        /// <summary>
        /// Set at the end of the disposing branch of Dispose; later Dispose calls return at once.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Assigned only by the public constructor, so it stays null when the parameterless
        /// designer constructor is used; UpdateTestDetails uses it to show or hide the ear icons.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PictureEdit _rightEarImage;
        private DevExpress.XtraEditors.LabelControl testResultHeader;
        private DevExpress.XtraEditors.PictureEdit _leftEarImage;
        private DevExpress.XtraTab.XtraTabControl testInformationTabControl;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView resultGridView;
        /// <summary>
        /// A single repository editor shared by all six frequency columns; the constructor fills
        /// its items so that each AudiologyTestResult cell value shows as an icon.
        /// </summary>
        private RepositoryItemImageComboBox testResultImage;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        /// <summary>
        /// Bound to the DbValue field, while the six frequency columns bind to Frequence1Value
        /// through Frequence6Value.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDbLevel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFrequency1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFrequency2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFrequency3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFrequency4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFrequenc5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFrequency6;
        private DevExpress.XtraTab.XtraTabPage tabDpIoFunctions;
        private DevExpress.XtraTab.XtraTabPage tabDpGram;
        private DevExpress.XtraLayout.LayoutControl viewerLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutViewerControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutViewerTitle;
        private DevExpress.XtraLayout.LayoutControlItem layoutLeftEarIcon;
        private DevExpress.XtraLayout.LayoutControlItem layoutRightEarIcon;
        /// <summary>
        /// Layout item that holds gridControl1; UpdateTestDetails hides it together with
        /// splitterItem1 when the diagnostic mode is 3.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutTabControl;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        /// <summary>
        /// InitializeComponent makes this page the selected tab at start.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage tabDpChart;
        private DevExpress.XtraTab.XtraTabPage tabTestSettings;

        /// <summary>
        /// Parameterless constructor used by the designer; it builds controls only and wires no
        /// view model or services.
        /// </summary>
        private DpoaeDiagnosticTestViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared setup for the public constructor: checks the image and layout services, builds
        /// the designer controls and wires the result icons. Throws ArgumentNullException before
        /// any control is created if either service is null.
        /// </summary>
        private DpoaeDiagnosticTestViewer(ITestViewerViewModel viewModel, IProvideImageService<System.Drawing.Image> imageProviderService, IDevExpressLayoutHelper devExpressLayoutHelper) : base(viewModel)
        {
            // These checks run after base(viewModel), because a constructor initializer always
            // executes before the constructor body.
            if (imageProviderService is null)
            {
                throw new ArgumentNullException(nameof(imageProviderService));
            }
            if (devExpressLayoutHelper is null)
            {
                throw new ArgumentNullException(nameof(devExpressLayoutHelper));
            }
            
            // InitializeComponent must come before the lines below, because it creates
            // testResultImage, the ear images and resultGridView; touching them earlier would
            // throw NullReferenceException.
            InitializeComponent();

            // Set image resource
            DevExpress.Utils.ImageCollection testResultImages = new DevExpress.Utils.ImageCollection();
            testResultImages.AddImage(imageProviderService.Get(UserInterface.TestViewerResources.Audiology_TestResult_Pass));
            testResultImages.AddImage(imageProviderService.Get(UserInterface.TestViewerResources.Audiology_TestResult_Refer));
            testResultImages.AddImage(imageProviderService.Get(UserInterface.TestViewerResources.Audiology_TestResult_Diagnosis));

            // Setting Icon using binding was not working, so the combo box was hardcoded here.
            testResultImage.Items.Clear();
            // Item order matters: each ImageIndex points at the image added above in the same
            // position, so Pass=0, Refer=1, Diagnosis=2 must stay in step with the AddImage calls.
            testResultImage.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem() { ImageIndex = 0, Value = AudiologyTestResult.Pass });
            testResultImage.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem() { ImageIndex = 1, Value = AudiologyTestResult.Refer });
            testResultImage.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem() { ImageIndex = 2, Value = AudiologyTestResult.Diagnostic });
            testResultImage.SmallImages = testResultImages;

            // Dock Fill makes the viewer take the whole client area of its parent.
            this.Dock = DockStyle.Fill;
            AutoScroll = true;
            // The scroll minimum equals the designer minimum size, so the viewer scrolls instead
            // of shrinking below it.
            AutoScrollMinSize = MinimumSize;

            // Setting ear icons
            _rightEarImage.Image = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Right_Ear;
            _leftEarImage.Image = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Left_Ear;

            // The helper calls run first, so the explicit option assignments that follow have the
            // last word over anything the helpers set.
            DevExpressGridViewHelper.InitializeGridView(resultGridView);
            DevExpressGridViewHelper.SetReadOnly(resultGridView);
            // Fixed column widths keep the designer MinWidth values, so the frequency icon columns
            // do not stretch with the viewer.
            resultGridView.OptionsView.ColumnAutoWidth = false;
            resultGridView.OptionsBehavior.ReadOnly = true;
            // Moving and grouping are turned off so the user cannot reorder or group the fixed
            // frequency columns.
            resultGridView.OptionsCustomization.AllowColumnMoving = false;
            resultGridView.OptionsCustomization.AllowGroup = false;   
            resultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
        }

        /// <summary>
        /// Each tab page gets its own viewer bound to the same view model; settings and comments
        /// viewers come from the provider services. The PropertyChanged subscription is removed
        /// again in Dispose.
        /// </summary>
        public DpoaeDiagnosticTestViewer(ITestViewerViewModel viewModel, 
            IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService, 
            IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
            IDevExpressLayoutHelper devExpressLayoutHelper,
            IProvideImageService<System.Drawing.Image> imageProviderService) 
            : this(viewModel, imageProviderService, devExpressLayoutHelper)
        {
            // set view model
            ViewModel = viewModel;
            // Stored here because the private constructor only validates this helper and does not
            // keep it.
            _devExpressLayoutHelper = devExpressLayoutHelper;
            // Subscribed only after ViewModel is set; Dispose relies on ViewModel to unsubscribe.
            ViewModel.PropertyChanged += OnTestViewModelPropertyChanged;

            // add dp chart 
            var dpDataView = new DpChartViewer(viewModel, devExpressLayoutHelper) { Dock = DockStyle.Fill};
            // Each child viewer gets the same viewModel and layout helper, and Dock Fill makes it
            // fill its tab page.
            tabDpChart.Controls.Add(dpDataView);

            // add dpGram
            var dpGramViewModel = new DpGramViewerViewModel
            {
                TestInformation = viewModel.TestEntity
            };
            // The DP-gram view model's TestInformation is set from viewModel.TestEntity only here;
            // this class does not update it on later TestEntity changes.
            var dpGramViewer = new DpGramViewer(viewModel, dpGramViewModel, devExpressLayoutHelper) { Dock = DockStyle.Fill };
            tabDpGram.Controls.Add(dpGramViewer);

            // add dp IO functions
            var dpIoFunctionsViewer = new DpIoFunctionsViewer(viewModel, devExpressLayoutHelper) { Dock = DockStyle.Fill };
            tabDpIoFunctions.Controls.Add(dpIoFunctionsViewer);
        
            // The settings viewer from the provider is passed with the tab control and its target
            // page to the base-class helper, which places it.
            var testSettingsViewer = testSettingViewerProviderService.Get();
            ApplyTestSettingsViewer(testSettingsViewer, testInformationTabControl, tabTestSettings);

            // The comments provider is typed on ITestCommentViewerViewModel, so this viewer is not
            // built from viewModel here.
            var testCommentViewer = testCommentViewerProviderService.Get();
            ApplyTestCommentViewer(testCommentViewer, testInformationTabControl, tabComments);
        }

        /// <summary>
        /// Guarded by _isDisposed so a repeated call does nothing; the flag is set only on the
        /// disposing path, so a finalizer pass still reaches base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            // Unsubscribing and releasing managed objects happen only when disposing is true.
            if (disposing)
            {
                if (ViewModel != null)
                {
                    // Unsubscribing keeps the view model from holding this control alive and from
                    // calling UpdateTestDetails on disposed controls.
                    ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
                }
                // The settings and comments pages are disposed by name before base.Dispose runs.
                tabTestSettings?.Dispose();
                tabComments?.Dispose();
                components?.Dispose();

                _isDisposed = true;
            }

            // Runs on both the disposing and the finalizer path so the control's own resources are
            // released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reacts only to TestEntity changes that carry a DpoaeDiagnosticTestInformation; null
        /// arguments, other senders, other properties and other test types are ignored.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e is null)
            {
                return;
            }

            // The handler reads TestEntity from the sender rather than from ViewModel, so any
            // other sender type is ignored.
            if (!(sender is ITestViewerViewModel viewModel))
            {
                return;
            }

            // Only an exact "TestEntity" name triggers a refresh; a null PropertyName does not
            // match.
            if (e.PropertyName == nameof(viewModel.TestEntity))
            {
                // If TestEntity becomes null or another test type, the viewer keeps what it showed
                // before.
                if (!(viewModel.TestEntity is DpoaeDiagnosticTestInformation testDetail))
                {
                    return;
                }

                // InvokeRequired is true when the event arrives on a thread other than the one
                // that created this control.
                if (InvokeRequired)
                {
                    // PropertyChanged may be raised off the UI thread; controls are only touched
                    // on the thread that created them, so the update is queued with BeginInvoke
                    // and this call returns at once.
                    BeginInvoke((MethodInvoker)(() => UpdateTestDetails(testDetail)));
                    return;
                }

                // On the UI thread the update runs at once, before the handler returns.
                UpdateTestDetails(testDetail);
            }
        }

        /// <summary>
        /// Updates the ear icons first, then returns early when NumberOfPoints is null or 0, so
        /// header, grid and tab visibility keep their last values. For example, with NumberOfPoints
        /// 0 the icons change but the old grid stays; with 12 the header, grid and mode-dependent
        /// visibility are all refreshed.
        /// </summary>
        private void UpdateTestDetails(DpoaeDiagnosticTestInformation dpoaeDiagnosticTestInformation)
        {
            // Both flags are set on every update, so a viewer that switches from one ear to the
            // other hides the old icon.
            _devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(dpoaeDiagnosticTestInformation));
            _devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(dpoaeDiagnosticTestInformation));

            // Return if number of points is not available
            if (dpoaeDiagnosticTestInformation is null || dpoaeDiagnosticTestInformation.NumberOfPoints is null || dpoaeDiagnosticTestInformation.NumberOfPoints == 0)
            {
                return;
            }


            // The header shows the test's own TestName rather than a fixed caption.
            testResultHeader.Text = dpoaeDiagnosticTestInformation.TestName;

            // The grid is refilled on every TestEntity change; 45 is passed through unchanged to
            // the helper.
            DpoaeDiagnosticUiHelper.PopulateResultGrid(resultGridView, gridControl1, dpoaeDiagnosticTestInformation, 45);

            // hide charts, ioFunction and splitter if diagnostic mode is DpIOF
            var isDpIofDiagnosticModeOn = dpoaeDiagnosticTestInformation.DpDiagnosticMode == 3;
            // Mode value 3 hides the result grid, its splitter and the chart and IO function tabs;
            // any other value shows all four again, so a reused viewer recovers from a previous
            // hidden state.
            if (isDpIofDiagnosticModeOn) 
            {
                // LayoutVisibility.Never removes the grid item from the layout rather than only
                // blanking it.
                layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                splitterItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                tabDpIoFunctions.PageVisible = false;
                // Only the chart and IO-function pages are hidden; the DP-gram, settings and
                // comments pages stay visible.
                tabDpChart.PageVisible = false;
            } 
            else
            {
                splitterItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                tabDpIoFunctions.PageVisible = true;
                tabDpChart.PageVisible = true;
            }
        }

        /// <summary>
        /// Designer-built setup: it creates the controls, applies localized resources, binds the
        /// grid columns and places the layout items. BeginInit and SuspendLayout calls bracket the
        /// setup, and the matching EndInit and ResumeLayout calls at the end apply it in one pass.
        /// In the layout the header spans x 37 to 449, with a 37-wide ear icon item on each side;
        /// the grid sits at y 30 above the 5-high splitter at y 253, and the tab control starts at
        /// y 258.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DpoaeDiagnosticTestViewer));
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.resultGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDbLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrequency1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.testResultImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnFrequency2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrequency3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrequency4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrequenc5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrequency6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.viewerLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.testInformationTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabDpChart = new DevExpress.XtraTab.XtraTabPage();
            this.tabDpGram = new DevExpress.XtraTab.XtraTabPage();
            this.tabDpIoFunctions = new DevExpress.XtraTab.XtraTabPage();
            this.tabTestSettings = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this.layoutViewerControl = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutViewerTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLeftEarIcon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutRightEarIcon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTabControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewerLayoutControl)).BeginInit();
            this.viewerLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformationTabControl)).BeginInit();
            this.testInformationTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewerTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEarIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRightEarIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.resultGridView;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.testResultImage});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.resultGridView});
            // 
            // resultGridView
            // 
            this.resultGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDbLevel,
            this.gridColumnFrequency1,
            this.gridColumnFrequency2,
            this.gridColumnFrequency3,
            this.gridColumnFrequency4,
            this.gridColumnFrequenc5,
            this.gridColumnFrequency6});
            this.resultGridView.FixedLineWidth = 1;
            this.resultGridView.GridControl = this.gridControl1;
            this.resultGridView.Name = "resultGridView";
            this.resultGridView.OptionsBehavior.Editable = false;
            this.resultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.resultGridView.OptionsView.ColumnAutoWidth = false;
            this.resultGridView.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnDbLevel
            // 
            resources.ApplyResources(this.gridColumnDbLevel, "gridColumnDbLevel");
            this.gridColumnDbLevel.FieldName = "DbValue";
            this.gridColumnDbLevel.MinWidth = 73;
            this.gridColumnDbLevel.Name = "gridColumnDbLevel";
            this.gridColumnDbLevel.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrequency1
            // 
            this.gridColumnFrequency1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequency1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequency1, "gridColumnFrequency1");
            this.gridColumnFrequency1.ColumnEdit = this.testResultImage;
            this.gridColumnFrequency1.FieldName = "Frequence1Value";
            this.gridColumnFrequency1.MinWidth = 43;
            this.gridColumnFrequency1.Name = "gridColumnFrequency1";
            this.gridColumnFrequency1.OptionsColumn.ReadOnly = true;
            // 
            // testResultImage
            // 
            resources.ApplyResources(this.testResultImage, "testResultImage");
            this.testResultImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("testResultImage.Buttons"))))});
            this.testResultImage.Name = "testResultImage";
            this.testResultImage.ReadOnly = true;
            // 
            // gridColumnFrequency2
            // 
            this.gridColumnFrequency2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequency2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequency2, "gridColumnFrequency2");
            this.gridColumnFrequency2.ColumnEdit = this.testResultImage;
            this.gridColumnFrequency2.FieldName = "Frequence2Value";
            this.gridColumnFrequency2.MinWidth = 37;
            this.gridColumnFrequency2.Name = "gridColumnFrequency2";
            this.gridColumnFrequency2.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrequency3
            // 
            this.gridColumnFrequency3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequency3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequency3, "gridColumnFrequency3");
            this.gridColumnFrequency3.ColumnEdit = this.testResultImage;
            this.gridColumnFrequency3.FieldName = "Frequence3Value";
            this.gridColumnFrequency3.MinWidth = 37;
            this.gridColumnFrequency3.Name = "gridColumnFrequency3";
            this.gridColumnFrequency3.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrequency4
            // 
            this.gridColumnFrequency4.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequency4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequency4, "gridColumnFrequency4");
            this.gridColumnFrequency4.ColumnEdit = this.testResultImage;
            this.gridColumnFrequency4.FieldName = "Frequence4Value";
            this.gridColumnFrequency4.MinWidth = 37;
            this.gridColumnFrequency4.Name = "gridColumnFrequency4";
            this.gridColumnFrequency4.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrequenc5
            // 
            this.gridColumnFrequenc5.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequenc5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequenc5, "gridColumnFrequenc5");
            this.gridColumnFrequenc5.ColumnEdit = this.testResultImage;
            this.gridColumnFrequenc5.FieldName = "Frequence5Value";
            this.gridColumnFrequenc5.MinWidth = 37;
            this.gridColumnFrequenc5.Name = "gridColumnFrequenc5";
            this.gridColumnFrequenc5.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrequency6
            // 
            this.gridColumnFrequency6.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequency6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequency6, "gridColumnFrequency6");
            this.gridColumnFrequency6.ColumnEdit = this.testResultImage;
            this.gridColumnFrequency6.FieldName = "Frequence6Value";
            this.gridColumnFrequency6.MinWidth = 37;
            this.gridColumnFrequency6.Name = "gridColumnFrequency6";
            this.gridColumnFrequency6.OptionsColumn.ReadOnly = true;
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.viewerLayoutControl;
            // 
            // viewerLayoutControl
            // 
            this.viewerLayoutControl.AllowCustomization = false;
            this.viewerLayoutControl.Controls.Add(this._rightEarImage);
            this.viewerLayoutControl.Controls.Add(this.testInformationTabControl);
            this.viewerLayoutControl.Controls.Add(this._leftEarImage);
            this.viewerLayoutControl.Controls.Add(this.gridControl1);
            this.viewerLayoutControl.Controls.Add(this.testResultHeader);
            resources.ApplyResources(this.viewerLayoutControl, "viewerLayoutControl");
            this.viewerLayoutControl.Name = "viewerLayoutControl";
            this.viewerLayoutControl.Root = this.layoutViewerControl;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.viewerLayoutControl;
            // 
            // testInformationTabControl
            // 
            resources.ApplyResources(this.testInformationTabControl, "testInformationTabControl");
            this.testInformationTabControl.Name = "testInformationTabControl";
            this.testInformationTabControl.SelectedTabPage = this.tabDpChart;
            this.testInformationTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabDpChart,
            this.tabDpGram,
            this.tabDpIoFunctions,
            this.tabTestSettings,
            this.tabComments});
            // 
            // tabDpChart
            // 
            this.tabDpChart.Name = "tabDpChart";
            resources.ApplyResources(this.tabDpChart, "tabDpChart");
            // 
            // tabDpGram
            // 
            resources.ApplyResources(this.tabDpGram, "tabDpGram");
            this.tabDpGram.Name = "tabDpGram";
            // 
            // tabDpIoFunctions
            // 
            this.tabDpIoFunctions.Name = "tabDpIoFunctions";
            resources.ApplyResources(this.tabDpIoFunctions, "tabDpIoFunctions");
            // 
            // tabTestSettings
            // 
            this.tabTestSettings.Name = "tabTestSettings";
            resources.ApplyResources(this.tabTestSettings, "tabTestSettings");
            // 
            // tabComments
            // 
            this.tabComments.Name = "tabComments";
            resources.ApplyResources(this.tabComments, "tabComments");
            // 
            // testResultHeader
            // 
            this.testResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("testResultHeader.Appearance.Font")));
            this.testResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.testResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            this.testResultHeader.StyleController = this.viewerLayoutControl;
            // 
            // layoutViewerControl
            // 
            resources.ApplyResources(this.layoutViewerControl, "layoutViewerControl");
            this.layoutViewerControl.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutViewerControl.GroupBordersVisible = false;
            this.layoutViewerControl.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewerTitle,
            this.layoutLeftEarIcon,
            this.layoutRightEarIcon,
            this.layoutControlItem1,
            this.layoutTabControl,
            this.splitterItem1});
            this.layoutViewerControl.Location = new System.Drawing.Point(0, 0);
            this.layoutViewerControl.Name = "Root";
            this.layoutViewerControl.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutViewerControl.Size = new System.Drawing.Size(492, 683);
            this.layoutViewerControl.TextVisible = false;
            // 
            // layoutViewerTitle
            // 
            this.layoutViewerTitle.Control = this.testResultHeader;
            resources.ApplyResources(this.layoutViewerTitle, "layoutViewerTitle");
            this.layoutViewerTitle.Location = new System.Drawing.Point(37, 0);
            this.layoutViewerTitle.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutViewerTitle.MinSize = new System.Drawing.Size(271, 30);
            this.layoutViewerTitle.Name = "layoutViewerTitle";
            this.layoutViewerTitle.Size = new System.Drawing.Size(412, 30);
            this.layoutViewerTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutViewerTitle.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewerTitle.TextToControlDistance = 0;
            this.layoutViewerTitle.TextVisible = false;
            // 
            // layoutLeftEarIcon
            // 
            this.layoutLeftEarIcon.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutLeftEarIcon, "layoutLeftEarIcon");
            this.layoutLeftEarIcon.Location = new System.Drawing.Point(0, 0);
            this.layoutLeftEarIcon.Name = "layoutLeftEarIcon";
            this.layoutLeftEarIcon.Size = new System.Drawing.Size(37, 30);
            this.layoutLeftEarIcon.TextSize = new System.Drawing.Size(0, 0);
            this.layoutLeftEarIcon.TextToControlDistance = 0;
            this.layoutLeftEarIcon.TextVisible = false;
            // 
            // layoutRightEarIcon
            // 
            this.layoutRightEarIcon.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutRightEarIcon, "layoutRightEarIcon");
            this.layoutRightEarIcon.Location = new System.Drawing.Point(449, 0);
            this.layoutRightEarIcon.Name = "layoutRightEarIcon";
            this.layoutRightEarIcon.Size = new System.Drawing.Size(37, 30);
            this.layoutRightEarIcon.TextSize = new System.Drawing.Size(0, 0);
            this.layoutRightEarIcon.TextToControlDistance = 0;
            this.layoutRightEarIcon.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControl1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(486, 223);
            this.layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(4, 4, 0, 0);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutTabControl
            // 
            this.layoutTabControl.Control = this.testInformationTabControl;
            resources.ApplyResources(this.layoutTabControl, "layoutTabControl");
            this.layoutTabControl.Location = new System.Drawing.Point(0, 258);
            this.layoutTabControl.Name = "layoutTabControl";
            this.layoutTabControl.Size = new System.Drawing.Size(486, 419);
            this.layoutTabControl.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTabControl.TextToControlDistance = 0;
            this.layoutTabControl.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem1, "splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(0, 253);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(486, 5);
            // 
            // DpoaeDiagnosticTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.viewerLayoutControl);
            this.DoubleBuffered = true;
            this.Name = "DpoaeDiagnosticTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewerLayoutControl)).EndInit();
            this.viewerLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformationTabControl)).EndInit();
            this.testInformationTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewerControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewerTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEarIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRightEarIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
