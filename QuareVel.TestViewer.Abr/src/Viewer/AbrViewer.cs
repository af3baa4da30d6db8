/*
 * Hosts an ABR chart as the fill control and arranges related views in DevExpress dock panels
 * around it, keeping the docking layout in step with a view model. The constructor checks its
 * injected views and services and puts the chart-settings view in a right-hand panel. Latency
 * details, latency diagram, ABR details and, when the providers return UserControls, comments and
 * test parameters become tabs in one bottom group. Afterwards the viewer reacts to the view model:
 * a new DockLayoutData restores the layout from bytes and resets panel captions, while a store
 * request serializes the current layout and passes it to SaveLayoutCommand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.TestViewer.Abr.Viewer.AbrChartViewer;
using QuareVel.TestViewer.Abr.Viewer.AbrChartViewerSetting;
using QuareVel.TestViewer.Abr.Viewer.AbrDetailsViewer;
using QuareVel.TestViewer.Abr.Viewer.LatencyDetails;
using QuareVel.TestViewer.Abr.Viewer.LatencyDiagram;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.WindowsForms.Extensions;

namespace QuareVel.TestViewer.Abr.Viewer
{
    /// <summary>
    /// The public constructor chains to the parameterless one so InitializeComponent creates
    /// _dockManager before any panel is added.
    /// </summary>
    public class AbrViewer : TestViewerBase
    {
        /// <summary>
        /// Shared by all instances; records failures while saving, resetting or applying layouts
        /// before they are rethrown or shown to the user.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// Fixed panel identities that travel inside the serialized layout; ApplyDockingLayout
        /// matches restored panels against these six values to set their captions, so changing one
        /// leaves that panel's caption unrefreshed when older saved layouts are loaded.
        /// </summary>
        private static readonly Guid DockPanelLatencyDetailsId = new Guid("DF04D374-77AF-4D5B-AC8B-36B76B491143");
        private static readonly Guid DockPanelLatencyDiagramId = new Guid("BE7E08E5-C7D5-4BFE-939C-361846C5478A");
        private static readonly Guid DockPanelAbrDetailsId = new Guid("7776C126-BE00-4331-A741-EE59C47F57F2");
        private static readonly Guid DockPanelCommentsId = new Guid("312BB38F-210B-4F30-B14A-1A856EF630DF");
        private static readonly Guid DockPanelAbrTestParametersId = new Guid("9DF6D19B-07DB-4D75-B6FE-BEC258E3CB35");
        private static readonly Guid DockPanelChartConfigurationId = new Guid("01118C15-92FA-4DDD-AD9D-BCE21FD1C9DF");

        /// <summary>
        /// Typed reference to the same object given to the base ViewModel property, kept so
        /// handlers can reach DockLayoutData and the layout commands directly.
        /// </summary>
        private readonly AbrViewModel _viewModel;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent with this control as its Form; it owns every dock panel
        /// made here and is the source and target of saved layouts.
        /// </summary>
        private DockManager _dockManager;

        /// <summary>
        /// Runs only the designer setup; used first by the public constructor.
        /// </summary>
        internal AbrViewer()
        {
            InitializeComponent();
        }

        public AbrViewer([NotNull] AbrViewModel viewModel,
                          [NotNull] AbrChartViewer.AbrChartViewer abrChartViewer,
                          [NotNull] AbrChartViewerSettingsView abrChartViewerSettingsView,
                          [NotNull] AbrLatencyDetailsView abrLatencyDetailsView,
                          [NotNull] AbrLatencyDiagramView abrLatencyDiagramView,
                          [NotNull] AbrDetailsInformationView abrDetailsInformationView,
                          [NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
                          [NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService)
            : this()
        {
            // Every argument is required; a null one throws before any control is added or handler
            // attached.
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            if (abrChartViewer == null)
            {
                throw new ArgumentNullException(nameof(abrChartViewer));
            }

            if (abrChartViewerSettingsView == null)
            {
                throw new ArgumentNullException(nameof(abrChartViewerSettingsView));
            }

            if (abrLatencyDetailsView == null)
            {
                throw new ArgumentNullException(nameof(abrLatencyDetailsView));
            }

            if (abrLatencyDiagramView == null)
            {
                throw new ArgumentNullException(nameof(abrLatencyDiagramView));
            }

            if (abrDetailsInformationView == null)
            {
                throw new ArgumentNullException(nameof(abrDetailsInformationView));
            }

            if (testSettingViewerProviderService == null)
            {
                throw new ArgumentNullException(nameof(testSettingViewerProviderService));
            }

            if (testCommentViewerProviderService == null)
            {
                throw new ArgumentNullException(nameof(testCommentViewerProviderService));
            }

            _viewModel = viewModel;
            // The base property gets the same view model so the settings viewer below can be
            // handed it.
            ViewModel = viewModel;

            // PERF: Direct creation of DockPanels and associated elements is slow => block redraws
            try
            {
                SuspendLayout();

                // The chart takes whatever client area the docked panels leave free.
                abrChartViewer.Dock = DockStyle.Fill;
                Controls.Add(abrChartViewer);

                // If a provider returns something that is not a UserControl, the cast yields null
                // and the matching panel is never created.
                var commentsViewer = testCommentViewerProviderService.Get() as UserControl;
                var settingsViewer = testSettingViewerProviderService.Get() as UserControl;

                // The viewer settings panel is a standalone panel on the right, outside the bottom
                // tab group.
                DockPanel viewerSettingsPanel = CreateDockPanel(AbrViewerResources.AbrViewer_DockPanel_ViewerSettings_PanelName, DockingStyle.Right);
                viewerSettingsPanel.ID = DockPanelChartConfigurationId;

                // Latency details is the anchor of the bottom tab group; the later panels are
                // docked as tabs into it with indices 1 to 4.
                DockPanel latencyDetailsPanel = CreateDockPanel(AbrViewerResources.AbrViewer_DockPanel_LatencyDetails_PanelName, DockingStyle.Bottom);
                // Initial height in pixels for the bottom panel.
                latencyDetailsPanel.Height = 250;
                latencyDetailsPanel.ID = DockPanelLatencyDetailsId;

                DockPanel latencyDiagramPanel = CreateTabbedPanel(AbrViewerResources.AbrViewer_DockPanel_LatencyDiagram_PanelName, 1, DockingStyle.Bottom, latencyDetailsPanel);
                latencyDiagramPanel.ID = DockPanelLatencyDiagramId;

                DockPanel abrDetailsPanel = CreateTabbedPanel(AbrViewerResources.AbrViewer_DockPanel_AbrDetails_PanelName, 2, DockingStyle.Bottom, latencyDetailsPanel);
                abrDetailsPanel.ID = DockPanelAbrDetailsId;

                DockPanel commentsPanel = null;
                if (commentsViewer != null)
                {
                    commentsPanel = CreateTabbedPanel(AbrViewerResources.AbrViewer_DockPanel_Comments_PanelName, 3, DockingStyle.Bottom, latencyDetailsPanel);
                    commentsPanel.ID = DockPanelCommentsId;
                }

                DockPanel testParameterPanel = null;
                if (settingsViewer != null)
                {
                    testParameterPanel = CreateTabbedPanel(AbrViewerResources.AbrViewer_DockPanel_TestParameters_PanelName, 4, DockingStyle.Bottom, latencyDetailsPanel);
                    testParameterPanel.ID = DockPanelAbrTestParametersId;
                }

                abrChartViewerSettingsView.Dock = DockStyle.Fill;
                viewerSettingsPanel.Controls.Add(abrChartViewerSettingsView);

                abrLatencyDetailsView.Dock = DockStyle.Fill;
                latencyDetailsPanel.Controls.Add(abrLatencyDetailsView);

                abrLatencyDiagramView.Dock = DockStyle.Fill;
                latencyDiagramPanel.Controls.Add(abrLatencyDiagramView);

                abrDetailsInformationView.Dock = DockStyle.Fill;
                abrDetailsPanel.Controls.Add(abrDetailsInformationView);

                // The settings viewer is filled into the panel in any case, but receives the view
                // model only if it implements ITestSettingsViewer.
                if (testParameterPanel != null && settingsViewer != null)
                {
                    settingsViewer.Dock = DockStyle.Fill;
                    if (settingsViewer is ITestSettingsViewer testSettingsViewer)
                    {
                        testSettingsViewer.ViewModel = ViewModel;
                    }

                    testParameterPanel.Controls.Add(settingsViewer);
                }

                // The comments viewer is added without changing its Dock value, so it keeps the
                // docking it came with.
                if (commentsPanel != null && commentsViewer != null)
                {
                    commentsPanel.Controls.Add(commentsViewer);
                }
            }
            finally
            {
                // Runs even when creating or adding a panel throws, so the control never stays
                // with its layout suspended.
                ResumeLayout();
            }

            // Handlers attach only after all panels exist, so a layout restore triggered by the
            // view model works on the complete panel set.
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            _viewModel.RequestStoreDockLayout += OnViewModelRequestsStoreCurrentDockLayout;
        }

        /// <summary>
        /// Ignores force and returns true, so a request to suspend this viewer is never refused.
        /// </summary>
        public bool Suspend(bool force = false)
        {
            return true;
        }

        /// <summary>
        /// Both reactions touch controls, so they are marshalled to the UI thread through
        /// InvokeIfRequired; other property names and a null argument are ignored.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
            {
                return;
            }

            if (e.PropertyName == nameof(AbrViewModel.DockLayoutData))
            {
                this.InvokeIfRequired(ApplyDockingLayout);
            }
            else if (e.PropertyName == nameof(AbrViewModel.IsDataChanged))
            {
                this.InvokeIfRequired(ShowSaveRibbonPage);
            }
        }

        /// <summary>
        /// Serializes the dock manager's current layout and passes the bytes to SaveLayoutCommand,
        /// executing it only when CanExecute accepts them. Unlike the other layout handlers, a
        /// failure is logged and then rethrown to whoever raised RequestStoreDockLayout rather than
        /// shown in a message box.
        /// </summary>
        private void OnViewModelRequestsStoreCurrentDockLayout(object sender, EventArgs e)
        {
            if (_viewModel == null)
            {
                return;
            }

            try
            {
                var ms = new MemoryStream();
                _dockManager.SaveToStream(ms);
                ms.Seek(0, SeekOrigin.Begin);
                // ToArray copies the whole buffer regardless of the stream position, so the array
                // holds the complete layout.
                byte[] dataArray = ms.ToArray();
                if (_viewModel.SaveLayoutCommand.CanExecute(dataArray))
                {
                    _viewModel.SaveLayoutCommand.Execute(dataArray);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Failure while saving layout of ABR viewer");
                throw;
            }
        }

        /// <summary>
        /// Its signature fits a bar item click; it runs ResetLayoutCommand with a null parameter
        /// when permitted, and any failure is logged and reported in a message box instead of
        /// propagating.
        /// </summary>
        private void OnRestoreDefaultLayoutClicked(object sender, ItemClickEventArgs e)
        {
            if (_viewModel == null)
            {
                return;
            }

            try
            {
                if (_viewModel.ResetLayoutCommand.CanExecute(null))
                {
                    _viewModel.ResetLayoutCommand.Execute(null);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Failure while restoring layout of ABR viewer");
                MessageBox.Show(AbrViewerResources.Docking_FailureRestoringLayout);
            }
        }

        /// <summary>
        /// Applies the <see cref="AbrViewModel.DockLayoutData"/> to adapt the docking.
        /// </summary>
        private void ApplyDockingLayout()
        {
            try
            {
                // A missing or empty byte array leaves the current docking unchanged.
                byte[] data = _viewModel?.DockLayoutData;
                if (data == null || !data.Any())
                {
                    return;
                }

                var ms = new MemoryStream(data);
                ms.Seek(0, SeekOrigin.Begin);
                // After the restore, captions are rewritten from resources, so they follow the
                // current resource text whatever text the restore set.
                _dockManager.RestoreFromStream(ms);

                // Panels is walked as object and type-tested, so entries that are not DockPanel
                // are skipped; a panel whose ID matches none of the six Guids keeps its restored
                // caption.
                foreach (object dockPanel in _dockManager.Panels)
                {
                    if (dockPanel is DockPanel panel)
                    {
                        if (panel.ID == DockPanelLatencyDetailsId)
                        {
                            panel.Text = AbrViewerResources.AbrViewer_DockPanel_LatencyDetails_PanelName;
                        }
                        else if (panel.ID == DockPanelLatencyDiagramId)
                        {
                            panel.Text = AbrViewerResources.AbrViewer_DockPanel_LatencyDiagram_PanelName;
                        }
                        else if (panel.ID == DockPanelAbrDetailsId)
                        {
                            panel.Text = AbrViewerResources.AbrViewer_DockPanel_AbrDetails_PanelName;
                        }
                        else if (panel.ID == DockPanelCommentsId)
                        {
                            panel.Text = AbrViewerResources.AbrViewer_DockPanel_Comments_PanelName;
                        }
                        else if (panel.ID == DockPanelAbrTestParametersId)
                        {
                            panel.Text = AbrViewerResources.AbrViewer_DockPanel_TestParameters_PanelName;
                        }
                        else if (panel.ID == DockPanelChartConfigurationId)
                        {
                            panel.Text = AbrViewerResources.AbrViewer_DockPanel_ViewerSettings_PanelName;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure here, including layout bytes the dock manager cannot read, is logged
                // and shown as a message rather than propagated to the property-change raiser.
                Logger.Error(exception, "Failure while applying layout of viewer");
                MessageBox.Show(AbrViewerResources.Docking_FailureApplyingLayout);
            }
        }

        /// <summary>
        /// Adds a panel on the given side with close, auto-hide and maximize buttons; only the
        /// right-hand viewer settings panel is made this way.
        /// </summary>
        private DockPanel CreateDockPanel(string panelDescription, DockingStyle dockingStyle)
        {
            DockPanel dockPanel = _dockManager.AddPanel(dockingStyle);
            dockPanel.Text = panelDescription;
            dockPanel.Options.ShowCloseButton = true;
            dockPanel.Options.ShowAutoHideButton = true;
            dockPanel.Options.ShowMaximizeButton = true;
            return dockPanel;
        }

        /// <summary>
        /// Adds a panel marked as tabbed and, when a target is given, moves it into the target's
        /// tab group at panelIndex; without a target it stays where AddPanel docked it. Every call
        /// here passes latencyDetailsPanel, so each bottom panel ends up as a tab beside latency
        /// details.
        /// </summary>
        private DockPanel CreateTabbedPanel(string panelDescription, int panelIndex, DockingStyle dockingStyle, [CanBeNull] DockPanel targetTabPanel = null)
        {
            DockPanel dockPanel = _dockManager.AddPanel(dockingStyle);
            dockPanel.DockedAsTabbedDocument = true;
            dockPanel.Tabbed = true;
            dockPanel.Text = panelDescription;

            dockPanel.Options.ShowCloseButton = true;
            dockPanel.Options.ShowAutoHideButton = true;
            dockPanel.Options.ShowMaximizeButton = true;

            if (targetTabPanel != null)
            {
                dockPanel.DockAsTab(targetTabPanel, panelIndex);
            }

            return dockPanel;
        }

        private void CreateRibbonBarCommands()
        {
        }

        private void ShowSaveRibbonPage()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container holds the dock manager, so disposing it also disposes
            // _dockManager; this happens only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrViewer));
            this._dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._dockManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockManager
            // 
            this._dockManager.Form = this;
            this._dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl",
            "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl",
            "DevExpress.XtraBars.ToolbarForm.ToolbarFormControl"});
            // 
            // AbrViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AbrViewer";
            ((System.ComponentModel.ISupportInitialize)(this._dockManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
