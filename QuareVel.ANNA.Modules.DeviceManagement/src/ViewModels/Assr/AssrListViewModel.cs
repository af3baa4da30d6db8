/*
 * Shows the stored ASSR measurement presets as an editable list and keeps them in sync with the
 * preset services. The constructor builds every dropdown option list once, plus one ribbon button
 * per device type that supports ASSR presets. Each button passes its DeviceType to AddItem, which
 * appends an unsaved row. Loading maps each stored preset into an AssrListViewItemModel by
 * deserializing its configuration blob. Saving rebuilds a preset from the selected row and adds or
 * updates it depending on IsNew, while deleting calls the service only for rows already stored.
 * Failures are shown using text from the message provider that matches the preset message
 * category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.DeviceManagement.Models.Assr;
using QuareVel.ANNA.Services.Contracts;
using QuareVel.ANNA.Services.Contracts.InstrumentManagement.MeasurementPresetSeeding;
using QuareVel.ANNA.UserInterface.Converters;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Assr;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.UserInterface.Model.Gui;

namespace QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Assr;

/// <summary>
/// Add, save and delete are all gated by the same ConfigureTestModules permission through the three
/// base overrides below.
/// </summary>
public class AssrListViewModel : ListViewModelBase<AssrListViewItemModel>, IAssrListViewModel
{
    private readonly ILoadInstrumentMeasurementPresetListService _loadInstrumentMeasurementPresetListService;
    private readonly ISaveInstrumentMeasurementPresetService _saveInstrumentMeasurementPresetService;
    private readonly IDeleteInstrumentMeasurementPresetService _deleteInstrumentMeasurementPresetService;
    private readonly IProvideInstrumentImage _instrumentImageProvider;
    private readonly IEntitySerializationProviderService<string> _serializationProviderService;
    private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;
    /// <summary>
    /// Searched by MessageCategoryId after each failed save or delete, and the first provider whose
    /// category matches supplies the message text.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;

    /// <summary>
    /// A single converter instance is reused for every ribbon glyph, turning the icon data returned
    /// by the image provider into an ImageSource.
    /// </summary>
    private readonly ByteArrayToBitmapImageConverter _byteArrayToBitmapImageConverter = new();

    /// <summary>
    /// A fresh source is assigned before each save, delete and refresh, and its token is passed to
    /// that call's service or load method.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    private ICommand _enablePresetItemCommand;

    public ICommand EnablePresetItemCommand => _enablePresetItemCommand ??= new DevExpress.Mvvm.DelegateCommand<object>(_ =>
    {
    },
    IsAddItemAvailable);

    private ICommand _refreshCommand;

    /// <summary>
    /// Created on first read and reused afterwards, and DelegateCommand asks IsRefreshAvailable
    /// whether the refresh may run.
    /// </summary>
    public ICommand RefreshCommand => _refreshCommand ??= new DevExpress.Mvvm.DelegateCommand(Refresh, IsRefreshAvailable);

    protected override Guid? UserSavePermission => InstrumentManagementPermissions.ConfigureTestModules;

    protected override Guid? UserAddPermission => InstrumentManagementPermissions.ConfigureTestModules;

    protected override Guid? UserDeletePermission => InstrumentManagementPermissions.ConfigureTestModules;

    /// <summary>
    /// This and the option lists below are filled once in the constructor and handed to every row
    /// model, so all rows bind to the same option objects.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, ushort>> CategoryList
    {
        get => GetProperty(() => CategoryList);
        private set => SetProperty(() => CategoryList, value);
    }

    public IEnumerable<BindableNameValueObject<string, ushort>> LevelList
    {
        get => GetProperty(() => LevelList);
        private set => SetProperty(() => LevelList, value);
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

    /// <summary>
    /// Holds one ribbon button per device type whose supported preset types include the ASSR
    /// signature, and each button is bound to AddItemCommand.
    /// </summary>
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

    public AssrListViewModel(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IVerifyAccessPermissionService verifyAccessPermissionService, IApplicationSystemInformationService applicationSystemInformationService,
                             ILoadInstrumentMeasurementPresetListService loadInstrumentMeasurementPresetListService, ISaveInstrumentMeasurementPresetService saveInstrumentMeasurementPresetService,
                             IDeleteInstrumentMeasurementPresetService deleteInstrumentMeasurementPresetService, IProvidePresetCategoryService presetCategoryProviderService, IProvidePresetStatusOptionService presetStatusOptionsService,
                             IProvideMainsFrequencyOptionService mainsFrequencyOptionsProviderService, IProvideAssrLevelOptionService assrLevelOptionProviderService,IProvideStimulusDuringPauseOptionService stimulusDuringPauseOptionsProviderService,
                             IProvideAssrPassCriterionOptionService assrPassCriterionOptionService, IProvideAssrAutoStartOptionService assrAutoStartOptionService, IProvideAssrMeasuringTimeOptionService assrMeasuringTimeOptionService, IProvideInstrumentImage instrumentImageProvider,
                             IEntitySerializationProviderService<string> serializationProviderService, IEntityDeserializationProviderService<string> deserializationProviderService, IProvideMessageIdInformationService[] messageInformationProviders,
                             ILoadSystemConfigurationService<QuareVel.SystemConfigurationManagement.Model.DataConfirmationSystemConfiguration> loadSystemConfigurationService, ILoadSystemConfigurationService<QuareVel.ANNA.UserInterface.Models.UiLayoutConfiguration> layoutConfigurationLoadService,
                             ISaveSystemConfigurationService<QuareVel.ANNA.UserInterface.Models.UiLayoutConfiguration> layoutConfigurationSaveService)
        : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
    {
        // The option providers checked here are used only inside this constructor to fill the
        // option lists, so they are validated but not kept in fields.
        if (verifyAccessPermissionService == null)
        {
            throw new ArgumentException(nameof(verifyAccessPermissionService));
        }

        if (presetCategoryProviderService == null)
        {
            throw new ArgumentException(nameof(presetCategoryProviderService));
        }

        if (presetStatusOptionsService == null)
        {
            throw new ArgumentException(nameof(presetStatusOptionsService));
        }

        if (mainsFrequencyOptionsProviderService == null)
        {
            throw new ArgumentException(nameof(mainsFrequencyOptionsProviderService));
        }

        if (stimulusDuringPauseOptionsProviderService == null)
        {
            throw new ArgumentException(nameof(stimulusDuringPauseOptionsProviderService));
        }

        if (assrLevelOptionProviderService == null)
        {
            throw new ArgumentException(nameof(assrLevelOptionProviderService));
        }

        if (assrLevelOptionProviderService == null)
        {
            throw new ArgumentException(nameof(assrLevelOptionProviderService));
        }

        if (assrPassCriterionOptionService == null)
        {
            throw new ArgumentException(nameof(assrPassCriterionOptionService));
        }

        if (assrAutoStartOptionService == null)
        {
            throw new ArgumentException(nameof(assrAutoStartOptionService));
        }

        if (assrMeasuringTimeOptionService == null)
        {
            throw new ArgumentException(nameof(assrMeasuringTimeOptionService));
        }

        // The services used after construction are null-checked and stored in one step, and a null
        // argument throws ArgumentException carrying the parameter name.
        _loadInstrumentMeasurementPresetListService = loadInstrumentMeasurementPresetListService ?? throw new ArgumentException(nameof(loadInstrumentMeasurementPresetListService));
        _saveInstrumentMeasurementPresetService = saveInstrumentMeasurementPresetService ?? throw new ArgumentException(nameof(saveInstrumentMeasurementPresetService));
        _deleteInstrumentMeasurementPresetService = deleteInstrumentMeasurementPresetService ?? throw new ArgumentException(nameof(deleteInstrumentMeasurementPresetService));
        _instrumentImageProvider = instrumentImageProvider ?? throw new ArgumentException(nameof(instrumentImageProvider));
        _serializationProviderService = serializationProviderService ?? throw new ArgumentException(nameof(serializationProviderService));
        _deserializationProviderService = deserializationProviderService ?? throw new ArgumentException(nameof(deserializationProviderService));
        _messageInformationProviders = messageInformationProviders ?? throw new ArgumentException(nameof(messageInformationProviders));

        // Tuple-based providers hold the value in Item1 and the display text in Item2, so each
        // pair is swapped into name-value order, and ToList fixes the result so bindings don't
        // re-run the query.
        CategoryList = presetCategoryProviderService.GetCategories().Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1)).ToList();
        StatusList = presetStatusOptionsService.GetPresetStatusOptions().Select(pc => new BindableNameValueObject<string, bool>(pc.Item2, pc.Item1)).ToList();
        // The level and auto-start providers expose Text and Value members directly instead of
        // tuples.
        LevelList = assrLevelOptionProviderService.GetAssrLevels().Select(pc => new BindableNameValueObject<string, ushort>(pc.Text, pc.Value)).ToList();
        PassCriterionOptionList = assrPassCriterionOptionService.GetAssrPassCriterionOptions().Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1)).ToList();
        AutoStartList = assrAutoStartOptionService.GetAssrAutoStartOptions().Select(pc => new BindableNameValueObject<string, bool>(pc.Text, pc.Value)).ToList();
        MainsFrequencyConfigurationList = mainsFrequencyOptionsProviderService.GetMainsFrequencyOptions().Select(pc => new BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>(pc.Item2, pc.Item1)).ToList();
        StimulusDuringPauseList = stimulusDuringPauseOptionsProviderService.GetStimulusDuringPauseOptions().Select(pc => new BindableNameValueObject<string, bool>(pc.Item2, pc.Item1)).ToList();
        MeasuringTimeOptionList = assrMeasuringTimeOptionService.GetAssrMeasuringTimeOptions().Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1)).ToList();

        // Used only for the ribbon glyphs: it requests the ImageSize32 icon for the device type
        // and casts the converter's result to ImageSource.
        ImageSource GetImageSource(DeviceType deviceType, uint? deviceSerial)
        {
            var imageSource = _instrumentImageProvider.GetByDeviceType(deviceType, deviceSerial, IconImageSize.ImageSize32);
            return (ImageSource)_byteArrayToBitmapImageConverter.Convert(imageSource, typeof(ImageSource), null, System.Globalization.CultureInfo.InvariantCulture);
        }


        // The device-type provider is resolved for the running application system. When none is
        // registered for it, the QLink provider is used instead.
        var applicationSystem = applicationSystemInformationService.Get().ApplicationSystem;
        IProvideSupportedMeasurementPresetDeviceTypesService measurementSeedingProviderService;
        if (typeResolverService.IsResolvable<IProvideSupportedMeasurementPresetDeviceTypesService>(applicationSystem))
        {
            measurementSeedingProviderService = typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(applicationSystem);
        }
        else
        {
            measurementSeedingProviderService = typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(ApplicationSystem.QLink);
        }

        // The resolved provider decides which device types can appear as add buttons.
        var deviceTypes = measurementSeedingProviderService.GetSupportedDeviceTypes();

        var presetTypes = new List<RibbonBarButtonItem>();
        // A device type gets a button only if its supported preset types contain the ASSR
        // signature, and its label is the enum name, for example DeviceType.QScreen gives
        // "QScreen".
        foreach (var dt in deviceTypes)
        {
            if (measurementSeedingProviderService.GetSupportedPresetTypes(dt).Contains(Signatures.InstrumentMeasurementPresetAssr))
            {
                // The DeviceType set as CommandParameter is what AddItem receives and casts back.
                presetTypes.Add(new RibbonBarButtonItem(dt.ToString()) { Glyph = GetImageSource(dt, null), Command = AddItemCommand, CommandParameter = dt });
            }
        }

        // Assigned once after the loop, so the bound property receives the complete list in a
        // single set.
        PresetTypes = presetTypes;
    }

    /// <summary>
    /// Loads stored ASSR presets, maps each into a row model and replaces Data before the base
    /// initialization runs. IsWaiting is reset in finally even if the load or the base call throws,
    /// so IsRefreshAvailable can return true again.
    /// </summary>
    public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
        try
        {
            IsWaiting = true;
            var presetListViewItemModels = (await _loadInstrumentMeasurementPresetListService.LoadByPresetTypeIdAsync(Signatures.InstrumentMeasurementPresetAssr, cancellationToken)).Select(CreateItemModel).ToList();

            Data = presetListViewItemModels;
            await base.InitializeAsync(parameter, cancellationToken);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    /// <summary>
    /// Follows the same flow as InitializeAsync but uses the blocking load call and no cancellation
    /// token.
    /// </summary>
    public override void Initialize(object parameter)
    {
        try
        {
            IsWaiting = true;
            var presetListViewItemModels = _loadInstrumentMeasurementPresetListService.LoadByPresetTypeId(Signatures.InstrumentMeasurementPresetAssr).Select(CreateItemModel).ToList();

            Data = presetListViewItemModels;
            base.Initialize(parameter);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    protected override void AddItem(object param)
    {
        // Search text and the filter are reset before the new row is appended and selected.
        SearchString = null;
        SelectedFilterString = null;

        // param is the DeviceType carried by the ribbon button as CommandParameter, and a value of
        // any other type fails the cast.
        var deviceType = (DeviceType)param;
        // The new preset gets a fresh Id and starts active, while Name, Category and the
        // configuration blob stay unset until SaveChangesAsync builds the stored preset.
        var preset = new InstrumentMeasurementPreset { Id = Guid.NewGuid(), DeviceType = (int)deviceType, IsActive = true };
        QScreenAssrPresetConfigurationSetting configurationSetting = null;
        // Only DeviceType.QScreen gets default settings, with PassCriterion set to 3, and other
        // device types pass null settings to the row model.
        if (deviceType == DeviceType.QScreen)
        {
            configurationSetting = new QScreenAssrPresetConfigurationSetting { PassCriterion = 3 };
        }

        // The final true marks the row as new, which makes SaveChangesAsync call add instead of
        // update and makes DeleteItem skip the delete service.
        var item = new AssrListViewItemModel(preset, configurationSetting, CategoryList, LevelList,
                                             PassCriterionOptionList, AutoStartList, MainsFrequencyConfigurationList, StimulusDuringPauseList, MeasuringTimeOptionList, StatusList, true);

        // Data is replaced by a new sequence that ends with the new row, and the row is then
        // selected so SaveItemChanges writes it.
        Data = Data?.Union( new[] { item });
        SelectedItem = item;
    }

    /// <summary>
    /// Saves only the selected row and returns false when nothing is selected. On failure it shows
    /// a warning and returns false, leaving the row uncommitted. On success it copies back the
    /// Modified value and clears IsNew so later saves update. It then commits the row's edits and
    /// asks WPF to requery command states.
    /// </summary>
    protected override async Task<bool> SaveItemChanges()
    {
        var selectedAssrElement = SelectedItem;
        if (selectedAssrElement != null)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var (result, messageId, modified) = await SaveChangesAsync(selectedAssrElement, _cancellationTokenSource.Token);
            if (result == false)
            {
                // If no provider matches the category, or the matching provider returns no text,
                // the generic store-failure resource text is shown.
                var messageProvider = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == InstrumentMeasurementPresetMessageIds.CategoryId);
                var message = messageProvider?.GetMessageTextOrDefault(messageId.GetValueOrDefault()) ?? QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
                MessageBoxService.Show(message, QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_SaveEntity_MessageBox_Caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return false;
            }

            // Modified is read back from the preset object passed to the service, so the row takes
            // whatever value that object holds after the add or update call.
            selectedAssrElement.Modified = modified!.Value;
            selectedAssrElement.IsNew = false;
            selectedAssrElement.Commit();

            // Makes WPF re-evaluate CanExecute for its commands, so buttons bound to them reflect
            // the committed row.
            CommandManager.InvalidateRequerySuggested();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rows that were never stored are removed locally without calling the store. Stored rows are
    /// deleted through the service first, and on failure a warning is shown and the row stays in
    /// Data. After removal focus moves up one row, clamped at zero: a focused row of 4 becomes 3,
    /// while row 0 stays 0.
    /// </summary>
    protected override async Task<bool> DeleteItem(AssrListViewItemModel item)
    {
        // Captured before Data is replaced, so the new focus is computed from the row that was
        // focused when the delete began.
        var currentFocusedRowHandle = FocusedRowHandle;
        _cancellationTokenSource = new CancellationTokenSource();
        if (item.IsNew == false)
        {
            var (result, messageId) = await _deleteInstrumentMeasurementPresetService.DeleteInstrumentMeasurementPresetAsync(item.Id, _cancellationTokenSource.Token);
            if (result == false)
            {
                var messageProvider = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == InstrumentMeasurementPresetMessageIds.CategoryId);
                var message = messageProvider?.GetMessageTextOrDefault(messageId.GetValueOrDefault()) ?? QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
                MessageBoxService.Show(message, QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_DeleteEntity_MessageBox_Caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return false;
            }
        }

        Data = Data.Except(new[] { item });
        // Focus is moved only while rows remain, so an emptied list gets no focus change.
        if (Data?.Any() == true)
        {
            FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
        }

        return true;
    }

    /// <summary>
    /// Refresh is unavailable while a load is running and while layout customization is active, and
    /// being virtual lets derived classes change this rule.
    /// </summary>
    protected virtual bool IsRefreshAvailable()
    {
        if (IsWaiting)
        {
            return false;
        }

        return IsLayoutCustomization == false;
    }

    /// <summary>
    /// Being async void as a command handler, it catches its own exceptions because none can reach
    /// a caller. It does nothing when the view is inactive, ignores cancellation silently and shows
    /// any other error's message. After a successful reload, focus goes to the first row.
    /// </summary>
    private async void Refresh()
    {
        if (!IsActive)
        {
            return;
        }

        _cancellationTokenSource = new CancellationTokenSource();
        try
        {
            await InitializeAsync(null, _cancellationTokenSource.Token);
            FocusedRowHandle = 0;
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            MessageBoxService.Show(ex.Message, QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
        }
    }

    /// <summary>
    /// Builds an InstrumentMeasurementPreset from the row, serializing settings only for
    /// DeviceType.QScreen, so other device types are saved with a null ConfigurationBlob. It then
    /// adds or updates the preset and returns the service result and message id together with the
    /// preset's Modified value.
    /// </summary>
    private async Task<(bool Result, Guid? MessageId, DateTime? Modified)> SaveChangesAsync(AssrListViewItemModel selectedPresetElement, CancellationToken cancellationToken)
    {
        string configurationBlob = null;
        if (selectedPresetElement.DeviceType == DeviceType.QScreen)
        {
            // Each option is unwrapped with Value!.Value, so an option left without a value makes
            // the save throw InvalidOperationException before any service call.
            var configurationSetting = new QScreenAssrPresetConfigurationSetting()
            {
                Level = selectedPresetElement.Level.Value!.Value,
                AutoStart = selectedPresetElement.AutoStart.Value!.Value,
                MainsFrequencyConfiguration = selectedPresetElement.MainsFrequencyConfiguration.Value!.Value,
                StimulusDuringPause = selectedPresetElement.StimulusDuringPause.Value!.Value,
                PassCriterion = selectedPresetElement.PassCriterion.Value!.Value,
                MeasuringTime = selectedPresetElement.MeasuringTime.Value!.Value,
            };

            configurationBlob = _serializationProviderService.Serialize(configurationSetting);
        }

        // Category stays null when unset, IsActive defaults to true when no status is chosen, and
        // Created and Modified are passed through from the row unchanged.
        var preset = new InstrumentMeasurementPreset
                     {
                         Id = selectedPresetElement.Id,
                         Name = (string)selectedPresetElement.Name,
                         Description = (string)selectedPresetElement.Description,
                         Category = selectedPresetElement.Category?.Value?.Value,
                         PresetTypeId = Signatures.InstrumentMeasurementPresetAssr,
                         DeviceType = (int)selectedPresetElement.DeviceType,
                         ConfigurationBlob = configurationBlob,
                         Created = selectedPresetElement.Created,
                         Modified = selectedPresetElement.Modified,
                         IsActive = selectedPresetElement.Status?.Value?.Value ?? true,
                     };

        bool result;
        Guid? messageId;
        // IsNew, set true by AddItem and cleared after a successful save, chooses between adding a
        // new record and updating the one with this Id.
        if (selectedPresetElement.IsNew)
        {
            (result, messageId) = await _saveInstrumentMeasurementPresetService.AddInstrumentMeasurementPresetAsync(preset, cancellationToken);
        }
        else
        {
            (result, messageId) = await _saveInstrumentMeasurementPresetService.UpdateInstrumentMeasurementPresetAsync(preset, cancellationToken);
        }

        return (result, messageId, preset.Modified);
    }

    /// <summary>
    /// Called for every loaded preset, it deserializes the blob as ASSR settings whatever the
    /// device type and marks the row as stored with false, so saving it later updates rather than
    /// adds.
    /// </summary>
    private AssrListViewItemModel CreateItemModel(InstrumentMeasurementPreset preset)
    {
        var configurationSetting = _deserializationProviderService.Deserialize<QScreenAssrPresetConfigurationSetting>(preset.ConfigurationBlob);
        var item = new AssrListViewItemModel(preset, configurationSetting, CategoryList, LevelList,
                                             PassCriterionOptionList, AutoStartList, MainsFrequencyConfigurationList, StimulusDuringPauseList, MeasuringTimeOptionList, StatusList, false);
        return item;
    }
}
