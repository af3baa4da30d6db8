/*
 * Presents the stored ABR measurement presets as an editable list and creates, saves and deletes
 * them through the instrument preset services. The constructor fills the option lists the rows
 * bind to and builds one ribbon button per device type that supports ABR presets; each button runs
 * AddItemCommand with its device type, which reaches AddItem. InitializeAsync, Initialize and
 * Refresh load the presets of the ABR preset type and wrap each in a row model through
 * CreateItemModel. SaveItemChanges turns the selected row back into a preset via SaveChangesAsync,
 * and DeleteItem removes a row from the store and from Data. On failure, both look up a message
 * text by category and result id and show it in a message box.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.DeviceManagement.Models.Abr;
using QuareVel.ANNA.Services.Contracts;
using QuareVel.ANNA.Services.Contracts.InstrumentManagement.MeasurementPresetSeeding;
using QuareVel.ANNA.UserInterface.Converters;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Abr;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Model.Gui;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Abr;

public class AbrListViewModel : ListViewModelBase<AbrListViewItemModel>, IAbrListViewModel
{
    /// <summary>
    /// Services for loading, adding or updating, and deleting presets; the load service filters by
    /// the ABR preset type signature.
    /// </summary>
    private readonly ILoadInstrumentMeasurementPresetListService _loadInstrumentMeasurementPresetListService;
    private readonly ISaveInstrumentMeasurementPresetService _saveInstrumentMeasurementPresetService;
    private readonly IDeleteInstrumentMeasurementPresetService _deleteInstrumentMeasurementPresetService;
    private readonly IProvideInstrumentImage _instrumentImageProvider;

    /// <summary>
    /// Turn the device-specific settings object into ConfigurationBlob on save and read it back on
    /// load.
    /// </summary>
    private readonly IEntitySerializationProviderService<string> _serializationProviderService;
    private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;
    /// <summary>
    /// Searched by MessageCategoryId for the text shown when a save or delete fails.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;

    /// <summary>
    /// Replaced with a new source by every save, delete and refresh, so it refers to the most
    /// recent of these operations.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;
    private ICommand? _enablePresetItemCommand;
    private ICommand? _refreshCommand;

    /// <summary>
    /// Both commands are created on first access and reused after that; the first can execute only
    /// when IsAddItemAvailable allows it.
    /// </summary>
    public ICommand EnablePresetItemCommand => _enablePresetItemCommand ??= new DevExpress.Mvvm.DelegateCommand<object>(param => { }, IsAddItemAvailable);
    public ICommand RefreshCommand => _refreshCommand ??= new DevExpress.Mvvm.DelegateCommand(Refresh, IsRefreshAvailable);

    /// <summary>
    /// One permission governs saving, adding and deleting alike.
    /// </summary>
    protected override Guid? UserSavePermission => InstrumentManagementPermissions.ConfigureTestModules;
    protected override Guid? UserAddPermission => InstrumentManagementPermissions.ConfigureTestModules;
    protected override Guid? UserDeletePermission => InstrumentManagementPermissions.ConfigureTestModules;

    /// <summary>
    /// Option lists built once in the constructor and passed to every row model so that each row's
    /// selectors share the same entries.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, ushort>> CategoryList { get => GetProperty(() => CategoryList); private set => SetProperty(() => CategoryList, value); }
    public IEnumerable<BindableNameValueObject<string, ushort>> LevelList { get => GetProperty(() => LevelList); private set => SetProperty(() => LevelList, value); }
    public IEnumerable<BindableNameValueObject<string, bool>> AutoStartList { get => GetProperty(() => AutoStartList); private set => SetProperty(() => AutoStartList, value); }
    public IEnumerable<BindableNameValueObject<string, NormAreaPatientType>> AgeGroupOptionList { get => GetProperty(() => AgeGroupOptionList); private set => SetProperty(() => AgeGroupOptionList, value); }
    public IEnumerable<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>> MainsFrequencyConfigurationList { get => GetProperty(() => MainsFrequencyConfigurationList); private set => SetProperty(() => MainsFrequencyConfigurationList, value); }
    public IEnumerable<BindableNameValueObject<string, bool>> StimulusDuringPauseList { get => GetProperty(() => StimulusDuringPauseList); private set => SetProperty(() => StimulusDuringPauseList, value); }
    public IEnumerable<BindableNameValueObject<string, bool>> StatusList { get => GetProperty(() => StatusList); private set => SetProperty(() => StatusList, value); }
    public IEnumerable<RibbonBarButtonItem>? PresetTypes { get => GetProperty(() => PresetTypes); private set => SetProperty(() => PresetTypes, value); }

    /// <summary>
    /// Used only by the image helper in the constructor to turn instrument image bytes into ribbon
    /// glyphs.
    /// </summary>
    private readonly ByteArrayToBitmapImageConverter _byteArrayToBitmapImageConverter = new();

    public AbrListViewModel(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        IApplicationSystemInformationService applicationSystemInformationService,
        ILoadInstrumentMeasurementPresetListService loadInstrumentMeasurementPresetListService,
        ISaveInstrumentMeasurementPresetService saveInstrumentMeasurementPresetService,
        IDeleteInstrumentMeasurementPresetService deleteInstrumentMeasurementPresetService,
        IProvidePresetCategoryService presetCategoryProviderService,
        IProvidePresetStatusOptionService presetStatusOptionsService,
        IProvideMainsFrequencyOptionService mainsFrequencyOptionsProviderService,
        IProvideAgeGroupService ageGroupProviderService,
        IProvideStimulusDuringPauseOptionService stimulusDuringPauseOptionsProviderService,
        IProvideAbrLevelService abrLevelProviderService,
        IProvideAbrAutoStartOptionService abrAutoStartOptionService,
        IProvideInstrumentImage instrumentImageProvider,
        IEntitySerializationProviderService<string> serializationProviderService,
        IEntityDeserializationProviderService<string> deserializationProviderService,
        IProvideMessageIdInformationService[] messageInformationProviders,
        ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
        ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
        ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService) : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
    {
        // The base constructor has already received verifyAccessPermissionService by the time this
        // check runs.
        if (verifyAccessPermissionService is null)
            throw new ArgumentException(nameof(verifyAccessPermissionService));

        // The option providers are only read here, so they are checked but not kept as fields.
        if (presetCategoryProviderService is null)
            throw new ArgumentException(nameof(presetCategoryProviderService));

        if (presetStatusOptionsService is null)
            throw new ArgumentException(nameof(presetStatusOptionsService));

        if (mainsFrequencyOptionsProviderService is null)
            throw new ArgumentException(nameof(mainsFrequencyOptionsProviderService));

        if (ageGroupProviderService is null)
            throw new ArgumentException(nameof(ageGroupProviderService));

        if (stimulusDuringPauseOptionsProviderService is null)
            throw new ArgumentException(nameof(stimulusDuringPauseOptionsProviderService));

        if (abrLevelProviderService is null)
            throw new ArgumentException(nameof(abrLevelProviderService));

        if (abrAutoStartOptionService is null)
            throw new ArgumentException(nameof(abrAutoStartOptionService));

        _loadInstrumentMeasurementPresetListService = loadInstrumentMeasurementPresetListService ?? throw new ArgumentException(nameof(loadInstrumentMeasurementPresetListService));
        _saveInstrumentMeasurementPresetService = saveInstrumentMeasurementPresetService ?? throw new ArgumentException(nameof(saveInstrumentMeasurementPresetService));
        _deleteInstrumentMeasurementPresetService = deleteInstrumentMeasurementPresetService ?? throw new ArgumentException(nameof(deleteInstrumentMeasurementPresetService));
        _instrumentImageProvider = instrumentImageProvider ?? throw new ArgumentException(nameof(instrumentImageProvider));
        _serializationProviderService = serializationProviderService ?? throw new ArgumentException(nameof(serializationProviderService));
        _deserializationProviderService = deserializationProviderService ?? throw new ArgumentException(nameof(deserializationProviderService));
        _messageInformationProviders = messageInformationProviders ?? throw new ArgumentException(nameof(messageInformationProviders));

        // Each provider returns (value, display name) pairs, so Item2 becomes the name and Item1
        // the value.
        CategoryList = presetCategoryProviderService.GetCategories()
            .Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1))
            .ToList();

        StatusList = presetStatusOptionsService.GetPresetStatusOptions()
            .Select(pc => new BindableNameValueObject<string, bool>(pc.Item2, pc.Item1))
            .ToList();

        LevelList = abrLevelProviderService.GetAbrLevels()
            .Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1))
            .ToList();

        // Unlike the other lists, age groups are sorted by their enum value rather than kept in
        // provider order.
        AgeGroupOptionList = ageGroupProviderService.GetAgeGroups()
            .Select(ag => new BindableNameValueObject<string, NormAreaPatientType>(ag.Item2, ag.Item1))
            .OrderBy(i => i.Value)
            .ToList();

        MainsFrequencyConfigurationList = mainsFrequencyOptionsProviderService.GetMainsFrequencyOptions()
            .Select(pc => new BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>(pc.Item2, pc.Item1))
            .ToList();

        AutoStartList = abrAutoStartOptionService.GetAbrAutoStartOptions()
            .Select(pc => new BindableNameValueObject<string, bool>(pc.Item2, pc.Item1))
            .ToList();

        StimulusDuringPauseList = stimulusDuringPauseOptionsProviderService.GetStimulusDuringPauseOptions()
            .Select(pc => new BindableNameValueObject<string, bool>(pc.Item2, pc.Item1))
            .ToList();

        // create preset command
        ImageSource? GetImageSource(DeviceType deviceType, uint? deviceSerial)
        {
            // The image is requested at 32 pixels; the ribbon buttons pass a null serial.
            var bytes = _instrumentImageProvider.GetByDeviceType(deviceType, deviceSerial, IconImageSize.ImageSize32);
            // A conversion result that is not an ImageSource becomes null, and the button then has
            // no glyph.
            return _byteArrayToBitmapImageConverter.Convert(bytes, typeof(ImageSource), null, CultureInfo.InvariantCulture) as ImageSource;
        }

        // The running application system decides which supported-device-types provider is resolved
        // below.
        var applicationSystem = applicationSystemInformationService.Get().ApplicationSystem;

        // Falls back to the QLink registration when no supported-device-types provider is
        // registered for the current application system. Resolve is still expected to succeed for
        // QLink.
        var measurementPresetSeededDeviceTypesProvider = typeResolverService.IsResolvable<IProvideSupportedMeasurementPresetDeviceTypesService>(applicationSystem)
            ? typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(applicationSystem)
            : typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(ApplicationSystem.QLink);

        // populate the predefined options
        var deviceTypes = measurementPresetSeededDeviceTypesProvider?.GetSupportedDeviceTypes();

        // Ends up holding one button per device type whose supported preset types include the ABR
        // signature.
        List<RibbonBarButtonItem> presetTypeItems = new();

        // If no device types are returned, PresetTypes is set to an empty list and no add buttons
        // appear.
        if (deviceTypes is not null)
            foreach (var deviceType in deviceTypes)
            {
                // A null preset type list makes the comparison below false, so that device type is
                // skipped.
                var presetTypes = measurementPresetSeededDeviceTypesProvider?.GetSupportedPresetTypes(deviceType);

                if (presetTypes?.Contains(Signatures.InstrumentMeasurementPresetAbr) == true)
                {
                    // The device type travels as CommandParameter and is cast back to DeviceType
                    // at the start of AddItem.
                    presetTypeItems.Add(new RibbonBarButtonItem(deviceType.ToString())
                    {
                        Glyph = GetImageSource(deviceType, default),
                        Command = AddItemCommand,
                        CommandParameter = deviceType
                    });
                }
            }

        PresetTypes = presetTypeItems;
    }

    /// <summary>
    /// IsWaiting stays true for the whole load, which keeps RefreshCommand unavailable until the
    /// finally block clears it, even after a failure or cancellation.
    /// </summary>
    public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
        // Show the "wait" symbol.
        try
        {
            IsWaiting = true;
            var presets = await _loadInstrumentMeasurementPresetListService.LoadByPresetTypeIdAsync(Signatures.InstrumentMeasurementPresetAbr, cancellationToken);

            // Every preset is deserialized into a row model, and Data is assigned before the base
            // initialization runs.
            var data = presets.Select(CreateItemModel).ToList();
            Data = data;

            await base.InitializeAsync(parameter, cancellationToken);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    /// <summary>
    /// Synchronous twin of InitializeAsync: same filter, same mapping and the same order of setting
    /// Data before base initialization.
    /// </summary>
    public override void Initialize(object parameter)
    {
        // Show the "wait" symbol.
        try
        {
            IsWaiting = true;
            var presets = _loadInstrumentMeasurementPresetListService.LoadByPresetTypeId(Signatures.InstrumentMeasurementPresetAbr);
            var data = presets.Select(CreateItemModel).ToList();

            Data = data;
            base.Initialize(parameter);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    protected override void AddItem(object param)
    {
        // reset filter and search strings
        SearchString = null;
        // Clearing search and filter keeps the new row from being hidden as soon as it is
        // selected.
        SelectedFilterString = null;
        // The parameter comes from a ribbon button's CommandParameter, so a value that is not a
        // DeviceType throws here.
        var deviceType = (DeviceType)param;
        var preset = new InstrumentMeasurementPreset
        {
            Id = Guid.NewGuid(),
            DeviceType = (int)deviceType,
            IsActive = true,
        };
        // Only DeviceType.QScreen rows get a settings object; other device types start with null
        // settings and are saved with a null ConfigurationBlob.
        var settings = deviceType == DeviceType.QScreen ? new QScreenAbrPresetConfigurationSetting() : default;
        // The final argument is true here and false in CreateItemModel, which handles presets
        // already loaded from the store.
        var item = new AbrListViewItemModel(preset, settings, CategoryList, LevelList, AutoStartList, AgeGroupOptionList, MainsFrequencyConfigurationList, StimulusDuringPauseList, StatusList, true);
        // Union drops duplicates, and if Data is null it stays null, so the item is still selected
        // but never listed.
        Data = Data?.Union(new[] { item });
        SelectedItem = item;
    }

    protected override async Task<bool> SaveItemChanges()
    {
        // The selected row is captured before awaiting, so the commit below updates the row that
        // was saved even if the selection changes meanwhile.
        var selectedAbrElement = SelectedItem;

        if (selectedAbrElement is not null)
        {
            _cancellationTokenSource = new CancellationTokenSource();

            var (success, resultId, modified) = await SaveChangesAsync(selectedAbrElement, _cancellationTokenSource.Token);

            if (!success)
            {
                // Null entries in the provider array are skipped by the null-conditional access;
                // if no provider matches or it returns no text, the generic store-failure text is
                // shown.
                var messageProvider = _messageInformationProviders.FirstOrDefault(x => x?.MessageCategoryId == InstrumentMeasurementPresetMessageIds.CategoryId);
                var content = messageProvider?.GetMessageTextOrDefault(resultId.GetValueOrDefault()) ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
                MessageBoxService.Show(content, StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);

                // On failure the row keeps its uncommitted edits and its IsNew flag, so a later
                // save repeats the same add or update.
                return false;
            }

            // On success the Modified value returned by SaveChangesAsync must be set, or the
            // null-forgiving access throws.
            selectedAbrElement.Modified = modified!.Value;
            // After the first successful save, later saves of this row go through
            // UpdateInstrumentMeasurementPresetAsync.
            selectedAbrElement.IsNew = false;
            selectedAbrElement.Commit();
            // Asks WPF to re-query CanExecute so command buttons reflect the committed row at
            // once.
            CommandManager.InvalidateRequerySuggested();

            return true;
        }

        // No selected row counts as an unsuccessful save.
        return false;
    }

    protected override async Task<bool> DeleteItem(AbrListViewItemModel item)
    {
        // The focused row is read before any await, because the removal below changes row
        // positions.
        var currentFocusedRowHandle = FocusedRowHandle;

        _cancellationTokenSource = new CancellationTokenSource();

        // Rows that were never saved exist only in Data, so they are removed without calling the
        // delete service.
        if (!item.IsNew)
        {
            var (success, resultId) = await _deleteInstrumentMeasurementPresetService.DeleteInstrumentMeasurementPresetAsync(item.Id, _cancellationTokenSource.Token);

            if (!success)
            {
                var messageProvider = _messageInformationProviders.FirstOrDefault(x => x?.MessageCategoryId == InstrumentMeasurementPresetMessageIds.CategoryId);
                var content = messageProvider?.GetMessageTextOrDefault(resultId.GetValueOrDefault()) ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
                MessageBoxService.Show(content, StringResources.Settings_DeleteEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }
        }

        // Except compares rows by equality and also drops any duplicates left in Data.
        Data = Data?.Except(new[] { item });
        // Focus moves one row up, clamped at zero; deleting row 3 focuses row 2, and deleting row
        // 0 keeps focus on row 0.
        if (Data?.Any() == true) // set focus handle to previous item
            FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
        return true;
    }

    /// <summary>
    /// Also protected virtual, so a derived view model can add further conditions.
    /// </summary>
    protected virtual bool IsRefreshAvailable()
    {
        // Refresh available if no IsWaiting in progress and no Layout Customization
        if (IsWaiting) return false;
        // During layout customization the grid layout is being edited, so reloading rows is
        // blocked.
        return !IsLayoutCustomization;
    }

    /// <summary>
    /// Runs from RefreshCommand as async void, so every exception from the reload must be caught
    /// here.
    /// </summary>
    private async void Refresh()
    {
        // An inactive view model ignores refresh requests.
        if (!IsActive)
        {
            return;
        }

        _cancellationTokenSource = new CancellationTokenSource();

        try
        {
            await InitializeAsync(null, _cancellationTokenSource.Token);
            // Focus resets to the first row only after a successful reload.
            FocusedRowHandle = 0; // set focus to the first row
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            // Any other failure, such as a failed load, shows the exception message under the
            // store-failure caption.
            MessageBoxService.Show(ex.Message, StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
    }

    /// <summary>
    /// Builds a storage preset from the row and adds or updates it; the third tuple item is the
    /// Modified value the preset holds after the service call.
    /// </summary>
    private async Task<(bool success, Guid? resultId, DateTime? modified)> SaveChangesAsync(AbrListViewItemModel selectedPresetElement, CancellationToken cancellationToken)
    {
        // Stays null for every device type except DeviceType.QScreen, so those presets are stored
        // without a configuration blob.
        string? configuration = default;
        if (selectedPresetElement.DeviceType == DeviceType.QScreen)
        {
            // Level, auto-start, mains frequency and stimulus-during-pause must all be selected,
            // or the null-forgiving accesses throw. Age group alone defaults to
            // NormAreaPatientType.None.
            QScreenAbrPresetConfigurationSetting? presetConfig = new QScreenAbrPresetConfigurationSetting()
            {
                Level = selectedPresetElement.Level!.Value!.Value,
                AutoStart = selectedPresetElement.AutoStart!.Value!.Value,
                MainsFrequencyConfiguration = selectedPresetElement.MainsFrequencyConfiguration!.Value!.Value,
                StimulusDuringPause = selectedPresetElement.StimulusDuringPause!.Value!.Value,
                AgeGroup = (int)(selectedPresetElement.AgeGroup?.Value?.Value ?? NormAreaPatientType.None)
            };
            // The serialized string is stored as the preset's ConfigurationBlob and read back by
            // CreateItemModel.
            configuration = _serializationProviderService.Serialize(presetConfig);
        }

        // Id, Created and Modified come from the row, so an update targets the same stored preset.
        var preset = new InstrumentMeasurementPreset
        {
            Id = selectedPresetElement.Id,
            Name = selectedPresetElement.Name,
            Description = selectedPresetElement.Description,
            Category = (int?)selectedPresetElement.Category?.Value?.Value,
            PresetTypeId = Signatures.InstrumentMeasurementPresetAbr,
            DeviceType = (int)selectedPresetElement.DeviceType,
            ConfigurationBlob = configuration,
            Created = selectedPresetElement.Created,
            Modified = selectedPresetElement.Modified,
            IsActive = selectedPresetElement.Status?.Value?.Value ?? true,
        };

        Guid? resultId;
        bool success;
        // The row's IsNew flag alone decides between add and update.
        if (selectedPresetElement.IsNew)
        {
            (success, resultId) = await _saveInstrumentMeasurementPresetService.AddInstrumentMeasurementPresetAsync(preset, cancellationToken);
        }
        else
        {
            (success, resultId) = await _saveInstrumentMeasurementPresetService.UpdateInstrumentMeasurementPresetAsync(preset, cancellationToken);
        }

        // SaveItemChanges writes this value back to the row's Modified after success.
        return (success, resultId, preset.Modified);
    }

    /// <summary>
    /// Converts one stored preset into a row that binds to the shared option lists.
    /// </summary>
    private AbrListViewItemModel CreateItemModel(InstrumentMeasurementPreset preset)
    {
        // The blob is always read as the QScreen ABR settings type, whatever the preset's device
        // type.
        var queantumViewDefaultAbrMeasurementSettings = _deserializationProviderService.Deserialize<QScreenAbrPresetConfigurationSetting>(preset.ConfigurationBlob);
        return new AbrListViewItemModel(preset, queantumViewDefaultAbrMeasurementSettings, CategoryList, LevelList, AutoStartList, AgeGroupOptionList, MainsFrequencyConfigurationList, StimulusDuringPauseList, StatusList, false);
    }
}
