/*
 * Builds a settings panel with zoom buttons, three wave toggles, a patient-type combo and five
 * mutually exclusive sort buttons, and links them to an AbrViewModel in both directions. User
 * input flows out through the handlers. Each one checks CanExecute on the matching view-model
 * command before calling Execute with a wave number, a sort option, the selected patient type or
 * null. State flows back in through OnViewModelPropertyChanged, which dispatches on the property
 * name and writes into the controls while _processingViewModelChanges is set. As a result, the
 * control events those writes raise are dropped rather than echoed back as commands. Only the
 * constructor that takes a view model subscribes to PropertyChanged, and it does so after the
 * parameterless constructor has built the controls and attached the handlers.
 */
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.UserInterface.WindowsForms.Extensions;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace QuareVel.TestViewer.Abr.Viewer.AbrChartViewerSetting
{
    /// <summary>
    /// Settings side panel for the ABR chart viewer. It turns clicks, toggles and combo selections
    /// into view-model commands, and mirrors view-model property changes back into the controls.
    /// </summary>
    public class AbrChartViewerSettingsView : UserControl
    {
        /// <summary>
        /// Set once by the view-model constructor and never replaced. It is both the target of
        /// every command this panel sends and the source of the PropertyChanged notifications it
        /// mirrors.
        /// </summary>
        private readonly AbrViewModel _viewModel;
        /// <summary>
        /// True while view-model state is being copied into the controls. The Toggled,
        /// CheckedChanged and SelectedValueChanged handlers return early while it is set, so
        /// writing EditValue, Checked or SelectedItem does not get sent back as a new command.
        /// </summary>
        private bool _processingViewModelChanges;

        private IContainer components;
        /// <summary>
        /// Hosts every editor and label. Its Root is layoutControlGroup1, whose items place each
        /// control at a fixed location.
        /// </summary>
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// The five sort CheckButtons share GroupIndex 1, so checking one unchecks the one checked
        /// before. Each of those changes raises CheckedChanged into OnAbrTraceOrderingChanged.
        /// </summary>
        private CheckButton _buttonAbrTraceOrderWeighted;
        private CheckButton _buttonAbrTraceOrderOverlapped;
        private CheckButton _buttonAbrTraceOrderByLevel;
        private CheckButton _buttonAbrTraceOrderChronologically;
        private SimpleButton _buttonZoomOut;
        private SimpleButton _buttonZoomIn;
        /// <summary>
        /// The layout items wrap the controls. HideControlsForAbrQuickTest hides whole sections by
        /// setting these items' Visibility, not the controls' own.
        /// </summary>
        private LayoutControlItem _layoutButtonZoomIn;
        private LayoutControlItem _layoutButtonZoomOut;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem _layoutButtonAbrTraceOrderChronologically;
        private LayoutControlItem _layoutButtonAbrTraceOrderByLevel;
        private LayoutControlItem _layoutButtonAbrTraceOrderOverlapped;
        private LayoutControlItem _layoutButtonAbrTraceOrderWeighted;
        /// <summary>
        /// The three wave toggles share OnNormAreaWaveToggled, which tells them apart by reference
        /// and sends wave 1, 3 or 5.
        /// </summary>
        private ToggleSwitch _toggleSwtichNormAreaWave1;
        private LayoutControlItem _layoutToggleSwtichNormAreaWave1;
        private ToggleSwitch _toggleSwtichNormAreaWave5;
        private ToggleSwitch _toggleSwtichNormAreaWave3;
        private LayoutControlItem _layoutToggleSwtichNormAreaWave3;
        private LayoutControlItem _layoutToggleSwtichNormAreaWave5;
        private LabelControl labelControl3;
        private LabelControl _labelAbrSortOptionHeader;
        private LabelControl _labelNormAreaSelectHeader;
        private LayoutControlItem _layoutLabelNormAreaSelect;
        private LayoutControlItem _layoutLabelAbrSortOptionHeader;
        private LayoutControlItem layoutControlItem12;
        /// <summary>
        /// Its items are the PatientTypes collection copied in by AddComboBoxElements. The selected
        /// item object itself becomes the ChangeNormAreaCommand parameter.
        /// </summary>
        private ComboBoxEdit _cbPatientType;
        private LayoutControlItem _layoutCbPatientType;
        /// <summary>
        /// This one button stands for two sort options. See OnAbrTraceOrderingChanged and the
        /// matching branch of OnViewModelPropertyChanged.
        /// </summary>
        private CheckButton _buttonAbrTraceCustomView;
        private LayoutControlItem _layoutAbrTraceCustomView;

        /// <summary>
        /// This constructor leaves _viewModel null, which is why most handlers reach it through
        /// null-conditional access. Controls built this way stay inert.
        /// </summary>
        public AbrChartViewerSettingsView()
        {
            // Builds and lays out the controls first, so every field used below is non-null by the
            // time its handler is attached.
            InitializeComponent();
            // These run after InitializeComponent, so the images and texts set here replace the
            // ones ApplyResources assigned.
            _buttonZoomIn.Image = AbrViewerResources.Zoom_In_22px;
            _buttonZoomIn.ImageLocation = ImageLocation.MiddleCenter;
            // The zoom buttons carry no parameter. Each click runs the increase or decrease
            // scaling command.
            _buttonZoomIn.Click += OnScalingFactorChangedUp;

            _buttonZoomOut.Image = AbrViewerResources.Zoom_Out_22px;
            _buttonZoomOut.ImageLocation = ImageLocation.MiddleCenter;
            _buttonZoomOut.Click += OnScalingFactorChangedDown;

            _toggleSwtichNormAreaWave1.Text = AbrViewerResources.AbrChartSettingsViewer_ToggleSwitch_Wave1;
            // Handlers are attached once here and never detached. Writes made from the view model
            // are filtered by the guard flag, not by unsubscribing.
            _toggleSwtichNormAreaWave1.Toggled += OnNormAreaWaveToggled;

            _toggleSwtichNormAreaWave3.Text = AbrViewerResources.AbrChartSettingsViewer_ToggleSwitch_Wave3;
            _toggleSwtichNormAreaWave3.Toggled += OnNormAreaWaveToggled;

            _toggleSwtichNormAreaWave5.Text = AbrViewerResources.AbrChartSettingsViewer_ToggleSwitch_Wave5;
            _toggleSwtichNormAreaWave5.Toggled += OnNormAreaWaveToggled;

            // The combo has no editable text. InitializeComponent sets HideTextEditor, so only a
            // listed item can be chosen and passed on.
            _cbPatientType.SelectedValueChanged += OnNormAreaPatientTypeChanged;

            // Sort-button captions and images come from AbrViewerResources. The level button's
            // caption is overwritten later by ChangeButtonDescriptionDependingOnAbrTestMode.
            _buttonAbrTraceOrderChronologically.Text = AbrViewerResources.AbrChartViewerSettingsView_AbrTraceSortOrder_Chronologically;
            _buttonAbrTraceOrderChronologically.Image = AbrViewerResources.sort_by_time_icon_alpha_22px;
            // All five sort buttons feed one handler, which maps the sender to an
            // AbrTraceSortOption.
            _buttonAbrTraceOrderChronologically.CheckedChanged += OnAbrTraceOrderingChanged;

            _buttonAbrTraceOrderByLevel.Text = AbrViewerResources.AbrChartViewerSettingsView_AbrTraceSortOrder_ByStimulusLevel;
            _buttonAbrTraceOrderByLevel.Image = AbrViewerResources.sort_by_intensity_icon_alpha_20px;
            _buttonAbrTraceOrderByLevel.CheckedChanged += OnAbrTraceOrderingChanged;

            _buttonAbrTraceOrderOverlapped.Text = AbrViewerResources.AbrChartViewerSettingsView_AbrTraceSortOrder_Overlapped;
            _buttonAbrTraceOrderOverlapped.Image = AbrViewerResources.sort_merge_icon_alpha_22px;
            _buttonAbrTraceOrderOverlapped.CheckedChanged += OnAbrTraceOrderingChanged;

            _buttonAbrTraceOrderWeighted.Text = AbrViewerResources.AbrChartViewerSettingsView_AbrTraceSortOrder_WeightedAverage;
            _buttonAbrTraceOrderWeighted.Image = AbrViewerResources.sort_average_icon_alpha_22px;
            _buttonAbrTraceOrderWeighted.CheckedChanged += OnAbrTraceOrderingChanged;

            _buttonAbrTraceCustomView.Text = AbrViewerResources.AbrChartViewerSettingsView_AbrTraceSortOrder_Custom;
            _buttonAbrTraceCustomView.Image = AbrViewerResources.gender_neutral_user_filled_22;
            _buttonAbrTraceCustomView.CheckedChanged += OnAbrTraceOrderingChanged;
        }

        /// <summary>
        /// The panel never receives view-model state until PropertyChanged fires. Nothing here
        /// reads the current values at construction.
        /// </summary>
        public AbrChartViewerSettingsView(AbrViewModel viewModel) : this()
        {
            // Throws ArgumentNullException on null, so an instance built through this constructor
            // always has a view model.
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            // Subscribing last means the handlers and images are already in place when the first
            // notification arrives.
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        /// <summary>
        /// Runs on the zoom-in click. CanExecute and Execute are both called with null.
        /// </summary>
        private void OnScalingFactorChangedUp(object sender, EventArgs e)
        {
            // A missing command yields null, and null compared with true is false, so nothing
            // runs.
            if (_viewModel?.IncreaseScalingFactorCommand?.CanExecute(null) == true)
            {
                _viewModel?.IncreaseScalingFactorCommand?.Execute(null);
            }
        }

        private void OnScalingFactorChangedDown(object sender, EventArgs e)
        {
            if (_viewModel?.DecreaseScalingFactorCommand?.CanExecute(null) == true)
            {
                _viewModel?.DecreaseScalingFactorCommand?.Execute(null);
            }
        }

        /// <summary>
        /// Maps the toggled switch to its wave number and sends that number, not the switch's new
        /// on/off state. Example: flipping the wave 3 switch executes
        /// ToggleNormAreaForAbrTracesCommand with 3.
        /// </summary>
        private void OnNormAreaWaveToggled(object sender, EventArgs e)
        {
            // Drops the Toggled events raised by the EditValue writes in
            // OnViewModelPropertyChanged.
            if (_processingViewModelChanges)
                return;

            // This stays null if the sender is not one of the three wave toggles. In that case no
            // command runs.
            int? waveNumber = null;

            // Reference comparison against the three switch fields. They are distinct objects, so
            // at most one branch matches.
            if (sender == _toggleSwtichNormAreaWave1)
            {
                waveNumber = 1;
            }
            else if (sender == _toggleSwtichNormAreaWave3)
            {
                waveNumber = 3;
            }
            else if (sender == _toggleSwtichNormAreaWave5)
            {
                waveNumber = 5;
            }

            // The boxed int (1, 3 or 5) is the command parameter, so the command has to accept an
            // int wave number.
            if (waveNumber != null && _viewModel.ToggleNormAreaForAbrTracesCommand.CanExecute(waveNumber))
            {
                _viewModel.ToggleNormAreaForAbrTracesCommand.Execute(waveNumber);
            }
        }

        /// <summary>
        /// Turns a sort button becoming checked into a single ChangeAbrTraceSortingCommand call
        /// with the matching AbrTraceSortOption.
        /// </summary>
        private void OnAbrTraceOrderingChanged(object sender, EventArgs e)
        {
            // Because of GroupIndex 1, checking Overlapped while ByLevel is active raises
            // CheckedChanged on both buttons. The event for the now-unchecked ByLevel button
            // returns here, so only Overlapped is sent. A sender that is not a CheckButton skips
            // the Checked test.
            if (_processingViewModelChanges || (sender is CheckButton checkButton && !checkButton.Checked))
                return;

            // An unrecognised sender falls back to ByTime.
            var sortMode = AbrTraceSortOption.Chronologically;

            // Senders are matched by reference to the button fields, in the order the buttons are
            // stacked in the layout.
            if (sender == _buttonAbrTraceOrderChronologically)
            {
                sortMode = AbrTraceSortOption.Chronologically;
            }
            else if (sender == _buttonAbrTraceOrderByLevel)
            {
                sortMode = AbrTraceSortOption.ByStimulusLevel;
            }
            else if (sender == _buttonAbrTraceOrderOverlapped)
            {
                sortMode = AbrTraceSortOption.Overlapped;
            }
            else if (sender == _buttonAbrTraceOrderWeighted)
            {
                sortMode = AbrTraceSortOption.WeightedAverage;
            }
            else if (sender == _buttonAbrTraceCustomView)
            {
                // One button covers two modes. It asks for CustomizedWeightedAverageTraces when
                // the test's selected chart type is CustomizedWeightedAverageTraces, and
                // CustomizedAbrTraces otherwise.
                sortMode = AbrTraceSortOption.CustomizedAbrTraces;

                // Example: if SelectedAbrChartType holds the int value of
                // CustomizedWeightedAverageTraces, that option is sent. Any other value, or a null
                // AbrTestEntity (which makes the lifted comparison false), keeps
                // CustomizedAbrTraces.
                if (_viewModel?.AbrTestEntity?.SelectedAbrChartType == (int)AbrTraceSortOption.CustomizedWeightedAverageTraces)
                {
                    sortMode = AbrTraceSortOption.CustomizedWeightedAverageTraces;
                }
            }

            if (_viewModel?.ChangeAbrTraceSortingCommand.CanExecute(sortMode) == true)
            {
                // The enum value is passed boxed, so the command has to accept an
                // AbrTraceSortOption parameter.
                _viewModel.ChangeAbrTraceSortingCommand.Execute(sortMode);
            }
        }

        /// <summary>
        /// Sends the combo's current selection after each SelectedValueChanged that is not caused
        /// by the view model.
        /// </summary>
        private void OnNormAreaPatientTypeChanged(object sender, EventArgs e)
        {
            if (_processingViewModelChanges)
                return;

            // SelectedItem is passed as-is. It is one of the objects loaded from PatientTypes, or
            // null when nothing is selected.
            if (_viewModel?.ChangeNormAreaCommand.CanExecute(_cbPatientType.SelectedItem) == true)
            {
                _viewModel?.ChangeNormAreaCommand.Execute(_cbPatientType.SelectedItem);
            }
        }

        /// <summary>
        /// Runs the layout-reset command with no parameter, and only when CanExecute allows it.
        /// </summary>
        private void OnRestoreDockFactoryLayoutClicked(object sender, EventArgs e)
        {
            if (_viewModel.ResetLayoutCommand.CanExecute(null))
            {
                _viewModel.ResetLayoutCommand.Execute(null);
            }
        }

        /// <summary>
        /// Uses the same gate-then-execute pattern for the request to save the dock layout.
        /// </summary>
        private void OnSaveDockLayoutClicked(object sender, EventArgs e)
        {
            if (_viewModel.RequestSaveLayoutCommand.CanExecute(null))
            {
                _viewModel.RequestSaveLayoutCommand.Execute(null);
            }
        }

        /// <summary>
        /// Runs the view model's SaveCommand with a null parameter when it can execute.
        /// </summary>
        private void OnStoreTestClicked(object sender, EventArgs e)
        {
            if (_viewModel?.SaveCommand.CanExecute(null) == true)
            {
                _viewModel.SaveCommand.Execute(null);
            }
        }

        /// <summary>
        /// Dispatches on PropertyName. Each branch is a separate if rather than an else-if, so
        /// every one is tested. A name that no branch lists changes nothing.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null event args or a missing view model is ignored and does not throw.
            if (e == null || _viewModel == null)
                return;

            // The finally block clears the guard even if a control update throws, so user input is
            // not blocked for good.
            try
            {
                // Set before any control write, so the handlers those writes trigger return early.
                _processingViewModelChanges = true;

                if (e.PropertyName == nameof(AbrViewModel.AbrTestEntity))
                {
                    // A new test entity can change which sections apply, so the visibility rules
                    // are run again.
                    this.InvokeIfRequired(HideControlsForAbrQuickTest);
                }

                // Each sort flag updates only its own button's font and Checked state. The other
                // buttons change only when their own flags are notified.
                if (e.PropertyName == nameof(AbrViewModel.IsAbrTraceOrderingByTimeActive))
                {
                    this.InvokeIfRequired(() =>
                    {
                        // The Chronologically button is driven by the
                        // IsAbrTraceOrderingByTimeActive flag.
                        HighlightAbrTraceSortOption(_buttonAbrTraceOrderChronologically, _viewModel.IsAbrTraceOrderingByTimeActive);
                    });
                }

                if (e.PropertyName == nameof(AbrViewModel.IsAbrTraceOrderingByStimulusLevelActive))
                {
                    this.InvokeIfRequired(() =>
                    {
                        // The level button's label depends on the rate mode, so it is refreshed
                        // before the highlight is applied.
                        ChangeButtonDescriptionDependingOnAbrTestMode();
                        HighlightAbrTraceSortOption(_buttonAbrTraceOrderByLevel, _viewModel.IsAbrTraceOrderingByStimulusLevelActive);
                    });
                }

                if (e.PropertyName == nameof(AbrViewModel.IsAbrTraceOrderingOverlappedActive))
                {
                    this.InvokeIfRequired(() =>
                    {
                        HighlightAbrTraceSortOption(_buttonAbrTraceOrderOverlapped, _viewModel.IsAbrTraceOrderingOverlappedActive);
                    });
                }

                if (e.PropertyName == nameof(AbrViewModel.IsAbrTraceOrderingWeightedActive))
                {
                    this.InvokeIfRequired(() =>
                    {
                        HighlightAbrTraceSortOption(_buttonAbrTraceOrderWeighted, _viewModel.IsAbrTraceOrderingWeightedActive);
                    });
                }

                if (e.PropertyName == nameof(AbrViewModel.IsAbrTraceOrderingCustomizedAbrTraces) || e.PropertyName == nameof(AbrViewModel.IsAbrTraceOrderingCustomizedWeightedAverageTraces))
                {
                    // Both flags are read here, outside the lambda. The custom button stays
                    // highlighted while either customized mode is active, whichever of the two
                    // properties changed.
                    var isButtonHighlighted = _viewModel.IsAbrTraceOrderingCustomizedAbrTraces || _viewModel.IsAbrTraceOrderingCustomizedWeightedAverageTraces;

                    this.InvokeIfRequired(() =>
                    {
                        HighlightAbrTraceSortOption(_buttonAbrTraceCustomView, isButtonHighlighted);
                    });
                }

                if (e.PropertyName == nameof(AbrViewModel.IsNormAreaWave1Selected))
                {
                    this.InvokeIfRequired(() =>
                    {
                        // The view model's boolean goes straight into EditValue, so the switch
                        // shows on for true and off for false.
                        _toggleSwtichNormAreaWave1.EditValue = _viewModel.IsNormAreaWave1Selected;
                    });
                }

                if (e.PropertyName == nameof(AbrViewModel.IsNormAreaWave3Selected))
                {
                    this.InvokeIfRequired(() =>
                    {
                        _toggleSwtichNormAreaWave3.EditValue = _viewModel.IsNormAreaWave3Selected;
                    });
                }

                if (e.PropertyName == nameof(AbrViewModel.IsNormAreaWave5Selected))
                {
                    this.InvokeIfRequired(() =>
                    {
                        _toggleSwtichNormAreaWave5.EditValue = _viewModel.IsNormAreaWave5Selected;
                    });
                }

                // A PatientTypes notification replaces the combo's whole item list. The selection
                // is set only when SelectedNormAreaPatientType is notified.
                if (e.PropertyName == nameof(AbrViewModel.PatientTypes))
                {
                    this.InvokeIfRequired(() =>
                    {
                        AddComboBoxElements(_cbPatientType, _viewModel.PatientTypes);
                    });
                }

                if (e.PropertyName == nameof(AbrViewModel.SelectedNormAreaPatientType))
                {
                    this.InvokeIfRequired(() =>
                    {
                        // Any SelectedValueChanged raised by this assignment is filtered by the
                        // guard, so no ChangeNormAreaCommand results from it.
                        _cbPatientType.SelectedItem = _viewModel.SelectedNormAreaPatientType;
                    });
                }

                // Enabled state is recalculated only on this notification, not on the individual
                // sort flags.
                if (e.PropertyName == nameof(AbrViewModel.AbrTraceSortOption))
                {
                    this.InvokeIfRequired(() =>
                    {
                        // In both weighted-average modes the wave toggles and the patient type are
                        // disabled. Every other sort option enables them.
                        ApplyNormAreaConfigurability(_viewModel.AbrTraceSortOption != AbrTraceSortOption.WeightedAverage && _viewModel.AbrTraceSortOption != AbrTraceSortOption.CustomizedWeightedAverageTraces);
                    });
                }
            }
            finally
            {
                _processingViewModelChanges = false;
            }
        }

        /// <summary>
        /// Bold together with Checked marks the active option, and false restores Regular and
        /// unchecks. A null button is ignored.
        /// </summary>
        private void HighlightAbrTraceSortOption(CheckButton abrTraceSortOrderButton, bool isAbrTraceSortOptionActive)
        {
            if (abrTraceSortOrderButton != null)
            {
                var fontStyle = isAbrTraceSortOptionActive ? FontStyle.Bold : FontStyle.Regular;

                // Font cannot be changed in place, so a copy with the new style replaces it. Bold
                // marks the active sort option.
                abrTraceSortOrderButton.Font = new Font(abrTraceSortOrderButton.Font, fontStyle);
                // This is set while the guard is on, so the CheckedChanged it raises does not send
                // a sort command.
                abrTraceSortOrderButton.Checked = isAbrTraceSortOptionActive;
            }
        }

        /// <summary>
        /// Fills a combo from any ICollection, adding each of its elements as an item. A null combo
        /// is ignored.
        /// </summary>
        private void AddComboBoxElements(ComboBoxEdit comboBox, ICollection data)
        {
            if (comboBox == null)
                return;

            // The list is cleared first so that a repeated PatientTypes notification does not add
            // duplicates. Null data leaves the list empty.
            comboBox.Properties.Items.Clear();

            if (data != null)
            {
                comboBox.Properties.Items.AddRange(data);
            }
        }

        /// <summary>
        /// Sets Enabled on all four norm-area editors to the same value. Visibility is handled
        /// separately by HideControlsForAbrQuickTest.
        /// </summary>
        private void ApplyNormAreaConfigurability(bool isConfigurationAllowed)
        {
            // The patient type combo follows the same rule as the three wave toggles.
            _toggleSwtichNormAreaWave1.Enabled = isConfigurationAllowed;
            _toggleSwtichNormAreaWave3.Enabled = isConfigurationAllowed;
            _toggleSwtichNormAreaWave5.Enabled = isConfigurationAllowed;
            _cbPatientType.Enabled = isConfigurationAllowed;
        }

        /// <summary>
        /// Quick ABR, ECochG and eABR tests hide the norm-area section. eABR keeps the sort
        /// options, and the other two hide them as well. Visibility is only ever set to Never here;
        /// this class never sets it back.
        /// </summary>
        private void HideControlsForAbrQuickTest()
        {
            // A null AbrTestEntity makes each check false, so nothing is hidden and the existing
            // visibility stays. Example: for an eABR test the IsEAbr check is true, so the
            // norm-area items below are hidden.
            if (_viewModel.AbrTestEntity?.IsQuickAbr() == true || _viewModel.AbrTestEntity?.IsECochG() == true || _viewModel.AbrTestEntity?.IsEAbr() == true)
            {
                // Hiding the layout items rather than only the controls also lets the layout stop
                // reserving their space.
                _layoutLabelNormAreaSelect.Visibility = LayoutVisibility.Never;
                _layoutToggleSwtichNormAreaWave1.Visibility = LayoutVisibility.Never;
                _layoutToggleSwtichNormAreaWave3.Visibility = LayoutVisibility.Never;
                _layoutToggleSwtichNormAreaWave5.Visibility = LayoutVisibility.Never;
                _layoutCbPatientType.Visibility = LayoutVisibility.Never;

                // This reads "not eABR", so the inner block runs only for Quick ABR and ECochG.
                if (_viewModel.AbrTestEntity?.IsEAbr() != true)
                {
                    _layoutLabelAbrSortOptionHeader.Visibility = LayoutVisibility.Never;
                    _layoutButtonAbrTraceOrderChronologically.Visibility = LayoutVisibility.Never;
                    _layoutButtonAbrTraceOrderByLevel.Visibility = LayoutVisibility.Never;
                    _layoutButtonAbrTraceOrderOverlapped.Visibility = LayoutVisibility.Never;
                    _layoutButtonAbrTraceOrderWeighted.Visibility = LayoutVisibility.Never;
                    _layoutAbrTraceCustomView.Visibility = LayoutVisibility.Never;
                }
            }
        }

        /// <summary>
        /// Picks the level button's caption from the test entity. A null view model or entity falls
        /// through to the stimulus-level caption.
        /// </summary>
        private void ChangeButtonDescriptionDependingOnAbrTestMode()
        {
            // In rate mode the level button sorts by rate, so only its caption changes. The sort
            // mode it sends is still ByLevel.
            if (_viewModel?.AbrTestEntity?.IsRateModeEnabled() == true)
            {
                _buttonAbrTraceOrderByLevel.Text = AbrViewerResources.AbrChartViewerSettingsView_AbrTraceSortOrder_ByRate;
            }
            else
            {
                _buttonAbrTraceOrderByLevel.Text = AbrViewerResources.AbrChartViewerSettingsView_AbrTraceSortOrder_ByStimulusLevel;
            }
        }

        /// <summary>
        /// When disposing, releases the components container if present and then the base control,
        /// which disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Items sit at fixed locations in a 235-wide column. The sort buttons are 24 high and
        /// stack at y = 398, 422, 446, 470 and 494, below their header at 381. GroupIndex 1 makes
        /// the five sort buttons mutually exclusive.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AbrChartViewerSettingsView));
            this.layoutControl1 = new LayoutControl();
            this._buttonAbrTraceCustomView = new CheckButton();
            this._cbPatientType = new ComboBoxEdit();
            this.labelControl3 = new LabelControl();
            this._labelAbrSortOptionHeader = new LabelControl();
            this._labelNormAreaSelectHeader = new LabelControl();
            this._toggleSwtichNormAreaWave5 = new ToggleSwitch();
            this._toggleSwtichNormAreaWave3 = new ToggleSwitch();
            this._toggleSwtichNormAreaWave1 = new ToggleSwitch();
            this._buttonAbrTraceOrderWeighted = new CheckButton();
            this._buttonAbrTraceOrderOverlapped = new CheckButton();
            this._buttonAbrTraceOrderByLevel = new CheckButton();
            this._buttonAbrTraceOrderChronologically = new CheckButton();
            this._buttonZoomOut = new SimpleButton();
            this._buttonZoomIn = new SimpleButton();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this._layoutButtonZoomIn = new LayoutControlItem();
            this._layoutButtonZoomOut = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this._layoutButtonAbrTraceOrderChronologically = new LayoutControlItem();
            this._layoutButtonAbrTraceOrderByLevel = new LayoutControlItem();
            this._layoutButtonAbrTraceOrderOverlapped = new LayoutControlItem();
            this._layoutButtonAbrTraceOrderWeighted = new LayoutControlItem();
            this._layoutToggleSwtichNormAreaWave1 = new LayoutControlItem();
            this._layoutToggleSwtichNormAreaWave3 = new LayoutControlItem();
            this._layoutToggleSwtichNormAreaWave5 = new LayoutControlItem();
            this._layoutLabelNormAreaSelect = new LayoutControlItem();
            this._layoutLabelAbrSortOptionHeader = new LayoutControlItem();
            this.layoutControlItem12 = new LayoutControlItem();
            this._layoutCbPatientType = new LayoutControlItem();
            this._layoutAbrTraceCustomView = new LayoutControlItem();
            ((ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)(this._cbPatientType.Properties)).BeginInit();
            ((ISupportInitialize)(this._toggleSwtichNormAreaWave5.Properties)).BeginInit();
            ((ISupportInitialize)(this._toggleSwtichNormAreaWave3.Properties)).BeginInit();
            ((ISupportInitialize)(this._toggleSwtichNormAreaWave1.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this._layoutButtonZoomIn)).BeginInit();
            ((ISupportInitialize)(this._layoutButtonZoomOut)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((ISupportInitialize)(this._layoutButtonAbrTraceOrderChronologically)).BeginInit();
            ((ISupportInitialize)(this._layoutButtonAbrTraceOrderByLevel)).BeginInit();
            ((ISupportInitialize)(this._layoutButtonAbrTraceOrderOverlapped)).BeginInit();
            ((ISupportInitialize)(this._layoutButtonAbrTraceOrderWeighted)).BeginInit();
            ((ISupportInitialize)(this._layoutToggleSwtichNormAreaWave1)).BeginInit();
            ((ISupportInitialize)(this._layoutToggleSwtichNormAreaWave3)).BeginInit();
            ((ISupportInitialize)(this._layoutToggleSwtichNormAreaWave5)).BeginInit();
            ((ISupportInitialize)(this._layoutLabelNormAreaSelect)).BeginInit();
            ((ISupportInitialize)(this._layoutLabelAbrSortOptionHeader)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((ISupportInitialize)(this._layoutCbPatientType)).BeginInit();
            ((ISupportInitialize)(this._layoutAbrTraceCustomView)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this._buttonAbrTraceCustomView);
            this.layoutControl1.Controls.Add(this._cbPatientType);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this._labelAbrSortOptionHeader);
            this.layoutControl1.Controls.Add(this._labelNormAreaSelectHeader);
            this.layoutControl1.Controls.Add(this._toggleSwtichNormAreaWave5);
            this.layoutControl1.Controls.Add(this._toggleSwtichNormAreaWave3);
            this.layoutControl1.Controls.Add(this._toggleSwtichNormAreaWave1);
            this.layoutControl1.Controls.Add(this._buttonAbrTraceOrderWeighted);
            this.layoutControl1.Controls.Add(this._buttonAbrTraceOrderOverlapped);
            this.layoutControl1.Controls.Add(this._buttonAbrTraceOrderByLevel);
            this.layoutControl1.Controls.Add(this._buttonAbrTraceOrderChronologically);
            this.layoutControl1.Controls.Add(this._buttonZoomOut);
            this.layoutControl1.Controls.Add(this._buttonZoomIn);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(552, 121, 250, 350);
            this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // _buttonAbrTraceCustomView
            // 
            this._buttonAbrTraceCustomView.Appearance.Options.UseTextOptions = true;
            this._buttonAbrTraceCustomView.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this._buttonAbrTraceCustomView.GroupIndex = 1;
            resources.ApplyResources(this._buttonAbrTraceCustomView, "_buttonAbrTraceCustomView");
            this._buttonAbrTraceCustomView.Name = "_buttonAbrTraceCustomView";
            this._buttonAbrTraceCustomView.StyleController = this.layoutControl1;
            this._buttonAbrTraceCustomView.TabStop = false;
            // 
            // _cbPatientType
            // 
            resources.ApplyResources(this._cbPatientType, "_cbPatientType");
            this._cbPatientType.Name = "_cbPatientType";
            this._cbPatientType.Properties.AllowMouseWheel = false;
            this._cbPatientType.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("_cbPatientType.Properties.Buttons"))))});
            this._cbPatientType.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this._cbPatientType.StyleController = this.layoutControl1;
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.StyleController = this.layoutControl1;
            // 
            // _labelAbrSortOptionHeader
            // 
            resources.ApplyResources(this._labelAbrSortOptionHeader, "_labelAbrSortOptionHeader");
            this._labelAbrSortOptionHeader.Name = "_labelAbrSortOptionHeader";
            this._labelAbrSortOptionHeader.StyleController = this.layoutControl1;
            // 
            // _labelNormAreaSelectHeader
            // 
            resources.ApplyResources(this._labelNormAreaSelectHeader, "_labelNormAreaSelectHeader");
            this._labelNormAreaSelectHeader.Name = "_labelNormAreaSelectHeader";
            this._labelNormAreaSelectHeader.StyleController = this.layoutControl1;
            // 
            // _toggleSwtichNormAreaWave5
            // 
            resources.ApplyResources(this._toggleSwtichNormAreaWave5, "_toggleSwtichNormAreaWave5");
            this._toggleSwtichNormAreaWave5.Name = "_toggleSwtichNormAreaWave5";
            this._toggleSwtichNormAreaWave5.Properties.OffText = resources.GetString("_toggleSwtichNormAreaWave5.Properties.OffText");
            this._toggleSwtichNormAreaWave5.Properties.OnText = resources.GetString("_toggleSwtichNormAreaWave5.Properties.OnText");
            this._toggleSwtichNormAreaWave5.StyleController = this.layoutControl1;
            // 
            // _toggleSwtichNormAreaWave3
            // 
            resources.ApplyResources(this._toggleSwtichNormAreaWave3, "_toggleSwtichNormAreaWave3");
            this._toggleSwtichNormAreaWave3.Name = "_toggleSwtichNormAreaWave3";
            this._toggleSwtichNormAreaWave3.Properties.OffText = resources.GetString("_toggleSwtichNormAreaWave3.Properties.OffText");
            this._toggleSwtichNormAreaWave3.Properties.OnText = resources.GetString("_toggleSwtichNormAreaWave3.Properties.OnText");
            this._toggleSwtichNormAreaWave3.StyleController = this.layoutControl1;
            // 
            // _toggleSwtichNormAreaWave1
            // 
            resources.ApplyResources(this._toggleSwtichNormAreaWave1, "_toggleSwtichNormAreaWave1");
            this._toggleSwtichNormAreaWave1.Name = "_toggleSwtichNormAreaWave1";
            this._toggleSwtichNormAreaWave1.Properties.OffText = resources.GetString("_toggleSwtichNormAreaWave1.Properties.OffText");
            this._toggleSwtichNormAreaWave1.Properties.OnText = resources.GetString("_toggleSwtichNormAreaWave1.Properties.OnText");
            this._toggleSwtichNormAreaWave1.StyleController = this.layoutControl1;
            // 
            // _buttonAbrTraceOrderWeighted
            // 
            this._buttonAbrTraceOrderWeighted.Appearance.Options.UseTextOptions = true;
            this._buttonAbrTraceOrderWeighted.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this._buttonAbrTraceOrderWeighted.GroupIndex = 1;
            resources.ApplyResources(this._buttonAbrTraceOrderWeighted, "_buttonAbrTraceOrderWeighted");
            this._buttonAbrTraceOrderWeighted.Name = "_buttonAbrTraceOrderWeighted";
            this._buttonAbrTraceOrderWeighted.StyleController = this.layoutControl1;
            this._buttonAbrTraceOrderWeighted.TabStop = false;
            // 
            // _buttonAbrTraceOrderOverlapped
            // 
            this._buttonAbrTraceOrderOverlapped.Appearance.Options.UseTextOptions = true;
            this._buttonAbrTraceOrderOverlapped.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this._buttonAbrTraceOrderOverlapped.GroupIndex = 1;
            resources.ApplyResources(this._buttonAbrTraceOrderOverlapped, "_buttonAbrTraceOrderOverlapped");
            this._buttonAbrTraceOrderOverlapped.Name = "_buttonAbrTraceOrderOverlapped";
            this._buttonAbrTraceOrderOverlapped.StyleController = this.layoutControl1;
            this._buttonAbrTraceOrderOverlapped.TabStop = false;
            // 
            // _buttonAbrTraceOrderByLevel
            // 
            this._buttonAbrTraceOrderByLevel.Appearance.Options.UseTextOptions = true;
            this._buttonAbrTraceOrderByLevel.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this._buttonAbrTraceOrderByLevel.GroupIndex = 1;
            resources.ApplyResources(this._buttonAbrTraceOrderByLevel, "_buttonAbrTraceOrderByLevel");
            this._buttonAbrTraceOrderByLevel.Name = "_buttonAbrTraceOrderByLevel";
            this._buttonAbrTraceOrderByLevel.StyleController = this.layoutControl1;
            this._buttonAbrTraceOrderByLevel.TabStop = false;
            // 
            // _buttonAbrTraceOrderChronologically
            // 
            this._buttonAbrTraceOrderChronologically.Appearance.Options.UseTextOptions = true;
            this._buttonAbrTraceOrderChronologically.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this._buttonAbrTraceOrderChronologically.GroupIndex = 1;
            resources.ApplyResources(this._buttonAbrTraceOrderChronologically, "_buttonAbrTraceOrderChronologically");
            this._buttonAbrTraceOrderChronologically.Name = "_buttonAbrTraceOrderChronologically";
            this._buttonAbrTraceOrderChronologically.StyleController = this.layoutControl1;
            this._buttonAbrTraceOrderChronologically.TabStop = false;
            // 
            // _buttonZoomOut
            // 
            resources.ApplyResources(this._buttonZoomOut, "_buttonZoomOut");
            this._buttonZoomOut.Name = "_buttonZoomOut";
            this._buttonZoomOut.StyleController = this.layoutControl1;
            // 
            // _buttonZoomIn
            // 
            resources.ApplyResources(this._buttonZoomIn, "_buttonZoomIn");
            this._buttonZoomIn.Name = "_buttonZoomIn";
            this._buttonZoomIn.StyleController = this.layoutControl1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this._layoutButtonZoomIn,
            this._layoutButtonZoomOut,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this._layoutButtonAbrTraceOrderChronologically,
            this._layoutButtonAbrTraceOrderByLevel,
            this._layoutButtonAbrTraceOrderOverlapped,
            this._layoutButtonAbrTraceOrderWeighted,
            this._layoutToggleSwtichNormAreaWave1,
            this._layoutToggleSwtichNormAreaWave3,
            this._layoutToggleSwtichNormAreaWave5,
            this._layoutLabelNormAreaSelect,
            this._layoutLabelAbrSortOptionHeader,
            this.layoutControlItem12,
            this._layoutCbPatientType,
            this._layoutAbrTraceCustomView});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new Size(255, 538);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // _layoutButtonZoomIn
            // 
            this._layoutButtonZoomIn.Control = this._buttonZoomIn;
            resources.ApplyResources(this._layoutButtonZoomIn, "_layoutButtonZoomIn");
            this._layoutButtonZoomIn.Location = new Point(0, 17);
            this._layoutButtonZoomIn.Name = "_layoutButtonZoomIn";
            this._layoutButtonZoomIn.Size = new Size(235, 24);
            this._layoutButtonZoomIn.TextSize = new Size(0, 0);
            this._layoutButtonZoomIn.TextVisible = false;
            // 
            // _layoutButtonZoomOut
            // 
            this._layoutButtonZoomOut.Control = this._buttonZoomOut;
            resources.ApplyResources(this._layoutButtonZoomOut, "_layoutButtonZoomOut");
            this._layoutButtonZoomOut.Location = new Point(0, 41);
            this._layoutButtonZoomOut.Name = "_layoutButtonZoomOut";
            this._layoutButtonZoomOut.Size = new Size(235, 24);
            this._layoutButtonZoomOut.TextSize = new Size(0, 0);
            this._layoutButtonZoomOut.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new Point(0, 250);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(235, 131);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new Point(0, 65);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new Size(235, 44);
            this.emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // _layoutButtonAbrTraceOrderChronologically
            // 
            this._layoutButtonAbrTraceOrderChronologically.Control = this._buttonAbrTraceOrderChronologically;
            resources.ApplyResources(this._layoutButtonAbrTraceOrderChronologically, "_layoutButtonAbrTraceOrderChronologically");
            this._layoutButtonAbrTraceOrderChronologically.Location = new Point(0, 398);
            this._layoutButtonAbrTraceOrderChronologically.Name = "_layoutButtonAbrTraceOrderChronologically";
            this._layoutButtonAbrTraceOrderChronologically.Size = new Size(235, 24);
            this._layoutButtonAbrTraceOrderChronologically.TextSize = new Size(0, 0);
            this._layoutButtonAbrTraceOrderChronologically.TextVisible = false;
            // 
            // _layoutButtonAbrTraceOrderByLevel
            // 
            this._layoutButtonAbrTraceOrderByLevel.Control = this._buttonAbrTraceOrderByLevel;
            resources.ApplyResources(this._layoutButtonAbrTraceOrderByLevel, "_layoutButtonAbrTraceOrderByLevel");
            this._layoutButtonAbrTraceOrderByLevel.Location = new Point(0, 422);
            this._layoutButtonAbrTraceOrderByLevel.Name = "_layoutButtonAbrTraceOrderByLevel";
            this._layoutButtonAbrTraceOrderByLevel.Size = new Size(235, 24);
            this._layoutButtonAbrTraceOrderByLevel.TextSize = new Size(0, 0);
            this._layoutButtonAbrTraceOrderByLevel.TextVisible = false;
            // 
            // _layoutButtonAbrTraceOrderOverlapped
            // 
            this._layoutButtonAbrTraceOrderOverlapped.Control = this._buttonAbrTraceOrderOverlapped;
            resources.ApplyResources(this._layoutButtonAbrTraceOrderOverlapped, "_layoutButtonAbrTraceOrderOverlapped");
            this._layoutButtonAbrTraceOrderOverlapped.Location = new Point(0, 446);
            this._layoutButtonAbrTraceOrderOverlapped.Name = "_layoutButtonAbrTraceOrderOverlapped";
            this._layoutButtonAbrTraceOrderOverlapped.Size = new Size(235, 24);
            this._layoutButtonAbrTraceOrderOverlapped.TextSize = new Size(0, 0);
            this._layoutButtonAbrTraceOrderOverlapped.TextVisible = false;
            // 
            // _layoutButtonAbrTraceOrderWeighted
            // 
            this._layoutButtonAbrTraceOrderWeighted.Control = this._buttonAbrTraceOrderWeighted;
            resources.ApplyResources(this._layoutButtonAbrTraceOrderWeighted, "_layoutButtonAbrTraceOrderWeighted");
            this._layoutButtonAbrTraceOrderWeighted.Location = new Point(0, 470);
            this._layoutButtonAbrTraceOrderWeighted.Name = "_layoutButtonAbrTraceOrderWeighted";
            this._layoutButtonAbrTraceOrderWeighted.Size = new Size(235, 24);
            this._layoutButtonAbrTraceOrderWeighted.TextSize = new Size(0, 0);
            this._layoutButtonAbrTraceOrderWeighted.TextVisible = false;
            // 
            // _layoutToggleSwtichNormAreaWave1
            // 
            this._layoutToggleSwtichNormAreaWave1.Control = this._toggleSwtichNormAreaWave1;
            resources.ApplyResources(this._layoutToggleSwtichNormAreaWave1, "_layoutToggleSwtichNormAreaWave1");
            this._layoutToggleSwtichNormAreaWave1.Location = new Point(0, 126);
            this._layoutToggleSwtichNormAreaWave1.Name = "_layoutToggleSwtichNormAreaWave1";
            this._layoutToggleSwtichNormAreaWave1.Size = new Size(235, 28);
            this._layoutToggleSwtichNormAreaWave1.TextSize = new Size(0, 0);
            this._layoutToggleSwtichNormAreaWave1.TextVisible = false;
            // 
            // _layoutToggleSwtichNormAreaWave3
            // 
            this._layoutToggleSwtichNormAreaWave3.Control = this._toggleSwtichNormAreaWave3;
            resources.ApplyResources(this._layoutToggleSwtichNormAreaWave3, "_layoutToggleSwtichNormAreaWave3");
            this._layoutToggleSwtichNormAreaWave3.Location = new Point(0, 154);
            this._layoutToggleSwtichNormAreaWave3.Name = "_layoutToggleSwtichNormAreaWave3";
            this._layoutToggleSwtichNormAreaWave3.Size = new Size(235, 28);
            this._layoutToggleSwtichNormAreaWave3.TextSize = new Size(0, 0);
            this._layoutToggleSwtichNormAreaWave3.TextVisible = false;
            // 
            // _layoutToggleSwtichNormAreaWave5
            // 
            this._layoutToggleSwtichNormAreaWave5.Control = this._toggleSwtichNormAreaWave5;
            resources.ApplyResources(this._layoutToggleSwtichNormAreaWave5, "_layoutToggleSwtichNormAreaWave5");
            this._layoutToggleSwtichNormAreaWave5.Location = new Point(0, 182);
            this._layoutToggleSwtichNormAreaWave5.Name = "_layoutToggleSwtichNormAreaWave5";
            this._layoutToggleSwtichNormAreaWave5.Size = new Size(235, 28);
            this._layoutToggleSwtichNormAreaWave5.TextSize = new Size(0, 0);
            this._layoutToggleSwtichNormAreaWave5.TextVisible = false;
            // 
            // _layoutLabelNormAreaSelect
            // 
            this._layoutLabelNormAreaSelect.Control = this._labelNormAreaSelectHeader;
            resources.ApplyResources(this._layoutLabelNormAreaSelect, "_layoutLabelNormAreaSelect");
            this._layoutLabelNormAreaSelect.Location = new Point(0, 109);
            this._layoutLabelNormAreaSelect.Name = "_layoutLabelNormAreaSelect";
            this._layoutLabelNormAreaSelect.Size = new Size(235, 17);
            this._layoutLabelNormAreaSelect.TextSize = new Size(0, 0);
            this._layoutLabelNormAreaSelect.TextVisible = false;
            // 
            // _layoutLabelAbrSortOptionHeader
            // 
            this._layoutLabelAbrSortOptionHeader.Control = this._labelAbrSortOptionHeader;
            resources.ApplyResources(this._layoutLabelAbrSortOptionHeader, "_layoutLabelAbrSortOptionHeader");
            this._layoutLabelAbrSortOptionHeader.Location = new Point(0, 381);
            this._layoutLabelAbrSortOptionHeader.Name = "_layoutLabelAbrSortOptionHeader";
            this._layoutLabelAbrSortOptionHeader.Size = new Size(235, 17);
            this._layoutLabelAbrSortOptionHeader.TextSize = new Size(0, 0);
            this._layoutLabelAbrSortOptionHeader.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.labelControl3;
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.Location = new Point(0, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new Size(235, 17);
            this.layoutControlItem12.TextSize = new Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // _layoutCbPatientType
            // 
            this._layoutCbPatientType.Control = this._cbPatientType;
            resources.ApplyResources(this._layoutCbPatientType, "_layoutCbPatientType");
            this._layoutCbPatientType.Location = new Point(0, 210);
            this._layoutCbPatientType.Name = "_layoutCbPatientType";
            this._layoutCbPatientType.Size = new Size(235, 40);
            this._layoutCbPatientType.TextLocation = Locations.Top;
            this._layoutCbPatientType.TextSize = new Size(65, 13);
            // 
            // _layoutAbrTraceCustomView
            // 
            this._layoutAbrTraceCustomView.Control = this._buttonAbrTraceCustomView;
            resources.ApplyResources(this._layoutAbrTraceCustomView, "_layoutAbrTraceCustomView");
            this._layoutAbrTraceCustomView.Location = new Point(0, 494);
            this._layoutAbrTraceCustomView.Name = "_layoutAbrTraceCustomView";
            this._layoutAbrTraceCustomView.Size = new Size(235, 24);
            this._layoutAbrTraceCustomView.TextSize = new Size(0, 0);
            this._layoutAbrTraceCustomView.TextVisible = false;
            // 
            // AbrChartViewerSettingsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "AbrChartViewerSettingsView";
            ((ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)(this._cbPatientType.Properties)).EndInit();
            ((ISupportInitialize)(this._toggleSwtichNormAreaWave5.Properties)).EndInit();
            ((ISupportInitialize)(this._toggleSwtichNormAreaWave3.Properties)).EndInit();
            ((ISupportInitialize)(this._toggleSwtichNormAreaWave1.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this._layoutButtonZoomIn)).EndInit();
            ((ISupportInitialize)(this._layoutButtonZoomOut)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((ISupportInitialize)(this._layoutButtonAbrTraceOrderChronologically)).EndInit();
            ((ISupportInitialize)(this._layoutButtonAbrTraceOrderByLevel)).EndInit();
            ((ISupportInitialize)(this._layoutButtonAbrTraceOrderOverlapped)).EndInit();
            ((ISupportInitialize)(this._layoutButtonAbrTraceOrderWeighted)).EndInit();
            ((ISupportInitialize)(this._layoutToggleSwtichNormAreaWave1)).EndInit();
            ((ISupportInitialize)(this._layoutToggleSwtichNormAreaWave3)).EndInit();
            ((ISupportInitialize)(this._layoutToggleSwtichNormAreaWave5)).EndInit();
            ((ISupportInitialize)(this._layoutLabelNormAreaSelect)).EndInit();
            ((ISupportInitialize)(this._layoutLabelAbrSortOptionHeader)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((ISupportInitialize)(this._layoutCbPatientType)).EndInit();
            ((ISupportInitialize)(this._layoutAbrTraceCustomView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
