/*
 * Backs the patient settings screen. InitializeAsync or Initialize loads the patient management
 * configuration, the feature switches and the tracking patient field set, and turns the field
 * configurations into ordered grid rows. It then wraps everything in one
 * PatientSettingsViewItemModel, which becomes SelectedItem and the only element of Data. The
 * constructor fills the fixed option lists the combo boxes bind to and reads the product
 * capabilities that decide which sections appear. SaveItemChanges rejects more than 25 active
 * fields, builds a new DtoPatientManagementConfiguration from the item, writes edited presence
 * flags and order numbers back into the field configurations kept from initialization, rebuilds
 * the QR code field list and saves; on request it then re-evaluates stored screening results.
 * DropRecord sets provisional row numbers during drag-and-drop, and the view must supply
 * ListOrderedPatientFields so the save can renumber rows in grid order.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels.Settings;
using QuareVel.ANNA.Modules.PatientManagement.Models.Config;
using QuareVel.ANNA.Modules.PatientManagement.Resources;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model.Aeps;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.FeatureManagement;
using QuareVel.Infrastructure;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.InstrumentManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Extensions;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.Statistics;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TrackingManagement.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using StringResources = QuareVel.ANNA.Modules.PatientManagement.Resources.StringResources;
using UiStringResources = QuareVel.ANNA.UserInterface.Resources.StringResources;

namespace QuareVel.ANNA.Modules.PatientManagement.ViewModels.Config
{
    /// <summary>
    /// View model for the patient settings screen. It loads the patient management configuration
    /// into one PatientSettingsViewItemModel, checks the limit on active patient fields, saves the
    /// configuration, and can re-evaluate stored screening results.
    /// </summary>
    public class PatientSettingsViewModel : ListViewModelBase<PatientSettingsViewItemModel>, IPatientSettingsViewModel
    {
        #region Reference Values

        public CultureInfo SystemCulture
        {
            // Returns the culture installed with the operating system, which does not follow the
            // culture of the current thread.
            get { return CultureInfo.InstalledUICulture; }
        }


        /// <summary>
        /// Must be overridden in the subclass and must define the permission of the module to change data.
        /// </summary>
        protected override Guid? UserSavePermission
        {
            get { return PatientManagementPermissions.ConfigurePatientManagement; }
        }

        /// <summary>
        /// Only the view sets this, because only the view knows the on-screen row order; the getter
        /// is private, so only SaveItemChanges invokes it. SaveItemChanges casts each element of
        /// the returned list to PatientSettingsViewField and uses the list's Count to place the
        /// test date after all rows.
        /// </summary>
        public Func<IList> ListOrderedPatientFields 
        {
            private get;
            set;
        }


        /// <summary>
        /// Filled once in the constructor with eight rules; Initialize also turns it into the
        /// value-to-name dictionary handed to the settings item. Like the other lists here, it is
        /// stored through GetProperty and SetProperty, so assigning a new list notifies bindings.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, MedicalRecordTypes>> PatientIdRules
        {
            get { return GetProperty(() => PatientIdRules); }
            private set { SetProperty(() => PatientIdRules, value); }
        }

        /// <summary>
        /// Offers four choices for re-evaluating stored screening results; SaveItemChanges passes
        /// the selected one to the evaluation service and falls back to Ignore when none is chosen.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, MissingDoBRuleType>> MissingDoBRules
        {
            get { return GetProperty(() => MissingDoBRules); }
            private set { SetProperty(() => MissingDoBRules, value); }
        }

        /// <summary>
        /// Defines available resolution values for selection for result set evaluation
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, BestAudiologyTestResultAggregationOption>>
            BestTestResultAggregationRules {
            get {
                return GetProperty(() => BestTestResultAggregationRules);
                
            }
            private set {
                SetProperty(() => BestTestResultAggregationRules, value);
            }
        }

        /// <summary>
        /// Defines available resolution values for selection for last test result evaluation
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, LastAudiologyTestResultAggregationOption>>
            LastAudiologyTestResultAggregationOptions
        {
            get
            {
                return GetProperty(() => LastAudiologyTestResultAggregationOptions);

            }
            private set
            {
                SetProperty(() => LastAudiologyTestResultAggregationOptions, value);
            }
        }

        /// <summary>
        /// Two choices, best result wins or last result wins; Initialize falls back to
        /// BestTestResultWins, the first of them, when no patient management section is stored.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, OverallScreeningTestResultAggregation>>
            OverallScreeningTestResultAggregationTypes {
            get {
                return GetProperty(() => OverallScreeningTestResultAggregationTypes);
                
            }
            private set {
                SetProperty(() => OverallScreeningTestResultAggregationTypes, value);
            }
        }

        /// <summary>
        /// Set in Initialize to those rows of FieldNames that the device patient list verification
        /// service accepts; it holds the same row objects, not copies.
        /// </summary>
        public IEnumerable<PatientSettingsViewField> PatientListSortFieldNames {
            get
            {
                return GetProperty(() => PatientListSortFieldNames);
            }
            private set { SetProperty(() => PatientListSortFieldNames, value); }
        }

        /// <summary>
        /// The grid rows built in Initialize, one per field configuration with a display name,
        /// numbered 0, 1, 2 and so on in stored order. The stored sort selections are matched
        /// against this full list, not against PatientListSortFieldNames.
        /// </summary>
        public IEnumerable<PatientSettingsViewField> FieldNames {
            get {
                return GetProperty(() => FieldNames);
            }
            private set {
                SetProperty(() => FieldNames, value);
            }
        }

        /// <summary>
        /// Set once in the constructor from the product capabilities, and false when no
        /// capabilities are reported.
        /// </summary>
        public bool DisplayBarQrCodeSetup
        {
            get { return GetProperty(() => DisplayBarQrCodeSetup); }
            private set { SetProperty(() => DisplayBarQrCodeSetup, value); }
        }

        /// <summary>
        /// Two evaluation choices for the combined test; AbrWins, the first entry, is the value
        /// Initialize uses when nothing is stored.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, AepsTestResultEvaluationOption>>
            AepsSingleTestResultAggregationRules {
            get {
                return GetProperty(() => AepsSingleTestResultAggregationRules);
            }
            private set {
                SetProperty(() => AepsSingleTestResultAggregationRules, value);
            }
        }

        /// <summary>
        /// Five work list removal rules, ending with AutoRemoveNone; when no patient management
        /// section is stored, Initialize selects AutoRemoveOneEarTested, the first entry.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, TodoListAutoremovalRule>>
            TodoAutoremovalRules {
            get {
                return GetProperty(() => TodoAutoremovalRules);
             }
            private set {
                SetProperty(()=>TodoAutoremovalRules, value);
             }
        }

        /// <summary>
        /// Set once in the constructor from the product capabilities; unlike the option lists, it
        /// has a public setter.
        /// </summary>
        public bool ShowWorkListAutoRemovalFeature {
            get
            {
                return GetProperty(() => ShowWorkListAutoRemovalFeature);
            }
            set
            {
                SetProperty(() => ShowWorkListAutoRemovalFeature, value);
            }
        }

        /// <summary>
        /// Recomputed on every initialization, because it depends both on the capability read in
        /// the constructor and on the feature switches loaded at that time.
        /// </summary>
        public bool ShowOverallResultSetup {
            get { return GetProperty(() => ShowOverallResultSetup); }
            set { SetProperty(() => ShowOverallResultSetup, value); }
        }

        /// <summary>
        /// The five Is...Active flags mirror the feature configuration and are copied again on each
        /// initialization; together they decide ShowOverallResultSetup.
        /// </summary>
        public bool IsAbrScreeningActive
        {
            get { return GetProperty(() => IsAbrScreeningActive); }
            set { SetProperty(() => IsAbrScreeningActive, value); }
        }

        /// <summary>
        /// The five ...OverallTestResultName strings are set only in the constructor from the test
        /// type name provider, so Initialize does not reload them.
        /// </summary>
        public string AbrOverallTestResultName {
            get { return GetProperty(() => AbrOverallTestResultName); }
            set { SetProperty(() => AbrOverallTestResultName, value); }
        }

        public bool IsTeoaeScreeningActive
        {
            get { return GetProperty(() => IsTeoaeScreeningActive); }
            set { SetProperty(() => IsTeoaeScreeningActive, value); }
        }

        public string TeoaeOverallTestResultName {
            get { return GetProperty(() => TeoaeOverallTestResultName); }
            set { SetProperty(() => TeoaeOverallTestResultName, value); }
        }

        public bool IsDpoaeScreeningActive
        {
            get { return GetProperty(() => IsDpoaeScreeningActive); }
            set { SetProperty(() => IsDpoaeScreeningActive, value); }
        }


        public string DpoaeOverallTestResultName 
        {
            get { return GetProperty(() => DpoaeOverallTestResultName); }
            set { SetProperty(() => DpoaeOverallTestResultName, value); }
        }

        public bool IsAssrScreeningActive
        {
            get { return GetProperty(() => IsAssrScreeningActive); }
            set { SetProperty(() => IsAssrScreeningActive, value); }
        }

        public string AssrOverallTestResultName {
            get { return GetProperty(() => AssrOverallTestResultName); }
            set { SetProperty(() => AssrOverallTestResultName, value); }
        }

        public bool IsAepsActive {
            get { return GetProperty(() => IsAepsActive); }
            set { SetProperty(() => IsAepsActive, value); }
        }

        public string AepsOverallTestResultName {
            get { return GetProperty(() => AepsOverallTestResultName); }
            set { SetProperty(() => AepsOverallTestResultName, value); }
        }

        // the allowed bar code formats in TRACK
        public IEnumerable<BindableNameValueObject<string, BarCodeFormat>> BarCodeFormatTypes
        {
            get { return GetProperty(() => BarCodeFormatTypes); }
            private set { SetProperty(() => BarCodeFormatTypes, value); }
        }

        // the # of digits for a bar code
        public IEnumerable<BindableNameValueObject<string, int>> BarCodeNumberOfDigitsTypes
        {
            get
            {
                return GetProperty(() => BarCodeNumberOfDigitsTypes);
            }
            private set
            {
                SetProperty(() => BarCodeNumberOfDigitsTypes, value);
            }
        }

        // the allowed QR code string separater in TRACK
        public IEnumerable<BindableNameValueObject<string, QrCodeFormatStringSeparator>> QrCodeFormatStringSeparatorTypes
        {
            get { return GetProperty(() => QrCodeFormatStringSeparatorTypes); }
            private set { SetProperty(() => QrCodeFormatStringSeparatorTypes, value); }
        }

        /// <summary>
        /// Created on first access with ??= and reused afterwards, so bindings always receive the
        /// same command instance; each execution passes the grid's drop arguments to DropRecord.
        /// </summary>
        public ICommand DropRecordCommand
        {
            get
            {
                return _dropRecordCommand ??= new DelegateCommand<DropRecordEventArgs>(DropRecord);
            }
        }

        #endregion

        #region Class Variables

        /// <summary>
        /// The patient field number of the test date. It is always appended as the last entry of
        /// the QR code fields.
        /// </summary>
        private const long PatientTestDateFieldNumber = 3500;

        /// <summary>
        /// Kept for the settings item, which receives it in Initialize; the constructor itself uses
        /// the parameter directly to resolve the test type name provider.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;
        private readonly IEvaluateAllPatientScreeningInformationService _evaluateAllPatientScreeningInformationService;
        /// <summary>
        /// Read on each initialization to get the five screening feature switches.
        /// </summary>
        private readonly ILoadConfigurationService<FeatureConfiguration> _loadFeatureConfigurationService;

        // Medical Record Number change
        private readonly ILoadConfigurationService<DtoPatientManagementConfiguration> _patientManagementConfigurationLoadService;
        private readonly ISaveConfigurationService<DtoPatientManagementConfiguration> _patientManagementConfigurationSaveService;

        /// <summary>
        /// All registered message providers; SaveItemChanges looks for the one whose
        /// MessageCategoryId is the patient management category to get failure texts.
        /// </summary>
        private readonly IProvideMessageIdInformationService[] _messageInformationProviders;

        /// <summary>
        /// Provides the configurable patient field configurations
        /// </summary>
        private readonly IProvideConfigurablePatientFieldsService _configurablePatientFieldsProviderService;

        // Patient Field Verification
        private readonly IVerifyConfigurablePatientViewFieldAvailabilityService _devicePatientListFieldVerificationService;
        /// <summary>
        /// Passed to the settings item each time one is created.
        /// </summary>
        private readonly IProvideDateTimeInformation _dataTimeProviderService;
        /// <summary>
        /// Captured once from the capabilities in the constructor; each initialization combines it
        /// with the feature switches.
        /// </summary>
        private readonly bool _supportOverallResultSetup;

        /// <summary>
        /// The tracking field set loaded by the last successful initialization, assigned before
        /// SelectedItem is created. SaveItemChanges edits its configurations in place and sends
        /// them back with the set's signature, so it must be the set the grid rows were built from.
        /// </summary>
        private FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup> _configurableDevicePatientFields;

        private ICommand _dropRecordCommand;


        /// <summary>
        /// The maximum number of patient fields that can be set to active; if the number of active patient fields is
        /// greater than this value, then the data will not be saved and a warning message will be displayed.
        /// </summary>
        private readonly int _maxNumberOfActivePatientFields = 25;

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here: the base constructor receives its six services before any null check
        /// below runs. The tracking configuration Load call and the capability reads also happen
        /// during construction, so those services must already work when the view model is
        /// resolved.
        /// </summary>
        public PatientSettingsViewModel(
            ILogFactoryService logFactoryService,
            IVerifyAccessPermissionService verifyAccessPermissionService,
            ITypeResolverService typeResolverService,
            IEvaluateAllPatientScreeningInformationService evaluateAllPatientScreeningInformationService,
            ILoadConfigurationService<FeatureConfiguration> loadFeatureConfigurationService,
            ILoadConfigurationService<DtoPatientManagementConfiguration> patientManagementConfigurationLoadService,
            ISaveConfigurationService<DtoPatientManagementConfiguration> patientManagementConfigurationSaveService,
            IProvideConfigurablePatientFieldsService configurablePatientFieldsProviderService,
            IVerifyConfigurablePatientViewFieldAvailabilityService devicePatientListFieldVerificationService,
            IProvideDateTimeInformation dataTimeProviderService,
            IApplicationSystemInformationService applicationSystemInformationService,
            IProvideMessageIdInformationService[] messageInformationProviders,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService,
            ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
            ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
            ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService
        ) : base(
            logFactoryService,
            verifyAccessPermissionService,
            applicationSystemInformationService,
            loadSystemConfigurationService,
            layoutConfigurationLoadService,
            layoutConfigurationSaveService)
        {
            // These two checks run only after the base constructor has already received both
            // services.
            if (logFactoryService == null)
                throw new ArgumentNullException(paramName: nameof(logFactoryService));

            if (applicationSystemInformationService == null)
                throw new ArgumentNullException(paramName: nameof(applicationSystemInformationService));

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _evaluateAllPatientScreeningInformationService =
                evaluateAllPatientScreeningInformationService ??
                throw new ArgumentNullException(nameof(evaluateAllPatientScreeningInformationService));
            _loadFeatureConfigurationService =
                loadFeatureConfigurationService ??
                throw new ArgumentNullException(nameof(loadFeatureConfigurationService));
            _patientManagementConfigurationLoadService = patientManagementConfigurationLoadService ?? throw new ArgumentNullException(nameof(patientManagementConfigurationLoadService));
            _patientManagementConfigurationSaveService = patientManagementConfigurationSaveService ?? throw new ArgumentNullException(nameof(patientManagementConfigurationSaveService));
            _configurablePatientFieldsProviderService = configurablePatientFieldsProviderService ?? throw new ArgumentNullException(nameof(configurablePatientFieldsProviderService));
            _devicePatientListFieldVerificationService = devicePatientListFieldVerificationService ?? throw new ArgumentNullException(nameof(devicePatientListFieldVerificationService));
            // An empty array is accepted here; the store-failure message then falls back to the
            // generic text.
            _messageInformationProviders = messageInformationProviders ?? throw new ArgumentNullException(nameof(messageInformationProviders));
            _dataTimeProviderService = dataTimeProviderService ?? throw new ArgumentNullException(nameof(dataTimeProviderService));

            // get the system configuration to determine the system configuration class based on the system capabilities
            var trackingSystemConfigurationId = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId;

            // get the test type names
            var testTypeNameProviderService = typeResolverService.ResolveOrFactoryDefault<IProvideTestTypeName>(trackingSystemConfigurationId); // resolve the test type name provider based on the configuration

            // Each Get call asks the resolved provider for the display name of one test type. The
            // provider is resolved for the tracking system configuration id, so the names follow
            // that configuration.
            AbrOverallTestResultName = testTypeNameProviderService.Get(TestType.AbrScreening);
            DpoaeOverallTestResultName = testTypeNameProviderService.Get(TestType.DpoaeScreening);
            TeoaeOverallTestResultName = testTypeNameProviderService.Get(TestType.TeoaeScreening);
            AssrOverallTestResultName = testTypeNameProviderService.Get(TestType.Assr);
            AepsOverallTestResultName = testTypeNameProviderService.Get(TestType.Aeps);

            // When no capabilities are reported, the work list auto-removal setting is shown,
            // while the bar/QR code setup and the overall result setup are hidden.
            ShowWorkListAutoRemovalFeature = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.SupportsPatientWorkingList ?? true;

            // determine what barcode setups to display per product capabilities
            DisplayBarQrCodeSetup = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.SupportsBarQrCodeSetup ?? false;

            // determine if the overall result setup is to be displayed
            _supportOverallResultSetup = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.SupportsOverallScreeningResultSetup ?? false;

            // Each value appears only once in this list, which the ToDictionary call in Initialize
            // relies on. The first entry uses a plain dash as its name rather than a resource
            // string and stands for MedicalRecordTypes.None.
            var patientIdRules = new List<BindableNameValueObject<string, MedicalRecordTypes>>();

            patientIdRules.AddRange(new[] {
                new BindableNameValueObject<string, MedicalRecordTypes>() { Name = "-", Value = MedicalRecordTypes.None },
                new BindableNameValueObject<string, MedicalRecordTypes>() { Name = StringResources.Config_PRISARIAEngland_ComboBox_Item, Value = MedicalRecordTypes.PrisariaEngland },
                new BindableNameValueObject<string, MedicalRecordTypes>() { Name = StringResources.Config_Germany_ComboBox_Item, Value = MedicalRecordTypes.Germany },
                new BindableNameValueObject<string, MedicalRecordTypes>() { Name = StringResources.Config_CPRDenmark_ComboBox_Item, Value = MedicalRecordTypes.CprDk },
                new BindableNameValueObject<string, MedicalRecordTypes>() { Name = StringResources.Config_Turkey_ComboBox_Item, Value = MedicalRecordTypes.Turkey },
                new BindableNameValueObject<string, MedicalRecordTypes>() { Name = StringResources.Config_QuareVel_ComboBox_Item, Value = MedicalRecordTypes.QuareVel },
                new BindableNameValueObject<string, MedicalRecordTypes>() { Name = StringResources.Config_SolronorBavaria_ComboBox_Item, Value = MedicalRecordTypes.SolronorBavaria },
                new BindableNameValueObject<string, MedicalRecordTypes>() { Name = StringResources.Config_CustomizableFormat_ComboBox_Item, Value = MedicalRecordTypes.CustomizableFormat },
            });

            PatientIdRules = patientIdRules;
            
            // The first entry of each of the following rule lists matches the fallback that
            // Initialize writes out separately when the patient management section is missing.
            // Reordering a list therefore does not change those fallbacks.
            OverallScreeningTestResultAggregationTypes = new List<BindableNameValueObject<string, OverallScreeningTestResultAggregation>>
            {
                new BindableNameValueObject<string, OverallScreeningTestResultAggregation>() { Name = StringResources.PatientSettingsViewModel_PatientSettingsViewModel_Use_Best_Screening_Result, Value = OverallScreeningTestResultAggregation.BestTestResultWins },
                new BindableNameValueObject<string, OverallScreeningTestResultAggregation>() { Name = StringResources.PatientSettingsViewModel_PatientSettingsViewModel_Use_Last_Screening_Result, Value = OverallScreeningTestResultAggregation.LastTestResultWins },
            };

            BestTestResultAggregationRules = new List<BindableNameValueObject<string, BestAudiologyTestResultAggregationOption>>
            {
                new BindableNameValueObject<string, BestAudiologyTestResultAggregationOption>() { Name = ModelResources.BestTestResultAggregation_PassIncompleteRefer, Value = BestAudiologyTestResultAggregationOption.PassIncompleteRefer },
                new BindableNameValueObject<string, BestAudiologyTestResultAggregationOption>() { Name = ModelResources.BestTestResultAggregation_PassReferIncomplete, Value = BestAudiologyTestResultAggregationOption.PassReferIncomplete },
                new BindableNameValueObject<string, BestAudiologyTestResultAggregationOption>() { Name = ModelResources.BestTestResultAggregation_PassRefer, Value = BestAudiologyTestResultAggregationOption.PassRefer },
            };

            LastAudiologyTestResultAggregationOptions = new List<BindableNameValueObject<string, LastAudiologyTestResultAggregationOption>>
            {
                new BindableNameValueObject<string, LastAudiologyTestResultAggregationOption>() { Name = ModelResources.LastTestResultAggregation_Option_None, Value = LastAudiologyTestResultAggregationOption.None },
                new BindableNameValueObject<string, LastAudiologyTestResultAggregationOption>() { Name = ModelResources.LastTestResultAggregation_Option_IgnoreIncompleteTests, Value = LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests },
            };

            // The second entry ORs two flags into one value, so choosing it passes both
            // UseFirstTestDate and UseCreationTimeStamp to the evaluation service in a single
            // MissingDoBRuleType.
            MissingDoBRules = new List<BindableNameValueObject<string, MissingDoBRuleType>>(){
                new BindableNameValueObject<string, MissingDoBRuleType>(ModelResources.MissingDobRule_IgnorePatients, 
                    MissingDoBRuleType.Ignore),
                new BindableNameValueObject<string, MissingDoBRuleType>(ModelResources.MissingDobRule_FirstTestDatePatientCreationDate, 
                    MissingDoBRuleType.UseFirstTestDate | MissingDoBRuleType.UseCreationTimeStamp),
                new BindableNameValueObject<string, MissingDoBRuleType>(ModelResources.MissingDobRule_FirstTestDate, 
                    MissingDoBRuleType.UseFirstTestDate),
                new BindableNameValueObject<string, MissingDoBRuleType>(ModelResources.MissingDobRule_UsePatientCreationDate, 
                    MissingDoBRuleType.UseCreationTimeStamp)
            };

            AepsSingleTestResultAggregationRules = new List<BindableNameValueObject<string, AepsTestResultEvaluationOption>>
            {
                new BindableNameValueObject<string, AepsTestResultEvaluationOption>(StringResources.AepsTestResultEvaluationOption_AbrWins, AepsTestResultEvaluationOption.AbrWins),
                new BindableNameValueObject<string, AepsTestResultEvaluationOption>(StringResources.AepsTestResultEvaluationOption_AssrWins, AepsTestResultEvaluationOption.AssrWins),
            };


            TodoAutoremovalRules = new List<BindableNameValueObject<string, TodoListAutoremovalRule>>() {
                new BindableNameValueObject<string, TodoListAutoremovalRule>(StringResources.TodoAutoremovalRule_OneEarTested_ComboBox_Item, TodoListAutoremovalRule.AutoRemoveOneEarTested),
                new BindableNameValueObject<string, TodoListAutoremovalRule>(StringResources.TodoAutoremovalRule_OneEarPass_ComboBox_Item, TodoListAutoremovalRule.AutoRemoveOneEarPass),
                new BindableNameValueObject<string, TodoListAutoremovalRule>(StringResources.TodoAutoremovalRule_BothEarsTested_ComboBox_Item, TodoListAutoremovalRule.AutoRemoveBothEarsTested),
                new BindableNameValueObject<string, TodoListAutoremovalRule>(StringResources.TodoAutoremovalRule_BothEarsPass_ComboBox_Item, TodoListAutoremovalRule.AutoRemoveBothEarsPass),
                new BindableNameValueObject<string, TodoListAutoremovalRule>(StringResources.TodoAutoremovalRule_DoNotAutoRemove_ComboBox_Item, TodoListAutoremovalRule.AutoRemoveNone)
                
            };


            BarCodeFormatTypes = new List<BindableNameValueObject<string, BarCodeFormat>>(){
                new BindableNameValueObject<string, BarCodeFormat>(StringResources.PatientSettingsViewModel_BarCodeFormat_Code39_ComboBox_Item, BarCodeFormat.Code39),
                new BindableNameValueObject<string, BarCodeFormat>(StringResources.PatientSettingsViewModel_BarCodeFormat_Code39NoCheckSum_ComboBox_Item, BarCodeFormat.Code39NoChecksum),
                new BindableNameValueObject<string, BarCodeFormat>(StringResources.PatientSettingsViewModel_BarCodeFormat_Code93_ComboBox_Item, BarCodeFormat.Code93),
                new BindableNameValueObject<string, BarCodeFormat>(StringResources.PatientSettingsViewModel_BarCodeFormat_Code128_ComboBox_Item, BarCodeFormat.Code128),
                new BindableNameValueObject<string, BarCodeFormat>(StringResources.PatientSettingsViewModel_BarCodeFormat_Interleaved2of5_ComboBox_Item, BarCodeFormat.Interleaved2of5)
            };

            // Initialize takes the smallest and largest values, 6 and 16, as the digit bounds
            // given to the settings item; adding an entry of 20 here would raise the upper bound
            // to 20.
            BarCodeNumberOfDigitsTypes = new List<BindableNameValueObject<string, int>>(){
                new BindableNameValueObject<string, int>("6", 6),
                new BindableNameValueObject<string, int>("8", 8),
                new BindableNameValueObject<string, int>("10", 10),
                new BindableNameValueObject<string, int>("12", 12),
                new BindableNameValueObject<string, int>("14", 14),
                new BindableNameValueObject<string, int>("16", 16)                
            };

            // Three separators offered for the QR code string; the saved choice is read from the
            // item's QrCodeFormatStringSeparator.
            QrCodeFormatStringSeparatorTypes = new List<BindableNameValueObject<string, QrCodeFormatStringSeparator>>(){
                new BindableNameValueObject<string, QrCodeFormatStringSeparator>(StringResources.PatientSettingsViewModel_QrCodeFormatStringSeparator_Comma_ComboBox_Item, QrCodeFormatStringSeparator.Comma),
                new BindableNameValueObject<string, QrCodeFormatStringSeparator>(StringResources.PatientSettingsViewModel_QrCodeFormatStringSeparator_Colon_ComboBox_Item, QrCodeFormatStringSeparator.Colon),
                new BindableNameValueObject<string, QrCodeFormatStringSeparator>(StringResources.PatientSettingsViewModel_QrCodeFormatStringSeparator_SemiColon_ComboBox_Item, QrCodeFormatStringSeparator.SemiColon)
            };

        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Asynchronous counterpart of Initialize, with the same steps. The two must be kept in
        /// step when either one is changed.
        /// </summary>
        public override async Task InitializeAsync(
            object parameter,
            CancellationToken cancellationToken
        )
        {
            try
            {
                // Set before anything is loaded, so the busy state covers the whole
                // initialization, including the early return below.
                IsWaiting = true;

                // Only this base call is awaited and receives the cancellation token; the loads
                // that follow are synchronous calls and do not observe cancellation.
                await base.InitializeAsync(
                    parameter: parameter,
                    cancellationToken: cancellationToken
                );


                // Each initialization reloads from the store and creates a new SelectedItem, so a
                // repeated call replaces any unsaved edits.
                var patientManagementConfiguration =
                    _patientManagementConfigurationLoadService.Load();

                var registeredFeaturesConfiguration = _loadFeatureConfigurationService.Load();


                // The field set comes back wrapped in an operation result; because of the ?. and
                // the != true test below, a null result counts as a failure.
                var configurableDevicePatientFieldsOperationResult =
                    _configurablePatientFieldsProviderService.GetTrackingPatientFields();

                // When the tracking patient fields cannot be loaded, initialization stops before
                // SelectedItem and Data are set, leaving the screen empty. The finally block still
                // clears IsWaiting.
                if (configurableDevicePatientFieldsOperationResult?.IsOperationSuccessful != true)
                {
                    return;
                }
                // Kept in the field because SaveItemChanges later writes presence flags and order
                // numbers into these same configuration objects.
                _configurableDevicePatientFields = configurableDevicePatientFieldsOperationResult.Entity;


                // The Select lambda captures this counter and advances it once per row produced,
                // and ToList enumerates the query once, so the rows get 0, 1, 2 and so on in
                // sorted order. Example: stored numbers 10, 3 and 7 give rows for 3, 7 and 10,
                // numbered 0, 1 and 2. OrderBy is stable, so two fields with the same stored
                // number keep their source order.
                var i = 0;
                // Fields without a display name are left off the screen. Their configurations stay
                // in _configurableDevicePatientFields and are still written back on save,
                // unchanged unless a matching row exists.
                var fieldNames = _configurableDevicePatientFields?.FieldConfigurations
                    .Where(pfc => !string.IsNullOrEmpty(pfc.DisplayName))
                    .OrderBy(pfc => pfc.OrderNumber)
                    .Select(pfc => new PatientSettingsViewField()
                    {
                        Value = pfc.FieldNumber,
                        Name = pfc.DisplayName,
                        IsActive = (((pfc.FieldPresence & FieldPresenceType.Active) != 0) ||
                                             ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup1) != 0) ||
                                             ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup2) != 0) ||
                                             ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup3) != 0) ||
                                             (patientManagementConfiguration.QrBarCodeConfiguration.QrCodePatientFields.Contains(pfc.FieldNumber))),
                        IsInMandatoryGroup1 = ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup1) != 0),
                        IsInMandatoryGroup2 = ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup2) != 0),
                        IsInMandatoryGroup3 = ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup3) != 0),
                        IsInQrCode = patientManagementConfiguration.QrBarCodeConfiguration.QrCodePatientFields.Contains(pfc.FieldNumber),
                        OrderNumber = i++, //Ordered list, make sure missing or unordered rows are still ordered

                    })?
                    .ToList();


              
                // Only fields that the device patient list can display are offered as sort fields.
                var sortFieldNames = fieldNames?
                    .Where(f => _devicePatientListFieldVerificationService.IsAvailable(f.Value))
                    .ToList();

                // GetCodeFromRegionCode turns the stored region into the code text the item edits,
                // and SaveItemChanges converts it back with SetRegionCodeFromCode. Both this value
                // and the format string are null when no medical record number section is stored.
                var medicalRecordNumberConfigurationRegionNameOrCode =
                    patientManagementConfiguration.MedicalRecordNumberConfiguration?
                        .GetCodeFromRegionCode();

                var patientProfileMedicalRecordNumberFormatString =
                    patientManagementConfiguration.MedicalRecordNumberConfiguration?.FormatString;

                // QrBarCodeConfiguration is read without a null check here and in the field query
                // above, so the loaded configuration has to contain it.
                var qrBarCodeConfigurationBarCodeNumberOfDigits =
                    patientManagementConfiguration.QrBarCodeConfiguration.BarCodeNumberOfDigits;

                var qrBarCodeConfigurationBarCodeQrCodeFormatStringSeparator =
                    patientManagementConfiguration.QrBarCodeConfiguration.QrCodeFormatStringSeparator;

                //
                // Initialize viewmodel properties
                //

                IsAbrScreeningActive = registeredFeaturesConfiguration.IsAbrScreeningEnabled;
                IsAssrScreeningActive = registeredFeaturesConfiguration.IsAssrScreeningEnabled;
                IsDpoaeScreeningActive = registeredFeaturesConfiguration.IsDpoaeScreeningEnabled;
                IsTeoaeScreeningActive = registeredFeaturesConfiguration.IsTeoaeScreeningEnabled;
                IsAepsActive = registeredFeaturesConfiguration.IsAepsEnabled;

                // The overall result setup is shown only if the product supports it and at least
                // one screening type is enabled.
                ShowOverallResultSetup = _supportOverallResultSetup && (
                                             IsAbrScreeningActive ||
                                             IsAssrScreeningActive ||
                                             IsDpoaeScreeningActive ||
                                             IsTeoaeScreeningActive ||
                                             IsAepsActive
                                         );

                // Assigned before the item is created because the six stored sort selections are
                // looked up in FieldNames. A stored sort field with no matching row, or a missing
                // list view set, leaves that selection null.
                FieldNames = fieldNames;
                PatientListSortFieldNames = sortFieldNames;

                // The allowed range of bar code digits comes from the fixed list, which gives 6 to
                // 16.
                var barCodeNumberOfDigitsMin = BarCodeNumberOfDigitsTypes.Select(bnvo => bnvo.Value).Min();
                var barCodeNumberOfDigitsMax = BarCodeNumberOfDigitsTypes.Select(bnvo => bnvo.Value).Max();

                // ToDictionary needs each patient ID rule value to appear only once in
                // PatientIdRules.
                var patientIdRulesValueNameMap = PatientIdRules.ToDictionary(bnvo => bnvo.Value, bnvo => bnvo.Name);

                //
                // Initialize viewmodel main model
                //
                SelectedItem = new PatientSettingsViewItemModel(
                    typeResolverService: _typeResolverService,
                    dateTimeInformationService: _dataTimeProviderService,
                    regionCode: medicalRecordNumberConfigurationRegionNameOrCode,
                    mrnFormat: patientProfileMedicalRecordNumberFormatString,
                    numberOfDigits: qrBarCodeConfigurationBarCodeNumberOfDigits,
                    qrCodeFormatStringSeparator:
                    qrBarCodeConfigurationBarCodeQrCodeFormatStringSeparator,
                    minBarCodeNumberOfDigits: barCodeNumberOfDigitsMin,
                    maxBarCodeNumberOfDigits: barCodeNumberOfDigitsMax,
                    medicalRecordTypeNameDict: patientIdRulesValueNameMap)
                {
                    // Patient ID Rule
                    PatientIdRule = patientManagementConfiguration.MedicalRecordNumberConfiguration?.MedicalRecordType,
                    PatientIdRegionCode = medicalRecordNumberConfigurationRegionNameOrCode,
                    PatientIdCustomizableFormat = patientProfileMedicalRecordNumberFormatString,

                    AepsSingleTestResultAggregationRule = patientManagementConfiguration.PatientManagementConfiguration?.AepsTestResultEvaluationOption ?? AepsTestResultEvaluationOption.AbrWins,
                    TodoAutoremovalRule = patientManagementConfiguration.PatientManagementConfiguration?.TodoAutoRemovalRule ?? TodoListAutoremovalRule.AutoRemoveOneEarTested,
                    SingleOverallScreeningResultEvaluationMethod = patientManagementConfiguration.PatientManagementConfiguration?.OverallScreeningTestResultAggregation ?? OverallScreeningTestResultAggregation.BestTestResultWins,
                    BestAudiologyTestResultAggregationOption = patientManagementConfiguration.PatientManagementConfiguration?.BestAudiologyTestResultAggregationOption ?? BestAudiologyTestResultAggregationOption.PassIncompleteRefer,
                    LastAudiologyTestResultAggregationOption = patientManagementConfiguration.PatientManagementConfiguration?.LastAudiologyTestResultAggregationOption ?? LastAudiologyTestResultAggregationOption.None,

                    EnableOverallScreeningResultSetupAbr = patientManagementConfiguration.PatientManagementConfiguration?.OverallTestResultSetup.HasFlag(OverallTestResultSetupType.Abr),
                    EnableOverallScreeningResultSetupTeoae = patientManagementConfiguration.PatientManagementConfiguration?.OverallTestResultSetup.HasFlag(OverallTestResultSetupType.Teoae),
                    EnableOverallScreeningResultSetupDpoae = patientManagementConfiguration.PatientManagementConfiguration?.OverallTestResultSetup.HasFlag(OverallTestResultSetupType.Dpoae),
                    EnableOverallScreeningResultSetupAssr = patientManagementConfiguration.PatientManagementConfiguration?.OverallTestResultSetup.HasFlag(OverallTestResultSetupType.Assr),
                    EnableOverallScreeningResultSetupAeps = patientManagementConfiguration.PatientManagementConfiguration?.OverallTestResultSetup.HasFlag(OverallTestResultSetupType.Aeps),

                    // Sort Options
                    Sorting1Field1 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View1Field1),
                    Sorting1Field2 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View1Field2),
                    Sorting2Field1 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View2Field1),
                    Sorting2Field2 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View2Field2),
                    Sorting3Field1 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View3Field1),
                    Sorting3Field2 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View3Field2),

                    BarCodeFormat = patientManagementConfiguration.QrBarCodeConfiguration.BarCodeFormat,
                    BarCodeNumberOfDigits = qrBarCodeConfigurationBarCodeNumberOfDigits,
                    QrCodeFormatStringSeparator = qrBarCodeConfigurationBarCodeQrCodeFormatStringSeparator,

                    MandatoryGroupLevels = fieldNames,
                };


                // The grid is bound to Data, which always holds just this one settings item.
                Data = new[] {SelectedItem};
            }
            finally
            {
                // Runs on every exit, including an exception from one of the load calls, so the
                // busy state is always cleared; the exception itself still reaches the caller.
                IsWaiting = false;
            }
        }


        /// <summary>
        /// Initializes the view model.
        /// </summary>
        /// <param name="parameter"></param>
        public override void Initialize(object parameter)
        {
            try
            {
                // Follows the same sequence as InitializeAsync, but calls base.Initialize
                // synchronously instead of awaiting it.
                IsWaiting = true;

                base.Initialize(parameter);

                var patientManagementConfiguration =
                    _patientManagementConfigurationLoadService.Load();

                var registeredFeaturesConfiguration = _loadFeatureConfigurationService.Load();


                var configurableDevicePatientFieldsOperationResult =
                    _configurablePatientFieldsProviderService.GetTrackingPatientFields();

                // When the tracking patient fields cannot be loaded, initialization stops before
                // SelectedItem and Data are set, leaving the screen empty. The finally block still
                // clears IsWaiting.
                if (configurableDevicePatientFieldsOperationResult?.IsOperationSuccessful != true)
                {
                    return;
                }
                // As in the async path, this must be the set the rows below are built from,
                // because SaveItemChanges matches rows to its configurations by field number.
                _configurableDevicePatientFields = configurableDevicePatientFieldsOperationResult.Entity;


                var i = 0;
                // A field counts as active on screen when Active or any of the three mandatory
                // group flags is set, or when its number is listed in the stored QR code fields.
                // Example: presence MandatoryGroup2 alone gives IsActive true and
                // IsInMandatoryGroup2 true. Presence 0 with the number in QrCodePatientFields
                // gives IsActive true and IsInQrCode true.
                var fieldNames = _configurableDevicePatientFields?.FieldConfigurations
                    .Where(pfc => !string.IsNullOrEmpty(pfc.DisplayName))
                    .OrderBy(pfc => pfc.OrderNumber)
                    .Select(pfc => new PatientSettingsViewField()
                    {
                        Value = pfc.FieldNumber,
                        Name = pfc.DisplayName,
                        IsActive = (((pfc.FieldPresence & FieldPresenceType.Active) != 0) ||
                                             ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup1) != 0) ||
                                             ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup2) != 0) ||
                                             ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup3) != 0) ||
                                             (patientManagementConfiguration.QrBarCodeConfiguration.QrCodePatientFields.Contains(pfc.FieldNumber))),
                        IsInMandatoryGroup1 = ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup1) != 0),
                        IsInMandatoryGroup2 = ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup2) != 0),
                        IsInMandatoryGroup3 = ((pfc.FieldPresence & FieldPresenceType.MandatoryGroup3) != 0),
                        IsInQrCode = patientManagementConfiguration.QrBarCodeConfiguration.QrCodePatientFields.Contains(pfc.FieldNumber),
                        OrderNumber = i++, //Ordered list, make sure missing or unordered rows are still ordered

                    })?
                    .ToList();


              
                // The sort choices reuse the row objects of fieldNames, so a sort selection and
                // the matching grid row are the same object.
                var sortFieldNames = fieldNames?
                    .Where(f => _devicePatientListFieldVerificationService.IsAvailable(f.Value))
                    .ToList();

                var medicalRecordNumberConfigurationRegionNameOrCode =
                    patientManagementConfiguration.MedicalRecordNumberConfiguration?.GetCodeFromRegionCode();

                var patientProfileMedicalRecordNumberFormatString =
                    patientManagementConfiguration.MedicalRecordNumberConfiguration?.FormatString;

                // The loaded digit count is passed unchanged both to the item constructor and to
                // its BarCodeNumberOfDigits property.
                var qrBarCodeConfigurationBarCodeNumberOfDigits =
                    patientManagementConfiguration.QrBarCodeConfiguration.BarCodeNumberOfDigits;

                var qrBarCodeConfigurationBarCodeQrCodeFormatStringSeparator =
                    patientManagementConfiguration.QrBarCodeConfiguration.QrCodeFormatStringSeparator;

                //
                // Initialize viewmodel properties
                //

                IsAbrScreeningActive = registeredFeaturesConfiguration.IsAbrScreeningEnabled;
                IsAssrScreeningActive = registeredFeaturesConfiguration.IsAssrScreeningEnabled;
                IsDpoaeScreeningActive = registeredFeaturesConfiguration.IsDpoaeScreeningEnabled;
                IsTeoaeScreeningActive = registeredFeaturesConfiguration.IsTeoaeScreeningEnabled;
                IsAepsActive = registeredFeaturesConfiguration.IsAepsEnabled;

                // False whenever the capability is missing; otherwise true as soon as any one of
                // the five screening features is enabled, for example Aeps alone.
                ShowOverallResultSetup = _supportOverallResultSetup && (
                                             IsAbrScreeningActive ||
                                             IsAssrScreeningActive ||
                                             IsDpoaeScreeningActive ||
                                             IsTeoaeScreeningActive ||
                                             IsAepsActive
                                         );

                FieldNames = fieldNames;
                PatientListSortFieldNames = sortFieldNames;

                var barCodeNumberOfDigitsMin = BarCodeNumberOfDigitsTypes.Select(bnvo => bnvo.Value).Min();
                var barCodeNumberOfDigitsMax = BarCodeNumberOfDigitsTypes.Select(bnvo => bnvo.Value).Max();

                // Maps each rule value to its display name, for example MedicalRecordTypes.None to
                // the dash entry.
                var patientIdRulesValueNameMap = PatientIdRules.ToDictionary(bnvo => bnvo.Value, bnvo => bnvo.Name);

                //
                // Initialize viewmodel main model
                //
                SelectedItem = new PatientSettingsViewItemModel(
                    typeResolverService: _typeResolverService,
                    dateTimeInformationService: _dataTimeProviderService,
                    regionCode: medicalRecordNumberConfigurationRegionNameOrCode,
                    mrnFormat: patientProfileMedicalRecordNumberFormatString,
                    numberOfDigits: qrBarCodeConfigurationBarCodeNumberOfDigits,
                    qrCodeFormatStringSeparator:
                    qrBarCodeConfigurationBarCodeQrCodeFormatStringSeparator,
                    minBarCodeNumberOfDigits: barCodeNumberOfDigitsMin,
                    maxBarCodeNumberOfDigits: barCodeNumberOfDigitsMax,
                    medicalRecordTypeNameDict: patientIdRulesValueNameMap)
                {
                    // Patient ID Rule
                    PatientIdRule = patientManagementConfiguration.MedicalRecordNumberConfiguration?.MedicalRecordType,
                    PatientIdRegionCode = medicalRecordNumberConfigurationRegionNameOrCode,
                    PatientIdCustomizableFormat = patientProfileMedicalRecordNumberFormatString,

                    AepsSingleTestResultAggregationRule = patientManagementConfiguration.PatientManagementConfiguration?.AepsTestResultEvaluationOption ?? AepsTestResultEvaluationOption.AbrWins,
                    TodoAutoremovalRule = patientManagementConfiguration.PatientManagementConfiguration?.TodoAutoRemovalRule ?? TodoListAutoremovalRule.AutoRemoveOneEarTested,
                    SingleOverallScreeningResultEvaluationMethod = patientManagementConfiguration.PatientManagementConfiguration?.OverallScreeningTestResultAggregation ?? OverallScreeningTestResultAggregation.BestTestResultWins,
                    BestAudiologyTestResultAggregationOption = patientManagementConfiguration.PatientManagementConfiguration?.BestAudiologyTestResultAggregationOption ?? BestAudiologyTestResultAggregationOption.PassIncompleteRefer,
                    LastAudiologyTestResultAggregationOption = patientManagementConfiguration.PatientManagementConfiguration?.LastAudiologyTestResultAggregationOption ?? LastAudiologyTestResultAggregationOption.None,

                    EnableOverallScreeningResultSetupAbr = patientManagementConfiguration.PatientManagementConfiguration?.OverallTestResultSetup.HasFlag(OverallTestResultSetupType.Abr),
                    EnableOverallScreeningResultSetupTeoae = patientManagementConfiguration.PatientManagementConfiguration?.OverallTestResultSetup.HasFlag(OverallTestResultSetupType.Teoae),
                    EnableOverallScreeningResultSetupDpoae = patientManagementConfiguration.PatientManagementConfiguration?.OverallTestResultSetup.HasFlag(OverallTestResultSetupType.Dpoae),
                    EnableOverallScreeningResultSetupAssr = patientManagementConfiguration.PatientManagementConfiguration?.OverallTestResultSetup.HasFlag(OverallTestResultSetupType.Assr),
                    EnableOverallScreeningResultSetupAeps = patientManagementConfiguration.PatientManagementConfiguration?.OverallTestResultSetup.HasFlag(OverallTestResultSetupType.Aeps),

                    // Sort Options
                    Sorting1Field1 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View1Field1),
                    Sorting1Field2 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View1Field2),
                    Sorting2Field1 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View2Field1),
                    Sorting2Field2 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View2Field2),
                    Sorting3Field1 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View3Field1),
                    Sorting3Field2 = FieldNames.FirstOrDefault((pfds) =>
                        pfds.Value ==
                        patientManagementConfiguration.PatientListViewConfigurationSet?.View3Field2),

                    BarCodeFormat = patientManagementConfiguration.QrBarCodeConfiguration.BarCodeFormat,
                    BarCodeNumberOfDigits = qrBarCodeConfigurationBarCodeNumberOfDigits,
                    QrCodeFormatStringSeparator = qrBarCodeConfigurationBarCodeQrCodeFormatStringSeparator,

                    MandatoryGroupLevels = fieldNames,
                };


                // The new one-element array also replaces the item left from any earlier
                // initialization.
                Data = new[] {SelectedItem};
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Runs synchronously and returns an already completed task. The result is true only when
        /// the configuration was stored and any requested re-evaluation succeeded; it is false when
        /// there is no item, too many active fields, a store failure or a re-evaluation failure.
        /// </summary>
        protected override Task<bool> SaveItemChanges()
        {
            // Read once, so every step below works on the same item even if SelectedItem is
            // reassigned during the save.
            var selectedItem = SelectedItem;
        

            if (selectedItem != null)
            {
                // Counts active rows only; a field counts as active if it is present, in any
                // mandatory group, or in the QR code. When MandatoryGroupLevels or its value is
                // null, the count is null, the comparison below is false, and the save goes ahead.
                var numberOfActivePatientFields = selectedItem.MandatoryGroupLevels?.Value?.Count(f => f.IsActive);
                // The limit is 25; with 26 active fields nothing is stored and the user gets a
                // warning.
                if (numberOfActivePatientFields > _maxNumberOfActivePatientFields)
                {
                    // The warning is built from three resource parts, each on its own line, with
                    // AppendFormat inserting the limit into the second part.
                    var sb = new StringBuilder();
                    sb.AppendLine(StringResources.PatientSettingsViewModel_TooManyActivePatientFieldsError_MessagePart1);
                    sb.AppendFormat(StringResources.PatientSettingsViewModel_TooManyActivePatientFieldsError_MessagePart2, _maxNumberOfActivePatientFields);
                    sb.AppendLine();
                    sb.AppendLine(StringResources.PatientSettingsViewModel_TooManyActivePatientFieldsError_MessagePart3);


                    MessageBoxService.Show(
                        sb.ToString(),
                        UiStringResources.Settings_SaveEntity_MessageBox_Caption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning
                    );

                    // Returning false leaves the item uncommitted, so the user's edits remain on
                    // screen.
                    return Task.FromResult(false);
                }

                // Failures are collected in this flag rather than shown inside the catch, so the
                // store-failure message has a single exit path that reports an error and returns
                // false.
                var storeOperatonFailure = false;
                // Declared outside the try block so the re-evaluation step after it can still read
                // the choice.
                var changeOverallScreeningResults = false;

                try
                {
                    // Every section is written as a new object; the only loaded data reused is the
                    // tracking field set. Example for the flag set below: with Abr and Dpoae
                    // enabled and the rest disabled, the value is OverallTestResultSetupType.Abr |
                    // OverallTestResultSetupType.Dpoae; with all five disabled it is 0.
                    var dtoPatientManagementConfiguration = new DtoPatientManagementConfiguration();

                    // The nullable item values are read with .Value, so an unset selection throws
                    // here and is reported as a store failure.
                    dtoPatientManagementConfiguration.PatientManagementConfiguration
                        = new PatientManagementConfiguration()
                        {
                            AepsTestResultEvaluationOption = selectedItem.AepsSingleTestResultAggregationRule,
                            TodoAutoRemovalRule = selectedItem.TodoAutoremovalRule,
                            OverallScreeningTestResultAggregation = selectedItem.SingleOverallScreeningResultEvaluationMethod.Value,
                            BestAudiologyTestResultAggregationOption = selectedItem.BestAudiologyTestResultAggregationOption.Value,
                            LastAudiologyTestResultAggregationOption = selectedItem.LastAudiologyTestResultAggregationOption.Value,
                            OverallTestResultSetup =
                                (selectedItem.EnableOverallScreeningResultSetupAbr.Value
                                    ? OverallTestResultSetupType.Abr
                                    : 0) |
                                (selectedItem.EnableOverallScreeningResultSetupTeoae.Value
                                    ? OverallTestResultSetupType.Teoae
                                    : 0) |
                                (selectedItem.EnableOverallScreeningResultSetupDpoae.Value
                                    ? OverallTestResultSetupType.Dpoae
                                    : 0) |
                                (selectedItem.EnableOverallScreeningResultSetupAssr.Value
                                    ? OverallTestResultSetupType.Assr
                                    : 0) |
                                (selectedItem.EnableOverallScreeningResultSetupAeps.Value
                                    ? OverallTestResultSetupType.Aeps
                                    : 0)
                        };

                    // Captured before the save, but the re-evaluation that depends on it runs only
                    // after the configuration has been stored.
                    changeOverallScreeningResults =
                        selectedItem.ChangeOverallScreeningResults.Value;

                    // Region code and format string start as null and are filled in only for the
                    // record types that use them, so a value left over from a different rule is
                    // never stored.
                    dtoPatientManagementConfiguration.MedicalRecordNumberConfiguration =
                        new MedicalRecordNumberConfiguration()
                        {
                            MedicalRecordType = selectedItem.PatientIdRule.Value,
                            RegionCode = null,
                            FormatString = null
                        };

                    // A region code is stored only for the QuareVel rule, and only when a non-empty
                    // code was entered.
                    if (dtoPatientManagementConfiguration.MedicalRecordNumberConfiguration?.MedicalRecordType ==
                        MedicalRecordTypes.QuareVel && !string.IsNullOrEmpty(selectedItem.PatientIdRegionCode.Value))
                    {
                        // Converts the entered code back into the stored region form, the reverse
                        // of the GetCodeFromRegionCode call used when loading.
                        dtoPatientManagementConfiguration.MedicalRecordNumberConfiguration
                            .SetRegionCodeFromCode(regionCodeAsString: selectedItem.PatientIdRegionCode.Value);
                    }

                    // A format string is stored only for the SolronorBavaria and CustomizableFormat
                    // rules; every other rule saves null.
                    if (dtoPatientManagementConfiguration.MedicalRecordNumberConfiguration?.MedicalRecordType ==
                        MedicalRecordTypes.SolronorBavaria ||
                        dtoPatientManagementConfiguration.MedicalRecordNumberConfiguration?.MedicalRecordType ==
                        MedicalRecordTypes.CustomizableFormat)
                    {
                        // A null format from the item is stored as null.
                        dtoPatientManagementConfiguration.MedicalRecordNumberConfiguration.FormatString
                            = selectedItem.PatientIdCustomizableFormat?.Value;
                    }

                    // A sort combo box left empty stores null for that view field; otherwise the
                    // field number of the chosen row is stored.
                    dtoPatientManagementConfiguration.PatientListViewConfigurationSet =
                        new PatientListViewConfigurationSet
                        {
                            View1Field1 = selectedItem.Sorting1Field1?.Value?.Value,
                            View1Field2 = selectedItem.Sorting1Field2?.Value?.Value,
                            View2Field1 = selectedItem.Sorting2Field1?.Value?.Value,
                            View2Field2 = selectedItem.Sorting2Field2?.Value?.Value,
                            View3Field1 = selectedItem.Sorting3Field1?.Value?.Value,
                            View3Field2 = selectedItem.Sorting3Field2?.Value?.Value,
                        };

                    // Collects each QR field with its display order, and the list is sorted only
                    // when the QR code configuration is built, so the loops below may add fields
                    // in any order. Example: in a grid of 12 rows with QR rows at orders 4 and 1,
                    // and the test date at 12, the stored order is the field at 1, then the field
                    // at 4, then the test date.
                    var qrCodePatientFieldDisplayOrders =
                        new List<(PatientFieldNumber patientFieldNumber, int displayOrder)>();

                    // ListOrderedPatientFields must be assigned by the view before a save; it
                    // supplies the grid rows in their on-screen order, and if it is unset Invoke
                    // throws, which the catch below turns into the store-failure message.
                    var patientFields = ListOrderedPatientFields.Invoke();

                    // Reorder the listview according to the order number attached with each row
                    var i = 0;
                    // Renumbers every row 0, 1, 2 ... in the order the grid shows them, so the
                    // numbers written into the field configurations below are contiguous whatever
                    // gaps or duplicates drag-and-drop left behind.
                    foreach (var patientFieldNumberField in patientFields)
                    {
                        // The new numbers stay on the rows even if the save fails later.
                        var pfds = (PatientSettingsViewField)patientFieldNumberField;
                        pfds.OrderNumber.Value = i++;
                    }

                    // Field presence and order numbers are written back only when the field grid
                    // reports a change; otherwise TrackingPatientFields is left unset on the saved
                    // object.
                    if (selectedItem.MandatoryGroupLevels?.IsChanged == true)
                    {
                        // Rows are matched by field number, so a row changes only the
                        // configurations with the same FieldNumber; if two configurations shared a
                        // number, both would take that row's values.
                        foreach (var fieldConfiguration in _configurableDevicePatientFields.FieldConfigurations)
                        {
                            if(fieldConfiguration is null)
                                continue;

                            var f = selectedItem.MandatoryGroupLevels?.Value?.FirstOrDefault(
                                f => f.Value == fieldConfiguration.FieldNumber);
                            if (f is not null)
                            {
                                // Presence is rebuilt from scratch so that a flag cleared in the
                                // grid is also cleared in the stored configuration; OR-ing onto
                                // the old value would keep stale flags.
                                fieldConfiguration.FieldPresence = 0;
                                // Example: a row with IsActive and IsInMandatoryGroup1 set is
                                // stored as Active | MandatoryGroup1, even if it was
                                // MandatoryGroup2 before. QR membership is not a presence flag and
                                // is stored only through QrCodePatientFields.
                                if (f.IsActive == true)
                                    fieldConfiguration.FieldPresence |= FieldPresenceType.Active;
                                if (f.IsInMandatoryGroup1 == true)
                                    fieldConfiguration.FieldPresence |= FieldPresenceType.MandatoryGroup1;
                                if (f.IsInMandatoryGroup2 == true)
                                    fieldConfiguration.FieldPresence |= FieldPresenceType.MandatoryGroup2;
                                if (f.IsInMandatoryGroup3 == true)
                                    fieldConfiguration.FieldPresence |= FieldPresenceType.MandatoryGroup3;

                                // Takes the order number assigned by the renumbering loop above,
                                // so the stored field order follows the grid order.
                                fieldConfiguration.OrderNumber = (int)f.OrderNumber.Value;

                                // add the patient field to the QR code if it is to be included in the QR code
                                if (f.IsInQrCode == true)
                                {
                                    // Uses the configuration's order number, which was just copied
                                    // from the row, so the QR order follows the grid order.
                                    qrCodePatientFieldDisplayOrders.Add(
                                        (
                                            patientFieldNumber: fieldConfiguration.FieldNumber,
                                            displayOrder: fieldConfiguration.OrderNumber
                                        )
                                    );
                                }
                            }
                        }

                        // The signature of the loaded field set is passed back with the edited
                        // configurations, which are the same instances that were loaded and have
                        // just been changed in place.
                        dtoPatientManagementConfiguration.TrackingPatientFields =
                            new TrackingPatientFieldConfigurationSet()
                            {
                                FieldConfigurationSetSignature = _configurableDevicePatientFields.FieldConfigurationSetSignature,
                                FieldConfigurations = _configurableDevicePatientFields?.FieldConfigurations
                            };
                    }
                    else
                    {
                        // When the grid reports no change, the configurations are not touched, and
                        // the QR order comes directly from each row's renumbered OrderNumber.
                        foreach (var fieldConfiguration in _configurableDevicePatientFields.FieldConfigurations)
                        {
                            if(fieldConfiguration is null)
                                continue;

                            var f = selectedItem.MandatoryGroupLevels?.Value?.FirstOrDefault(
                                f => f.Value == fieldConfiguration.FieldNumber);
                            if (f is not null && f.IsInQrCode == true)
                            {
                                qrCodePatientFieldDisplayOrders.Add(
                                    (
                                        patientFieldNumber: fieldConfiguration.FieldNumber,
                                        displayOrder: (int)f.OrderNumber.Value
                                    )
                                );
                            }
                        }
                    }

                    // The patient test date is always appended to the QR code field list, with a
                    // display order equal to the number of grid rows, so it sorts after every
                    // configured field; with 12 rows it gets order 12, while the rows hold 0 to
                    // 11.
                    qrCodePatientFieldDisplayOrders.Add(((PatientFieldNumber)PatientTestDateFieldNumber, patientFields.Count));

                    // The QR code field list is rebuilt here from the rows marked IsInQrCode,
                    // which are collected whether or not MandatoryGroupLevels has changed.
                    dtoPatientManagementConfiguration.QrBarCodeConfiguration =
                        new PatientManagementQrBarCodeConfiguration()
                        {
                            BarCodeFormat = selectedItem.BarCodeFormat.Value,
                            BarCodeNumberOfDigits = selectedItem.BarCodeNumberOfDigits.Value,
                            QrCodeFormatStringSeparator = selectedItem.QrCodeFormatStringSeparator.Value,
                            QrCodePatientFields =
                                qrCodePatientFieldDisplayOrders.OrderBy(e => e.displayOrder).Select(e => e.patientFieldNumber).ToArray()
                        };

                    //
                    // Commit patient management configuration
                    //
                    _patientManagementConfigurationSaveService.Save(dtoPatientManagementConfiguration);

                    {
                        // The region code and format string are read back from what was saved, so
                        // the screen shows the value the store received, for example null after
                        // switching to a rule that does not use it.
                        selectedItem.PatientIdRegionCode = dtoPatientManagementConfiguration.MedicalRecordNumberConfiguration.GetCodeFromRegionCode();
                        selectedItem.PatientIdCustomizableFormat = dtoPatientManagementConfiguration.MedicalRecordNumberConfiguration.FormatString;
                    }
                }
                catch (Exception)
                {
                    // Any exception lands here, whether from reading unset item values, invoking
                    // ListOrderedPatientFields, a bad row cast or the save service itself; the
                    // exception is neither shown nor kept.
                    storeOperatonFailure = true;
                }

                if (storeOperatonFailure == true)
                {
                    // When no provider is registered for the patient management category,
                    // FirstOrDefault yields null and the generic store-failure text is used.
                    var messageInformationProvider =
                        _messageInformationProviders.FirstOrDefault(x =>
                            x.MessageCategoryId == PatientManagementMessageIds.CategoryId);

                    // The ?? also covers GetMessageTextOrDefault returning null, in which case the
                    // generic text is used as well.
                    var messageText = messageInformationProvider?.GetMessageTextOrDefault(
                        messageId: PatientManagementMessageIds.GeneralDatabaseFailure
                    ) ?? UiStringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;


                    MessageBoxService.Show(
                        messageText,
                        UiStringResources.Settings_SaveEntity_MessageBox_Caption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning
                    );

                    // The item is not committed, so the user's edits stay pending and a later save
                    // can try again.
                    return Task.FromResult(false);
                }

                // Stored screening results are re-evaluated only after the configuration is saved
                // successfully, so the evaluation uses the new rules.
                if (changeOverallScreeningResults)
                {
                    //
                    // Commit re-evaluation of patient screening records
                    //

                    try
                    {
                        // Date bounds are passed as null when the item leaves them unset, and the
                        // missing date of birth rule falls back to Ignore.
                        _evaluateAllPatientScreeningInformationService
                            .Evaluate(
                                dobStartDate: selectedItem?.ChangeScreeningEvaluationRecordsStartDate?.Value,
                                dobEndDate: selectedItem?.ChangeScreeningEvaluationRecordsEndDate?.Value,
                                missingDoBRule: selectedItem?.ChangeScreeningEvaluationRecordsMissingDoBRule?.Value ?? MissingDoBRuleType.Ignore
                                );
                    }
                    catch (Exception)
                    {
                        //
                        // Provide information about failure using standard messagebox hook...
                        //

                        var feedbackReceiverCategoryId = PatientManagementMessageIds.CategoryId;

                        // First throws if no provider for this category is registered; that
                        // exception would escape from inside this catch.
                        var messageInformationProviderr = _messageInformationProviders.First(x =>
                            x.MessageCategoryId == feedbackReceiverCategoryId);

                        // This path has no fallback text, so the message box shows whatever the
                        // provider returns.
                        var messageText = messageInformationProviderr?.GetMessageTextOrDefault(
                            messageId: PatientManagementMessageIds.FailureWhileRebuildingPatientScreeningInformation
                        );

                        MessageBoxService.Show(
                            messageText,
                            UiStringResources.Settings_SaveEntity_MessageBox_Caption,
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning
                        );

                        // By this point the new configuration is already stored and only the
                        // re-evaluation has failed; the item stays uncommitted, so its edits still
                        // count as unsaved.
                        return Task.FromResult(false);
                    }
                }


                // Committing accepts the current values as the new originals, and this is reached
                // only after both the save and any re-evaluation have succeeded.
                selectedItem.IsNew = false;
                selectedItem.Commit();

                // Asks WPF to re-query CanExecute, so command states such as Save refresh now that
                // the item is no longer dirty.
                CommandManager.InvalidateRequerySuggested();

                return Task.FromResult(true);
            }

            // With no selected item there is nothing to save, and the result is false.
            return Task.FromResult(false);
        }
#endregion

#region Private Methods

        /// <summary>
        /// Sets the new order number of each dragged row from the drop target. Which way the row
        /// moved is judged from its original order number compared with its current one, and this
        /// decides how Before or After shifts the number by one. The values are only provisional:
        /// the save renumbers all rows from the grid order.
        /// </summary>
        private void DropRecord(DropRecordEventArgs e)
        {
            // GetData asks the drag payload for the RecordDragDropData format, whose Records are
            // the rows being dragged.
            var dragEventData = e.Data.GetData(typeof(RecordDragDropData));

            // The cast assumes the drag payload is RecordDragDropData holding
            // PatientSettingsViewField rows; any other payload throws here.
            var rows = (Object[])((RecordDragDropData)dragEventData).Records;
            // Every dragged row takes its number from the same target handle, so rows dragged
            // together can end up with equal numbers; the renumbering during the save then gives
            // them distinct values in grid order.
            foreach (var row in rows)
            {
                var swapRow = (PatientSettingsViewField)row;

                // Example: a row with original value 2 and current value 5 counts as moving down,
                // so a drop After target handle 7 gives 8 and a drop Before gives 7. A row with
                // original value 5 and current value 2 counts as moving up, so a drop Before
                // handle 1 gives 0 and a drop After gives 1.
                if (swapRow.OrderNumber.OriginalValue < swapRow.OrderNumber.Value)
                {
                    // Moving down: an After drop places the row one past the target handle.
                    swapRow.OrderNumber.Value = e.TargetRowHandle;
                    if (e.DropPosition == DropPosition.After)
                        swapRow.OrderNumber.Value++;
                }
                else
                {
                    // Moving up, or no net change: a Before drop places the row one before the
                    // target handle.
                    swapRow.OrderNumber.Value = e.TargetRowHandle;
                    if (e.DropPosition == DropPosition.Before)
                        swapRow.OrderNumber.Value--;
                }
            }
        }

#endregion Private Methods
    }
}
