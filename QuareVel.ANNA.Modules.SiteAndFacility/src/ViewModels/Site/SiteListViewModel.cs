/*
 * Keeps a site list for the user interface: it loads sites from the list service into Data as
 * SiteListViewItemModel rows, lets the user add, save and delete rows under the permission Guids
 * passed to the base class, and reloads whenever the messaging service raises
 * MessageSourceSummarySet. A new row carries IsNew, and that flag decides whether saving calls
 * AddSiteAsync or UpdateSiteAsync and whether deleting calls the delete service at all. Save,
 * delete and refresh each store a fresh CancellationTokenSource in one shared field. Dispose
 * cancels the latest of these and detaches the event handler.
 */
using DevExpress.Mvvm;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels;
using QuareVel.ANNA.Modules.SiteAndFacility.Models.Site;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Wpf.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace QuareVel.ANNA.Modules.SiteAndFacility.ViewModels.Site;

/// <summary>
/// Implements IDisposable so that the subscription made in the constructor can be removed again.
/// </summary>
public class SiteListViewModel : ListViewModelBase<SiteListViewItemModel>, ISiteListViewModel, IDisposable
{
    #region Private Fields

    private readonly ILoadSiteListService _loadSiteListService;

    private readonly ISaveSiteService _saveSiteService;

    private readonly IDeleteSiteService _deleteSiteService;

    private readonly IMessagingContainerManagerService _messagingContainerManagerService;

    /// <summary>
    /// Searched for the provider whose MessageCategoryId equals
    /// SiteManagementMessageIds.CategoryId, skipping null entries, to turn a failed operation's
    /// message id into text.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;

    /// <summary>
    /// Overwritten by every save, delete and refresh, so Dispose can cancel and dispose only the
    /// most recent source.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// Makes a second Dispose call return at once.
    /// </summary>
    private bool _isDisposed;
    /// <summary>
    /// Created on first access of RefreshCommand and reused after that.
    /// </summary>
    private ICommand _refreshCommand;

    

    #endregion

    public SiteListViewModel(ILogFactoryService logFactoryService,
                             ILoadSiteListService loadSiteListService,
                             ISaveSiteService saveSiteService,
                             IDeleteSiteService deleteSiteService,
                             IVerifyAccessPermissionService verifyAccessPermissionService,
                             IMessagingContainerManagerService messagingContainerManagerService,
                             IApplicationSystemInformationService applicationSystemInformationService,
                             IProvideMessageIdInformationService[] messageInformationProviders,
                             ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
                             ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
                             ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService)
        : base(logFactoryService, verifyAccessPermissionService,
               applicationSystemInformationService, loadSystemConfigurationService,
               layoutConfigurationLoadService, layoutConfigurationSaveService)
    {
        _loadSiteListService = loadSiteListService
                               ?? throw new ArgumentNullException(nameof(loadSiteListService));

        _saveSiteService = saveSiteService
                           ?? throw new ArgumentNullException(nameof(saveSiteService));

        _deleteSiteService = deleteSiteService
                             ?? throw new ArgumentNullException(nameof(deleteSiteService));

        _messagingContainerManagerService = messagingContainerManagerService
                                            ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));

        _messageInformationProviders = messageInformationProviders
                                       ?? throw new ArgumentNullException(nameof(messageInformationProviders));

        // The event publisher keeps a reference to this instance until Dispose removes the
        // handler.
        messagingContainerManagerService.MessageSourceSummarySet += MessagingContainerManagerServiceOnMessageSourceSummarySet;
    }

    #region Overrides of ListViewModelBase<SiteListViewItemModel>

    /// <summary>
    /// Adding and saving both require the same permission, while deleting needs its own.
    /// </summary>
    protected override Guid? UserSavePermission => SiteFacilityManagementPermissions.AddAndEditSites;

    protected override Guid? UserAddPermission => SiteFacilityManagementPermissions.AddAndEditSites;

    protected override Guid? UserDeletePermission => SiteFacilityManagementPermissions.DeleteSites;

    #endregion


    public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
        try
        {
            // While IsWaiting is true, IsRefreshAvailable returns false and the messaging handler
            // ignores events, so reloads cannot overlap.
            IsWaiting = true;

            IEnumerable<QuareVel.SiteManagement.Model.Site> loadedSites = await _loadSiteListService.LoadAsync(true, cancellationToken);
            // Null sites are dropped before each one is wrapped in a row model.
            Data = loadedSites.Where(s => s != null)
                              .Select(s => new SiteListViewItemModel(s)).ToList();

            // The base initialization runs after Data is set. If loading throws, it is skipped,
            // but the finally block still clears IsWaiting.
            await base.InitializeAsync(parameter, cancellationToken);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    public override void Initialize(object parameter)
    {
        try
        {
            IsWaiting = true;

            // Blocking counterpart of InitializeAsync, using the synchronous Load.
            IEnumerable<QuareVel.SiteManagement.Model.Site> loadedSites = _loadSiteListService.Load(true);
            Data = loadedSites.Select(s => new SiteListViewItemModel(s)).ToList();

            base.Initialize(parameter);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    protected override void AddItem(object param)
    {
        // Search text and filter are cleared before the blank row is appended.
        this.SearchString = null;
        this.SelectedFilterString = null;

        //
        //  Add new item.
        //
        SiteListViewItemModel newItem = new()
        {
            Id = Guid.NewGuid(),
            Name = string.Empty,
            Description = string.Empty,
            Code = string.Empty,
            IsNew = true
        };

        // Union returns a new sequence with the new row at the end and drops duplicates by
        // equality. If Data is null, it stays null, but the new row is still selected.
        Data = Data?.Union([newItem]);
        SelectedItem = newItem;
    }

    protected override async Task<bool> SaveItemChanges()
    {
        // Captured in a local so that the row updated after the await is the one that was selected
        // when the save started.
        SiteListViewItemModel selectedSiteElement = SelectedItem;

        if (selectedSiteElement != null)
        {
            _cancellationTokenSource = new CancellationTokenSource();

            (bool saveResult, Guid? localizedMessageId, DateTime? modified)
                = await SaveChangesAsync(selectedSiteElement, _cancellationTokenSource.Token);

            if (saveResult == false)
            {
                // On failure, a null message id is looked up as Guid.Empty. If no provider matches
                // or it returns null, the generic store-failure text is shown.
                IProvideMessageIdInformationService messageInformationProvider
                    = _messageInformationProviders.FirstOrDefault(x => x != null && x.MessageCategoryId == SiteManagementMessageIds.CategoryId);
                string errorMessage = messageInformationProvider?.GetMessageTextOrDefault(localizedMessageId ?? Guid.Empty)
                                      ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(errorMessage, StringResources.Settings_SaveEntity_MessageBox_Caption,
                               System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

                // The row keeps IsNew and its uncommitted edits, so a later attempt repeats the
                // same add or update.
                return false;
            }

            if (modified.HasValue)
            {
                // Stores the timestamp that was sent: the row's own value, or DateTime.Now on a
                // first save where Modified was null.
                selectedSiteElement.Modified = modified.Value;
            }

            // Clearing IsNew routes later saves through UpdateSiteAsync. Afterwards
            // CommandManager.InvalidateRequerySuggested makes WPF re-evaluate the CanExecute state
            // of its commands.
            selectedSiteElement.IsNew = false;
            selectedSiteElement.Commit();
            CommandManager.InvalidateRequerySuggested();

            return true;
        }

        return false;
    }

    protected override async Task<bool> DeleteItem(SiteListViewItemModel item)
    {
        // Read before the await and before the rows change, so the new focus can be derived from
        // the old position.
        int currentFocusedRowHandle = FocusedRowHandle;

        _cancellationTokenSource = new CancellationTokenSource();

        //
        //  Only delete this item from the data store if it was persisted.
        //
        if (item != null && item.IsNew == false)
        {
            (bool deleteResult, Guid? localizedMessageId)
                = await _deleteSiteService.DeleteSiteAsync(item.Id, _cancellationTokenSource.Token);

            // Same message lookup and fallback as in SaveItemChanges, but with the delete caption.
            // The row stays in Data.
            if (deleteResult == false)
            {
                IProvideMessageIdInformationService messageInformationProvider
                    = _messageInformationProviders.FirstOrDefault(x => x != null && x.MessageCategoryId == SiteManagementMessageIds.CategoryId);
                string errorMessage = messageInformationProvider?.GetMessageTextOrDefault(localizedMessageId ?? Guid.Empty)
                                      ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(errorMessage, StringResources.Settings_DeleteEntity_MessageBox_Caption,
                               System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

                return false;
            }
        }

        // Unsaved rows and successfully deleted rows are removed the same way. Except also drops
        // duplicate entries from the result.
        Data = Data?.Except([item]);

        //
        //  Set focused row handle.
        //
        if (Data?.Any() == true)
        {
            // Moves focus one row up. For example, deleting the row at handle 3 focuses 2, and
            // deleting row 0 keeps 0. When no rows remain, the focus is left unchanged.
            FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
        }

        return true;
    }

    #region ISiteListViewModel

    /// <summary>
    /// CanExecute is IsRefreshAvailable, so the command is disabled while loading or during layout
    /// customization.
    /// </summary>
    public ICommand RefreshCommand => _refreshCommand ??= new DelegateCommand(Refresh, IsRefreshAvailable);

    #endregion

    #region Methods

    protected virtual bool IsRefreshAvailable()
    {
        if (IsWaiting)
        {
            return false;
        }

        return IsLayoutCustomization == false;
    }

    private async void Refresh()
    {
        // An inactive view does not reload; a later event or command will try again.
        if (!IsActive)
        {
            return;
        }

        //
        //  Reload data.
        //
        try
        {
            // Stored in the field so that Dispose can cancel a reload that is still running.
            _cancellationTokenSource = new CancellationTokenSource();

            await InitializeAsync(null, _cancellationTokenSource.Token);
        }
        catch (OperationCanceledException)
        {
            // async void cannot pass exceptions to a caller, so cancellation ends quietly and any
            // other error is logged. In both cases the focus is not reset.
            return;
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            return;
        }

        // Only a successful reload moves focus back to the first row.
        FocusedRowHandle = 0;
    }

    #endregion

    #region Events

    private void MessagingContainerManagerServiceOnMessageSourceSummarySet(object sender, MessagingContainerManagerEventArgs e)
    {
        // Events that arrive during logoff or while a load is running are dropped. Otherwise
        // Refresh is queued on the UI thread rather than run on the thread that raised the event.
        if (IsReadyToLogoff || IsWaiting)
        {
            return;
        }

        WpfThreadHelper.BeginInvokeOnUiThread(Refresh);
    }

    #endregion
    private async Task<(bool result, Guid? localizedMessageId, DateTime? Modified)> SaveChangesAsync(SiteListViewItemModel selectedSiteElement,
                                                                                                     CancellationToken cancellationToken)
    {
        // Maps the row onto a Site model: a null Id becomes Guid.Empty and a null Modified becomes
        // DateTime.Now. That Modified value is returned so the caller can write it back onto the
        // row.
        QuareVel.SiteManagement.Model.Site siteItem = new()
        {
            Id = selectedSiteElement.Id?.Value ?? Guid.Empty,
            Name = selectedSiteElement.Name,
            Description = selectedSiteElement.Description,
            Code = selectedSiteElement.Code,
            Modified = selectedSiteElement.Modified ?? DateTime.Now
        };

        bool isSuccess;
        Guid? localizedMessageId;

        // IsNew picks between AddSiteAsync and UpdateSiteAsync. Both return the same success flag
        // and message id pair.
        if (selectedSiteElement.IsNew)
        {
            (isSuccess, localizedMessageId) = await _saveSiteService.AddSiteAsync(siteItem, cancellationToken);
        }
        else
        {
            (isSuccess, localizedMessageId) = await _saveSiteService.UpdateSiteAsync(siteItem, cancellationToken);
        }

        return (isSuccess, localizedMessageId, Modified: siteItem.Modified);
    }

    #region IDisposable Members

    /// <summary>
    ///     Public implementation of <see cref="IDisposable" />.
    ///     Dispose this object instance.
    /// </summary>
    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        // The base logoff preparation runs first. Then the handler is removed, the latest token
        // source is cancelled and disposed, and the flag is set last.
        this.PrepareLogoff();
        _messagingContainerManagerService.MessageSourceSummarySet -= MessagingContainerManagerServiceOnMessageSourceSummarySet;
        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource?.Dispose();
        _isDisposed = true;
    }

    #endregion
}
