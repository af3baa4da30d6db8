/*
 * Lists stored AEPS measurement presets for editing in a grid, and lets the user add, save, delete
 * and reload them on top of the shared list view model base. The constructor builds every option
 * list the item models bind to, plus one ribbon button per device type that supports AEPS presets.
 * Loading goes through CreateItemModel, which turns each stored preset and its deserialized
 * settings into an item model. Saving reverses that path in SaveChangesAsync, rebuilding a preset
 * entity from the item's current selections. Data, SelectedItem, FocusedRowHandle and IsWaiting
 * are shared with the base class, and Refresh reloads through InitializeAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.DeviceManagement.Models.Aeps;
using QuareVel.ANNA.Services.Contracts;
using QuareVel.ANNA.Services.Contracts.InstrumentManagement.MeasurementPresetSeeding;
using QuareVel.ANNA.UserInterface.Converters;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Aeps;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.Infrastructure;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;

namespace QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Aeps
{
    public class AepsListViewModel : ListViewModelBase<AepsListViewItemModel>, IAepsListViewModel
    {
        private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;
        private readonly IProvideMessageIdInformationService[] _messageInformationProviders;
        private readonly IProvideInstrumentImage _instrumentImageProvider;
        private readonly IEntitySerializationProviderService<string> _serializationProviderService;
        private readonly ILoadInstrumentMeasurementPresetListService _loadInstrumentMeasurementPresetListService;
        private readonly ISaveInstrumentMeasurementPresetService _saveInstrumentMeasurementPresetService;
        private readonly IDeleteInstrumentMeasurementPresetService _deleteInstrumentMeasurementPresetService;
        /// <summary>
        /// One converter instance is kept for the lifetime of the view model and reused for every
        /// ribbon glyph built in the constructor.
        /// </summary>
        private readonly ByteArrayToBitmapImageConverter _byteArrayToBitmapImageConverter = new ByteArrayToBitmapImageConverter();
        /// <summary>
        /// Replaced with a fresh source at the start of each save, delete and refresh, so it always
        /// belongs to the most recent of those operations.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private ICommand _enablePresetItemCommand;
        private ICommand _refreshCommand;

        /// <summary>
        /// Created lazily on first access. Executing it does nothing; bindings only see its
        /// availability, which follows IsAddItemAvailable from the base class.
        /// </summary>
        public ICommand EnablePresetItemCommand => _enablePresetItemCommand ?? (_enablePresetItemCommand = new DelegateCommand<object>(param => { }, IsAddItemAvailable));
        /// <summary>
        /// Created lazily on first access; it can run only when IsRefreshAvailable allows it, so it
        /// is blocked during a load or layout customization.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new DelegateCommand(Refresh, IsRefreshAvailable));

        /// <summary>
        /// Save, add and delete all require the same permission, so a user who lacks it can use
        /// none of the three.
        /// </summary>
        protected override Guid? UserSavePermission => InstrumentManagementPermissions.ConfigureTestModules;
        protected override Guid? UserAddPermission => InstrumentManagementPermissions.ConfigureTestModules;
        protected override Guid? UserDeletePermission => InstrumentManagementPermissions.ConfigureTestModules;

        /// <summary>
        /// Option lists are assigned once in the constructor and passed by reference into every
        /// item model, so all rows share the same option objects.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, ushort>> CategoryList
        {
            get => GetProperty(() => CategoryList);
            private set => SetProperty(() => CategoryList, value);
        }

        public IEnumerable<BindableNameValueObject<string, ushort>> AbrLevelList
        {
            get => GetProperty(() => AbrLevelList);
            private set => SetProperty(() => AbrLevelList, value);
        }

        public IEnumerable<BindableNameValueObject<string, ushort>> AssrLevelList
        {
            get => GetProperty(() => AssrLevelList);
            private set => SetProperty(() => AssrLevelList, value);
        }

        public IEnumerable<BindableNameValueObject<string, ushort>> PassCriterionOptionList
        {
            get => GetProperty(() => PassCriterionOptionList);
            private set => SetProperty(() => PassCriterionOptionList, value);
        }

        public IEnumerable<BindableNameValueObject<string, bool>> AutoStartList
        {
            get => GetProperty(() => AutoStartList);
            private set => SetProperty(() => AutoStartList, value);
        }       
        public IEnumerable<BindableNameValueObject<string, NormAreaPatientType>> AgeGroupOptionList
        {
            get => GetProperty(() => AgeGroupOptionList);
            private set => SetProperty(() => AgeGroupOptionList, value);
        }

        public IEnumerable<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>> MainsFrequencyConfigurationList
        {
            get => GetProperty(() => MainsFrequencyConfigurationList);
            private set => SetProperty(() => MainsFrequencyConfigurationList, value);
        }

        public IEnumerable<BindableNameValueObject<string, bool>> StimulusDuringPauseList
        {
            get => GetProperty(() => StimulusDuringPauseList);
            private set => SetProperty(() => StimulusDuringPauseList, value);
        }

        public IEnumerable<BindableNameValueObject<string, bool>> StatusList
        {
            get => GetProperty(() => StatusList);
            private set => SetProperty(() => StatusList, value);
        }

        public IEnumerable<RibbonBarButtonItem> PresetTypes
        {
            get => GetProperty(() => PresetTypes);
            private set => SetProperty(() => PresetTypes, value);
        }

        public IEnumerable<BindableNameValueObject<string, ushort>> MeasuringTimeOptionList
        {
            get => GetProperty(() => MeasuringTimeOptionList);
            private set => SetProperty(() => MeasuringTimeOptionList, value);
        }

        /// <summary>
        /// Only some dependencies are stored in fields; the option provider services and the type
        /// resolver are used inside the constructor alone and are not kept afterwards.
        /// </summary>
        public AepsListViewModel(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IVerifyAccessPermissionService verifyAccessPermissionService, IApplicationSystemInformationService applicationSystemInformationService, ILoadInstrumentMeasurementPresetListService loadInstrumentMeasurementPresetListService, ISaveInstrumentMeasurementPresetService saveInstrumentMeasurementPresetService, IDeleteInstrumentMeasurementPresetService deleteInstrumentMeasurementPresetService, IProvidePresetCategoryService presetCategoryProviderService, IProvidePresetStatusOptionService presetStatusOptionsService, IProvideMainsFrequencyOptionService mainsFrequencyOptionsProviderService, IProvideAbrLevelService abrLevelProviderService, IProvideAgeGroupService ageGroupProviderService, IProvideStimulusDuringPauseOptionService stimulusDuringPauseOptionsProviderService, IProvideAssrLevelOptionService assrLevelOptionProviderService, IProvideAssrPassCriterionOptionService assrPassCriterionOptionService, IProvideAssrAutoStartOptionService assrAutoStartOptionService, IProvideAssrMeasuringTimeOptionService assrMeasuringTimeOptionService, IProvideInstrumentImage instrumentImageProvider, IEntitySerializationProviderService<string> serializationProviderService, IEntityDeserializationProviderService<string> deserializationProviderService, IProvideMessageIdInformationService[] messageInformationProviders, ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService, ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService, ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService) : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
        {
            // The access service has already been handed to the base constructor, so this check
            // runs only after the base has been built with it.
            if (verifyAccessPermissionService == null)
                throw new ArgumentException(nameof(verifyAccessPermissionService));

            // These providers are checked but never stored; a null one fails here rather than at
            // the Get call below.
            if (presetCategoryProviderService == null)
                throw new ArgumentException(nameof(presetCategoryProviderService));

            if (presetStatusOptionsService == null)
                throw new ArgumentException(nameof(presetStatusOptionsService));

            if (mainsFrequencyOptionsProviderService == null)
                throw new ArgumentException(nameof(mainsFrequencyOptionsProviderService));

            if (abrLevelProviderService == null)
                throw new ArgumentException(nameof(abrLevelProviderService));

            if (ageGroupProviderService == null)
                throw new ArgumentException(nameof(ageGroupProviderService));

            if (stimulusDuringPauseOptionsProviderService == null)
                throw new ArgumentException(nameof(stimulusDuringPauseOptionsProviderService));

            if (assrLevelOptionProviderService == null)
                throw new ArgumentException(nameof(assrLevelOptionProviderService));

            if (assrPassCriterionOptionService == null)
                throw new ArgumentException(nameof(assrPassCriterionOptionService));

            if (assrAutoStartOptionService == null)
                throw new ArgumentException(nameof(assrAutoStartOptionService));

            if (assrMeasuringTimeOptionService == null)
                throw new ArgumentException(nameof(assrMeasuringTimeOptionService));

            // Services needed after construction are stored here; a null argument throws
            // ArgumentException carrying the parameter name.
            _loadInstrumentMeasurementPresetListService = loadInstrumentMeasurementPresetListService ?? throw new ArgumentException(nameof(loadInstrumentMeasurementPresetListService));
            _saveInstrumentMeasurementPresetService = saveInstrumentMeasurementPresetService ?? throw new ArgumentException(nameof(saveInstrumentMeasurementPresetService));
            _deleteInstrumentMeasurementPresetService = deleteInstrumentMeasurementPresetService ?? throw new ArgumentException(nameof(deleteInstrumentMeasurementPresetService));
            _instrumentImageProvider = instrumentImageProvider ?? throw new ArgumentException(nameof(instrumentImageProvider));
            _serializationProviderService = serializationProviderService ?? throw new ArgumentException(nameof(serializationProviderService));
            _deserializationProviderService = deserializationProviderService ?? throw new ArgumentException(nameof(deserializationProviderService));
            _messageInformationProviders = messageInformationProviders ?? throw new ArgumentException(nameof(messageInformationProviders));

            // Each provider returns pairs whose second item is the display text and whose first is
            // the value, so the pair is swapped into name-then-value order. ToList runs each
            // provider exactly once and fixes the result for the lifetime of the view model.
            CategoryList = presetCategoryProviderService.GetCategories().Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1)).ToList();
            StatusList = presetStatusOptionsService.GetPresetStatusOptions().Select(pc => new BindableNameValueObject<string, bool>(pc.Item2, pc.Item1)).ToList();
            AbrLevelList = abrLevelProviderService.GetAbrLevels().Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1)).ToList();
            // Age groups alone are ordered by their enum value, so the list order does not depend
            // on the order the provider returns them in.
            AgeGroupOptionList = ageGroupProviderService.GetAgeGroups().Select(ag => new BindableNameValueObject<string, NormAreaPatientType>(ag.Item2, ag.Item1)).OrderBy(i => i.Value).ToList();
            AssrLevelList = assrLevelOptionProviderService.GetAssrLevels().Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1)).ToList();
            PassCriterionOptionList = assrPassCriterionOptionService.GetAssrPassCriterionOptions().Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1)).ToList();
            AutoStartList = assrAutoStartOptionService.GetAssrAutoStartOptions().Select(pc => new BindableNameValueObject<string, bool>(pc.Item2, pc.Item1)).ToList();
            MainsFrequencyConfigurationList = mainsFrequencyOptionsProviderService.GetMainsFrequencyOptions().Select(pc => new BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>(pc.Item2, pc.Item1)).ToList();
            StimulusDuringPauseList = stimulusDuringPauseOptionsProviderService.GetStimulusDuringPauseOptions().Select(pc => new BindableNameValueObject<string, bool>(pc.Item2, pc.Item1)).ToList();
            MeasuringTimeOptionList = assrMeasuringTimeOptionService.GetAssrMeasuringTimeOptions().Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1)).ToList();

            // Fetches the 32-pixel icon for a device type and converts its bytes into a WPF image
            // through the shared converter, using the invariant culture.
            ImageSource GetImageSource(DeviceType deviceType, uint? deviceSerial)
            {
                // No serial number is passed from the preset-type loop, so the image depends only
                // on the device type.
                var bytes = _instrumentImageProvider.GetByDeviceType(deviceType, deviceSerial, IconImageSize.ImageSize32);
                return (ImageSource)_byteArrayToBitmapImageConverter.Convert(bytes, typeof(ImageSource), null, System.Globalization.CultureInfo.InvariantCulture);
            }

            // fill list with preset types
            var applicationSystem = applicationSystemInformationService.Get().ApplicationSystem;
            // Resolves the seeder registered for the running application system and falls back to
            // the QLink registration when none exists, so every application system gets a list of
            // preset types to offer.
            var measurementPresetSeeder = typeResolverService.IsResolvable<IProvideSupportedMeasurementPresetDeviceTypesService>(applicationSystem) ? typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(applicationSystem) : typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(ApplicationSystem.QLink);
            // The null-conditional call means a resolver that returns null leaves
            // supportedDeviceTypes null, and the ribbon then gets an empty list of preset types.
            var supportedDeviceTypes = measurementPresetSeeder?.GetSupportedDeviceTypes();
            var presetTypes = new List<RibbonBarButtonItem>();

            if (supportedDeviceTypes != null)
            {
                // One button is added per supported device type, in the order the seeder returns
                // them.
                foreach (var supportedDeviceType in supportedDeviceTypes)
                {
                    // Device types whose supported preset types do not include the AEPS signature
                    // get no button.
                    if (!measurementPresetSeeder.GetSupportedPresetTypes(supportedDeviceType).Contains(Signatures.InstrumentMeasurementPresetAeps))
                        continue;

                    // The button text is the enum name of the device type.
                    presetTypes.Add(new RibbonBarButtonItem(supportedDeviceType.ToString())
                    {
                        // set glyph if available
                        Glyph = GetImageSource(supportedDeviceType, null),
                        Command = AddItemCommand,
                        CommandParameter = supportedDeviceType
                    });
                }
            }

            // Assigned once after the loop, so the view sees the finished list in a single
            // property change.
            PresetTypes = presetTypes;
        }

        /// <summary>
        /// IsWaiting is raised for the whole load, which disables refresh until the finally block
        /// clears it, even when loading throws or is cancelled.
        /// </summary>
        public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
        {
            try
            {
                IsWaiting = true;

                // Only presets stored under the AEPS preset type signature are loaded; each
                // becomes an item model through CreateItemModel.
                var measurementPresets = await _loadInstrumentMeasurementPresetListService.LoadByPresetTypeIdAsync(Signatures.InstrumentMeasurementPresetAeps, cancellationToken);
                var elements = measurementPresets.Select(CreateItemModel).ToList();

                // Data is replaced before the base initialization runs, so the base works on the
                // freshly loaded rows.
                Data = elements;
                await base.InitializeAsync(parameter, cancellationToken);
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Synchronous counterpart of InitializeAsync, following the same order: raise IsWaiting,
        /// load, build item models, set Data, then initialize the base.
        /// </summary>
        public override void Initialize(object parameter)
        {
            try
            {
                IsWaiting = true;

                var measurementPresets = _loadInstrumentMeasurementPresetListService.LoadByPresetTypeId(Signatures.InstrumentMeasurementPresetAeps);
                var elements = measurementPresets.Select(CreateItemModel).ToList();

                Data = elements;
                base.Initialize(parameter);
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Called by AddItemCommand from a ribbon button; param must be a DeviceType, otherwise the
        /// cast below throws InvalidCastException.
        /// </summary>
        protected override void AddItem(object param)
        {
            // Search and filter text are reset before the new row is added.
            SearchString = null;
            SelectedFilterString = null;

            var deviceType = (DeviceType)param;

            // The new entity gets a fresh Id and starts active; name, category and the other
            // fields are left for the user to fill in.
            var element = new InstrumentMeasurementPreset
            {
                Id = Guid.NewGuid(),
                DeviceType = (int)deviceType,
                IsActive = true
            };

            // Only QScreen gets a default settings object; any other device type passes null
            // settings into the item model.
            QScreenAepsPresetConfigurationSetting presetConfigurationSetting = null;
            if (deviceType == DeviceType.QScreen)
            {
                presetConfigurationSetting = new QScreenAepsPresetConfigurationSetting();
            }

            // The final true argument marks the item as new, which later sends it to the add
            // service on save and lets delete skip the service call.
            var serializedPresetConfigurationSetting = new AepsListViewItemModel(element, presetConfigurationSetting, CategoryList, AbrLevelList, AssrLevelList, AgeGroupOptionList, PassCriterionOptionList, AutoStartList, MainsFrequencyConfigurationList, StimulusDuringPauseList, MeasuringTimeOptionList, StatusList, true);

            // Union appends the row without duplicating an equal one. When Data is null the
            // expression stays null, so the row is not listed even though it becomes the selected
            // item below.
            Data = Data?.Union(new[] { serializedPresetConfigurationSetting });

            SelectedItem = serializedPresetConfigurationSetting;
        }

        /// <summary>
        /// Saves only the selected row. On failure it shows a warning and returns false, leaving
        /// the row uncommitted; on success it updates the row's Modified value, clears IsNew and
        /// commits the row.
        /// </summary>
        protected override async Task<bool> SaveItemChanges()
        {
            var selectedAepsElement = SelectedItem;

            if (selectedAepsElement != null)
            {
                _cancellationTokenSource = new CancellationTokenSource();
                var (successful, operationId, saveDate) = await SaveChangesAsync(selectedAepsElement, _cancellationTokenSource.Token);

                if (!successful)
                {
                    // show message
                    var messageProvider = _messageInformationProviders.FirstOrDefault(x => x?.MessageCategoryId == InstrumentMeasurementPresetMessageIds.CategoryId);
                    // The operation id returned by the service picks a specific text from the
                    // preset message provider; a missing id is looked up as Guid.Empty, and a
                    // missing provider or text falls back to the generic failure text.
                    var message = messageProvider?.GetMessageTextOrDefault(operationId ?? Guid.Empty) ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                    MessageBoxService.Show(message, StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }

                // saveDate is the Modified value that SaveChangesAsync sent with the preset, so
                // the row keeps its own timestamp rather than one produced by the store.
                selectedAepsElement.Modified = saveDate.Value;
                // Clearing IsNew makes the next save of this row an update instead of a second
                // add.
                selectedAepsElement.IsNew = false;
                selectedAepsElement.Commit();
                // Asks WPF to re-evaluate every command's CanExecute, so buttons that depend on
                // the committed state refresh at once.
                CommandManager.InvalidateRequerySuggested();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a preset entity from the row, serializes QScreen settings into its configuration
        /// blob, and calls add or update depending on IsNew. Returns the service's success flag and
        /// operation id together with the Modified value that was sent.
        /// </summary>
        private async Task<(bool successful, Guid? operationId, DateTime? saveDate)> SaveChangesAsync(AepsListViewItemModel selectedPresetElement, CancellationToken cancellationToken)
        {
            string serializedPresetConfigurationSetting = null;

            // The configuration blob is built only for QScreen; for any other device type it stays
            // null.
            if ((DeviceType)selectedPresetElement.DeviceType == DeviceType.QScreen)
            {
                // Each option selection and its inner value must be set, since the chained Value
                // accesses are not null-guarded; only AbrAgeGroup falls back, to the default
                // NormAreaPatientType, when nothing is selected.
                var presetConfigurationSetting = new QScreenAepsPresetConfigurationSetting
                {
                    AutoStart = selectedPresetElement.AutoStart.Value.Value,
                    MainsFrequencyConfiguration = selectedPresetElement.MainsFrequencyConfiguration.Value.Value,
                    StimulusDuringPause = selectedPresetElement.StimulusDuringPause.Value.Value,
                    AbrLevel = selectedPresetElement.AbrLevel.Value.Value,
                    AbrAgeGroup = (int)(selectedPresetElement.AbrAgeGroup?.Value?.Value ?? default(NormAreaPatientType)),
                    AssrLevel = selectedPresetElement.AssrLevel.Value.Value,
                    AssrPassCriterion = selectedPresetElement.AssrPassCriterion.Value.Value,
                    AssrMeasuringTime = selectedPresetElement.AssrMeasuringTime.Value.Value
                };
                serializedPresetConfigurationSetting = _serializationProviderService.Serialize(presetConfigurationSetting);
            }

            // Category stays null when none is chosen, and IsActive defaults to true when no
            // status is selected.
            var preset = new InstrumentMeasurementPreset
            {
                Id = selectedPresetElement.Id,
                Name = (string)selectedPresetElement.Name,
                Description = (string)selectedPresetElement.Description,
                Category = (int?)selectedPresetElement.Category?.Value?.Value,
                PresetTypeId = Signatures.InstrumentMeasurementPresetAeps,
                DeviceType = (int)selectedPresetElement.DeviceType,
                ConfigurationBlob = serializedPresetConfigurationSetting,
                Created = selectedPresetElement.Created,
                Modified = selectedPresetElement.Modified, 
                IsActive = selectedPresetElement.Status?.Value?.Value ?? true
            };

            (bool successful, Guid? operationId) saveResult;

            // New rows are added and existing ones updated, both with the same entity and
            // cancellation token.
            if (selectedPresetElement.IsNew)
            {
                saveResult = await _saveInstrumentMeasurementPresetService.AddInstrumentMeasurementPresetAsync(preset, cancellationToken);
            }
            else
            {
                saveResult = await _saveInstrumentMeasurementPresetService.UpdateInstrumentMeasurementPresetAsync(preset, cancellationToken);
            }

            return (saveResult.successful, saveResult.operationId, preset.Modified);
        }

        /// <summary>
        /// The blob is always read as QScreen AEPS settings whatever the preset's device type, and
        /// the final false argument marks the row as already stored.
        /// </summary>
        private AepsListViewItemModel CreateItemModel(InstrumentMeasurementPreset preset)
        {
            var presetConfigurationSetting = _deserializationProviderService.Deserialize<QScreenAepsPresetConfigurationSetting>(preset.ConfigurationBlob);

            return new AepsListViewItemModel(preset, presetConfigurationSetting, CategoryList, AbrLevelList, AssrLevelList, AgeGroupOptionList, PassCriterionOptionList, AutoStartList, MainsFrequencyConfigurationList, StimulusDuringPauseList, MeasuringTimeOptionList, StatusList, false);
        }

        /// <summary>
        /// A new row was never stored, so it is only removed from Data; a stored row is deleted
        /// through the service first, and a failed delete shows a warning and keeps the row.
        /// </summary>
        protected override async Task<bool> DeleteItem(AepsListViewItemModel item)
        {
            // The focused row is captured before Data changes, since removing the row shifts the
            // row handles.
            var currentFocusedRowHandle = FocusedRowHandle;
            _cancellationTokenSource = new CancellationTokenSource();

            if (!item.IsNew)
            {
                var (successful, operationId) = await _deleteInstrumentMeasurementPresetService.DeleteInstrumentMeasurementPresetAsync(item.Id, _cancellationTokenSource.Token);

                if (!successful)
                {
                    // show message
                    var messageProvider = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == InstrumentMeasurementPresetMessageIds.CategoryId);
                    var message = messageProvider?.GetMessageTextOrDefault(operationId ?? Guid.Empty) ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                    MessageBoxService.Show(message, StringResources.Settings_DeleteEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }

            // Except removes every row equal to the deleted item and yields a new sequence, which
            // raises the Data change for the grid.
            Data = Data.Except(new[] { item });

            if (Data?.Any() == true)
            {
                // Focus moves to the row above the deleted one and never below zero: deleting row
                // 3 focuses row 2, deleting row 0 keeps row 0. When no rows remain the focus is
                // left unchanged.
                FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
            }

            return true;
        }

        /// <summary>
        /// Refresh stays unavailable while a load runs or layout customization is active; it is
        /// virtual so derived classes can add conditions.
        /// </summary>
        protected virtual bool IsRefreshAvailable()
        {
            if (IsWaiting)
                return false;

            return IsLayoutCustomization == false;
        }

        /// <summary>
        /// This is async void because commands need a void handler, so exceptions from the reload
        /// are shown in a message box here. It returns early when the view is inactive.
        /// </summary>
        private async void Refresh()
        {
            if (!IsActive)
                return;

            // A new source is created for each refresh and its token is passed to InitializeAsync.
            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                await InitializeAsync(null, _cancellationTokenSource.Token);

                // After a successful reload the first row is focused, since the previously focused
                // row may no longer exist.
                FocusedRowHandle = 0;
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                MessageBoxService.Show(ex.Message, StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
