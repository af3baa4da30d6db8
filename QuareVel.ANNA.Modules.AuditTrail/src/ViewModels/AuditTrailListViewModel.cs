/*
 * Drives the audit trail list screen: it loads audit trail sessions in the background, turns them
 * into list rows, and lets the user search them and customize the screen and grid layouts. Load
 * starts a worker that fetches session ids and then streams session data in chunks of 100, adding
 * rows to Data under a shared lock that WPF also uses. A ManualResetEventSlim is reset when a load
 * starts and set when it ends, so Initialize, Refresh and PrepareLogoff cancel the running load
 * and wait for it before they go on. Layout handling keeps the screen's starting layouts, applies
 * saved customizations, and saves, cancels or resets them through the layout commands.
 */
using DevExpress.Mvvm;

using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.ANNA.Modules.Contracts.AuditTrail.ViewModels;
using QuareVel.ANNA.Modules.AuditTrail.Models;
using QuareVel.ANNA.Modules.AuditTrail.Services.Contracts;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.ANNA.Services.Contracts.AuditTrail;
using QuareVel.UserInterface.Wpf.Common;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.ANNA.UserInterface.Services;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ANNA.Dto.LayoutConfiguration;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Markup;

namespace QuareVel.ANNA.Modules.AuditTrail.ViewModels;

/// <summary>
/// Layout customization is a mode: StartLayoutCustomization turns it on, and SaveChanges,
/// CancelChanges, ResetLayoutCustomization and both Initialize methods turn it off again through
/// FinalizeLayoutCustomization.
/// </summary>
public class AuditTrailListViewModel : ViewModelBase, IAuditTrailListViewModel, IProvideViewModelInitialization, IProvideAsyncViewModelInitialization, IProvidePrepareLogoff, IDisposable
{
    #region Fields

    private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;

    private readonly IVerifyAccessPermissionService _verifyAccessPermissionService;
    private readonly IProvideUnhandledExceptionHelperService _unhandledExceptionHelperService;

    private readonly ILoadAuditTrailDataService _loadAuditTrailDataService;
    private readonly ILoadAuditTrailSessionListService _loadAuditTrailSessionListService;

    private readonly IProvideAuditTrailDetailsService[] _auditTrailDetailsServices;

    private readonly ILoadConfigurationService<AuditTrailUiLayoutConfiguration> _loadAuditTrailUiLayoutConfigurationService;
    private readonly ISaveConfigurationService<AuditTrailUiLayoutConfiguration> _saveAuditTrailUiLayoutConfigurationService;

    /// <summary>
    /// Guards Data. The constructor registers this same object with BindingOperations, so the WPF
    /// view and the background loader both lock on it when they touch the collection.
    /// </summary>
    private readonly object _syncLock = new();
    /// <summary>
    /// Starts signaled, so a Wait before the first load returns at once. Load resets it and the
    /// load's continuation sets it, so a Wait blocks only while a load is running.
    /// </summary>
    private readonly ManualResetEventSlim _manualReset = new(true);

    /// <summary>
    /// Set by the first Initialize call, so the starting layouts are captured only once.
    /// </summary>
    private bool _isLayoutInitialized;
    private bool _isDisposed;

    /// <summary>
    /// Layout buffers taken from the controls before any saved customization is applied.
    /// CancelChanges falls back to them, and ResetLayoutCustomization restores them.
    /// </summary>
    private byte[] _uiFactoryFormLayout;
    private byte[] _uiFactoryItemGridLayout;
    private byte[] _uiFactorySelectedItemGridLayout;
    /// <summary>
    /// The last loaded or saved layout configuration. Null until Initialize runs, or when the load
    /// service returns no configuration.
    /// </summary>
    private AuditTrailUiLayoutConfiguration _uiLayoutConfiguration;

    /// <summary>
    /// Belongs to the running load. It is set inside the worker and cleared when the worker and its
    /// continuation end, so other methods can cancel only the load in progress.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;

    private ICommand _saveChangesCommand;
    private ICommand _cancelChangesCommand;
    private ICommand _startLayoutCustomizationCommand;
    private ICommand _resetLayoutCustomizationCommand;

    private ICommand _refreshCommand;
    private ICommand _setAuditTrailSearchCommand;
    #endregion

    #region Constructors

    public AuditTrailListViewModel(
        ILogFactoryService logFactoryService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        IProvideUnhandledExceptionHelperService unhandledExceptionHelperService,
        ILoadAuditTrailDataService loadAuditTrailDataService,
        ILoadAuditTrailSessionListService loadAuditTrailSessionListService,
        IApplicationSystemInformationService applicationSystemInformationService,
        IProvideAuditTrailDetailsService[] auditTrailDetailsServices,
        ILoadConfigurationService<AuditTrailUiLayoutConfiguration> loadAuditTrailUiLayoutConfigurationService,
        ISaveConfigurationService<AuditTrailUiLayoutConfiguration> saveAuditTrailUiLayoutConfigurationService)
    {
        // The session list and system information services are checked here because they are not
        // kept in fields. The session list service is checked again when it is assigned below.
        if (loadAuditTrailSessionListService == null)
        {
            throw new ArgumentNullException(nameof(loadAuditTrailSessionListService));
        }

        if (applicationSystemInformationService == null)
        {
            throw new ArgumentNullException(nameof(applicationSystemInformationService));
        }

        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _verifyAccessPermissionService = verifyAccessPermissionService ?? throw new ArgumentNullException(nameof(verifyAccessPermissionService));
        _unhandledExceptionHelperService = unhandledExceptionHelperService ?? throw new ArgumentNullException(nameof(unhandledExceptionHelperService));

        _loadAuditTrailDataService = loadAuditTrailDataService ?? throw new ArgumentNullException(nameof(loadAuditTrailDataService));
        _loadAuditTrailSessionListService = loadAuditTrailSessionListService ?? throw new ArgumentNullException(nameof(loadAuditTrailSessionListService));

        _auditTrailDetailsServices = auditTrailDetailsServices ?? throw new ArgumentNullException(nameof(auditTrailDetailsServices));

        _loadAuditTrailUiLayoutConfigurationService = loadAuditTrailUiLayoutConfigurationService ?? throw new ArgumentNullException(nameof(loadAuditTrailUiLayoutConfigurationService));
        _saveAuditTrailUiLayoutConfigurationService = saveAuditTrailUiLayoutConfigurationService ?? throw new ArgumentNullException(nameof(saveAuditTrailUiLayoutConfigurationService));

        _logger = logFactoryService.Create(Constants.LoggerName);

        // When the system configuration has no capabilities object, the ribbon defaults to
        // simplified.
        RibbonControlIsSimplified = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.UseSimplifiedRibbon ?? true;

        Data = new ObservableCollection<AuditTrailListViewItemModel>();

        // The default view is the one a WPF ItemsControl bound to Data uses. Sorting on
        // Session.Timestamp in descending order puts the newest sessions first.
        AuditTrailDataCollectionView = CollectionViewSource.GetDefaultView(Data);

        AuditTrailDataCollectionView?.SortDescriptions.Add(new SortDescription("Session.Timestamp", ListSortDirection.Descending));

        // Lets WPF read Data while the background worker adds rows on another thread, as long as
        // the worker holds _syncLock.
        BindingOperations.EnableCollectionSynchronization(Data, _syncLock);
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Provides initialization logic for the view model.
    /// </summary>
    /// <param name="parameter">The initialization parameter.</param>
    public void Initialize(object parameter)
    {
        // Leaves customization mode, so a screen that was left mid-customization reopens in normal
        // mode.
        FinalizeLayoutCustomization();

        if (!_isLayoutInitialized)
        {
            // The starting layouts are captured before any saved customization is restored below.
            // Capturing them after the restore would make reset and cancel fall back to the
            // customized layout. A service is null when the view has not registered it, and then
            // that layout is skipped.
            _uiFactoryFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();
            _uiFactoryItemGridLayout = ItemGridControlSaveRestoreService?.SaveLayoutToBuffer();
            _uiFactorySelectedItemGridLayout = SelectedItemGridControlSaveRestoreService?.SaveLayoutToBuffer();

            _isLayoutInitialized = true;
        }

        _uiLayoutConfiguration = _loadAuditTrailUiLayoutConfigurationService.Load();

        // Only non-empty saved buffers are restored. Null or zero-length buffers leave the control
        // as it is.
        if (_uiLayoutConfiguration?.CustomizedFormLayout?.Any() == true)
        {
            LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
        }

        if (_uiLayoutConfiguration?.CustomizedItemGridLayout?.Any() == true)
        {
            ItemGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedItemGridLayout);
        }

        if (_uiLayoutConfiguration?.CustomizedSelectedItemGridLayout?.Any() == true)
        {
            SelectedItemGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedSelectedItemGridLayout);
        }

        // Cancels any running load and blocks until its continuation has set the event. Only then
        // can Load reset it and start a new worker, so two workers never fill Data at once.
        _cancellationTokenSource?.Cancel();
        _manualReset.Wait();
        Load();

        // Puts the focus on the first row of the new load.
        FocusedRowHandle = 0;
    }

    /// <summary>
    /// Provides initialization logic for the view model asynchronously.
    /// </summary>
    /// <param name="parameter">The initialization parameter.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
        // Does the same work as Initialize, synchronously. It differs only in that the wait for a
        // running load can be ended by cancellationToken, which then throws
        // OperationCanceledException before Load is called.
        FinalizeLayoutCustomization();

        if (!_isLayoutInitialized)
        {
            _uiFactoryFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();
            _uiFactoryItemGridLayout = ItemGridControlSaveRestoreService?.SaveLayoutToBuffer();
            _uiFactorySelectedItemGridLayout = SelectedItemGridControlSaveRestoreService?.SaveLayoutToBuffer();

            _isLayoutInitialized = true;
        }

        _uiLayoutConfiguration = _loadAuditTrailUiLayoutConfigurationService.Load();

        if (_uiLayoutConfiguration?.CustomizedFormLayout?.Any() == true)
        {
            LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
        }

        if (_uiLayoutConfiguration?.CustomizedItemGridLayout?.Any() == true)
        {
            ItemGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedItemGridLayout);
        }

        if (_uiLayoutConfiguration?.CustomizedSelectedItemGridLayout?.Any() == true)
        {
            SelectedItemGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedSelectedItemGridLayout);
        }

        _cancellationTokenSource?.Cancel();
        // Blocks the calling thread. The returned task is already complete when this method
        // returns.
        _manualReset.Wait(cancellationToken);
        Load();

        FocusedRowHandle = 0;

        return Task.CompletedTask;
    }
    #endregion

    #region Handling of layout customization

    /// <summary>
    /// Save and cancel are offered only to users with the EditConfigurationLayout permission, and
    /// only while customization mode is on.
    /// </summary>
    private bool IsSaveChangesAvailable()
    {
        if (!UserHasLayoutCustomizationPermission)
        {
            return false;
        }

        return IsLayoutCustomization;
    }

    private bool IsCancelChangesAvailable()
    {
        if (!UserHasLayoutCustomizationPermission)
        {
            return false;
        }

        return IsLayoutCustomization;
    }

    private bool IsStartLayoutCustomizationAvailable()
    {
        return UserHasLayoutCustomizationPermission && !IsLayoutCustomization;
    }

    /// <summary>
    /// Unlike save and cancel, reset does not check the permission here. It only needs
    /// customization mode to be on.
    /// </summary>
    private bool IsResetLayoutCustomizationInternalAvailable()
    {
        return IsLayoutCustomization;
    }

    /// <summary>
    /// Refresh is disabled while the first chunk is still loading and while the layout is being
    /// customized.
    /// </summary>
    private bool IsRefreshAvailable()
    {
        if (IsWaiting)
        {
            return false;
        }

        return !IsLayoutCustomization;
    }

    private bool IsSetAuditTrailSearchAvailable(string textToSearch)
    {
        return true;
    }

    /// <summary>
    /// The form layout is always saved. The two grid layouts are saved only when
    /// SaveMasterListLayout is set.
    /// </summary>
    private void SaveChanges()
    {
        if (!IsLayoutCustomization)
        {
            return;
        }

        if (_uiLayoutConfiguration == null)
        {
            _uiLayoutConfiguration = new AuditTrailUiLayoutConfiguration();
        }

        _uiLayoutConfiguration.CustomizedFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();

        if (SaveMasterListLayout)
        {
            _uiLayoutConfiguration.CustomizedItemGridLayout = ItemGridControlSaveRestoreService?.SaveLayoutToBuffer();
            _uiLayoutConfiguration.CustomizedSelectedItemGridLayout = SelectedItemGridControlSaveRestoreService?.SaveLayoutToBuffer();
        }
        else
        {
            // Clearing the grid buffers means a later Initialize restores no grid layout from
            // configuration.
            _uiLayoutConfiguration.CustomizedItemGridLayout = null;
            _uiLayoutConfiguration.CustomizedSelectedItemGridLayout = null;
        }

        _saveAuditTrailUiLayoutConfigurationService.Save(_uiLayoutConfiguration);

        FinalizeLayoutCustomization();
    }

    private void CancelChanges()
    {
        if (!IsLayoutCustomization)
        {
            return;
        }

        // For each control, the saved customization is restored first. If there is none, the
        // starting layout captured in Initialize is restored. With neither, the control keeps its
        // current layout.
        if (_uiLayoutConfiguration?.CustomizedFormLayout?.Any() == true)
        {
            LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
            FinalizeLayoutCustomization();
        }
        else if (_uiFactoryFormLayout?.Any() == true)
        {
            LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
            FinalizeLayoutCustomization();
        }

        if (_uiLayoutConfiguration?.CustomizedItemGridLayout?.Any() == true)
        {
            ItemGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedItemGridLayout);
        }
        else if (_uiFactoryItemGridLayout?.Any() == true)
        {
            ItemGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryItemGridLayout);
        }

        if (_uiLayoutConfiguration?.CustomizedSelectedItemGridLayout?.Any() == true)
        {
            SelectedItemGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedSelectedItemGridLayout);
        }
        else if (_uiFactorySelectedItemGridLayout?.Any() == true)
        {
            SelectedItemGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactorySelectedItemGridLayout);
        }

        FinalizeLayoutCustomization();
    }

    private void StartLayoutCustomization()
    {
        IsLayoutCustomization = true;
    }

    private void ResetLayoutCustomization()
    {
        // Restores all three starting layouts. It then drops the custom buffers from the
        // configuration and saves it, so the next Initialize finds nothing to restore.
        if (_uiFactoryFormLayout?.Any() == true)
        {
            LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
        }

        if (_uiFactoryItemGridLayout?.Any() == true)
        {
            ItemGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryItemGridLayout);
        }

        if (_uiFactorySelectedItemGridLayout?.Any() == true)
        {
            SelectedItemGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactorySelectedItemGridLayout);
        }

        if (_uiLayoutConfiguration != null)
        {
            _uiLayoutConfiguration.CustomizedFormLayout = null;
            _uiLayoutConfiguration.CustomizedItemGridLayout = null;
            _uiLayoutConfiguration.CustomizedSelectedItemGridLayout = null;
        }

        _saveAuditTrailUiLayoutConfigurationService.Save(_uiLayoutConfiguration);

        FinalizeLayoutCustomization();
    }

    /// <summary>
    /// Reloads everything from the services. Cancel and Wait make the old worker stop before Load
    /// clears and refills Data.
    /// </summary>
    private void Refresh()
    {
        _cancellationTokenSource?.Cancel();
        _manualReset.Wait();
        Load();
    }

    private void SetAuditTrailSearch(string textToSearch)
    {
        // Only text that parses as an en-US date or time is changed. It is rewritten in the
        // general "G" pattern of the culture set as FrameworkElement's default Language, with "en"
        // when no tag is set. Any other text is used unchanged.
        if (DateTime.TryParse(textToSearch, new CultureInfo("en-US"), DateTimeStyles.None, out var searchDate))
        {
            var languageTag = ((XmlLanguage) FrameworkElement.LanguageProperty.GetMetadata(typeof(FrameworkElement))?.DefaultValue)?.IetfLanguageTag ?? "en";
            var culture = new CultureInfo(languageTag);
            textToSearch = searchDate.ToString("G", culture);
        }

        // Setting the property triggers Refresh, so the new search text takes effect on a full
        // reload.
        SearchAuditTrailSearchString = textToSearch;
    }

    private void FinalizeLayoutCustomization()
    {
        IsLayoutCustomization = false;
    }
    #endregion

    #region Filtering items

    /// <summary>
    /// A row matches when its session, its data entry, any of its fields, or its Details contains
    /// the search text. An empty or whitespace-only search matches nothing, so callers apply this
    /// predicate only when a search string is set.
    /// </summary>
    private bool FilterDataPredicate(AuditTrailListViewItemModel item)
    {
        if (!string.IsNullOrWhiteSpace(SearchAuditTrailSearchString))
        {
            if (item?.Session?.FulfillsFilter(SearchAuditTrailSearchString) == true
                || item?.DataEntry?.FulfillsFilter(SearchAuditTrailSearchString) == true
                || item?.Fields?.Any(field => field?.FulfillsFilter(SearchAuditTrailSearchString) == true) == true
                || item?.Details?.Contains(SearchAuditTrailSearchString) == true)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region Handling of audit trail data

    /// <summary>
    /// Builds the rows for one chunk and adds them to Data, then moves ProgressValue to the share
    /// of session ids handled. For example, with 250 ids and one streamed item per id, calls at
    /// offsets 100, 200 and 250 give 40, 80 and 100.
    /// </summary>
    private void DisplayLoadedDataChunk(List<DtoAuditTrailInformation> auditTrailSessionChunkList, int currentIteration, int auditTrailSessionIdCount)
    {
        if (auditTrailSessionChunkList == null)
        {
            return;
        }

        // With no ids expected there is nothing to divide by, so progress is simply completed.
        if (auditTrailSessionIdCount == 0)
        {
            ProgressValue = 100;

            return;
        }

        // Each details service makes its own rows from the whole chunk.
        var auditTrailListViewItemList = _auditTrailDetailsServices
            .SelectMany(service => service.GetViewItems(auditTrailSessionChunkList))
            .ToList();

        // A session that no details service's Filter claims becomes one row per entry, with the
        // session, the entry and the entry's fields.
        var classicModels = auditTrailSessionChunkList
            .Where(dto => !_auditTrailDetailsServices.Select(service => service.Filter).Any(filter => filter.Invoke(dto)))
            .SelectMany(dto => dto?.Entries.Select(e => new AuditTrailListViewItemModel
            {
                Session = dto.Session,
                DataEntry = e,
                Fields = e.Fields
            }))
            .ToList();

        // Union removes duplicates by the row model's default equality comparer and keeps the
        // first of each.
        var mergedModels = auditTrailListViewItemList.Union(classicModels).ToList();

        if (!string.IsNullOrEmpty(SearchAuditTrailSearchString))
        {
            // The search is applied while rows are built, not through the collection view. That is
            // why a search change reloads the data.
            mergedModels = mergedModels.Where(FilterDataPredicate).ToList();
        }

        // Adds the rows under the lock registered with WPF, because this runs on the worker
        // thread.
        lock (_syncLock)
        {
            mergedModels.ForEach(p => Data?.Add(p));
        }

        ProgressValue = ((double) currentIteration / auditTrailSessionIdCount) * 100;
    }

    /// <summary>
    /// Starts an asynchronous load and returns right away. Callers that must not overlap with a
    /// running load cancel it and call _manualReset.Wait first.
    /// </summary>
    private void Load()
    {
        // Reset happens before the worker starts, so any later Wait blocks until this run has
        // finished.
        _manualReset.Reset();

        Task.Run(async () =>
        {
            IsWaiting = true;

            using (_cancellationTokenSource = new CancellationTokenSource())
            {
                var cancellationToken = _cancellationTokenSource.Token;

                // Null sessions are dropped. Only the ids are passed on to the data service.
                var auditTrailSessionIds = (await _loadAuditTrailSessionListService.LoadAsync(cancellationToken)).Where(s => s != null).Select(s=>s.Id).ToList();

                if (auditTrailSessionIds.Any())
                {
                    await LoadAuditTrailDataInBackground(auditTrailSessionIds, cancellationToken);
                }
                else
                {
                    // With no sessions, Data is not cleared and progress is shown as complete.
                    ProgressValue = 100;
                }
            }

            IsWaiting = false;

            _cancellationTokenSource = null;

        }).ContinueWith(t =>
        {
            _cancellationTokenSource = null;

            _manualReset.Set();

            // A fault is reported on the UI thread. If the exception handler does not handle it,
            // the application shuts down with exit code 1.
            if (t is { IsFaulted: true, Exception: not null })
            {
                WpfThreadHelper.InvokeOnUiThread(() =>
                {
                    ProgressValue = 100;
                    IsWaiting = false;

                    var handled = _unhandledExceptionHelperService.HandleUnhandledException(t.Exception);

                    if (!handled)
                    {
                        _unhandledExceptionHelperService.ShutDown(1);
                    }
                });
            }
        });
    }

    /// <summary>
    /// Clears the list and then streams sessions from the data service, sending every 100 of them
    /// to DisplayLoadedDataChunk. A cancellation is logged and ends the load quietly. Any other
    /// exception is logged and rethrown, so the Load continuation reports it.
    /// </summary>
    private async Task LoadAuditTrailDataInBackground(List<Guid> auditTrailSessionIds, CancellationToken cancellationToken)
    {
        const int chunkSize = 100;

        lock (_syncLock)
        {
            Data?.Clear();
        }

        var auditTrailSessionChunkList = new List<DtoAuditTrailInformation>();

        var offset = 0;

        try
        {
            await foreach (var auditTrailSession in _loadAuditTrailDataService.LoadAsync(auditTrailSessionIds, chunkSize, cancellationToken))
            {
                // Also stops between items when the stream itself does not check the token.
                cancellationToken.ThrowIfCancellationRequested();

                auditTrailSessionChunkList.Add(auditTrailSession);

                offset++;

                if (offset % chunkSize == 0)
                {
                    DisplayLoadedDataChunk(auditTrailSessionChunkList, offset, auditTrailSessionIds.Count);
                    // Clearing the list is safe because DisplayLoadedDataChunk has already copied
                    // the rows it needs into new lists.
                    auditTrailSessionChunkList.Clear();

                    // The busy state ends once the first rows are visible, while the rest keeps
                    // streaming. This also re-enables Refresh.
                    if (Data?.Any() == true)
                    {
                        IsWaiting = false;
                    }
                }
            }

            // Shows the remaining 0 to 99 sessions and sets the final progress. When the count is
            // an exact multiple of 100, the list is empty, and the call only moves progress to
            // offset divided by the id count.
            DisplayLoadedDataChunk(auditTrailSessionChunkList, offset, auditTrailSessionIds.Count);
        }
        catch (OperationCanceledException ex)
        {
            _logger.Debug(ex, "LoadAuditTrailDataInBackground canceled");
        }
        catch (Exception e)
        {
            _logger.Error(e, "LoadAuditTrailDataInBackground failed");

            throw;
        }
    }
    #endregion

    /// <summary>
    /// Cancels the running load and blocks until the worker's continuation has run, so no
    /// background work touches this view model after logoff.
    /// </summary>
    public void PrepareLogoff()
    {
        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource?.Dispose();

        _manualReset.Wait();
    }

    /// <summary>
    /// PrepareLogoff runs only on the first call. Later calls return at once.
    /// </summary>
    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        PrepareLogoff();

        _isDisposed = true;
    }

    #region Properties

    public bool UserHasSavePermission => false;

    /// <summary>
    /// Checked against the permission service on every read, so the command availability checks
    /// always see the current permission.
    /// </summary>
    public bool UserHasLayoutCustomizationPermission => _verifyAccessPermissionService.HasPermission(SystemConfigurationPermissions.EditConfigurationLayout);

    public IMessageBoxService MessageBoxService => GetService<IMessageBoxService>();

    public ILayoutControlSaveRestoreService LayoutControlSaveRestoreService => GetService<ILayoutControlSaveRestoreService>();

    /// <summary>
    /// The grid services are looked up by key. The keys must match the names the view registers its
    /// grid services under, or the property returns null and layout steps for that grid are
    /// skipped.
    /// </summary>
    public IGridControlSaveRestoreService ItemGridControlSaveRestoreService => GetService<IGridControlSaveRestoreService>("ItemGrid");

    public IGridControlSaveRestoreService SelectedItemGridControlSaveRestoreService => GetService<IGridControlSaveRestoreService>("SelectedItemGrid");

    /// <summary>
    /// Each command is created the first time it is read and then reused.
    /// </summary>
    public ICommand SaveChangesCommand => _saveChangesCommand ??= new DelegateCommand(SaveChanges, IsSaveChangesAvailable);

    public ICommand CancelChangesCommand => _cancelChangesCommand ??= new DelegateCommand(CancelChanges, IsCancelChangesAvailable);

    public ICommand StartLayoutCustomizationCommand => _startLayoutCustomizationCommand ??= new DelegateCommand(StartLayoutCustomization, IsStartLayoutCustomizationAvailable);

    public ICommand ResetLayoutCustomizationCommand => _resetLayoutCustomizationCommand ??= new DelegateCommand(ResetLayoutCustomization, IsResetLayoutCustomizationInternalAvailable);

    public ICommand RefreshCommand => _refreshCommand ??= new DelegateCommand(Refresh, IsRefreshAvailable);

    /// <summary>
    /// The command parameter is the raw search text entered by the user.
    /// </summary>
    public ICommand SetAuditTrailSearchCommand => _setAuditTrailSearchCommand ??= new DelegateCommand<string>(SetAuditTrailSearch, IsSetAuditTrailSearchAvailable);

    public bool RibbonControlIsSimplified { get; }

    public bool IsWaiting
    {
        get => GetProperty(() => IsWaiting);
        set => SetProperty(() => IsWaiting, value);
    }

    public bool IsLayoutCustomization
    {
        get => GetProperty(() => IsLayoutCustomization);
        set => SetProperty(() => IsLayoutCustomization, value);
    }

    public bool SaveMasterListLayout
    {
        get => GetProperty(() => SaveMasterListLayout);
        set => SetProperty(() => SaveMasterListLayout, value);
    }

    public string SearchAuditTrailSearchString
    {
        get => GetProperty(() => SearchAuditTrailSearchString);
        // Every assignment reloads the data. The calling thread blocks until any running load has
        // stopped.
        set
        {
            SetProperty(() => SearchAuditTrailSearchString, value);

            Refresh();
        }
    }

    public string SearchItemSearchString
    {
        get => GetProperty(() => SearchItemSearchString);
        set => SetProperty(() => SearchItemSearchString, value);
    }

    public string SearchSelectedItemSearchString
    {
        get => GetProperty(() => SearchSelectedItemSearchString);
        set => SetProperty(() => SearchSelectedItemSearchString, value);
    }

    public ObservableCollection<AuditTrailListViewItemModel> Data
    {
        get => GetProperty(() => Data);
        set => SetProperty(() => Data, value);
    }

    public AuditTrailListViewItemModel SelectedItem
    {
        get => GetProperty(() => SelectedItem);
        set => SetProperty(() => SelectedItem, value);
    }

    /// <summary>
    /// Set to 0 by both Initialize methods to focus the first row.
    /// </summary>
    public int FocusedRowHandle
    {
        get => GetProperty(() => FocusedRowHandle);
        set => SetProperty(() => FocusedRowHandle, value);
    }

    public ICollectionView AuditTrailDataCollectionView
    {
        get => GetProperty(() => AuditTrailDataCollectionView);
        private set => SetProperty(() => AuditTrailDataCollectionView, value);
    }

    /// <summary>
    /// A percentage from 0 to 100, set as each chunk is shown and set to 100 when a load has
    /// nothing to show or fails.
    /// </summary>
    public double ProgressValue
    {
        get => GetProperty(() => ProgressValue);
        set => SetProperty(() => ProgressValue, value);
    }
    #endregion
}
