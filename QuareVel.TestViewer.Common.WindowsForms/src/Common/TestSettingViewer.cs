/*
 * Shows the stored settings of one audiology test as a read-only vertical property grid. Setting a
 * view model subscribes to its PropertyChanged event, and each change of its TestEntity property
 * flows through OnViewModelChanged. That method picks the ApplyTestInformation overload that
 * matches the entity's runtime type. Each overload adds a parameter category row to the grid,
 * fills it through small Add… helpers that turn raw values into captioned editor rows, and hides
 * the category if nothing was added. The grid is refitted whenever its size changes or new rows
 * have been added, and Dispose unhooks both event subscriptions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Audio;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Screen;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Match;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Sun;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.Extensions;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Assr;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.TeoaeDiagnostic;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Viewers;
using static QuareVel.TestViewer.Common.WindowsForms.Common.Helpers.GlobalTestHelper;

namespace QuareVel.TestViewer.Common.WindowsForms.Common
{
    /// <summary>
    /// User control that implements ITestSettingsViewer; its grid is built in InitializeComponent
    /// and its rows are added only while a TestEntity change is being handled.
    /// </summary>
    public class TestSettingViewer : UserControl, ITestSettingsViewer
    {
        /// <summary>
        /// Used only to look up captions for Magic stimulus types; Dispose sets it to null, which
        /// is why its one use goes through a null-conditional call.
        /// </summary>
        private IProvideStaticResourcesService _staticResourceService;
        /// <summary>
        /// Passed to GetAssrSetting so that stored ASSR values can be converted before they are
        /// shown; Dispose clears it.
        /// </summary>
        private IConvertFlashToPcDataValueService _convertFlashToPcDataValueService;
        private readonly IProvideDetailTestNameService _detailTestNameService;
        /// <summary>
        /// Passed to the stimulus type and polarity name helpers so that raw ABR integers become
        /// display names.
        /// </summary>
        private readonly IProvideEnumFormatterService _enumFormatterService;

        /// <summary>
        /// Backing field for ViewModel; it must only be assigned through the setter so that
        /// PropertyChanged subscriptions stay balanced.
        /// </summary>
        private ITestViewerViewModel _viewModel;

        /// <summary>
        /// Makes Dispose run at most once, even when it is called again.
        /// </summary>
        private bool _isInstanceDisposed;

        private const int TransducerGracePeriod = 100;
        /// <summary>
        /// Pixel height given to every parameter category row created by AddParameterCategory.
        /// </summary>
        private const int CategoryRowHeight = 30;

        private IContainer components;
        /// <summary>
        /// The single child control; every category and editor row ends up in its Rows collection
        /// or under one of its category rows.
        /// </summary>
        private VGridControl _testSettingsGrid;

        /// <summary>
        /// Any view model that is assigned drives the grid through its PropertyChanged
        /// notifications.
        /// </summary>
        public ITestViewerViewModel ViewModel
        {
            get => _viewModel;
            // Unsubscribes from the previous view model before storing the new one, so a replaced
            // view model can no longer add rows; assigning null just detaches.
            set
            {
                if (_viewModel is not null)
                    _viewModel.PropertyChanged -= OnViewModelChanged;
                _viewModel = value;
                if (_viewModel is not null)
                    _viewModel.PropertyChanged += OnViewModelChanged;
            }
        }

        /// <summary>
        /// Shared constructor that builds the grid and checks the services the row helpers need;
        /// the public constructor chains to it.
        /// </summary>
        private TestSettingViewer(IConvertFlashToPcDataValueService convertFlashToPcDataValueService,
            IProvideDetailTestNameService detailTestNameService,
            IProvideEnumFormatterService enumFormatterService)
        {
            // Must run first, because it creates _testSettingsGrid, which the lines below
            // configure.
            InitializeComponent();
            _convertFlashToPcDataValueService = convertFlashToPcDataValueService ??
                                                throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));
            _detailTestNameService = detailTestNameService ?? throw new ArgumentNullException(nameof(detailTestNameService));
            _enumFormatterService = enumFormatterService ?? throw new ArgumentNullException(nameof(enumFormatterService));

            _testSettingsGrid.Dock = DockStyle.Fill;
            // Every resize of the grid calls BestFit, so column widths keep up with the control's
            // size.
            _testSettingsGrid.SizeChanged += OnSizeChanged;
        }

        /// <summary>
        /// Public entry point; InitializeComponent and the service checks have already run in the
        /// chained constructor by the time this body starts.
        /// </summary>
        public TestSettingViewer(ITestViewerViewModel testViewModel,
            IProvideStaticResourcesService staticResourceService,
            IConvertFlashToPcDataValueService convertFlashToPcDataValueService,
            IProvideDetailTestNameService detailTestNameService,
            IProvideEnumFormatterService enumFormatterService) : this(convertFlashToPcDataValueService, detailTestNameService, enumFormatterService)
        {
            // The view model is assigned through the ViewModel setter, which attaches the
            // PropertyChanged handler.
            _staticResourceService = staticResourceService ??
                                     throw new ArgumentNullException(nameof(staticResourceService));
            // Assigned last, so the services are in place before any PropertyChanged notification
            // can reach OnViewModelChanged.
            ViewModel = testViewModel ?? throw new ArgumentNullException(nameof(testViewModel));
        }

        #region Methods
        /// <summary>
        /// Detaches the grid resize handler and the view model handler, then drops the service
        /// references, so a disposed viewer no longer reacts to events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here and does not unhook handlers or call
            // base.Dispose a second time.
            if (_isInstanceDisposed)
                return;

            if (disposing)
            {
                if (_testSettingsGrid is not null)
                    _testSettingsGrid.SizeChanged -= OnSizeChanged;

                // Removing the handler here and then going through the setter with null is
                // harmless, because removing a handler that is no longer attached changes nothing.
                if (ViewModel is not null)
                    ViewModel.PropertyChanged -= OnViewModelChanged;
                ViewModel = null;
                _convertFlashToPcDataValueService = null;
                _staticResourceService = null;
                components?.Dispose();
            }
            base.Dispose(disposing);
            // Set only after base.Dispose has returned, so the guard above applies to later calls
            // only.
            _isInstanceDisposed = true;
        }


        /// <summary>
        /// Nothing needs starting: the grid is filled by view model notifications, so this reports
        /// success at once.
        /// </summary>
        public bool Start(object obj = null)
        {
            return true;
        }

        /// <summary>
        /// Nothing needs to pause; the method always reports success and ignores the token.
        /// </summary>
        public bool Suspend(CancellationToken cancellationToken = default)
        {
            return true;
        }

        /// <summary>
        /// Recomputes column widths to fit the current size; the null-conditional call guards
        /// against a missing grid.
        /// </summary>
        private void OnSizeChanged(object sender, EventArgs e)
        {
            _testSettingsGrid?.BestFit();
        }

        /// <summary>
        /// Rebuilds the grid contents from the view model's current TestEntity; notifications about
        /// any other property are ignored.
        /// </summary>
        private void OnViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications without a sender or event arguments can't name a property or a test,
            // so they are dropped.
            if (sender == null || e == null)
                return;

            // The property name is compared as an exact string, so a view model that raises the
            // notification under any other name never triggers a refresh.
            if (e.PropertyName == "TestEntity")
            {
                ITestInformation testInformation = null;
                if (sender is ITestViewerViewModel testViewerViewModel)
                    testInformation = testViewerViewModel.TestEntity;

                if (testInformation == null)
                    return;
                // Type pattern cases are checked from top to bottom and the first match wins; an
                // entity of an unlisted type gets no parameter category here, but it can still get
                // the preset name row below.
                switch (testInformation)
                {
                    case SunTestInformation sunTestInformation:
                        ApplyTestInformation(sunTestInformation);
                        break;
                    case MatchTestInformation matchTestInformation:
                        ApplyTestInformation(matchTestInformation);
                        break;
                    case MagicAudioTestInformation magicAudioTestInformation:
                        ApplyTestInformation(magicAudioTestInformation);
                        break;
                    case MagicScreenTestInformation magicScreenTestInformation:
                        ApplyTestInformation(magicScreenTestInformation);
                        break;
                    case AbrQuickTestInformation abrQuickTestInformation:
                        ApplyTestInformation(abrQuickTestInformation);
                        break;
                    case AssrTestInformation assrTestInformation:
                        ApplyTestInformation(assrTestInformation);
                        break;
                    case TeoaeQuickTestInformation teoaeQuickTestInformation:
                        ApplyTestInformation(teoaeQuickTestInformation);
                        break;
                    case TeoaeDiagnosticTestInformation teoaeDiagnosticTestInformation:
                        ApplyTestInformation(teoaeDiagnosticTestInformation);
                        break;
                    case DpoaeDiagnosticTestInformation dpoaeDiagnosticTestInformation:
                        ApplyTestInformation(dpoaeDiagnosticTestInformation);
                        break;
                    case DpoaeThresholdTestInformation dpoaeThresholdTestInformation:
                        ApplyTestInformation(dpoaeThresholdTestInformation);
                        break;
                }

                // The preset name gets its own category row, with the same caption, below the
                // test-specific category; an empty or null name adds no category at all.
                if (!string.IsNullOrEmpty(testInformation.TestName))
                {
                    var category = AddParameterCategory();
                    AddRowToParent("Preset Name", testInformation.TestName, category);
                }

                // Refits the columns after all new rows are in, because adding rows does not raise
                // the grid's SizeChanged handler.
                _testSettingsGrid?.BestFit();
            }
        }

        /// <summary>
        /// The SUN parameters are one mode row, shown only when LevelMode has a value.
        /// </summary>
        public void ApplyTestInformation(SunTestInformation testInformation)
        {
            if (testInformation is null)
                return;
            var paramCat = AddParameterCategory();
            AddSunMode(testInformation.LevelMode, paramCat);
            MakeCategoryInvisibleIfEmpty(paramCat);
        }

        /// <summary>
        /// Shows the Match mode, the adaptive level range and the masking noise switch.
        /// </summary>
        public void ApplyTestInformation(MatchTestInformation testInformation)
        {
            if (testInformation is null)
                return;
            var paramCat = AddParameterCategory();

            // A missing TestMode skips the mode row and the level range; the noise row below is
            // handled on its own.
            if (testInformation.TestMode != null)
            {
                // Only TestMode 0 counts as fixed; any other value, for example 1, is shown as
                // adaptive and adds the min/max level row.
                var isFixed = testInformation.TestMode == 0;
                AddMatchMode(isFixed, paramCat);
                if (!isFixed)
                    AddMatchMinMaxLevel(testInformation.AdaptiveMinLevel, testInformation.AdaptiveMaxLevel, paramCat);
            }

            // Added whatever TestMode is, but only when NoiseMode has a value.
            AddMatchNoiseMode(testInformation.NoiseMode, paramCat);
            MakeCategoryInvisibleIfEmpty(paramCat);
        }

        public void ApplyTestInformation(MagicScreenTestInformation testInformation)
        {
            if (testInformation is null)
                return;
            var paramCat = AddParameterCategory();
            AddMagicStimulusType(testInformation.BmStimulusType, paramCat);
            MakeCategoryInvisibleIfEmpty(paramCat);
        }

        public void ApplyTestInformation(MagicAudioTestInformation testInformation)
        {
            if (testInformation is null)
                return;
            var paramCat = AddParameterCategory();
            AddMagicStimulusType(testInformation.BmStimulusType, paramCat);
            MakeCategoryInvisibleIfEmpty(paramCat);
        }

        /// <summary>
        /// Builds the ABR quick category: stimulus type and polarity, then either the stimulus
        /// level or the click rate, then averages, option switches, noise and artifact threshold.
        /// </summary>
        public void ApplyTestInformation(AbrQuickTestInformation testInformation)
        {
            if (testInformation is null)
                return;

            var paramCat = AddParameterCategory();

            AddStimulusTypeOption(testInformation.StimulusType, paramCat);
            AddStimulusPolarityOption(testInformation.StimulusPolarity, paramCat);

            // The rate mode flag chooses between two rows: when it is on, only the rate mode level
            // is shown, otherwise the rate derived by GetInterStimulusLevel is shown under the
            // click rate caption.
            var rateModeEnabled = TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.RateMode);

            if (rateModeEnabled)
                AddStimulusLevelSetting(testInformation.RateModeLevel, paramCat);
            else
                AddInterStimulusIntervalOption(testInformation.GetInterStimulusLevel(), paramCat);

            AddMaxFramesPerTraceOption(testInformation.MaxFramesPerTrace, paramCat); // Repeats

            // The five option switch rows appear only when an Options value is present; without
            // one, none of these rows is added.
            if (testInformation.Options != null)
            {
                AddAutoStopSetting(TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.AutoStop), paramCat);
                AddAutoProceedSetting(TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.AutoProceed), paramCat);
                AddJitteretting(TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.Jitter), paramCat);
                AddMaskingLevel(TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.Masking), paramCat);

                // The rate mode switch is shown as its own enabled or disabled row, apart from the
                // level or rate row it selected above.
                AddEnableRowToParent(CybeVoResources.AbrOptionParameter_RateMode,
                    TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.RateMode),
                    paramCat);
            }

            // The noise stop value reuses the minimum noise row and its nanovolt unit; a null
            // value adds nothing.
            AddMinimumNoiseSetting(testInformation.NoiseStop, paramCat); // Noise
            // The threshold is appended with a microvolt suffix, e.g. 40 gives "40 µV"; a null
            // threshold adds no row.
            if (testInformation.RejectThreshold != null)
            {
                AddRowToParent(CybeVoResources.AbrOptionParameter_ArtifactThreshold,
                    $"{testInformation.RejectThreshold} µV",
                    paramCat);
            }

            MakeCategoryInvisibleIfEmpty(paramCat);
        }

        /// <summary>
        /// ASSR values come from a setting object built from the stored data with the value
        /// converter; if none can be built, the category stays empty and is hidden.
        /// </summary>
        public void ApplyTestInformation(AssrTestInformation testInformation)
        {
            if (testInformation is null)
                return;
            var paramCat = AddParameterCategory();
            var assrSetting = testInformation.GetAssrSetting(_convertFlashToPcDataValueService);
            if (assrSetting != null)
            {
                // These values are cast to int, so inside these three helpers the null guards
                // never skip a row for this caller.
                AddAssrAverageSetting((int)assrSetting.Timeout, paramCat);
                AddMinimumNoiseSetting(assrSetting.MinimumNoise, paramCat);
                AddStimBandwidthSetting((int)assrSetting.AdaptiveMode, paramCat);
            }

            MakeCategoryInvisibleIfEmpty(paramCat);
        }

        /// <summary>
        /// The TEOAE quick category holds only the leak check row.
        /// </summary>
        public void ApplyTestInformation(TeoaeQuickTestInformation testInformation)
        {
            if (testInformation is null)
                return;

            var paramCat = AddParameterCategory();
            AddLeakCheckStatus(testInformation.LeakCheckStatus, paramCat);
            MakeCategoryInvisibleIfEmpty(paramCat);
        }

        /// <summary>
        /// The overall pass criterion row is always added, even when the text for it is empty; the
        /// leak check row follows.
        /// </summary>
        public void ApplyTestInformation(TeoaeDiagnosticTestInformation testInformation)
        {
            if (testInformation is null)
                return;
            var paramCat = AddParameterCategory();
            AddRowToParent(CybeVoResources.Settings_Parameter_OverallPassCriterion, testInformation.GetOverallCriterionText(), paramCat);
            AddLeakCheckStatus(testInformation.LeakCheckStatus, paramCat);
            MakeCategoryInvisibleIfEmpty(paramCat);
        }

        /// <summary>
        /// Builds the DPOAE diagnostic category, where the mode value chooses which rows appear;
        /// the rows shared by both branches come between the branch-specific ones, in the order set
        /// by the calls below.
        /// </summary>
        public void ApplyTestInformation(DpoaeDiagnosticTestInformation testInformation)
        {
            if (testInformation is null)
                return;
            var paramCat = AddParameterCategory();
            // A missing mode counts as 0 through GetValueOrDefault, so only a stored value of 4
            // selects the compliance rows.
            var complianceMode = testInformation.DpDiagnosticMode.GetValueOrDefault() == 4;

            // With compliance mode on, the order is: overall pass criterion, single SNR, as fast
            // as possible, multichannel, FMDPOAE, leak check, calibration retries, calibration
            // result. Without it: single SNR, time mode rows, multichannel, FMDPOAE, leak check,
            // calibration result, LdpMin.
            if (complianceMode)
                AddOverallPassCriterion(testInformation.DpOverallCriterion, testInformation.NumberOfFrequencies, paramCat);
            AddSingleSnrCriterion(testInformation.DpSingleCriterion, paramCat);
            if (!complianceMode)
                AddMeasurementTimeModeTo(testInformation, paramCat);

            if (complianceMode)
                AddEnableRowToParent(CybeVoResources.Settings_Parameter_AsFastAsPossible, testInformation.IsAsFastAsPossibleTest(), paramCat);

            AddMultiChannelStatus(testInformation.IsMultiFrequencyDpoae(), paramCat);
            AddFmdpoaeStatus(testInformation.IsDpoaeFrequencyModulated(), paramCat);

            AddLeakCheckStatus(testInformation.LeakCheckStatus, paramCat);

            if (complianceMode)
                AddCalibrationBound(testInformation.Recalibrations, paramCat);
            AddCalibrationResult(testInformation.CalibrationResult, paramCat);

            if (!complianceMode)
                AddLdpMin(testInformation.LdpMin, paramCat);

            // The parsed settings carry the pressure; a value of 0 adds no row, and for example
            // -200 adds "Pressurized OAE" with "-200 daPa".
            var dpdiagSettingsParsed = testInformation.GetSettingsParsed();
            if (dpdiagSettingsParsed.pressure != 0)
                AddRowToParent("Pressurized OAE", $"{dpdiagSettingsParsed.pressure} daPa", paramCat);

            MakeCategoryInvisibleIfEmpty(paramCat);
        }

        /// <summary>
        /// The DPOAE threshold category has four rows in a fixed order: multichannel, FMDPOAE, leak
        /// check and calibration result; the calibration row can be left out.
        /// </summary>
        public void ApplyTestInformation(DpoaeThresholdTestInformation testInformation)
        {
            if (testInformation is null)
                return;

            var paramCat = AddParameterCategory();

            AddMultiChannelStatus(testInformation.IsMultiFrequencyDpoae(), paramCat);
            AddFmdpoaeStatus(testInformation.IsDpoaeFrequencyModulated(), paramCat);
            AddLeakCheckStatus(testInformation.LeakCheckStatus, paramCat);
            AddCalibrationResult(testInformation.CalibrationResult, paramCat);

            MakeCategoryInvisibleIfEmpty(paramCat);
        }

        /// <summary>
        /// Shows the ASSR timeout under the averages caption, with the seconds unit; a null value
        /// adds no row.
        /// </summary>
        private static void AddAssrAverageSetting(int? average, BaseRow parentRow)
        {
            if (average == null)
                return;

            AddRowToParent(CybeVoResources.AssrOptionParameter_Averages,
                average.FormatUnit(CybeVoResources.Common_sec), parentRow);
        }

        /// <summary>
        /// Shared by ABR and ASSR; the value is formatted with the nanovolt unit, and null adds no
        /// row.
        /// </summary>
        private static void AddMinimumNoiseSetting(int? minimumNoise, BaseRow parentRow)
        {
            if (minimumNoise == null)
                return;
            AddRowToParent(CybeVoResources.Settings_Parameter_MinimumNoise,
                minimumNoise.FormatUnit(CybeVoResources.Common_nv), parentRow);
        }

        /// <summary>
        /// Maps two bits of the adaptive mode value to a bandwidth caption; the row is added for
        /// every value that is not null.
        /// </summary>
        private static void AddStimBandwidthSetting(int? mode, BaseRow parentRow)
        {
            if (mode == null)
                return;
            var text = CybeVoResources.Common_half_octave;
            // Masking with 6 keeps only bits 1 and 2: mode 3 gives 2, which is octave; mode 5
            // gives 4, which is two octaves; mode 6 gives 6, which matches no case and keeps the
            // half octave default.
            switch (mode & 6)
            {
                case 0:
                    text = CybeVoResources.Common_half_octave;
                    break;

                case 2:
                    text = CybeVoResources.Common_octave;
                    break;

                case 4:
                    text = CybeVoResources.Common_2_octaves;
                    break;
            }

            AddRowToParent(CybeVoResources.Settings_Parameter_Bandwidth, text, parentRow);
        }

        /// <summary>
        /// This helper and the three after it map one ABR option flag to an enabled or disabled
        /// row; each always adds a row.
        /// </summary>
        private static void AddAutoStopSetting(bool autoStop, BaseRow parentRow)
        {
            AddEnableRowToParent(CybeVoResources.AbrOptionParameter_AutoStop, autoStop, parentRow);
        }

        private static void AddAutoProceedSetting(bool autoProceed, BaseRow parentRow)
        {
            AddEnableRowToParent(CybeVoResources.AbrOptionParameter_AutoProceed, autoProceed, parentRow);
        }

        private static void AddJitteretting(bool jitter, BaseRow parentRow)
        {
            AddEnableRowToParent(CybeVoResources.AbrOptionParameter_Jitter, jitter, parentRow);
        }

        private static void AddMaskingLevel(bool maskingEnabled, BaseRow parentRow)
        {
            AddEnableRowToParent(CybeVoResources.AbrOptionParameter_Masking, maskingEnabled, parentRow);
        }

        /// <summary>
        /// Uses the enum formatter to turn the raw type number into a display name; null adds no
        /// row.
        /// </summary>
        private void AddStimulusTypeOption(int? stimulusType, BaseRow parentRow)
        {
            if (stimulusType == null)
                return;
            AddRowToParent(CybeVoResources.AbrOptionParameter_StimulusType, stimulusType.GetStimulusTypeName(_enumFormatterService), parentRow);
        }

        private void AddStimulusPolarityOption(int? stimulusPolarity, BaseRow parentRow)
        {
            if (stimulusPolarity == null)
                return;
            AddRowToParent(CybeVoResources.AbrOptionParameter_StimulusPolarity, stimulusPolarity.GetStimulusPolarityName(_enumFormatterService), parentRow);
        }

        /// <summary>
        /// The value is shown under the click rate caption, even though its source is the
        /// inter-stimulus getter.
        /// </summary>
        private void AddInterStimulusIntervalOption(float? interStimulusInterval, BaseRow parentRow)
        {
            if (interStimulusInterval == null)
                return;
            // N1 gives one decimal place with the current culture's separator, e.g. 37.14 becomes
            // "37.1 Hz".
            AddRowToParent(CybeVoResources.AbrOptionParameter_ClickRate, $"{interStimulusInterval:N1} Hz", parentRow);
        }

        /// <summary>
        /// The frame limit is shown under the averages caption as a plain number, with no unit.
        /// </summary>
        private void AddMaxFramesPerTraceOption(int? maxFramesPerTrace, BaseRow parentRow)
        {
            if (maxFramesPerTrace == null)
                return;
            AddRowToParent(CybeVoResources.AbrOptionParameter_Averages, $"{maxFramesPerTrace}", parentRow);
        }

        /// <summary>
        /// Fills the value into the dB nHL format string from the path viewer resources; null adds
        /// no row.
        /// </summary>
        private void AddStimulusLevelSetting(int? stimulusLevel, BaseRow parentRow)
        {
            if (stimulusLevel == null)
                return;
            AddRowToParent(CybeVoResources.Common_Level, string.Format(PathViewerResources.AbrQuickViewer_DbValueNhl, stimulusLevel), parentRow);
        }

        /// <summary>
        /// A null mode adds no row.
        /// </summary>
        private static void AddSunMode(SunLevelMode? levelMode, BaseRow parentRow)
        {
            if (levelMode == null)
                return;
            // Adaptive shows the adaptive caption, and any other mode shows the predefined
            // caption.
            var text = levelMode == SunLevelMode.Adaptive
                ? CybeVoResources.Common_Adaptive
                : CybeVoResources.Common_Predefined;
            AddRowToParent(CybeVoResources.Settings_Parameter_Mode, text, parentRow);
        }

        /// <summary>
        /// Shared by both Magic test types; the row appears only when the static resource service
        /// has a caption for the stimulus value.
        /// </summary>
        private void AddMagicStimulusType(int? stimulusType, BaseRow parentRow)
        {
            if (stimulusType == null)
                return;
            // The int is cast to the nullable MagicStimulusType before the lookup; a failed
            // lookup, or a null service after disposal, adds no row.
            if (_staticResourceService?.TryGet((MagicStimulusType?)stimulusType, out string stimulus) == true)
                AddRowToParent(CybeVoResources.MagicParameter_StimulusType, stimulus, parentRow);
        }

        /// <summary>
        /// Shows how many frequencies must pass out of the total, e.g. 6 frequencies with criterion
        /// 2 give "4/6"; if either value is null the row is still added, with empty text.
        /// </summary>
        private static void AddOverallPassCriterion(int? dpOverallCriterion, int? numberOfFrequencies, BaseRow parentRow)
        {
            var text = dpOverallCriterion == null || numberOfFrequencies == null
                ? string.Empty
                : $"{numberOfFrequencies - dpOverallCriterion}/{numberOfFrequencies}";
            AddRowToParent(CybeVoResources.Settings_Parameter_OverallPassCriterion, text, parentRow);
        }

        /// <summary>
        /// Turns the stored criterion code into a dB threshold, and always adds a row.
        /// </summary>
        private static void AddSingleSnrCriterion(int? singleSnrCriterion, BaseRow parentRow)
        {
            // Code 1 gives 9 dB and code 2 gives 6 dB; null and every other code fall back to 12
            // dB.
            var val = singleSnrCriterion switch
            {
                1 => 9,
                2 => 6,
                _ => 12
            };
            var text = val.FormatUnit(CybeVoResources.Common_db);
            AddRowToParent(CybeVoResources.Settings_Parameter_SingleSnrCriterion, text, parentRow);
        }

        /// <summary>
        /// Adds the time mode row, then, for a preconfigured time, one combined min/max time row.
        /// </summary>
        private static void AddMeasurementTimeModeTo(DpoaeThresholdTestInformation testInformation, BaseRow parentRow)
        {
            var measurementTimeMode = testInformation.IsPreconfiguredTestTime() ? CybeVoResources.Common_Manual :
                CybeVoResources.Common_Adaptive;

            AddRowToParent(CybeVoResources.Settings_Parameter_TimeMode, measurementTimeMode, parentRow);
            // The combined row needs at least one of the two times; a missing one is shown as
            // empty text through the fallback argument of FormatUnit.
            if (testInformation.IsPreconfiguredTestTime())
                if (testInformation.MinMeasurementTime != null || testInformation.MaxMeasurementTime != null)
                {
                    var constantMeasurementTimes = CreateMultiEditorRow(CybeVoResources.Settings_Parameter_MinMeasurementTime,
                        testInformation.MinMeasurementTime.FormatUnit(CybeVoResources.Common_sec, string.Empty),
                        CybeVoResources.Settings_Parameter_MaxMeasurementTime,
                        testInformation.MaxMeasurementTime.FormatUnit(CybeVoResources.Common_sec, string.Empty));
                    AddRowToParent(constantMeasurementTimes, parentRow);
                }
        }

        /// <summary>
        /// This helper and the next always add a row, because a bool always maps to enabled or
        /// disabled.
        /// </summary>
        private static void AddFmdpoaeStatus(bool fmdpoaeStatus, BaseRow parentRow)
        {
            AddEnableRowToParent(CybeVoResources.Common_Fmdpoae, fmdpoaeStatus, parentRow);
        }

        private static void AddMultiChannelStatus(bool multiChannel, BaseRow parentRow)
        {
            AddEnableRowToParent(CybeVoResources.Settings_Parameter_Multichannel, multiChannel, parentRow);
        }

        /// <summary>
        /// Goes through the int? overload, where null and 0 show as enabled, 1 as disabled, and any
        /// other value as empty text.
        /// </summary>
        private static void AddLeakCheckStatus(int? leakCheckStatus, BaseRow parentRow)
        {
            AddEnableRowToParent(CybeVoResources.Common_LeakCheck, leakCheckStatus, parentRow);
        }

        /// <summary>
        /// Only the two known calibration outcomes produce a row; any other value, null included,
        /// maps to empty text and is skipped.
        /// </summary>
        private static void AddCalibrationResult(int? calibrationResult, BaseRow parentRow)
        {
            var text = calibrationResult switch
            {
                (int)FlashDataValue.CalibrationOk => CybeVoResources.Common_Ok,
                (int)FlashDataValue.CalibrationSkipped => CybeVoResources.Common_Skipped,
                _ => string.Empty
            };
            if (!string.IsNullOrEmpty(text))
                AddRowToParent(CybeVoResources.Settings_Parameter_CalibrationResult, text, parentRow);
        }

        /// <summary>
        /// Always adds the retries row; a null count interpolates to empty text.
        /// </summary>
        private static void AddCalibrationBound(int? recalibrations, BaseRow parentRow)
        {
            AddRowToParent(CybeVoResources.Settings_Parameter_CalibrationRetries, $"{recalibrations}", parentRow);
        }

        /// <summary>
        /// Convert.ToString turns the boxed value into its text in the current culture; null adds
        /// no row.
        /// </summary>
        private static void AddLdpMin(int? ldpMin, BaseRow parentRow)
        {
            if (ldpMin != null)
                AddRowToParent(CybeVoResources.Settings_Parameter_LdpMin, Convert.ToString(ldpMin), parentRow);
        }

        /// <summary>
        /// Fixed mode shows the fixed caption and any other mode shows the adaptive caption, under
        /// the shared mode caption.
        /// </summary>
        private static void AddMatchMode(bool fixedMode, BaseRow parentRow)
        {
            var text = fixedMode ? CybeVoResources.Common_Fixed : CybeVoResources.Common_Adaptive;
            AddRowToParent(CybeVoResources.Settings_Parameter_Mode, text, parentRow);
        }

        /// <summary>
        /// The two levels share one row with two cells; if either level is null, the row is left
        /// out.
        /// </summary>
        private static void AddMatchMinMaxLevel(int? minLevel, int? maxLevel, BaseRow parentRow)
        {
            if (minLevel != null && maxLevel != null)
            {
                var items = CreateMultiEditorRow(CybeVoResources.Settings_Parameter_AdaptiveMinLevel,
                    minLevel.FormatUnit(CybeVoResources.Common_DbSpl),
                    CybeVoResources.Settings_Parameter_AdaptiveMaxLevel, maxLevel.FormatUnit(CybeVoResources.Common_DbSpl));
                AddRowToParent(items, parentRow);
            }
        }

        /// <summary>
        /// Unlike the int? enable overload, here 0 means disabled and every other value means
        /// enabled; null adds no row.
        /// </summary>
        private void AddMatchNoiseMode(short? noiseMode, BaseRow parentRow)
        {
            if (noiseMode != null)
                AddEnableRowToParent(
                    CybeVoResources.Settings_Parameter_MaskingNoise, noiseMode != 0, parentRow);
        }

        /// <summary>
        /// Base of every row insertion: a null row, a null parent or a parent without a child
        /// collection makes the call do nothing.
        /// </summary>
        private static void AddRowToParent(BaseRow row, BaseRow parentRow)
        {
            if (parentRow?.ChildRows != null && row != null)
                parentRow.ChildRows.Add(row);
        }

        /// <summary>
        /// The editor row is always created, but it is dropped when the parent can't take it.
        /// </summary>
        private static void AddRowToParent(string caption, object content, BaseRow parentRow)
        {
            AddRowToParent(CreateEditorRow(caption, content), parentRow);
        }

        /// <summary>
        /// Adds a row at the top level of the grid instead of under a category; a null grid or null
        /// row does nothing.
        /// </summary>
        private static void AddRowToParent(BaseRow row, VGridControlBase parentGrid)
        {
            if (parentGrid?.Rows != null && row != null)
                parentGrid.Rows.Add(row);
        }

        /// <summary>
        /// Each call creates a new top-level category, so every ApplyTestInformation call and the
        /// preset name step get their own category.
        /// </summary>
        private CategoryRow AddParameterCategory()
        {
            var categoryRow = new CategoryRow(CybeVoResources.Settings_Parameter_Category) { Height = CategoryRowHeight };
            AddRowToParent(categoryRow, _testSettingsGrid);

            return categoryRow;
        }

        /// <summary>
        /// Hides a category header that has no child rows, so a test without shown settings leaves
        /// no empty heading.
        /// </summary>
        private static void MakeCategoryInvisibleIfEmpty(CategoryRow categoryRow)
        {
            categoryRow.Visible = categoryRow.ChildRows.Count > 0;
        }


        /// <summary>
        /// Maps the stored flag: null or 0 become enabled, 1 becomes disabled, and any other value
        /// becomes null, which shows as empty text.
        /// </summary>
        private static void AddEnableRowToParent(string caption, int? enabled, BaseRow parentRow)
        {
            bool? check = enabled switch
            {
                null or 0 => true,
                1 => false,
                _ => null
            };
            AddEnableRowToParent(caption, check, parentRow);
        }

        /// <summary>
        /// true shows the enabled caption, false the disabled caption, and null shows empty text; a
        /// row is added in every case.
        /// </summary>
        private static void AddEnableRowToParent(string caption, bool? enabled, BaseRow parentRow)
        {
            string stringToShow = enabled.HasValue
                ? enabled.GetValueOrDefault()
                    ? CybeVoResources.Option_Enabled
                    : CybeVoResources.Option_Disabled
                : string.Empty;

            AddRowToParent(caption, stringToShow, parentRow);
        }

        /// <summary>
        /// Builds one grid row that holds two caption/value cells, used for min/max pairs.
        /// </summary>
        private static MultiEditorRow CreateMultiEditorRow(string caption1, object value1, string caption2, object value2)
        {
            var row = new MultiEditorRow();
            var properties = row.PropertiesCollection;

            var propItem1 = properties.Add();
            SetTexts(propItem1, caption1, value1);

            var propItem2 = properties.Add();
            SetTexts(propItem2, caption2, value2);

            return row;
        }

        /// <summary>
        /// The tooltip is optional; no caller in this class passes one.
        /// </summary>
        private static EditorRow CreateEditorRow(string caption, object text, string tooltip = null)
        {
            var row = new EditorRow();
            SetTexts(row.Properties, caption, text, tooltip);
            return row;
        }

        /// <summary>
        /// The tooltip is set only when one is given, so otherwise the property's existing tooltip
        /// stays as it is.
        /// </summary>
        private static void SetTexts(RowProperties properties, string caption, object val, string tooltip = null)
        {
            properties.Caption = caption;
            properties.Value = val;
            if (tooltip != null)
                properties.ToolTip = tooltip;
        }

        /// <summary>
        /// UseForeColor must be switched on, or the ForeColor set on the appearance has no effect.
        /// </summary>
        private static void SetForeColor(BaseRow row, Color foreColor)
        {
            row.Appearance.Options.UseForeColor = true;
            row.Appearance.ForeColor = foreColor;
        }

        /// <summary>
        /// Creates and configures the grid with editing turned off and one record view, sizes the
        /// control, and adds the grid as its only child between BeginInit and EndInit.
        /// </summary>
        private void InitializeComponent()
        {
            _testSettingsGrid = new VGridControl();
            ((ISupportInitialize)_testSettingsGrid).BeginInit();
            SuspendLayout();
            // 
            // _testSettingsGrid
            // 
            _testSettingsGrid.Dock = DockStyle.Fill;
            _testSettingsGrid.LayoutStyle = LayoutViewStyle.SingleRecordView;
            _testSettingsGrid.Location = new Point(0, 0);
            _testSettingsGrid.Name = "_testSettingsGrid";
            _testSettingsGrid.OptionsBehavior.Editable = false;
            _testSettingsGrid.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            _testSettingsGrid.Size = new Size(400, 280);
            _testSettingsGrid.TabIndex = 0;
            _testSettingsGrid.TreeButtonStyle = TreeButtonStyle.TreeView;
            // 
            // TestSettingViewer
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(_testSettingsGrid);
            Name = "TestSettingViewer";
            Size = new Size(400, 280);
            ((ISupportInitialize)_testSettingsGrid).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
