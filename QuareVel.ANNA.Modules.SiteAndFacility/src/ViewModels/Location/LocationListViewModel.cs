/*
 * Backs an editable list of locations. It loads LocationListViewItemModel rows from the location
 * list service, adds unsaved rows locally, and sends saves to the add or update service and
 * deletes to the delete service. Permissions, selection, focus, waiting state and message boxes
 * come from ListViewModelBase. A MessageSourceSummarySet event from the messaging service posts a
 * reload to the UI thread unless a load is running or logoff is under way. Save, delete and
 * refresh each replace one shared CancellationTokenSource, which Dispose cancels after it removes
 * the event subscription.
 */
using System.Threading;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels;
using QuareVel.ANNA.Modules.SiteAndFacility.Models.Location;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.LocationManagement.Model;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Wpf.Common;
using QuareVel.ANNA.UserInterface.Models;

namespace QuareVel.ANNA.Modules.SiteAndFacility.ViewModels.Location;

/// <summary>
/// Defines the <see cref="LocationListViewModel" />
/// </summary>
public class
LocationListViewModel : ListViewModelBase<LocationListViewItemModel>, ILocationListViewModel, IDisposable
{
    #region Private Fields

    private readonly ILoadLocationListService _loadLocationListService;
    private readonly ISaveLocationService _saveLocationService;
    private readonly IDeleteLocationService _deleteLocationService;
    private readonly IMessagingContainerManagerService _messagingContainerManagerService;
    /// <summary>
    /// Searched on failure for the first non-null provider whose category is the location
    /// management category, to turn an error id into message text.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;
    /// <summary>
    /// Replaced by every save, delete and refresh, so Dispose cancels and disposes only the source
    /// held at that moment.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;
    private bool _isDisposed;
    private ICommand? _refreshCommand;

    #endregion

    #region Protected Properties

    /// <summary>
    /// Saving and adding need the same add-and-edit permission, while deleting needs its own.
    /// </summary>
    protected override Guid? UserSavePermission => SiteFacilityManagementPermissions.AddAndEditLocations;

    protected override Guid? UserAddPermission => SiteFacilityManagementPermissions.AddAndEditLocations;

    protected override Guid? UserDeletePermission => SiteFacilityManagementPermissions.DeleteLocations;

    #endregion

    #region Public Properties

    /// <inheritdoc />
    public ICommand RefreshCommand => this._refreshCommand ??= new DelegateCommand(this.Refresh, this.IsRefreshAvailable);

    #endregion

    #region constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="LocationListViewModel"/> class.
    /// </summary>
    /// <param name="logFactoryService">An instance of <see cref="ILogFactoryService"/>.</param>
    /// <param name="loadLocationListService">An instance of <see cref="ILoadLocationListService"/>.</param>
    /// <param name="saveLocationService">An instance of <see cref="ISaveLocationService"/>.</param>
    /// <param name="deleteLocationService">An instance of <see cref="IDeleteLocationService"/>.</param>
    /// <param name="verifyAccessPermissionService">An instance of <see cref="IVerifyAccessPermissionService"/>.</param>
    /// <param name="messagingContainerManagerService">An instance of <see cref="IMessagingContainerManagerService"/>.</param>
    /// <param name="applicationSystemInformationService">An instance of <see cref="IApplicationSystemInformationService"/>.</param>
    /// <param name="messageInformationProviders">An array of <see cref="IProvideMessageIdInformationService"/>.</param>
    /// <param name="loadSystemConfigurationService">An instance of <see cref="ILoadSystemConfigurationService{TEntityType}"/>.</param>
    /// <param name="layoutConfigurationLoadService">An instance of <see cref="ILoadSystemConfigurationService{TEntityType}"/>.</param>
    /// <param name="layoutConfigurationSaveService">An instance of <see cref="ISaveSystemConfigurationService{TEntityType}"/>.</param>
    public LocationListViewModel(ILogFactoryService logFactoryService,
        ILoadLocationListService loadLocationListService,
        ISaveLocationService saveLocationService,
        IDeleteLocationService deleteLocationService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        IMessagingContainerManagerService messagingContainerManagerService,
        IApplicationSystemInformationService applicationSystemInformationService,
        IProvideMessageIdInformationService[] messageInformationProviders,
        ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
        ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
        ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService) : base(logFactoryService,
        verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService,
        layoutConfigurationLoadService, layoutConfigurationSaveService)
    {
        // Each service is checked for null here, so the other methods use these fields without
        // null checks.
        this._loadLocationListService =
            loadLocationListService ?? throw new ArgumentNullException(nameof(loadLocationListService));
        this._saveLocationService =
            saveLocationService ?? throw new ArgumentNullException(nameof(saveLocationService));
        this._deleteLocationService =
            deleteLocationService ?? throw new ArgumentNullException(nameof(deleteLocationService));
        this._messagingContainerManagerService = messagingContainerManagerService ??
                                                 throw new ArgumentNullException(
                                                     nameof(messagingContainerManagerService));
        this._messageInformationProviders = messageInformationProviders ??
                                            throw new ArgumentNullException(nameof(messageInformationProviders));

        // The handler keeps this instance subscribed until Dispose removes it; until then every
        // summary event can trigger a reload.
        this._messagingContainerManagerService.MessageSourceSummarySet +=
            this.MessagingContainerManagerServiceOnMessageSourceSummarySet;
    }

    #endregion

    #region Public Methods

    /// <inheritdoc />
    public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
        try
        {
            // IsWaiting stays true for the whole load, which blocks the refresh command and makes
            // the message event handler return early.
            this.IsWaiting = true;
            var locations = await this._loadLocationListService.LoadAsync(true, cancellationToken);

            // Null entries from the service are dropped before wrapping, and Data is assigned
            // before the base initialization runs.
            this.Data = locations.Where(s => s != null).Select(s => new LocationListViewItemModel(s)).ToList();
            await base.InitializeAsync(parameter, cancellationToken);
        }
        finally
        {
            // Reset in finally so a failed or cancelled load does not leave refreshing blocked.
            this.IsWaiting = false;
        }
    }

    /// <inheritdoc />
    public override void Initialize(object parameter)
    {
        try
        {
            this.IsWaiting = true;
            // The synchronous path loads with the same true argument but wraps every returned
            // entry without filtering nulls.
            var locations = this._loadLocationListService.Load(true);
            this.Data = locations.Select(s => new LocationListViewItemModel(s)).ToList();
            base.Initialize(parameter);
        }
        finally
        {
            this.IsWaiting = false;
        }
    }

    #endregion

    #region Protected Mehtods

    /// <inheritdoc />
    protected override void AddItem(object? param)
    {
        // clean all filter values
        this.SearchString = null;
        this.SelectedFilterString = null;

        // A fresh Guid and IsNew true route the first save to AddLocationAsync and let a delete
        // skip the service.
        var location = new LocationListViewItemModel { Id = Guid.NewGuid(), Name = string.Empty, Description = string.Empty, Code = string.Empty, IsNew = true };

        // Union appends the new row to the current rows; if Data is null it stays null and the row
        // is only selected, not listed.
        this.Data = this.Data?.Union(new[]
        {
            location
        });

        // Selecting the row makes it the target of the next SaveItemChanges call.
        this.SelectedItem = location;
    }

    /// <inheritdoc />
    protected override async Task<bool> SaveItemChanges()
    {
        var selectedLocationElement = this.SelectedItem;
        // With nothing selected, no service is called and false is returned.
        if (selectedLocationElement != null)
        {
            this._cancellationTokenSource = new CancellationTokenSource();
            var (success, errorId, modified) = await this.SaveChangesAsync(selectedLocationElement, this._cancellationTokenSource.Token);
            if (!success)
            {
                // When no provider matches, or the provider returns null, the generic
                // store-failure text is shown instead.
                var messageProvider = this._messageInformationProviders.FirstOrDefault(
                    x => x != null && x.MessageCategoryId == LocationManagementMessageIds.CategoryId);

                // A null error id becomes Guid.Empty through GetValueOrDefault before the lookup.
                var messageText = messageProvider?.GetMessageTextOrDefault(errorId.GetValueOrDefault()) ??
                                  StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                this.MessageBoxService.Show(messageText,
                    StringResources.Settings_SaveEntity_MessageBox_Caption,
                    MessageBoxButton.OK, MessageBoxImage.Warning);

                return false;
            }

            // Holds the timestamp sent with the save: the row's own value, or the current time for
            // a row that had none.
            if (modified.HasValue)
            {
                selectedLocationElement.Modified = modified.Value;
            }

            // Clearing IsNew sends later saves of this row to UpdateLocationAsync.
            selectedLocationElement.IsNew = false;
            selectedLocationElement.Commit();
            // Asks WPF to re-query CanExecute on commands so buttons reflect the committed state.
            CommandManager.InvalidateRequerySuggested();
            return true;
        }

        return false;
    }

    /// <inheritdoc />
    protected override async Task<bool> DeleteItem(LocationListViewItemModel? item)
    {
        // Captured before Data changes so focus can be moved relative to the deleted row.
        var currentFocusedRowHandle = this.FocusedRowHandle;

        this._cancellationTokenSource = new CancellationTokenSource();
        // A row never saved, or a null item, skips the service and is only removed from the list.
        if (item is { IsNew: false })
        {
            var (success, errorAlertId) = await this._deleteLocationService.DeleteLocationAsync(
                (Guid)item.Id, this._cancellationTokenSource.Token);

            if (!success)
            {
                var messageProvider = this._messageInformationProviders.FirstOrDefault(
                    x => x != null && x.MessageCategoryId == LocationManagementMessageIds.CategoryId);

                var messageText = messageProvider?.GetMessageTextOrDefault(errorAlertId.GetValueOrDefault()) ??
                                  StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                this.MessageBoxService.Show(messageText,
                    StringResources.Settings_DeleteEntity_MessageBox_Caption,
                    MessageBoxButton.OK, MessageBoxImage.Warning);

                return false;
            }
        }

        // Reached for local-only rows and after a successful service delete; Except removes the
        // item by equality.
        this.Data = this.Data?.Except(new[] { item });
        if (this.Data?.Any() == true)
        {
            // Focus moves one row up, clamped at zero: deleting at handle 3 focuses 2, deleting at
            // handle 0 keeps 0.
            this.FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
        }

        return true;
    }

    /// <inheritdoc />
    protected virtual bool IsRefreshAvailable()
    {
        // Refreshing is unavailable while a load runs or while the layout is being customized.
        if (this.IsWaiting)
        {
            return false;
        }

        return !this.IsLayoutCustomization;
    }

    /// <summary>
    /// async void is used because the method is the DelegateCommand action and is also posted to
    /// the UI thread. Exceptions from the reload are caught here so they do not reach the UI thread.
    /// </summary>
    private async void Refresh()
    {
        // An inactive view ignores the request, so summary events do not reload a view that is not
        // active.
        if (!this.IsActive)
        {
            return;
        }

        try
        {
            // Stored in the field so Dispose can cancel a reload in progress, which then ends in
            // the first catch.
            this._cancellationTokenSource = new CancellationTokenSource();
            await this.InitializeAsync(null, this._cancellationTokenSource.Token);
            // After a successful reload focus returns to the first row.
            this.FocusedRowHandle = 0;
        }
        catch (OperationCanceledException)
        {
            // A reload cancelled by Dispose leaves the list as it is.
        }
        catch (Exception ex)
        {
            // A failed reload leaves the list as it is.
            this.Logger.Error(ex);
        }
    }

    #endregion

    #region Private Mehtods

    private void MessagingContainerManagerServiceOnMessageSourceSummarySet(object? sender, MessagingContainerManagerEventArgs e)
    {
        // Skipping here avoids starting a reload during logoff or on top of a load already
        // running.
        if (this.IsReadyToLogoff || this.IsWaiting)
        {
            return;
        }

        // Refresh is posted to the UI thread instead of running inside the event handler.
        WpfThreadHelper.BeginInvokeOnUiThread(this.Refresh);
    }

    private async Task<(bool Success, Guid? ErrorId, DateTime? Modified)> SaveChangesAsync(
        LocationListViewItemModel selectedLocationElement, CancellationToken cancellationToken)
    {
        // A row without an Id is sent with Guid.Empty.
        var location = new LocationType
        {
            Id = selectedLocationElement.Id?.Value ?? Guid.Empty,
            Name = selectedLocationElement.Name,
            Description = selectedLocationElement.Description,
            Code = selectedLocationElement.Code,
            Modified = selectedLocationElement.Modified ?? DateTime.Now
        };

        bool success;
        Guid? errorAlertId;

        // IsNew alone decides whether the location is added or updated.
        if (selectedLocationElement.IsNew)
        {
            (success, errorAlertId) =
                await this._saveLocationService.AddLocationAsync(location, cancellationToken);
        }
        else
        {
            (success, errorAlertId) = await this._saveLocationService.UpdateLocationAsync(
                location, cancellationToken);
        }

        // Returns the Modified value that was sent, not one read back from the service.
        return (success, errorAlertId, location.Modified);
    }

    #endregion

    #region Implementation of IDisposable Members

    /// <inheritdoc />
    public void Dispose()
    {
        // A second call returns at once, so the handler is removed and the source cancelled at
        // most once.
        if (this._isDisposed)
        {
            return;
        }

        this.PrepareLogoff();

        // Removing the handler stops the messaging service from calling into this instance after
        // disposal.
        this._messagingContainerManagerService.MessageSourceSummarySet -=
            this.MessagingContainerManagerServiceOnMessageSourceSummarySet;

        // Cancels whichever save, delete or reload last created the source; an awaiting Refresh
        // catches the resulting cancellation.
        this._cancellationTokenSource?.Cancel();
        this._cancellationTokenSource?.Dispose();

        this._isDisposed = true;
    }

    #endregion
}
