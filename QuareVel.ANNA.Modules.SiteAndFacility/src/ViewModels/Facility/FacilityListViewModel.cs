/*
 * View model for an editable grid of facilities. Initialization, sync or async, loads sites and
 * location types first, then builds one row per facility and loads each row's location-type ids
 * with a separate service call. Rows can be added, saved and deleted through the facility
 * services; a failed save or delete shows a message box whose text comes from the matching message
 * provider. The refresh command and the messaging summary event both re-run InitializeAsync. Save,
 * delete and refresh each replace the shared cancellation token source, which Dispose cancels
 * after unsubscribing from the event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels;
using QuareVel.ANNA.Modules.SiteAndFacility.Models.Facility;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Infrastructure;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.LocationManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Wpf.Common;

namespace QuareVel.ANNA.Modules.SiteAndFacility.ViewModels.Facility;

/// <summary>
/// Adds facility loading, saving, deleting and location-type editing to the shared list behaviour
/// of the base class.
/// </summary>
public class FacilityListViewModel : ListViewModelBase<FacilityListViewItemModel>, IFacilityListViewModel, IDisposable
{
    private readonly ILoadFacilityListService _loadFacilityListService;
    private readonly ISaveFacilityService _saveFacilityService;
    private readonly IDeleteFacilityService _deleteFacilityService;
    private readonly ILoadLocationListService _loadLocationListService;
    private readonly ILoadSiteListService _loadSiteListService;
    private readonly ILoadFacilityLocationTypeAssociationListService _loadFacilityLocationTypeAssociationListService;
    private readonly IMessagingContainerManagerService _messagingContainerManagerService;
    /// <summary>
    /// Searched for the provider whose category is the facility-management category, to turn a
    /// failure message id into text.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;

    /// <summary>
    /// Row site-name lookup that reads the Sites property on every call, so rows show the current
    /// site names after a reload.
    /// </summary>
    private Func<Guid?, string> _getSiteNameFunc;
    /// <summary>
    /// Replaced by each save, delete and refresh; only the most recent instance is cancelled and
    /// disposed in Dispose.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    private bool _isDisposed;

    public FacilityListViewModel(ILogFactoryService logFactoryService, ILoadFacilityListService loadFacilityListService, ILoadLocationListService loadLocationListService, ILoadSiteListService loadSiteListService, ILoadFacilityLocationTypeAssociationListService loadFacilityLocationTypeAssociationListService, ISaveFacilityService saveFacilityService, IDeleteFacilityService deleteFacilityService, IVerifyAccessPermissionService verifyAccessPermissionService, IMessagingContainerManagerService messagingContainerManagerService, IApplicationSystemInformationService applicationSystemInformationService, IProvideMessageIdInformationService[] messageInformationProviders, ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService, ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService, ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService)
        : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
    {
        _loadFacilityListService = loadFacilityListService ?? throw new ArgumentNullException(nameof(loadFacilityListService));
        _loadLocationListService = loadLocationListService ?? throw new ArgumentNullException(nameof(loadLocationListService));
        _loadSiteListService = loadSiteListService ?? throw new ArgumentNullException(nameof(loadSiteListService));
        _loadFacilityLocationTypeAssociationListService = loadFacilityLocationTypeAssociationListService ?? throw new ArgumentNullException(nameof(loadFacilityLocationTypeAssociationListService));
        _saveFacilityService = saveFacilityService ?? throw new ArgumentNullException(nameof(saveFacilityService));
        _deleteFacilityService = deleteFacilityService ?? throw new ArgumentNullException(nameof(deleteFacilityService));
        _messagingContainerManagerService = messagingContainerManagerService ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));
        _messageInformationProviders = messageInformationProviders ?? throw new ArgumentNullException(nameof(messageInformationProviders));

        // Removed again in Dispose, so the service stops triggering refreshes for this view model.
        messagingContainerManagerService.MessageSourceSummarySet += MessagingContainerManagerServiceOnMessageSourceSummarySet;
    }

    /// <summary>
    /// Created on first access; its CanExecute is IsRefreshAvailable.
    /// </summary>
    public ICommand RefreshCommand => _refreshCommand ??= new DelegateCommand(Refresh, IsRefreshAvailable);
    private ICommand _refreshCommand;

    /// <summary>
    /// Runs when the location-type popup closes and applies the picked ids to the selected row.
    /// </summary>
    public ICommand ClosePopupCommand => _locationTypesSelectedCommand ??= new DelegateCommand<ClosePopupEventArgs>(UpdateLocationTypes);
    private ICommand _locationTypesSelectedCommand;

    protected override Guid? UserSavePermission => SiteFacilityManagementPermissions.AddAndEditFacilities;
    protected override Guid? UserAddPermission => SiteFacilityManagementPermissions.AddAndEditFacilities;
    protected override Guid? UserDeletePermission => SiteFacilityManagementPermissions.DeleteFacilities;

    public IEnumerable<QuareVel.SiteManagement.Model.Site> Sites { get => GetProperty(() => Sites); private set => SetProperty(() => Sites, value); }
    public IEnumerable<LocationType> Locations { get => GetProperty(() => Locations); private set => SetProperty(() => Locations, value); }

    public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
        try
        {
            IsWaiting = true;

            // Sites must be loaded before the rows are built, because their site-name lookup reads
            // this property; ToList keeps repeated lookups from re-running the query.
            Sites = (await _loadSiteListService.LoadAsync(true, cancellationToken)).ToList();
            Locations = (await _loadLocationListService.LoadAsync(true, cancellationToken)).ToList();

            // Returns null when the id is null or matches no site.
            _getSiteNameFunc = (id) => Sites?.FirstOrDefault(s => s?.Id == id)?.Name;
            Data = (await _loadFacilityListService.LoadAsync(true, cancellationToken))
                .Select(s => new FacilityListViewItemModel(s, _getSiteNameFunc)).ToList();

            // One association load per facility, so the number of service calls grows with the
            // number of facilities.
            foreach (var item in Data)
            {
                if (item is null) continue;

                item.LocationTypeIds = (await _loadFacilityLocationTypeAssociationListService.LoadAsync((Guid)item.Id, false, cancellationToken))
                    .Select(d => d.LocationTypeId).ToObservableCollection();
            };

            // The base initialization runs only after Data and every row's location types are
            // filled.
            await base.InitializeAsync(parameter, cancellationToken);
        }
        finally
        {
            // Runs even when a load throws or is cancelled, so the view does not stay in the
            // waiting state.
            IsWaiting = false;
        }
    }

    /// <summary>
    /// Synchronous counterpart of InitializeAsync, with the same load order for the same reason.
    /// </summary>
    public override void Initialize(object parameter)
    {
        try
        {
            IsWaiting = true;

            Sites = _loadSiteListService.Load(true).ToList();
            Locations = _loadLocationListService.Load(true).ToList();

            _getSiteNameFunc = (id) => Sites?.FirstOrDefault(s => s?.Id == id)?.Name;
            Data = _loadFacilityListService.Load(true)
                .Select(s => new FacilityListViewItemModel(s, _getSiteNameFunc)).ToList();

            foreach (var item in Data)
            {
                if (item is null)
                    continue;

                item.LocationTypeIds = _loadFacilityLocationTypeAssociationListService.Load((Guid)item.Id, false)
                    .Select(d => d.LocationTypeId).ToObservableCollection();
            }

            base.Initialize(parameter);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    protected override void AddItem(object param)
    {
        // Search text and filter are cleared so that an active filter cannot hide the blank new
        // row.
        SearchString = null;
        SelectedFilterString = null;

        // SiteId defaults to the first site, or null when none exist; IsNew makes the save call
        // Add instead of Update and lets DeleteItem remove the row without calling the service.
        var newItem = new FacilityListViewItemModel(_getSiteNameFunc)
        {
            Id = Guid.NewGuid(),
            Name = string.Empty,
            Description = string.Empty,
            Code = string.Empty,
            SiteId = Sites?.FirstOrDefault()?.Id,
            LocationTypeIds = new ObservableCollection<Guid>(),
            IsNew = true
        };

        // Data is reassigned instead of modified in place, and the new row is selected for
        // editing.
        Data = Data.Union(new[] { newItem });
        SelectedItem = newItem;
    }

    protected override async Task<bool> SaveItemChanges()
    {
        // The selected item is captured before any await, so a selection change during the save
        // cannot redirect it.
        var selectedFacilityElement = SelectedItem;

        if (selectedFacilityElement is null)
            return false;

        _cancellationTokenSource = new CancellationTokenSource();

        var (success, messageId, modified) = await SaveChangesAsync(selectedFacilityElement, _cancellationTokenSource.Token);

        if (!success)
        {
            // A null message id becomes Guid.Empty; if no provider or text is found, the generic
            // store-failure text is shown.
            var source = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == FacilityManagementMessageIds.CategoryId);
            var message = source?.GetMessageTextOrDefault(messageId.GetValueOrDefault()) 
                          ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

            MessageBoxService.Show(message, StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                
            return false;
        }

        // Modified is not null on success, because SaveChangesAsync always returns the timestamp
        // it sent. InvalidateRequerySuggested makes WPF re-evaluate command availability after the
        // row's state changes.
        selectedFacilityElement.Modified = modified!.Value;
        selectedFacilityElement.IsNew = false;
        selectedFacilityElement.Commit();
        CommandManager.InvalidateRequerySuggested();

        return true;
    }

    protected override async Task<bool> DeleteItem(FacilityListViewItemModel item)
    {
        // Captured before the await, so the later focus move is based on the row focused when the
        // delete began.
        var currentFocusedRowHandle = FocusedRowHandle;
        _cancellationTokenSource = new CancellationTokenSource();

        // A row that was never saved exists only locally, so it is dropped without calling the
        // delete service.
        if (!item.IsNew)
        {
            var (success, messageId) = await _deleteFacilityService.DeleteFacilityAsync((Guid)item.Id, _cancellationTokenSource.Token);

            if (!success)
            {
                var source = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == FacilityManagementMessageIds.CategoryId);
                var message = source?.GetMessageTextOrDefault(messageId.GetValueOrDefault())
                              ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(message, StringResources.Settings_DeleteEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);

                return false;
            }

        }

        // The row is removed only after a successful service delete, or immediately for a new row.
        Data = Data.Except(new[] { item });

        if (Data?.Any() == true)
        {
            // Moves focus one row up and not below zero: a focused handle of 3 becomes 2, and 0
            // stays 0.
            FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
        }

        return true;
    }

    /// <summary>
    /// Refresh is disabled while a load is running and during layout customization.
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
    /// Because the method is async void, all exceptions are handled here: cancellation is ignored,
    /// other errors are logged, and focus returns to the first row only after a successful reload.
    /// </summary>
    private async void Refresh()
    {
        if (!IsActive)
        {
            return;
        }

        try
        {
            _cancellationTokenSource = new CancellationTokenSource();
            await InitializeAsync(null, _cancellationTokenSource.Token);
        }
        catch (OperationCanceledException)
        {
            return;
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            return;
        }

        FocusedRowHandle = 0;
    }

    /// <summary>
    /// The event can arrive on any thread, so the refresh is posted to the UI thread. It is skipped
    /// while logging off or while a load is already running.
    /// </summary>
    private void MessagingContainerManagerServiceOnMessageSourceSummarySet(object sender, MessagingContainerManagerEventArgs e)
    {
        if (IsReadyToLogoff || IsWaiting)
        {
            return;
        }

        WpfThreadHelper.BeginInvokeOnUiThread(Refresh);
    }

    /// <summary>
    /// Copies the row into a Facility. A missing Id becomes Guid.Empty, and a missing Modified
    /// becomes the current local time; that timestamp is returned so the caller can store it on the
    /// row.
    /// </summary>
    private async Task<(bool success, Guid? messageId, DateTime? modified)> SaveChangesAsync(FacilityListViewItemModel selectedFacilityElement, CancellationToken cancellationToken)
    {
        var facility = new QuareVel.FacilityManagement.Model.Facility
        {
            Id = selectedFacilityElement.Id?.Value ?? Guid.Empty,
            SiteId = selectedFacilityElement.SiteId,
            Name = selectedFacilityElement.Name,
            Description = selectedFacilityElement.Description,
            Code = selectedFacilityElement.Code,
            Modified = selectedFacilityElement.Modified ?? DateTime.Now
        };   

        // This Select is lazy; the associations are built when the save service enumerates them.
        var locationTypeAssociations = selectedFacilityElement.LocationTypeIds.Value.Select(ltid => new FacilityLocationTypeAssociation()
        {
            FacilityId = (Guid)selectedFacilityElement.Id,
            LocationTypeId = ltid
        });

        (bool success, Guid? messageId) result;
        // New rows are added and existing rows are updated; the row's IsNew flag decides which.
        if (selectedFacilityElement.IsNew)
            result = await _saveFacilityService.AddFacilityAsync(facility, locationTypeAssociations, cancellationToken);
        else
            result = await _saveFacilityService.UpdateFacilityAsync(facility, locationTypeAssociations, cancellationToken);

        return (result.success, result.messageId, facility.Modified);
    }

    /// <summary>
    /// Cancel leaves the row untouched. Other close modes collect the picked Guids; an EditValue
    /// that is not a List of objects counts as an empty selection.
    /// </summary>
    private void UpdateLocationTypes(ClosePopupEventArgs e)
    {
        if (e.CloseMode != PopupCloseMode.Cancel)
        {
            var x = new ObservableCollection<Guid>();

            if (e.EditValue is List<object> list)
            {
                // Each element is cast to Guid, so a non-Guid element throws InvalidCastException.
                foreach (Guid item in list)
                {
                    x.Add(item);
                }
            }

            // Compared as sets, so order does not count: original {A,B} and picked {B,A} give two
            // empty differences, and the row is reverted instead of being marked as changed.
            var itemsToAdd = x.Except(SelectedItem.LocationTypeIds.OriginalValue).ToList();
            var itemsToRemove = SelectedItem.LocationTypeIds.OriginalValue.Except(x).ToList();

            if (!itemsToAdd.Any() && !itemsToRemove.Any())
            {
                SelectedItem.LocationTypeIds.Revert();
                return;
            }

            // Replaces the row's collection only when the picked set differs from the original.
            SelectedItem.LocationTypeIds.Value = x;
        }        
    }

    /// <summary>
    /// Repeated calls do nothing after the first. The method unsubscribes the refresh handler and
    /// cancels the most recent save, delete or refresh token.
    /// </summary>
    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        PrepareLogoff();
        _messagingContainerManagerService.MessageSourceSummarySet -= MessagingContainerManagerServiceOnMessageSourceSummarySet;
        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource?.Dispose();
        _isDisposed = true;
    }
}
