/*
 * Builds the display model for a test settings panel from the test record held by the base test
 * viewer. Initialize reads the test entity and the patient's date of birth. It fills three
 * sections: device data, a list of transducers, and test information specific to the test type. It
 * then publishes them as TestSettings, with TestSettingsProperties naming those three sections.
 * Transducer rows come from parallel per-transducer arrays, or from a single older-style probe
 * record, which replaces them when present. The test information path is chosen by runtime type:
 * each path fills common fields first, then type-specific fields through injected lookup services
 * that turn stored codes and settings into display text.
 */
namespace QuareVel.TestViewer.Common.Wpf.TestSettingsViewers.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using QuareVel.JALROVEX.Model.AudiologyTestInformation;
    using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
    using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;
    using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
    using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick;
    using QuareVel.JALROVEX.Model.Extensions.TransducerInformation;
    using QuareVel.JALROVEX.Model.TransducerInformation;
    using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
    using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;
    using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;
    using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;
    using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;
    using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Dpoae;
    using QuareVel.JALROVEX.Services.Contracts.TransducerManagement;
    using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
    using QuareVel.IoC.Contracts.Services;
    using QuareVel.TestViewer.Common.Wpf.Model;
    using QuareVel.TestViewer.Common.Wpf.Model.Tests;
    using QuareVel.TestViewer.Common.Wpf.Resources;
    using QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels;

    /// <summary>
    /// Represents the view model for the TestSettingsViewer.
    /// </summary>
    public class TestSettingsViewerViewModel : TestViewerViewModel
    {
        /// <summary>
        /// Lookup services used by Initialize and the Add helpers to turn raw codes, settings and
        /// transducer identifiers from the test record into display values. They are all readonly,
        /// so they are set once in the constructor and shared by every later call.
        /// </summary>
        private readonly IProvideTestInstrumentInformationService _testInstrumentInformationService;
        private readonly IProvideTransducerDetailInformationService _loadTransducerDetailInformation;
        private readonly IProvideDetailTestNameService _testDetailNameService;
        private readonly IProvideAgeGroupService _ageGroupProviderService;
        private readonly IProvideNormAreaAgeGroupService _normAreaAgeGroupProviderService;
        private readonly IProvideAbrStimulusTypeService _abrStimulusTypeProviderService;
        private readonly IProvideAbrStimulusPolarityService _abrStimulusPolarityProviderService;
        private readonly IProvideInterstimulusIntervalService _interstimulusIntervalService;
        private readonly IProvideLeakCheckOptionService _leakCheckOptionService;
        private readonly IProvideDpoaeOverallPassCriterionService _overallCriterionProviderService;
        private readonly IProvideSnrCriterionService _snrCriterionProviderService;
        private readonly IProvideDpoaeTestSettingDetailService _dpoaeTestSettingDetailProviderService;
        private readonly IProvideCalibrationResultStatusService _calibrationResultStatusService;
        private readonly IProvideAssrTestSettingService _assrTestSettingProviderService;
        private readonly IProvideAssrStimulusBandWidthService _assrStimulusBandWidthService;
        private readonly IProvideAssrPassCriterionOptionService _assrPassCriterionOptionService;

        /// <summary>
        /// Gets or sets the test settings information item model.
        /// </summary>
        public TestSettingsInformationItemModel TestSettings { get; set; }

        /// <summary>
        /// Gets or sets the observable collection of test settings information item model properties.
        /// </summary>
        public ObservableCollection<TestSettingsInformationItemModelProperties> TestSettingsProperties { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestSettingsViewerViewModel"/> class.
        /// </summary>
        /// <param name="typeResolverService">The type resolver service.</param>
        /// <param name="testInstrumentInformationService">The test instrument information service.</param>
        /// <param name="loadTransducerDetailInformation">The load transducer detail information.</param>
        /// <param name="testDetailNameService">The test detail name service.</param>
        /// <param name="ageGroupProviderService">The age group provider service.</param>
        /// <param name="normAreaAgeGroupProviderService">The norm area age group provider service.</param>
        /// <param name="abrStimulusTypeProviderService">The ABR stimulus type provider service.</param>
        /// <param name="abrStimulusPolarityProviderService">The ABR stimulus polarity provider service.</param>
        /// <param name="interstimulusIntervalService">The interstimulus interval service.</param>
        /// <param name="leakCheckOptionService">The leak check option service.</param>
        /// <param name="overallCriterionProviderService">The overall criterion provider service.</param>
        /// <param name="snrCriterionProviderService">The signal-to-noise ratio criterion provider service.</param>
        /// <param name="dpoaeTestSettingDetailProviderService">The DPOAE test setting detail provider service.</param>
        /// <param name="calibrationResultStatusService">The calibration result status service.</param>
        /// <param name="assrTestSettingProviderService">The ASSR test setting provider service.</param>
        /// <param name="assrStimulusBandWidthService">The ASSR stimulus band width service.</param>
        /// <param name="assrPassCriterionOptionService">The ASSR pass criterion option service.</param>
        public TestSettingsViewerViewModel(
            ITypeResolverService typeResolverService,
            IProvideTestInstrumentInformationService testInstrumentInformationService,
            IProvideTransducerDetailInformationService loadTransducerDetailInformation,
            IProvideDetailTestNameService testDetailNameService,
            IProvideAgeGroupService ageGroupProviderService,
            IProvideNormAreaAgeGroupService normAreaAgeGroupProviderService,
            IProvideAbrStimulusTypeService abrStimulusTypeProviderService,
            IProvideAbrStimulusPolarityService abrStimulusPolarityProviderService,
            IProvideInterstimulusIntervalService interstimulusIntervalService,
            IProvideLeakCheckOptionService leakCheckOptionService,
            IProvideDpoaeOverallPassCriterionService overallCriterionProviderService,
            IProvideSnrCriterionService snrCriterionProviderService,
            IProvideDpoaeTestSettingDetailService dpoaeTestSettingDetailProviderService,
            IProvideCalibrationResultStatusService calibrationResultStatusService,
            IProvideAssrTestSettingService assrTestSettingProviderService,
            IProvideAssrStimulusBandWidthService assrStimulusBandWidthService,
            IProvideAssrPassCriterionOptionService assrPassCriterionOptionService)
           : base(typeResolverService)
        {
            // Every injected service is checked here, so a missing dependency fails at
            // construction with ArgumentNullException instead of later inside Initialize.
            this._testInstrumentInformationService = testInstrumentInformationService ?? throw new ArgumentNullException(nameof(testInstrumentInformationService));
            this._loadTransducerDetailInformation = loadTransducerDetailInformation ?? throw new ArgumentNullException(nameof(loadTransducerDetailInformation));
            this._testDetailNameService = testDetailNameService ?? throw new ArgumentNullException(nameof(testDetailNameService));
            this._ageGroupProviderService = ageGroupProviderService ?? throw new ArgumentNullException(nameof(ageGroupProviderService));
            this._normAreaAgeGroupProviderService = normAreaAgeGroupProviderService ?? throw new ArgumentNullException("normAreaAgeGroupProviderService");
            this._abrStimulusTypeProviderService = abrStimulusTypeProviderService ?? throw new ArgumentNullException(nameof(abrStimulusTypeProviderService));
            this._abrStimulusPolarityProviderService = abrStimulusPolarityProviderService ?? throw new ArgumentNullException(nameof(abrStimulusPolarityProviderService));
            this._interstimulusIntervalService = interstimulusIntervalService ?? throw new ArgumentNullException(nameof(interstimulusIntervalService));
            this._leakCheckOptionService = leakCheckOptionService ?? throw new ArgumentNullException(nameof(leakCheckOptionService));
            this._overallCriterionProviderService = overallCriterionProviderService ?? throw new ArgumentNullException(nameof(overallCriterionProviderService));
            this._snrCriterionProviderService = snrCriterionProviderService ?? throw new ArgumentNullException(nameof(snrCriterionProviderService));
            this._dpoaeTestSettingDetailProviderService = dpoaeTestSettingDetailProviderService ?? throw new ArgumentNullException(nameof(dpoaeTestSettingDetailProviderService));
            this._calibrationResultStatusService = calibrationResultStatusService ?? throw new ArgumentNullException(nameof(calibrationResultStatusService));
            this._assrTestSettingProviderService = assrTestSettingProviderService ?? throw new ArgumentNullException(nameof(assrTestSettingProviderService));
            this._assrStimulusBandWidthService = assrStimulusBandWidthService ?? throw new ArgumentNullException(nameof(assrStimulusBandWidthService));
            this._assrPassCriterionOptionService = assrPassCriterionOptionService ?? throw new ArgumentNullException(nameof(assrPassCriterionOptionService));
        }

        /// <summary>
        /// Initializes this instance with the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Initialize(object parameter)
        {
            // Runs the base initialization before TestViewerContext and TestEntity are read below;
            // both are inherited members, not set by this class.
            base.Initialize(parameter);

            // The date of birth is optional, and so is the context itself; a null here changes how
            // the ABR age group is chosen further down.
            var patientDob = this.TestViewerContext?.PatientDoB;

            // A test entity that is not an AsagTestInformationBase leaves this null, and the
            // device section then holds only placeholder text.
            var asagTestInfo = this.TestEntity as AsagTestInformationBase;

            string? deviceType = null;
            if (asagTestInfo != null)
            {
                // Prefers the friendly device name and falls back to the device type name only
                // when the friendly name is null.
                deviceType = this._testInstrumentInformationService.GetDeviceFriendlyName(asagTestInfo)
                    ?? this._testInstrumentInformationService.GetDeviceTypeName(asagTestInfo);
            }

            // When asagTestInfo is null, the interpolations still produce strings: Serial becomes
            // just "#" and the two version fields become empty strings. For serial number 4711 the
            // text would be "#4711".
            var deviceInformationItemModel = new DeviceInformationItemModel
            {
                DeviceName = deviceType,
                Serial = $"#{asagTestInfo?.InstrumentSerialNumber}",
                FirmwareVersion = $"{asagTestInfo?.FirmwareVersion}",
                TestModuleVersion = $"{asagTestInfo?.Version}"
            };

            // Stays null when no transducer data qualifies, so the view receives no list at all
            // rather than an empty one.
            ObservableCollection<TransducerInformationItemModel>? transducerInformationItemModels = null;

            var transducerInformation = this.TestEntity as ITransducerInformation;
            // Transducer rows are only built when the entity exposes transducer information and
            // the type list has at least one entry.
            if (transducerInformation.HasTransducerInformation() && transducerInformation?.TransducerTypeList?.Any() == true)
            {
                // The type and serial arrays must have the same length. With 2 types and 2 serials
                // the rows are built. With 2 types and 1 serial, or with no serial array (null
                // length never equals an int), the list stays null.
                if (transducerInformation.TransducerTypeList.Length == transducerInformation!.TransducerSerialNumberList?.Length)
                {
                    transducerInformationItemModels = this.GetTransducerInformationItemModels(transducerInformation);
                }
            }

            // Probe information is checked after transducer information and replaces any list
            // built above. So for an entity implementing both interfaces, the old-style probe row
            // wins.
            if (this.TestEntity is IProbeInformation probeInformation && probeInformation.HasProbeInformation())
            {
                // A fresh collection is created before the probe row is built, so when the probe
                // has no type the result is an empty list, not null.
                transducerInformationItemModels = new ObservableCollection<TransducerInformationItemModel>();
                var transducerInformationItemModel = this.GetOldStyleAsagProbeInformationItemModel(probeInformation);
                if (transducerInformationItemModel != null)
                {
                    transducerInformationItemModels.Add(transducerInformationItemModel);
                }
            }

            // Casts the entity again for the type dispatch below. A null result falls through
            // every pattern match to the generic branch.
            var asagTestInformation = this.TestEntity as AsagTestInformationBase;
            TestInformationItemModel testInformationItemModel;

            // Each specific branch creates the matching item model, fills the shared fields
            // through AddCommonAsagTestInformation, then casts back to the concrete model for the
            // type-specific helper.
            if (asagTestInformation is TeoaeQuickTestInformation teQuickTestInformation)
            {
                testInformationItemModel = new TeoaeScreeningTestInformationItemModel();
                this.AddCommonAsagTestInformation(testInformationItemModel, teQuickTestInformation);
                this.AddTeoaeAsagTestInformation((TeoaeScreeningTestInformationItemModel)testInformationItemModel, teQuickTestInformation);
            }
            else if (asagTestInformation is DpoaeDiagnosticTestInformation dpoaeTestInformation)
            {
                testInformationItemModel = new DpoaeScreeningTestInformationItemModel();
                this.AddCommonAsagTestInformation(testInformationItemModel, dpoaeTestInformation);
                this.AddDpoaeAsagTestInformation((DpoaeScreeningTestInformationItemModel)testInformationItemModel, dpoaeTestInformation);
            }
            else if (asagTestInformation is AbrQuickTestInformation abrQuickTestInformation)
            {
                testInformationItemModel = new AbrScreeningTestInformationItemModel();
                this.AddCommonAsagTestInformation(testInformationItemModel, abrQuickTestInformation);
                // Only the ABR path needs the patient date of birth, which it uses to derive the
                // age group.
                this.AddAbrAsagTestInformation((AbrScreeningTestInformationItemModel)testInformationItemModel, abrQuickTestInformation, patientDob);
            }
            else if (asagTestInformation is AssrTestInformation assrTestEntity)
            {
                testInformationItemModel = new AssrScreeningTestInformationItemModel();
                this.AddCommonAsagTestInformation(testInformationItemModel, assrTestEntity);
                this.AddAssrAsagTestInformation((AssrScreeningTestInformationItemModel)testInformationItemModel, assrTestEntity);
            }
            else
            {
                // Unknown or non-ASAG entities still get a plain TestInformationItemModel, so
                // TestInformation is never null. Common fields are only filled when the entity is
                // an ASAG test.
                testInformationItemModel = new TestInformationItemModel();
                if (asagTestInformation != null)
                {
                    this.AddCommonAsagTestInformation(testInformationItemModel, asagTestInformation);
                }
            }

            // The names match the property names of TestSettingsInformationItemModel assigned
            // below. The third entry also carries the test type, read from the model just filled,
            // so the view can pick the layout for that test type.
            this.TestSettingsProperties = new ObservableCollection<TestSettingsInformationItemModelProperties>
            {
                new TestSettingsInformationItemModelProperties { Name = "DeviceInformation" },
                new TestSettingsInformationItemModelProperties { Name = "TransducerInformationList" },
                new TestSettingsInformationItemModelProperties { Name = "TestInformation", TestType = testInformationItemModel.TestType }
            };

            // Publishes the three sections built above as one object; this is the last step of
            // Initialize.
            this.TestSettings = new TestSettingsInformationItemModel
            {
                DeviceInformation = deviceInformationItemModel,
                TransducerInformationList = transducerInformationItemModels,
                TestInformation = testInformationItemModel,
            };
        }

        /// <summary>
        /// Turns the parallel per-transducer arrays into one row per entry of TransducerTypeList;
        /// index i in each array describes the same transducer.
        /// </summary>
        private ObservableCollection<TransducerInformationItemModel> GetTransducerInformationItemModels(ITransducerInformation transducerInformation)
        {
            var transducerInformationItemModels = new ObservableCollection<TransducerInformationItemModel>();
            // The loop length comes from the type list alone; every other array is read only when
            // it is long enough for index i.
            for (var i = 0; i < transducerInformation.TransducerTypeList.Length; i++)
            {
                // The stored numeric type is cast straight to ProbeType without a range check.
                var probeType = (ProbeType)transducerInformation.TransducerTypeList[i];
                long? serial = null;

                // A missing or shorter serial array leaves serial null, because comparing i with a
                // null length is false.
                if (i < transducerInformation.TransducerSerialNumberList?.Length)
                {
                    serial = transducerInformation.TransducerSerialNumberList[i];
                }

                // The calibration dates and the test counter follow the same rule: when the array
                // is null or shorter than i + 1, the value is null instead of an index error.
                var lastCalibration = i < (transducerInformation.TransducerLastServiceDateList?.Length ?? 0) ? transducerInformation.TransducerLastServiceDateList?.ElementAt(i) : null;
                var nextCalibration = i < (transducerInformation.TransducerNextServiceDateList?.Length ?? 0) ? transducerInformation.TransducerNextServiceDateList?.ElementAt(i) : null;
                var counter = i < (transducerInformation.TransducerTestCounterList?.Length ?? 0) ? transducerInformation.TransducerTestCounterList?.ElementAt(i) : null;

                // Both the generic type name and the label are looked up from the probe type
                // together with the serial, which may be null here.
                var genericTransducerType = this._loadTransducerDetailInformation.GetGenericTransducerTypeName(probeType, serial);
                var label = this._loadTransducerDetailInformation.GetTransducerLabel(probeType, serial);

                var transducerInformationItemModel = new TransducerInformationItemModel()
                {
                    GenericType = genericTransducerType,
                    Label = label,
                    Serial = serial.HasValue ? $"#{serial}" : null,
                    LastCalibration = lastCalibration,
                    NextCalibration = nextCalibration,
                    Counter = counter,
                };

                transducerInformationItemModels.Add(transducerInformationItemModel);
            }

            return transducerInformationItemModels;
        }

        /// <summary>
        /// Builds a single transducer row from the older single-probe fields. It returns null when
        /// no probe type is stored, because the type is required for the name and label lookups.
        /// </summary>
        private TransducerInformationItemModel? GetOldStyleAsagProbeInformationItemModel(IProbeInformation probeInformation)
        {
            if (!probeInformation.ProbeType.HasValue)
            {
                return null;
            }

            // The nullable stored type is unwrapped and cast to ProbeType without a range check.
            var probeType = (ProbeType)probeInformation.ProbeType.Value;

            var genericTransducerType = this._loadTransducerDetailInformation.GetGenericTransducerTypeName(probeType, probeInformation.ProbeSerialNumber);
            var label = this._loadTransducerDetailInformation.GetTransducerLabel(probeType, probeInformation.ProbeSerialNumber);

            var transducerInformationItemModel = new TransducerInformationItemModel()
            {
                GenericType = genericTransducerType,
                Label = label,
                Serial = probeInformation.ProbeSerialNumber.HasValue ? $"#{probeInformation.ProbeSerialNumber}" : string.Empty,
                LastCalibration = probeInformation.ProbeCalibrationDate,
                NextCalibration = probeInformation.ProbeNextCalibrationDate,
                Counter = probeInformation.ProbeCounter,
            };

            return transducerInformationItemModel;
        }

        private void AddTeoaeAsagTestInformation(
            TeoaeScreeningTestInformationItemModel teoaeTestInformationItemModel,
            TeoaeQuickTestInformation teQuickTestInformation)
        {
            // TEOAE quick tests add only the leak check text, resolved from the stored leak check
            // status.
            teoaeTestInformationItemModel.LeakCheck = this._leakCheckOptionService.GetLeakCheckTypeName(teQuickTestInformation.LeakCheckStatus);
        }

        /// <summary>
        /// Fills the DPOAE-specific fields. Some are shown for every DPOAE record, and the rest
        /// only when the record is a DPOAE quick record.
        /// </summary>
        private void AddDpoaeAsagTestInformation(
            DpoaeScreeningTestInformationItemModel dpoaeTestInformationItemModel,
            DpoaeDiagnosticTestInformation dpoaeTestInformation)
        {
            // Sets TestType again from the DPOAE record, after AddCommonTestInformation has
            // already set it from the same object.
            dpoaeTestInformationItemModel.TestType = dpoaeTestInformation.TestType;
            dpoaeTestInformationItemModel.LeakCheck = this._leakCheckOptionService.GetLeakCheckTypeName(dpoaeTestInformation.LeakCheckStatus);
            dpoaeTestInformationItemModel.SnrCriterion = this._snrCriterionProviderService.GetSnrCriterion(dpoaeTestInformation.DpSingleCriterion);
            // Multi-channel and frequency-modulated flags are both derived as display text from
            // the same Settings value.
            dpoaeTestInformationItemModel.IsMultiChannel = this._dpoaeTestSettingDetailProviderService.IsMultiChannelText(dpoaeTestInformation.Settings);
            dpoaeTestInformationItemModel.IsFmDpoae = this._dpoaeTestSettingDetailProviderService.IsFrequencyModulatedText(dpoaeTestInformation.Settings);
            dpoaeTestInformationItemModel.CalibrationStatus = this._calibrationResultStatusService.GetCalibrationResult(dpoaeTestInformation.CalibrationResult);
            // The quick variant is recognised by comparing the stored record type code with the
            // DPOAE quick record identifier.
            var isDpoaeQuick = dpoaeTestInformation.TestTypeCode == JALROVEX.Model.FlashData.FlashDataRecordIdentifier.DpoaeQuickRecord;
            dpoaeTestInformationItemModel.IsDpoaeQuick = isDpoaeQuick;

            // Overall pass criterion, the as-fast-as-possible text and the recalibration count are
            // only set for quick records; other DPOAE records leave them at their defaults.
            if (isDpoaeQuick)
            {
                // The overall pass criterion text depends on both the stored criterion and the
                // number of test frequencies.
                dpoaeTestInformationItemModel.OverallPassCriterion = this._overallCriterionProviderService.GetOverallPassCriterion(dpoaeTestInformation.DpOverallCriterion, dpoaeTestInformation.NumberOfFrequencies);
                dpoaeTestInformationItemModel.IsAsFastAsPossible = this._dpoaeTestSettingDetailProviderService.IsAsFastAsPossibleText(dpoaeTestInformation.Settings);
                dpoaeTestInformationItemModel.NumberOfRecalibrations = dpoaeTestInformation.Recalibrations;
            }
        }

        /// <summary>
        /// Fills the ABR-specific fields: click rate, age group, stimulus polarity and stimulus
        /// type.
        /// </summary>
        private void AddAbrAsagTestInformation(
            AbrScreeningTestInformationItemModel abrTestInformationItemModel,
            AbrQuickTestInformation abrQuickTestInformation,
            DateTime? patientDob)
        {
            // The click rate shown is the text derived from the stored interstimulus interval.
            abrTestInformationItemModel.ClickRate = this._interstimulusIntervalService.GetInterstimulusInterval(abrQuickTestInformation.InterStimulusInterval);

            // With a known date of birth, the age group is recomputed from the patient's age
            // rather than taken from the record.
            if (patientDob != null)
            {
                // Age is measured up to the test timestamp, or up to the record's Created time
                // when no timestamp is stored.
                var normAreaPatientType = this._normAreaAgeGroupProviderService.GetByTimeSpan(patientDob.Value, abrQuickTestInformation.TestTimeStamp ?? abrQuickTestInformation.Created);
                abrTestInformationItemModel.AgeGroupDescription = this._ageGroupProviderService.GetAgeGroupName(normAreaPatientType);
            }
            else
            {
                // Without a date of birth, the stored AgeGroup is used. Both null and 255 show the
                // undefined resource text; any other value is cast to NormAreaPatientType and
                // named.
                abrTestInformationItemModel.AgeGroupDescription = abrQuickTestInformation.AgeGroup == null || abrQuickTestInformation.AgeGroup == 255
                   ? StringResources.TestSettingsView_Undefined
                   : this._ageGroupProviderService.GetAgeGroupName((JALROVEX.Model.AudiologyTestInformation.Abr.NormArea.NormAreaPatientType)abrQuickTestInformation.AgeGroup);
            }

            // Polarity text is only set when the stored value maps to a declared
            // AbrStimulusPolarity member; otherwise the property keeps its default.
            if (abrQuickTestInformation.StimulusPolarity != null &&
                Enum.IsDefined(typeof(JALROVEX.Model.AudiologyTestInformation.Abr.AbrStimulusPolarity), abrQuickTestInformation.StimulusPolarity.Value))
            {
                abrTestInformationItemModel.AbrStimulusPolarity = this._abrStimulusPolarityProviderService.GetStimulusPolarityName((JALROVEX.Model.AudiologyTestInformation.Abr.AbrStimulusPolarity)abrQuickTestInformation.StimulusPolarity.Value);
            }

            // The same rule applies to the stimulus type: undeclared values leave AbrStimulusType
            // unset instead of naming an unknown enum value.
            if (abrQuickTestInformation.StimulusType != null &&
                Enum.IsDefined(typeof(JALROVEX.Model.AudiologyTestInformation.Abr.AbrStimulusType), abrQuickTestInformation.StimulusType.Value))
            {
                abrTestInformationItemModel.AbrStimulusType = this._abrStimulusTypeProviderService.GetStimulusTypeName((JALROVEX.Model.AudiologyTestInformation.Abr.AbrStimulusType)abrQuickTestInformation.StimulusType.Value);
            }
        }

        /// <summary>
        /// Fills the ASSR fields from a setting object resolved from the stored settings and
        /// firmware version. When no setting is found, all three fields show the not-applicable
        /// text.
        /// </summary>
        private void AddAssrAsagTestInformation(
            AssrScreeningTestInformationItemModel assrTestInformationItemModel,
            AssrTestInformation assrTestInformation)
        {
            var assrTestSetting = this._assrTestSettingProviderService.GetAssrSetting(assrTestInformation.Settings, assrTestInformation.FirmwareVersion);

            if (assrTestSetting != null)
            {
                // The stored timeout is divided by 60 and followed by the minutes abbreviation;
                // for example, 300 becomes "5" plus the abbreviation.
                assrTestInformationItemModel.Timeout = $"{assrTestSetting.Timeout / 60} {StringResources.Common_Minutes_Abrevation}";
                assrTestInformationItemModel.Criterion = this._assrPassCriterionOptionService.GetAssrPassCriterion(assrTestSetting.Criterion);
                // The null-conditional ToUpper binds only to the stimulus type name, so only that
                // part is upper-cased. If the name is null, string concatenation leaves the band
                // width followed by a space.
                assrTestInformationItemModel.BandWidthAndChirp = this._assrStimulusBandWidthService.GetAssrStimulusBandWidth((int)assrTestSetting.AdaptiveMode) + " " + this._abrStimulusTypeProviderService.GetStimulusTypeName((JALROVEX.Model.AudiologyTestInformation.Abr.AbrStimulusType)101)
                ?.ToUpper();
            }
            else
            {
                // All three ASSR fields get the same not-applicable text, so the view never shows
                // an empty value for them.
                assrTestInformationItemModel.Timeout = StringResources.Common_NotApplicable;
                assrTestInformationItemModel.Criterion = StringResources.Common_NotApplicable;
                assrTestInformationItemModel.BandWidthAndChirp = StringResources.Common_NotApplicable;
            }
        }

        /// <summary>
        /// Copies the fields shared by all tests: test date, duration and test type.
        /// </summary>
        private void AddCommonTestInformation(
            TestInformationItemModel testInformationItemModel,
            AudiologyTestManagement.Contracts.Model.ITestInformation commonTestInformation)
        {
            testInformationItemModel.TestDate = commonTestInformation.TestTimeStamp;
            // Duration is stored in milliseconds: 1500 becomes 1.5 seconds. A missing duration
            // becomes TimeSpan.MinValue, which the model uses as its "no value" marker.
            testInformationItemModel.Duration = commonTestInformation.Duration.HasValue ? TimeSpan.FromMilliseconds(commonTestInformation.Duration.Value) : TimeSpan.MinValue;
            testInformationItemModel.TestType = commonTestInformation.TestType;
        }

        /// <summary>
        /// Adds the common fields first, then a display test name chosen by the name service from
        /// the stored name, the type code and the test type, in that service's order of preference.
        /// </summary>
        private void AddCommonAsagTestInformation(
            TestInformationItemModel testInformationItemModel,
            JALROVEX.Model.AudiologyTestInformation.IJalrovexTestInformation commonTestInformation)
        {
            this.AddCommonTestInformation(testInformationItemModel, commonTestInformation);
            testInformationItemModel.TestName = this._testDetailNameService.GetTestNameByOrderedPreferredCriteria(
                commonTestInformation.TestName,
                commonTestInformation.TestTypeCode,
                commonTestInformation.TestType);
        }
    }
}
