/*
 * Backs an editable grid of risk indicators whose titles and descriptions are kept per language.
 * Loading maps each record into an item model that carries the system-language title and
 * description, sorts the items, and then switches every item to the first translation language.
 * Add, save and delete are overrides called by the base list view model; save and delete go
 * through their services and show a warning built from the risk-indicator message provider when
 * they fail. A messaging event queues a refresh on the UI thread, and a refresh simply reruns
 * InitializeAsync. Save, delete and refresh each create a new cancellation source in one shared
 * field, which Dispose cancels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels;
using QuareVel.ANNA.Modules.PatientManagement.Models.RiskIndicator;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Wpf.Common;

namespace QuareVel.ANNA.Modules.PatientManagement.ViewModels.RiskIndicator;

public class RiskIndicatorListViewModel : ListViewModelBase<RiskIndicatorListViewItemModel>, IRiskIndicatorListViewModel, IDisposable
{
    #region fields

    private readonly ILoadRiskIndicatorListService _loadRiskIndicatorListService;
    private readonly ISaveRiskIndicatorService _saveRiskIndicatorService;
    private readonly IDeleteRiskIndicatorService _deleteRiskIndicatorService;
    private readonly IMessagingContainerManagerService _messagingContainerManagerService;

    /// <summary>
    /// Failure message ids from the save and delete services are turned into text by the first
    /// provider whose category is the risk indicator management category.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;
    private readonly IEnumerableExtensionsService _enumerableService;
    /// <summary>
    /// Maps language code to translated name. It leaves out the system language and any language
    /// the application's cultures do not list, and it is ordered by translated name. Every item
    /// model receives it, and its first key becomes the translation language after each load.
    /// </summary>
    private readonly Dictionary<string, string> _languages;
    /// <summary>
    /// The system language title and description live on the item itself rather than in its
    /// translations, and saving adds them back under this code.
    /// </summary>
    private readonly string _systemLanguageCode;

    /// <summary>
    /// Holds the most recent save, delete or refresh source so that Dispose can cancel whichever
    /// operation started last.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;
    /// <summary>
    /// Set only at the end of Dispose; Refresh reads it so that no message box is shown for an
    /// error after disposal.
    /// </summary>
    private bool _isDisposed;
    private ICommand? _refreshCommand;

    #endregion

    #region properties

    /// <summary>
    /// Saving, adding and deleting all require the same MaintainRiskIndicators permission.
    /// </summary>
    protected override Guid? UserSavePermission => PatientManagementPermissions.MaintainRiskIndicators;

    protected override Guid? UserAddPermission => PatientManagementPermissions.MaintainRiskIndicators;

    protected override Guid? UserDeletePermission => PatientManagementPermissions.MaintainRiskIndicators;

    /// <summary>
    /// Language in which items show and edit their translated title and description.
    /// </summary>
    public string? TransLanguage
    {
        get => GetProperty(() => TransLanguage);
        set
        {
            // The new value is pushed to every non-null item already in Data, and a null Data is
            // treated as empty. Items created later get the value through their constructor
            // instead.
            SetProperty(() => TransLanguage, value);

            foreach (var entity in Data ?? [])
            {
                if (entity is not null)
                {
                    entity.TransLanguage = value;
                }
            }
        }
    }

    /// <summary>
    /// Feeds a yes/no choice list that maps the localized labels to true and false.
    /// </summary>
    public Dictionary<string, bool> ActiveStates
    {
        get => GetProperty(() => ActiveStates);
        private set => SetProperty(() => ActiveStates, value);
    }

    /// <summary>
    /// Created on first access; it can execute only when IsRefreshAvailable allows it.
    /// </summary>
    public ICommand RefreshCommand => _refreshCommand ??=
        new DelegateCommand(Refresh, IsRefreshAvailable);

    #endregion

    #region constructors and destructors

    /// <summary>
    /// Some dependencies are used only here to build the language list and are null-checked without
    /// being stored. Dispose removes the event subscription that is added at the end.
    /// </summary>
    public RiskIndicatorListViewModel(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        ILoadRiskIndicatorListService loadRiskIndicatorListService,
        ISaveRiskIndicatorService saveRiskIndicatorService,
        IDeleteRiskIndicatorService deleteRiskIndicatorService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        Internationalization.IProvideLanguageListService applicationLanguageListService,
        IMessagingContainerManagerService messagingContainerManagerService,
        IApplicationSystemInformationService applicationSystemInformationService,
        IProvideMessageIdInformationService[] messageInformationProviders,
        ILoadConfigurationService<CommonSystemConfiguration> commonSystemConfigurationService,
        ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
        ILoadSystemConfigurationService<QuareVel.ANNA.UserInterface.Models.UiLayoutConfiguration>
            layoutConfigurationLoadService,
        ISaveSystemConfigurationService<QuareVel.ANNA.UserInterface.Models.UiLayoutConfiguration>
            layoutConfigurationSaveService,
            IEnumerableExtensionsService enumerableService)
        : base(logFactoryService,
            verifyAccessPermissionService,
            applicationSystemInformationService,
            loadSystemConfigurationService,
            layoutConfigurationLoadService,
            layoutConfigurationSaveService)
    {
        if (typeResolverService is null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        if (applicationLanguageListService is null)
        {
            throw new ArgumentNullException(nameof(applicationLanguageListService));
        }

        if (applicationSystemInformationService is null)
        {
            throw new ArgumentNullException(nameof(applicationSystemInformationService));
        }

        if (commonSystemConfigurationService is null)
        {
            throw new ArgumentNullException(nameof(commonSystemConfigurationService));
        }

        _loadRiskIndicatorListService = loadRiskIndicatorListService
            ?? throw new ArgumentNullException(nameof(loadRiskIndicatorListService));
        _saveRiskIndicatorService = saveRiskIndicatorService
            ?? throw new ArgumentNullException(nameof(saveRiskIndicatorService));
        _deleteRiskIndicatorService = deleteRiskIndicatorService
            ?? throw new ArgumentNullException(nameof(deleteRiskIndicatorService));

        _messagingContainerManagerService = messagingContainerManagerService
            ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));
        _messageInformationProviders = messageInformationProviders
            ?? throw new ArgumentNullException(nameof(messageInformationProviders));
        _enumerableService = enumerableService
            ?? throw new ArgumentNullException(nameof(enumerableService));


        ActiveStates = new Dictionary<string, bool>
        {
            {
                StringResources.Settings_Yes_ComboBox_Item, true
            },
            {
                StringResources.Settings_No_ComboBox_Item, false
            }
        };

        // Read once, so a change to the system language is not seen until a new instance is built.
        _systemLanguageCode = commonSystemConfigurationService.Load().SystemLanguage;

        // The culture service is resolved for the current application system, so the supported
        // languages depend on which application hosts this view.
        var applicationCultureInformationService =
            typeResolverService.Resolve<IProvideApplicationCultureInformationService>(
                applicationSystemInformationService.Get().ApplicationSystem);

        var applicationSupportedLanguageCodes =
            applicationCultureInformationService.Get().Select(ci => ci.Name);

        // Example: system language "de", supported cultures de, en and fr, language list de, en,
        // fr, it gives en and fr, ordered by translated name. A null list gives an empty
        // dictionary, and a repeated Part1 would make ToDictionary throw.
        _languages = applicationLanguageListService.Get()?
                         .Where(l => l.Part1 != _systemLanguageCode &&
                                     applicationSupportedLanguageCodes?.Contains(l.Part1) == true)
                         .OrderBy(l => l.TranslatedName)
                         .ToDictionary(l => l.Part1,
                             l => l.TranslatedName)
                     ?? new Dictionary<string, string>();

        // Without the unsubscribe in Dispose, the messaging service would keep this instance alive
        // and keep triggering refreshes.
        messagingContainerManagerService.MessageSourceSummarySet +=
            MessagingContainerManagerServiceOnMessageSourceSummarySet;
    }

    #endregion

    #region methods

    public override async Task InitializeAsync(object? parameter, CancellationToken cancellationToken)
    {
        try
        {
            // While IsWaiting is true, refresh commands are disabled and messaging events are
            // ignored.
            IsWaiting = true;

            // Item models built during the load receive the system language as their starting
            // translation language.
            TransLanguage = _systemLanguageCode;

            var risks = await _loadRiskIndicatorListService.LoadAsync(false, cancellationToken);

            // Items without an order number go last, through int.MaxValue, and ties are broken by
            // title, with a null title treated as empty. Example: order numbers 2, none and 1 give
            // 1, 2, none. A null result from the service leaves Data null.
            Data = risks?.Select(CreateItemModel)
                .OrderBy(r => r.OrderNumber?.Value ?? int.MaxValue)
                .ThenBy(r => r.Title?.Value ?? string.Empty)
                .ToList();

            // Assigned after Data so that the setter switches every loaded item. With no
            // translation languages the key is the default, null.
            TransLanguage = _languages?.FirstOrDefault().Key;

            // The base initialization runs only after Data is filled.
            await base.InitializeAsync(parameter, cancellationToken);
        }
        finally
        {
            // Reset even when loading is cancelled or throws, so the refresh command becomes
            // available again.
            IsWaiting = false;
        }
    }

    /// <summary>
    /// Synchronous counterpart of InitializeAsync with the same language switching and ordering.
    /// </summary>
    public override void Initialize(object? parameter)
    {
        try
        {
            IsWaiting = true;

            TransLanguage = _systemLanguageCode;

            var ris = _loadRiskIndicatorListService.Load(false);

            Data = ris?.Select(CreateItemModelSync)
                .OrderBy(r => r.OrderNumber?.Value ?? int.MaxValue)
                .ThenBy(r => r.Title?.Value ?? string.Empty).ToList();

            TransLanguage = _languages?.FirstOrDefault().Key;

            base.Initialize(parameter);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    #region SaveItems, RefreshItems

    /// <summary>
    /// Search and filter are cleared before the new row is appended and selected.
    /// </summary>
    protected override void AddItem(object? param)
    {
        SearchString = null;
        SelectedFilterString = null;

        // The new record gets fresh GUIDs for its id and for its name and description language
        // ids, starts active, and has no system-language title or description.
        var newItem = new RiskIndicatorListViewItemModel(
            _enumerableService,
            null,
            null,
            TransLanguage,
            new DtoRiskIndicatorTranslations
            {
                RiskIndicator = new QuareVel.RiskIndicatorManagement.Model.RiskIndicator
                {
                    Id = Guid.NewGuid(),
                    NameLanguageId = Guid.NewGuid().ToString(),
                    DescriptionLanguageId = Guid.NewGuid().ToString(),
                    IsActive = true
                }
            },
            _languages,
            true);

        // Union appends the new instance at the end.
        Data = Data.Union([newItem]);
        SelectedItem = newItem;
    }

    /// <summary>
    /// Returns true when nothing is selected, which counts as nothing to save.
    /// </summary>
    protected override async Task<bool> SaveItemChanges()
    {
        var selectedRiskElement = SelectedItem;

        if (selectedRiskElement is not null)
        {
            _cancellationTokenSource = new CancellationTokenSource();

            (bool isSaveChangesSuccessful, Guid? messageId, DateTime? modified) =
                await SaveChangesAsync(selectedRiskElement, _cancellationTokenSource.Token);

            if (!isSaveChangesSuccessful)
            {
                var messageProvider =
                    _messageInformationProviders.FirstOrDefault(x =>
                        x.MessageCategoryId == RiskIndicatorManagementMessageIds.CategoryId);

                // Falls back to the generic store-failure text when no provider matches or the
                // provider has no text for the id.
                var errorMessage =
                    messageProvider?.GetMessageTextOrDefault(messageId!.Value) ??
                    StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(errorMessage, StringResources.Settings_SaveEntity_MessageBox_Caption,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            // The item takes the timestamp that was sent with the save, and clearing IsNew makes
            // the next save an update rather than an add.
            selectedRiskElement.Modified = modified!.Value;
            selectedRiskElement.IsNew = false;

            selectedRiskElement.Commit();

            // Asks WPF to re-evaluate command states now that the item is committed.
            CommandManager.InvalidateRequerySuggested();

            return true;
        }

        return true;
    }

    protected override async Task<bool> DeleteItem(RiskIndicatorListViewItemModel item)
    {
        // Captured before removal so that focus can move to the neighbouring row afterwards.
        var currentFocusedRowHandle = FocusedRowHandle;

        _cancellationTokenSource = new CancellationTokenSource();

        // An item that was never saved exists only in Data, so it is removed without calling the
        // service.
        if (!item.IsNew)
        {
            var (isDeleteSuccessful, messageId) =
                await _deleteRiskIndicatorService.DeleteRiskIndicatorAsync(
                    item.Id!.Value,
                    _cancellationTokenSource.Token);

            if (!isDeleteSuccessful)
            {
                var messageProvider =
                    _messageInformationProviders.FirstOrDefault(x =>
                        x.MessageCategoryId == RiskIndicatorManagementMessageIds.CategoryId);

                var errorMessage =
                    messageProvider?.GetMessageTextOrDefault(messageId!.Value) ??
                    StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(errorMessage, StringResources.Settings_DeleteEntity_MessageBox_Caption,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
        }

        // Example: with focus on row 3, focus moves to row 2 after the delete; with focus on row 0
        // it stays at 0. If the list is now empty, focus is not changed.
        Data = Data.Except([item]);
        if (Data?.Any() == true)
        {
            FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
        }

        return true;
    }


    /// <summary>
    /// Refresh is blocked while a load is running or while the grid layout is being customized.
    /// </summary>
    protected virtual bool IsRefreshAvailable()
    {
        if (IsWaiting)
        {
            return false;
        }

        return !IsLayoutCustomization;
    }

    /// <summary>
    /// Being async void, it must catch its own exceptions, because nothing awaits it. It does
    /// nothing while the view is inactive.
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
        }
        catch (OperationCanceledException)
        {
            // A cancellation, for example from Dispose, ends the refresh silently and leaves the
            // focus where it was.
            return;
        }
        catch (Exception ex)
        {
            if (!_isDisposed)
                MessageBoxService?.Show(ex.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);

            return;
        }
        // Focus returns to the first row only after a refresh succeeds.
        FocusedRowHandle = 0;
    }

    #endregion

    #region private methods

    private void MessagingContainerManagerServiceOnMessageSourceSummarySet(object? sender,
        MessagingContainerManagerEventArgs e)
    {
        // Events that arrive during logoff or while a load is running are dropped rather than
        // queued.
        if (IsReadyToLogoff || IsWaiting)
        {
            return;
        }

        // Refresh is queued on the UI thread instead of being called directly from the event.
        WpfThreadHelper.BeginInvokeOnUiThread(Refresh);
    }

    private async Task<(bool result, Guid? messageId, DateTime? modified)> SaveChangesAsync(RiskIndicatorListViewItemModel selectedRiskElement, CancellationToken cancellationToken)
    {
        // A record without an id is sent with Guid.Empty, and a missing Modified value is replaced
        // by the current local time.
        var risk = new QuareVel.RiskIndicatorManagement.Model.RiskIndicator
        {
            Id = selectedRiskElement.Id?.Value ?? Guid.Empty,
            NameLanguageId = selectedRiskElement.TitleLanguageId,
            DescriptionLanguageId = selectedRiskElement.DescriptionLanguageId,
            Code = selectedRiskElement.Code,
            IsActive = selectedRiskElement.IsActive,
            Modified = selectedRiskElement.Modified ?? DateTime.Now
        };

        // Only translations with a non-empty title are sent, keyed by the translation's Name. The
        // description may still be empty.
        var translations =
            selectedRiskElement.Translations.Value.Where(d => !string.IsNullOrEmpty(d.Title.Value))
                .ToDictionary(d => d.Name, d => new Tuple<string, string>(d.Title.Value, d.Description.Value));

        // Dictionary.Add throws if a translation entry already uses the system language code as
        // its name.
        translations.Add(_systemLanguageCode, new Tuple<string, string>(selectedRiskElement.Title.Value, selectedRiskElement.Description.Value));

        (bool isSaveSuccessful, Guid? messageId) saveResult =
            selectedRiskElement.IsNew
                ? await _saveRiskIndicatorService.AddRiskIndicatorAsync(risk, translations, cancellationToken)
                : await _saveRiskIndicatorService.UpdateRiskIndicatorAsync(risk, translations, cancellationToken);

        // The returned timestamp is the one sent to the service, not a value the service reports
        // back.
        return (saveResult.isSaveSuccessful, saveResult.messageId, modified: risk.Modified);
    }

    /// <summary>
    /// Takes the system-language title from NameTranslations and looks up the description only when
    /// a title exists. Example: names {de: "A"} with no descriptions and system language de gives
    /// title "A" and a null description. Names without de give null for both.
    /// </summary>
    private RiskIndicatorListViewItemModel CreateItemModel(DtoRiskIndicatorTranslations riskIndicatorTranslations)
    {
        string? t = null;
        string? d = null;

        if (riskIndicatorTranslations is not null && riskIndicatorTranslations.NameTranslations is not null)
        {
            if (riskIndicatorTranslations.NameTranslations.TryGetValue(_systemLanguageCode, out var translation))
            {
                t = translation;
                riskIndicatorTranslations.DescriptionTranslations?.TryGetValue(_systemLanguageCode, out d);
            }
        }

        return new RiskIndicatorListViewItemModel(_enumerableService, t, d, TransLanguage, riskIndicatorTranslations, _languages, false);
    }

    /// <summary>
    /// Same mapping as CreateItemModel; the synchronous Initialize uses it.
    /// </summary>
    private RiskIndicatorListViewItemModel CreateItemModelSync(DtoRiskIndicatorTranslations riskIndicatorTranslations)
    {
        string? t = null;
        string? d = null;

        if (riskIndicatorTranslations is not null && riskIndicatorTranslations.NameTranslations is not null)
        {
            if (riskIndicatorTranslations.NameTranslations.TryGetValue(_systemLanguageCode, out var translation))
            {
                t = translation;
                riskIndicatorTranslations.DescriptionTranslations?.TryGetValue(_systemLanguageCode, out d);
            }
        }

        return new RiskIndicatorListViewItemModel(_enumerableService, t, d, TransLanguage, riskIndicatorTranslations, _languages, false);
    }

    #endregion

    #region IDisposable Support

    /// <summary>
    /// Calling it again does nothing.
    /// </summary>
    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        PrepareLogoff();

        // Unsubscribe from MessagingService events
        _messagingContainerManagerService.MessageSourceSummarySet -=
            MessagingContainerManagerServiceOnMessageSourceSummarySet;

        // Cancels only the most recent save, delete or refresh, because each one replaced the
        // stored source.
        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource?.Dispose();

        // Set last; Refresh reads it to suppress error messages once disposal has begun.
        _isDisposed = true;
    }

    #endregion

    #endregion
}
