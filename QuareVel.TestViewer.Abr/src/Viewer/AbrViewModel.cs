/*
 * Shows one ABR test in the viewer. When the base class raises PropertyChanged for TestEntity,
 * ShowTest loads the viewer settings stored with the test (scaling, sort option, norm area waves,
 * trace labels and styles) and builds the UI traces from them. RefreshTraces then turns those
 * traces into chart series, axis bounds, a scale bar and detail rows. Commands from the view
 * change scaling, sorting, norm areas, trace positions, labels, styles and Jewett markers. Most of
 * these edits go through MarkChangedAndRefresh, which sets IsDataChanged and rebuilds all chart
 * data. GetChangedTestEntity writes the current state back into the test, and the dock layout is
 * read, stored and reset per test type code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Input;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TestViewer.Abr.Contracts.Services.Layout;
using QuareVel.TestViewer.Abr.Helper;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Services.NormArea;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.UserInterface.Gui;

namespace QuareVel.TestViewer.Abr.Viewer
{
    /// <summary>
    /// State of the ABR viewer: the traces of the shown test with their chart series, the sort
    /// option, scaling and norm areas they are drawn with, the Jewett markers, labels and styles
    /// the user edits, and the dock layout of the viewer's panels. Edits mark the data changed;
    /// the host takes the test back with the edits written into it.
    /// </summary>
    public class AbrViewModel : SingleTestDetailTestViewerViewModel, IProvideChangedUiTestEntityService
    {
        /// <summary>
        /// The scaling steps in nanovolts per trace height the scaling commands move between.
        /// </summary>
        private static readonly int[] ScalingSteps = { 50, 100, 200, 300, 500, 1000, 2000, 5000 };

        /// <summary>
        /// Waves whose norm areas can be toggled. Position i in this array is slot i of
        /// _isNormAreaWaveSelected, so wave 3 maps to slot 1.
        /// </summary>
        private static readonly int[] NormAreaWaveNumbers = { 1, 3, 5 };

        private readonly UiAbrTraceDataCreationService _uiAbrTraceDataCreationService;
        private readonly AbrChartDataProviderService _abrChartDataProviderService;
        private readonly AbrNormAreaInjectionService _normAreaInjectionService;
        private readonly IProvideAbrNormAreaService _normAreaService;
        private readonly IProvideNormAreaPatientTypeService _normAreaPatientTypeService;
        private readonly AbrViewerSettingsProviderService _abrViewerSettingsProviderService;
        private readonly AbrDetailDataProviderService _abrDetailDataProviderService;
        private readonly IProvideAbrViewerDockLayoutService _dockLayoutService;
        private readonly IProvideAbrViewerDockLayoutFactoryDataService _factoryDockLayoutService;

        /// <summary>
        /// The shown test. It stays null until ShowTest receives an AbrQuickTestInformation.
        /// </summary>
        private AbrQuickTestInformation _abrTestEntity;
        /// <summary>
        /// UI traces keyed by trace number. They are built once in ShowTest and handed to the chart
        /// service on every refresh.
        /// </summary>
        private Dictionary<int, UiAbrTrace> _uiAbrTraces;
        /// <summary>
        /// Weighted-average traces. RefreshTraces builds them anew from _uiAbrTraces on every call.
        /// </summary>
        private Dictionary<int, UiAbrTrace> _uiWeightedAbrTraces;
        private AbrTraceSortOption _abrTraceSortOption;
        /// <summary>
        /// Null stands for the 300 step in both RefreshTraces and StepScalingFactor.
        /// </summary>
        private int? _scalingFactor;
        private NormAreaSet _selectedNormAreaSet;
        private NameValueObject<string, NormAreaPatientType> _selectedNormAreaPatientType;
        /// <summary>
        /// One flag for each entry of NormAreaWaveNumbers, in the same order.
        /// </summary>
        private readonly bool[] _isNormAreaWaveSelected = new bool[3];
        private int? _highlightedAbrTraceNumber;
        /// <summary>
        /// The trace that the visibility, label and style commands edit.
        /// </summary>
        private int? _focusedAbrTraceNumber;
        private ObservableCollection<AbrDetailsUiData> _uiDetailData;
        private byte[] _dockLayoutData;
        /// <summary>
        /// Unsaved-edits flag. Loading a test clears it, edits set it, and SetSaved clears it
        /// again.
        /// </summary>
        private bool _isDataChanged;

        /// <summary>
        /// Throws ArgumentNullException for any missing service and then wires the commands. The
        /// class subscribes to its own PropertyChanged so that a TestEntity set by the base class
        /// gets shown.
        /// </summary>
        public AbrViewModel(
            [NotNull] IDeserializeTestDetailDataService deserializeTestDetailDataService,
            [NotNull] UiAbrTraceDataCreationService uiAbrTraceDataCreationService,
            [NotNull] AbrChartDataProviderService abrChartDataProviderService,
            [NotNull] AbrNormAreaInjectionService normAreaInjectionService,
            [NotNull] IProvideAbrNormAreaService normAreaService,
            [NotNull] IProvideNormAreaPatientTypeService normAreaPatientTypeService,
            [NotNull] AbrViewerSettingsProviderService abrViewerSettingsProviderService,
            [NotNull] AbrDetailDataProviderService abrDetailDataProviderService,
            [NotNull] IProvideAbrViewerDockLayoutService dockLayoutService,
            [NotNull] IProvideAbrViewerDockLayoutFactoryDataService factoryDockLayoutService)
            : base(deserializeTestDetailDataService)
        {
            _uiAbrTraceDataCreationService = uiAbrTraceDataCreationService ?? throw new ArgumentNullException(nameof(uiAbrTraceDataCreationService));
            _abrChartDataProviderService = abrChartDataProviderService ?? throw new ArgumentNullException(nameof(abrChartDataProviderService));
            _normAreaInjectionService = normAreaInjectionService ?? throw new ArgumentNullException(nameof(normAreaInjectionService));
            _normAreaService = normAreaService ?? throw new ArgumentNullException(nameof(normAreaService));
            _normAreaPatientTypeService = normAreaPatientTypeService ?? throw new ArgumentNullException(nameof(normAreaPatientTypeService));
            _abrViewerSettingsProviderService = abrViewerSettingsProviderService ?? throw new ArgumentNullException(nameof(abrViewerSettingsProviderService));
            _abrDetailDataProviderService = abrDetailDataProviderService ?? throw new ArgumentNullException(nameof(abrDetailDataProviderService));
            _dockLayoutService = dockLayoutService ?? throw new ArgumentNullException(nameof(dockLayoutService));
            _factoryDockLayoutService = factoryDockLayoutService ?? throw new ArgumentNullException(nameof(factoryDockLayoutService));

            // The scaling commands move one entry along ScalingSteps and are enabled only while a
            // test is shown.
            IncreaseScalingFactorCommand = new RelayCommand(_ => StepScalingFactor(1), _ => AbrTestEntity != null);
            DecreaseScalingFactorCommand = new RelayCommand(_ => StepScalingFactor(-1), _ => AbrTestEntity != null);
            // Only a boxed int of 1, 3 or 5 passes CanExecute, so ToggleNormAreaWave always finds
            // an index for it.
            ToggleNormAreaForAbrTracesCommand = new RelayCommand(ToggleNormAreaWave, wave => wave is int number && NormAreaWaveNumbers.Contains(number));
            ChangeAbrTraceSortingCommand = new RelayCommand(option => ChangeAbrTraceSorting((AbrTraceSortOption)option), option => option is AbrTraceSortOption && AbrTestEntity != null);
            ChangeNormAreaCommand = new RelayCommand(ChangeNormArea, patientType => patientType is NameValueObject<string, NormAreaPatientType> && AbrTestEntity != null);
            // Custom views are offered only for standard tests; quick ABR and ECochG tests never
            // enable this command.
            CreateNewCustomViewCommand = new RelayCommand(_ => CreateNewCustomView(), _ => AbrTestEntity != null && !AbrTestEntity.IsQuickAbr() && !AbrTestEntity.IsECochG());
            MoveAbrTraceCommand = new RelayCommand(_ => MoveAbrTraces());
            // Any parameter that is not an int becomes null through "as int?", which clears the
            // highlight.
            ChangeHighlightedAbrTraceNumberCommand = new RelayCommand(number => HighlightedAbrTraceNumber = number as int?);
            ChangeFocusedAbrTraceNumberCommand = new RelayCommand(number => FocusedAbrTraceNumber = number as int?);
            // The cast to bool and the edit of FocusedTrace rely on CanExecute having checked the
            // parameter type and that a focused trace exists.
            SetAbrTraceNumberVisibleCommand = new RelayCommand(isVisible => EditFocusedTrace(trace => trace.IsVisible = (bool)isVisible), isVisible => isVisible is bool && FocusedTrace != null);
            // Any parameter passes here, and a parameter that is not a string sets the label to
            // null.
            SetAbrTraceLabelCommand = new RelayCommand(label => EditFocusedTrace(trace => trace.TraceLabel = label as string), _ => FocusedTrace != null);
            SetAbrTraceStyleCommand = new RelayCommand(style => EditFocusedTrace(trace => trace.TraceStyle = (int)style), style => style is int && FocusedTrace != null);
            // The tuple holds the trace number, the chart series indices of its markers, their
            // states, and the states of other traces for the global marker mode.
            SetJewettsCommand = new RelayCommand(SetJewetts, parameter => parameter is Tuple<int, int[], JewettMarkerState[], Dictionary<int, JewettMarkerState[]>>);
            ToggleJewettCommand = new RelayCommand(ToggleJewett, parameter => parameter is Tuple<int, int>);
            // Saving only writes the settings into the test. It does not clear IsDataChanged; only
            // SetSaved does that.
            SaveCommand = new RelayCommand(_ => GetChangedTestEntity(), _ => IsDataChanged);
            RequestSaveLayoutCommand = new RelayCommand(_ => RequestStoreDockLayout?.Invoke(this, EventArgs.Empty));
            // Empty or non-byte parameters are never stored. The layout is keyed by TestTypeCode,
            // which is null while no test is shown.
            SaveLayoutCommand = new RelayCommand(layout => _dockLayoutService.SetLayout(TestTypeCode, (byte[])layout), layout => layout is byte[] data && data.Length > 0);
            // Shows the factory layout for the test type without storing it, and without marking
            // the data changed.
            ResetLayoutCommand = new RelayCommand(_ => DockLayoutData = _factoryDockLayoutService.GetLayout(TestTypeCode));

            // This handler is the only path by which a new test reaches ShowTest.
            PropertyChanged += OnTestEntityChanged;
        }

        /// <summary>
        /// Asks the viewer for its current dock layout, which it hands back through
        /// <see cref="SaveLayoutCommand"/>.
        /// </summary>
        public event EventHandler RequestStoreDockLayout;

        #region Test and traces

        /// <summary>
        /// Set only in ShowTest, after all backing fields are filled, so listeners already find the
        /// test's settings in place.
        /// </summary>
        public AbrQuickTestInformation AbrTestEntity
        {
            get => _abrTestEntity;
            private set
            {
                _abrTestEntity = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The setter notifies even when RefreshTraces assigns the same dictionary again, which
        /// tells the views to redraw.
        /// </summary>
        public Dictionary<int, UiAbrTrace> UiAbrTraces
        {
            get => _uiAbrTraces;
            private set
            {
                _uiAbrTraces = value;
                OnPropertyChanged();
            }
        }

        public Dictionary<int, UiAbrTrace> UiWeightedAbrTraces
        {
            get => _uiWeightedAbrTraces;
            private set
            {
                _uiWeightedAbrTraces = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Replaced by a new collection from the detail data provider on every refresh.
        /// </summary>
        public ObservableCollection<AbrDetailsUiData> UiDetailData
        {
            get => _uiDetailData;
            private set
            {
                _uiDetailData = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The SP, AP and SP/AP amplitudes of an ECochG test, read on its averaged trace.
        /// </summary>
        public string EcgInfo
        {
            // The text is empty when there is no trace dictionary or no non-null trace under
            // AbrQuickTestHelper.EcgTraceAlt.
            get
            {
                UiAbrTrace averagedTrace = null;
                if (UiAbrTraces?.TryGetValue(AbrQuickTestHelper.EcgTraceAlt, out averagedTrace) != true || averagedTrace == null)
                {
                    return string.Empty;
                }

                var texts = new[]
                {
                    AbrQuickTestHelper.SpMarkerText(averagedTrace.EcochgSpMarkerAmplitude),
                    AbrQuickTestHelper.ApMarkerText(averagedTrace.EcochgApMarkerAmplitude),
                    AbrQuickTestHelper.SpApMarkerText(averagedTrace.EcochgSpMarkerAmplitude, averagedTrace.EcochgApMarkerAmplitude)
                };
                // Blank parts are dropped so that the kept texts are joined by single spaces. For
                // example, with an empty SP/AP text, the SP and AP texts are joined with one space
                // between them.
                return string.Join(" ", texts.Where(text => !string.IsNullOrWhiteSpace(text)));
            }
        }

        public int? HighlightedAbrTraceNumber
        {
            get => _highlightedAbrTraceNumber;
            private set
            {
                _highlightedAbrTraceNumber = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ShowTest sets this to the first trace key, and FocusedTrace resolves it to the trace
        /// object.
        /// </summary>
        public int? FocusedAbrTraceNumber
        {
            get => _focusedAbrTraceNumber;
            private set
            {
                _focusedAbrTraceNumber = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Chart settings

        /// <summary>
        /// Also notifies every Is... flag so that the sort toggles in the view follow the option.
        /// ShowTest assigns through this setter only to raise these notifications.
        /// </summary>
        public AbrTraceSortOption AbrTraceSortOption
        {
            get => _abrTraceSortOption;
            private set
            {
                _abrTraceSortOption = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsAbrTraceOrderingByTimeActive));
                OnPropertyChanged(nameof(IsAbrTraceOrderingByStimulusLevelActive));
                OnPropertyChanged(nameof(IsAbrTraceOrderingOverlappedActive));
                OnPropertyChanged(nameof(IsAbrTraceOrderingWeightedActive));
                OnPropertyChanged(nameof(IsAbrTraceOrderingCustomizedAbrTraces));
                OnPropertyChanged(nameof(IsAbrTraceOrderingCustomizedWeightedAverageTraces));
            }
        }

        /// <summary>
        /// At most one of these six flags is true; any option not listed here is drawn
        /// chronologically by RefreshTraces.
        /// </summary>
        public bool IsAbrTraceOrderingByTimeActive => AbrTraceSortOption == AbrTraceSortOption.Chronologically;

        public bool IsAbrTraceOrderingByStimulusLevelActive => AbrTraceSortOption == AbrTraceSortOption.ByStimulusLevel;

        public bool IsAbrTraceOrderingOverlappedActive => AbrTraceSortOption == AbrTraceSortOption.Overlapped;

        public bool IsAbrTraceOrderingWeightedActive => AbrTraceSortOption == AbrTraceSortOption.WeightedAverage;

        public bool IsAbrTraceOrderingCustomizedAbrTraces => AbrTraceSortOption == AbrTraceSortOption.CustomizedAbrTraces;

        public bool IsAbrTraceOrderingCustomizedWeightedAverageTraces => AbrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces;

        /// <summary>
        /// Nanovolts per trace height.
        /// </summary>
        public int? ScalingFactor
        {
            get => _scalingFactor;
            private set
            {
                _scalingFactor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// These chart values raise no change event of their own. RefreshTraces sets them before
        /// UiDetailData, UiWeightedAbrTraces and UiAbrTraces, whose notifications prompt the views
        /// to read them.
        /// </summary>
        public IEnumerable<Series> ScalingDataSeries { get; private set; }

        public int AxisXMin { get; private set; }

        public int AxisXMax { get; private set; }

        public int AxisYMin { get; private set; }

        public int AxisYMax { get; private set; }

        /// <summary>
        /// Filled from the patient type service in ShowTest and notified there by hand.
        /// </summary>
        public ObservableCollection<NameValueObject<string, NormAreaPatientType>> PatientTypes { get; private set; }

        /// <summary>
        /// This can differ from the patient type of SelectedNormAreaSet, because ChangeNormArea
        /// keeps the selection even when no set exists for that type.
        /// </summary>
        public NameValueObject<string, NormAreaPatientType> SelectedNormAreaPatientType
        {
            get => _selectedNormAreaPatientType;
            private set
            {
                _selectedNormAreaPatientType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as the test-defined set or the default set, and may be null.
        /// </summary>
        public NormAreaSet SelectedNormAreaSet
        {
            get => _selectedNormAreaSet;
            private set
            {
                _selectedNormAreaSet = value;
                OnPropertyChanged();
            }
        }

        public bool IsNormAreaWave1Selected => IsNormAreaWaveSelected(1);

        public bool IsNormAreaWave3Selected => IsNormAreaWaveSelected(3);

        public bool IsNormAreaWave5Selected => IsNormAreaWaveSelected(5);

        /// <summary>
        /// Whether the norm areas of wave I, III or V are shown; any other wave has none.
        /// </summary>
        public bool IsNormAreaWaveSelected(int waveNumber)
        {
            // IndexOf gives -1 for any other wave, for example wave 2, which then reads as not
            // selected.
            int index = Array.IndexOf(NormAreaWaveNumbers, waveNumber);
            return index >= 0 && _isNormAreaWaveSelected[index];
        }

        #endregion

        #region Layout and changes

        public byte[] DockLayoutData
        {
            get => _dockLayoutData;
            private set
            {
                _dockLayoutData = value;
                OnPropertyChanged();
            }
        }

        public bool IsDataChanged
        {
            get => _isDataChanged;
            private set
            {
                // Only a real change notifies, so repeated edits after the first raise no further
                // events.
                if (_isDataChanged == value)
                {
                    return;
                }

                _isDataChanged = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// For the host to call once it has stored the test.
        /// </summary>
        public void SetSaved() => IsDataChanged = false;

        /// <summary>
        /// The shown test with the viewer's settings, traces and markers written into it.
        /// </summary>
        public ITestInformation GetChangedTestEntity()
        {
            // Store(this) reads the viewer state into settings, and Set writes them into the test.
            // The same test object is returned to the caller.
            if (AbrTestEntity != null)
            {
                _abrViewerSettingsProviderService.Set(AbrTestEntity, _abrViewerSettingsProviderService.Store(this));
            }

            return AbrTestEntity;
        }

        #endregion

        #region Commands

        public ICommand IncreaseScalingFactorCommand { get; }

        public ICommand DecreaseScalingFactorCommand { get; }

        public ICommand ToggleNormAreaForAbrTracesCommand { get; }

        public ICommand ChangeAbrTraceSortingCommand { get; }

        public ICommand ChangeNormAreaCommand { get; }

        public ICommand CreateNewCustomViewCommand { get; }

        public ICommand MoveAbrTraceCommand { get; }

        public ICommand ChangeHighlightedAbrTraceNumberCommand { get; }

        public ICommand ChangeFocusedAbrTraceNumberCommand { get; }

        public ICommand SetAbrTraceNumberVisibleCommand { get; }

        public ICommand SetAbrTraceLabelCommand { get; }

        public ICommand SetAbrTraceStyleCommand { get; }

        public ICommand SetJewettsCommand { get; }

        public ICommand ToggleJewettCommand { get; }

        public ICommand SaveCommand { get; }

        public ICommand RequestSaveLayoutCommand { get; }

        public ICommand SaveLayoutCommand { get; }

        public ICommand ResetLayoutCommand { get; }

        #endregion

        /// <summary>
        /// Null when no test is shown; the layout services then receive null.
        /// </summary>
        private int? TestTypeCode => AbrTestEntity == null ? null : (int?)AbrTestEntity.TestTypeCode;

        /// <summary>
        /// Null when nothing is focused or the focused number has no trace in the dictionary.
        /// </summary>
        private UiAbrTrace FocusedTrace => FocusedAbrTraceNumber is int number && UiAbrTraces != null && UiAbrTraces.TryGetValue(number, out var trace) ? trace : null;

        /// <summary>
        /// Weighted options draw the weighted traces, so norm areas and custom positions must use
        /// those traces too.
        /// </summary>
        private bool IsWeightedSortOption(AbrTraceSortOption sortOption) =>
            sortOption == AbrTraceSortOption.WeightedAverage || sortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces;

        private void OnTestEntityChanged(object sender, PropertyChangedEventArgs e)
        {
            // The handler sees every notification of this class; all of them except TestEntity are
            // ignored.
            if (e.PropertyName == nameof(TestEntity))
            {
                ShowTest(TestEntity as AbrQuickTestInformation);
            }
        }

        /// <summary>
        /// Takes over the viewer settings stored with the test, as the reports of the test print
        /// it, and builds its traces.
        /// </summary>
        private void ShowTest(AbrQuickTestInformation abrTestInformation)
        {
            // A null test, or one that is not an AbrQuickTestInformation, leaves the previous test
            // and traces shown.
            if (abrTestInformation == null)
            {
                return;
            }

            // Runs before the settings are read and before the traces are built from the latest
            // Jewett markers.
            abrTestInformation.FixJewetts();
            var settings = _abrViewerSettingsProviderService.CreateSettingsFromTestInformation(abrTestInformation);
            // Backing fields are written directly so that no notification or refresh fires while
            // the state is only half loaded. The notifications all follow once AbrTestEntity is
            // set.
            _scalingFactor = settings.ScalingFactor;
            _abrTraceSortOption = (AbrTraceSortOption)settings.AbrTraceSortOption;
            for (int i = 0; i < NormAreaWaveNumbers.Length; i++)
            {
                _isNormAreaWaveSelected[i] = settings.IsNormAreaWaveSelected(NormAreaWaveNumbers[i]);
            }

            PatientTypes = _normAreaPatientTypeService.GetPatientTypes();
            _selectedNormAreaSet = _normAreaService.GetTestDefinedNormAreaOrDefault(abrTestInformation);
            // The patient type entry is matched by the set's patient type. It is null when there
            // is no set or no matching entry.
            _selectedNormAreaPatientType = PatientTypes?.FirstOrDefault(patientType => patientType.Value == _selectedNormAreaSet?.PatientType);
            _uiAbrTraces = _uiAbrTraceDataCreationService.Create(abrTestInformation, abrTestInformation.GetLatestJewettMarkerOrDefault(), settings.AbrTraceLabels, settings.AbrTraceStyles);
            _highlightedAbrTraceNumber = null;
            // Focus goes to the first key in the dictionary's enumeration, or null when there are
            // no traces.
            _focusedAbrTraceNumber = _uiAbrTraces?.Keys.Cast<int?>().FirstOrDefault();
            // Loading a test does not count as an edit.
            IsDataChanged = false;

            AbrTestEntity = abrTestInformation;
            OnPropertyChanged(nameof(PatientTypes));
            OnPropertyChanged(nameof(SelectedNormAreaPatientType));
            OnPropertyChanged(nameof(SelectedNormAreaSet));
            OnPropertyChanged(nameof(ScalingFactor));
            // Assigns the option to itself only to raise the sort flag notifications.
            AbrTraceSortOption = _abrTraceSortOption;
            OnPropertyChanged(nameof(IsNormAreaWave1Selected));
            OnPropertyChanged(nameof(IsNormAreaWave3Selected));
            OnPropertyChanged(nameof(IsNormAreaWave5Selected));
            OnPropertyChanged(nameof(FocusedAbrTraceNumber));
            // Must follow the assignment of AbrTestEntity, because RefreshTraces draws nothing
            // without a test.
            RefreshTraces();
            DockLayoutData = _dockLayoutService.GetLayout(TestTypeCode);
        }

        /// <summary>
        /// Builds the chart series of the traces for the current sort option, scaling and norm
        /// areas, as the printed ABR report does, and hands them to the views.
        /// </summary>
        private void RefreshTraces()
        {
            var testInformation = AbrTestEntity;
            var uiAbrTraces = _uiAbrTraces;
            // With no test or no traces nothing is drawn, but UiAbrTraces is still published,
            // possibly as null.
            if (testInformation == null || uiAbrTraces == null)
            {
                UiAbrTraces = uiAbrTraces;
                return;
            }

            int scalingFactor = ScalingFactor ?? 300;
            // The longest raw trace length, or 0 when there are no traces or none has data. It is
            // passed as the length for the weighted traces.
            int longestTrace = uiAbrTraces.Values.Select(trace => trace.AbrTraceRawData?.Length ?? 0).DefaultIfEmpty(0).Max();
            // Weighted traces are built whatever the sort option is, because UiWeightedAbrTraces,
            // custom views and weighted norm areas use them.
            var weightedTraces = _uiAbrTraceDataCreationService.CreateWeightedAverageAbrTraceData(testInformation, uiAbrTraces.Values, longestTrace, true);

            // Default bounds. The chart services may move the X bounds through ref, while the Y
            // range stays 0 to 100.
            int axisYMax = 100;
            int axisXMin = -24;
            int axisXMax = 256;
            // The customized options reuse the same methods with the flag set to true. Any option
            // not listed falls to the chronological layout.
            switch (AbrTraceSortOption)
            {
                case AbrTraceSortOption.ByStimulusLevel:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOrderedByStimulusLevel(testInformation, uiAbrTraces, false, scalingFactor, false, axisYMax, ref axisXMin, ref axisXMax);
                    break;

                case AbrTraceSortOption.Overlapped:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOverlappedAndOrderedByStimulusLevel(testInformation, uiAbrTraces, scalingFactor, false, axisYMax, ref axisXMin, ref axisXMax);
                    break;

                case AbrTraceSortOption.WeightedAverage:
                    _abrChartDataProviderService.InjectAbrWeightedTraceSeriesByStimulusLevel(testInformation, weightedTraces, false, scalingFactor, axisYMax, ref axisXMin, ref axisXMax);
                    break;

                case AbrTraceSortOption.CustomizedAbrTraces:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOrderedByStimulusLevel(testInformation, uiAbrTraces, true, scalingFactor, false, axisYMax, ref axisXMin, ref axisXMax);
                    break;

                case AbrTraceSortOption.CustomizedWeightedAverageTraces:
                    _abrChartDataProviderService.InjectAbrWeightedTraceSeriesByStimulusLevel(testInformation, weightedTraces, true, scalingFactor, axisYMax, ref axisXMin, ref axisXMax);
                    break;

                default:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOrderedChronologically(testInformation, uiAbrTraces, scalingFactor, false, axisYMax, ref axisXMin, ref axisXMax);
                    break;
            }

            // Widens the left margin by two units, so the default -24 becomes -26.
            axisXMin -= 2;
            // Norm areas go onto the weighted traces for weighted options and onto the raw traces
            // otherwise. The wave check is passed as a method so the service can ask for each
            // wave.
            _normAreaInjectionService.InjectNormAreaSet(SelectedNormAreaSet, IsWeightedSortOption(AbrTraceSortOption) ? weightedTraces?.Values : uiAbrTraces.Values,
                testInformation, AbrTraceSortOption, IsNormAreaWaveSelected);

            AxisXMin = axisXMin;
            AxisXMax = axisXMax;
            AxisYMin = 0;
            AxisYMax = axisYMax;
            // The scale bar sits one unit inside the right end of the axis, at 255 with the
            // default bound of 256.
            ScalingDataSeries = _abrChartDataProviderService.CreateScalingSeries(axisXMax - 1, scalingFactor);
            UiDetailData = _abrDetailDataProviderService.Get(testInformation, uiAbrTraces);
            UiWeightedAbrTraces = weightedTraces;
            UiAbrTraces = uiAbrTraces;
            // Notified last, so that EcgInfo reads the traces just published.
            OnPropertyChanged(nameof(EcgInfo));
        }

        private void MarkChangedAndRefresh()
        {
            // The flag is set before the refresh, so views redrawing on the refresh already see
            // the data as changed.
            IsDataChanged = true;
            RefreshTraces();
        }

        /// <summary>
        /// Moves to the next step above or below the current value, with null counted as 300. From
        /// 300, up gives 500 and down gives 200. A value of 250, which is not a step, gives 300 up
        /// and 200 down. At 5000 up, or 50 down, the fallback equals the current value, so nothing
        /// happens.
        /// </summary>
        private void StepScalingFactor(int direction)
        {
            int current = ScalingFactor ?? 300;
            int next = direction > 0
                ? ScalingSteps.Where(step => step > current).DefaultIfEmpty(ScalingSteps.Last()).First()
                : ScalingSteps.Where(step => step < current).DefaultIfEmpty(ScalingSteps.First()).Last();
            // At either end of the steps there is no change, so nothing is marked or redrawn.
            if (next == current)
            {
                return;
            }

            ScalingFactor = next;
            MarkChangedAndRefresh();
        }

        private void ToggleNormAreaWave(object waveNumber)
        {
            // CanExecute has limited the parameter to 1, 3 or 5, so the index is never -1.
            int index = Array.IndexOf(NormAreaWaveNumbers, (int)waveNumber);
            _isNormAreaWaveSelected[index] = !_isNormAreaWaveSelected[index];
            // The name is built from the wave number: wave 3 gives IsNormAreaWave3Selected, which
            // matches the property names.
            OnPropertyChanged("IsNormAreaWave" + waveNumber + "Selected");
            MarkChangedAndRefresh();
        }

        private void ChangeAbrTraceSorting(AbrTraceSortOption sortOption)
        {
            // Choosing the current option again is neither an edit nor a redraw.
            if (sortOption == AbrTraceSortOption)
            {
                return;
            }

            AbrTraceSortOption = sortOption;
            MarkChangedAndRefresh();
        }

        /// <summary>
        /// Shows the norm areas of the chosen patient type among those for the test's transducer
        /// and stimulus.
        /// </summary>
        private void ChangeNormArea(object patientType)
        {
            var selectedPatientType = (NameValueObject<string, NormAreaPatientType>)patientType;
            // A test with no stimulus type is treated as a click stimulus.
            var stimulusType = (AbrStimulusType)(AbrTestEntity.StimulusType ?? (int)AbrStimulusType.Click);
            var normAreaSet = _normAreaService.GetNormAreas(AbrTestEntity.TransducerTypeList, stimulusType)?.FirstOrDefault(set => set.PatientType == selectedPatientType.Value);
            // The chosen patient type is kept even when no set exists for it; the chart then keeps
            // the previous set.
            SelectedNormAreaPatientType = selectedPatientType;
            // Compares references, so choosing the set already shown marks nothing as changed.
            if (normAreaSet == null || normAreaSet == SelectedNormAreaSet)
            {
                return;
            }

            SelectedNormAreaSet = normAreaSet;
            MarkChangedAndRefresh();
        }

        /// <summary>
        /// Before the user moves a trace, the drawn positions become the saved ones and the chart
        /// switches to the customized form of its sorting.
        /// </summary>
        private void CreateNewCustomView()
        {
            // An already customized view is left as it is.
            if (AbrTraceSortOption == AbrTraceSortOption.CustomizedAbrTraces || AbrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
            {
                return;
            }

            // Saved positions are copied from the automatic ones of the traces currently drawn,
            // whether weighted or raw.
            var traces = IsWeightedSortOption(AbrTraceSortOption) ? UiWeightedAbrTraces : UiAbrTraces;
            foreach (var trace in traces?.Values ?? Enumerable.Empty<UiAbrTrace>())
            {
                trace.YPositionSaved = trace.YPositionAutomaticCalculation;
            }

            AbrTraceSortOption = IsWeightedSortOption(AbrTraceSortOption) ? AbrTraceSortOption.CustomizedWeightedAverageTraces : AbrTraceSortOption.CustomizedAbrTraces;
            // This only marks the data changed and runs no refresh.
            IsDataChanged = true;
        }

        /// <summary>
        /// Keeps the positions the user dragged the traces to.
        /// </summary>
        private void MoveAbrTraces()
        {
            // Both dictionaries are walked because a drag may have moved raw or weighted traces. A
            // non-null temporary position marks a dragged trace and is cleared once it has been
            // saved.
            foreach (var trace in (UiAbrTraces?.Values ?? Enumerable.Empty<UiAbrTrace>()).Concat(UiWeightedAbrTraces?.Values ?? Enumerable.Empty<UiAbrTrace>()))
            {
                if (trace.YPositionTemporary != null)
                {
                    trace.YPositionSaved = trace.YPositionTemporary;
                    trace.YPositionTemporary = null;
                }
            }

            MarkChangedAndRefresh();
        }

        private void EditFocusedTrace(Action<UiAbrTrace> edit)
        {
            // Commands reach this only when their CanExecute found a focused trace.
            edit(FocusedTrace);
            MarkChangedAndRefresh();
        }

        /// <summary>
        /// Takes over the markers the user moved on a trace: their chart points become marker
        /// times, and in the global marker mode the other traces take the same times with their
        /// own states.
        /// </summary>
        private void SetJewetts(object parameter)
        {
            var (traceNumber, markerIndices, markerStates, otherStates) = (Tuple<int, int[], JewettMarkerState[], Dictionary<int, JewettMarkerState[]>>)parameter;
            if (UiAbrTraces == null || !UiAbrTraces.TryGetValue(traceNumber, out var trace))
            {
                return;
            }

            // A negative index stands for an unset marker and becomes time 0. Other indices are
            // converted to times relative to the trace's PlotStart.
            var markerTimes = markerIndices.Select(index => index < 0 ? 0 : AbrQuickTestHelper.ConvertSeriesIndexToJewettMsSafely(index, trace.PlotStart)).ToArray();
            trace.AbrTraceJewetts = markerTimes;
            // The states array is stored as given, not copied.
            trace.AbrTraceJewettValidFlags = markerStates;
            // A null dictionary changes only this trace. Unknown trace numbers are skipped, and
            // each other trace gets its own copy of the times so a later edit of one leaves the
            // others as they are.
            foreach (var other in otherStates ?? new Dictionary<int, JewettMarkerState[]>())
            {
                if (UiAbrTraces.TryGetValue(other.Key, out var otherTrace))
                {
                    otherTrace.AbrTraceJewetts = (int[])markerTimes.Clone();
                    otherTrace.AbrTraceJewettValidFlags = other.Value;
                }
            }

            MarkChangedAndRefresh();
        }

        /// <summary>
        /// A shown marker is switched off, any other one on.
        /// </summary>
        private void ToggleJewett(object parameter)
        {
            var (traceNumber, markerNumber) = (Tuple<int, int>)parameter;
            // Unknown traces, traces without states, and marker numbers outside the states array
            // are ignored.
            if (UiAbrTraces == null || !UiAbrTraces.TryGetValue(traceNumber, out var trace) ||
                trace.AbrTraceJewettValidFlags == null || markerNumber < 0 || markerNumber >= trace.AbrTraceJewettValidFlags.Length)
            {
                return;
            }

            var state = trace.AbrTraceJewettValidFlags[markerNumber];
            // Both the user-set and the instrument-set active states become Inactive, and every
            // other state becomes Active. A marker set by the instrument, switched off and then on
            // again, therefore returns as Active.
            trace.AbrTraceJewettValidFlags[markerNumber] = state == JewettMarkerState.Active || state == JewettMarkerState.ActiveAutoSetByInstrument
                ? JewettMarkerState.Inactive
                : JewettMarkerState.Active;
            MarkChangedAndRefresh();
        }
    }
}
