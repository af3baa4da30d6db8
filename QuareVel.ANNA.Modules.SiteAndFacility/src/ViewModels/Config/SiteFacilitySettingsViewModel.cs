  /*
   * Shows the site and facility management configuration as a one-item list for editing.
   * Initialize and InitializeAsync load the stored configuration and wrap its active flag in a
   * single item. That item becomes both the data and the selection before base initialization
   * runs, and the first item is selected again afterwards. IsWaiting is raised for the whole load.
   * SaveItemChanges writes the selected item's flag back through the save service and maps each
   * failure to a message shown in a warning box. On success it commits the item and asks WPF to
   * requery command states.
   */
  using DevExpress.Mvvm;
  using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels.Settings;
  using QuareVel.ANNA.Modules.SiteAndFacility.Models.Config;
  using QuareVel.ANNA.UserInterface.Models;
  using QuareVel.ANNA.UserInterface.Resources;
  using QuareVel.ANNA.UserInterface.ViewModels;
  using QuareVel.ApplicationManagement.Contracts.Services;
  using QuareVel.Configuration.Contracts.Services;
  using QuareVel.DataStore.Contracts.Model;
  using QuareVel.Infrastructure;
  using QuareVel.Logger.Contracts.Services;
  using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
  using QuareVel.SiteManagement.Model;
  using QuareVel.SystemConfigurationManagement.Contracts.Services;
  using QuareVel.SystemConfigurationManagement.Model;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;
  using System.Threading.Tasks;
  using System.Windows;
  using System.Windows.Input;

  namespace QuareVel.ANNA.Modules.SiteAndFacility.ViewModels.Config;

  public class SiteFacilitySettingsViewModel : ListViewModelBase<SiteFacilitySettingsViewItemModel>, ISiteFacilitySettingsViewModel
  {
    #region members
    private readonly ILoadConfigurationService<SiteFacilityManagementConfiguration> _loadSiteFacilityManagementConfigurationService;
    private readonly ISaveConfigurationService<SiteFacilityManagementConfiguration> _saveSiteFacilityManagementConfigurationService;
    /// <summary>
    /// Message service for the site management category; it stays null when none matches, and save
    /// failures then fall back to generic text.
    /// </summary>
    private readonly IProvideMessageIdInformationService _siteFacilityMessageService;
    #endregion

    /// <summary>
    /// Uses the site and facility configuration permission as the permission needed to save.
    /// </summary>
    protected override Guid? UserSavePermission
      => SiteFacilityManagementPermissions.ConfigureSiteFacilityManagement;

    #region constructors
    public SiteFacilitySettingsViewModel(
      ILogFactoryService? logFactoryService,
      ILoadConfigurationService<SiteFacilityManagementConfiguration>? loadSiteFacilityManagementConfigurationService,
      ISaveConfigurationService<SiteFacilityManagementConfiguration>? saveSiteFacilityManagementConfigurationService,
      IProvideMessageIdInformationService[]? messageIdServices,
      IVerifyAccessPermissionService verifyAccessPermissionService,
      IApplicationSystemInformationService applicationSystemInformationService,
      ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
      ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
      ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService) : base(
        logFactoryService, verifyAccessPermissionService, applicationSystemInformationService,
        loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
    {
      // Only the three module-specific services are checked here; the others go straight to the
      // base constructor.
      if (loadSiteFacilityManagementConfigurationService is null)
      {
        throw new ArgumentNullException(nameof(loadSiteFacilityManagementConfigurationService));
      }

      if (saveSiteFacilityManagementConfigurationService is null)
      {
        throw new ArgumentNullException(nameof(saveSiteFacilityManagementConfigurationService));
      }

      if (messageIdServices is null)
      {
        throw new ArgumentNullException(nameof(messageIdServices));
      }

      _loadSiteFacilityManagementConfigurationService = loadSiteFacilityManagementConfigurationService;
      _saveSiteFacilityManagementConfigurationService = saveSiteFacilityManagementConfigurationService;
      // FirstOrDefault takes the first service whose category id equals the site management
      // category id.
      _siteFacilityMessageService = messageIdServices.FirstOrDefault(x =>
        x.MessageCategoryId == SiteManagementMessageIds.CategoryId);

    }
    #endregion

    #region overrides

    public override void Initialize(object parameter)
    {
      try
      {
        IsWaiting = true;
        // A null configuration yields false for the item's flag.
        var config = _loadSiteFacilityManagementConfigurationService.Load();

        // IsNew is false because the item reflects stored configuration, not a new entry.
        SiteFacilitySettingsViewItemModel viewItem = new()
        {
          IsNew = false,
          IsTransferData = new StateDataType<bool>(config?.IsSiteFacilityManagementActive ?? false)
        };

        var data = new List<SiteFacilitySettingsViewItemModel> { viewItem };
        Data = data;
        SelectedItem = viewItem;

        base.Initialize(parameter);

        // The selection is set again from Data's first item after base initialization, and is null
        // if Data is empty.
        SelectedItem = Data.FirstOrDefault();
      }
      finally
      {
        // The busy flag is cleared even when loading or base initialization throws; the exception
        // still propagates.
        IsWaiting = false;
      }
    }

    protected override Task<bool> SaveItemChanges()
    {
      var item = SelectedItem;
      // With no selection there is nothing to save, so the method returns false without showing a
      // message box.
      if (item == null)
      {
        return Task.FromResult(false);
      }

      (bool success, Guid? failureMessageId) res;

      try
      {
        // A missing IsTransferData state saves as active (true), while a missing configuration
        // loads as false.
        var config = new SiteFacilityManagementConfiguration
        {
          IsSiteFacilityManagementActive = item.IsTransferData?.Value ?? true,
        };

        // Save is synchronous; the result is wrapped in completed tasks.
        _saveSiteFacilityManagementConfigurationService.Save(config);

        res = (success:true, failureMessageId:null);
      }
      catch (DataStoreException)
      {
        // A DataStoreException is reported as a concurrency failure, and any other exception as a
        // store failure for system configuration.
        res = (success:false, failureMessageId:SiteManagementMessageIds.ConcurrencyFailure);
      }
      catch (Exception)
      {
        res = (success:false, failureMessageId:SiteManagementMessageIds.DataStoreFailureSaveSystemConfiguration);
      }

      if (!res.success)
      {
        // Both failure paths set a message id. If the message service is null or returns null, the
        // generic unsuccessful-store text is shown.
        var message = _siteFacilityMessageService?.GetMessageTextOrDefault(
          res.failureMessageId.GetValueOrDefault(), null) ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

        MessageBoxService.Show(
          messageBoxText: message,
          caption: StringResources.Settings_SaveEntity_MessageBox_Caption,
          MessageBoxButton.OK, MessageBoxImage.Warning);

        return Task.FromResult(false);
      }

      // Successful saved
      item.IsNew = false;
      // The item is committed only after a successful save, so a failed save leaves its pending
      // changes in place.
      item.Commit();

      // Asks WPF to re-evaluate CanExecute so that command availability reflects the committed
      // item.
      CommandManager.InvalidateRequerySuggested();

      return Task.FromResult(true);
    }

    public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
      try
      {
        IsWaiting = true;
        // Uses the same load and setup as Initialize, and awaits only the base initialization.
        var config = _loadSiteFacilityManagementConfigurationService.Load();

        SiteFacilitySettingsViewItemModel viewItem = new()
        {
          IsNew = false,
          IsTransferData = new StateDataType<bool>(config?.IsSiteFacilityManagementActive ?? false)
        };

        var data = new List<SiteFacilitySettingsViewItemModel> { viewItem };
        Data = data;
        SelectedItem = viewItem;

        await base.InitializeAsync(parameter, cancellationToken);

        SelectedItem = Data.FirstOrDefault();
      }
      finally
      {
        IsWaiting = false;
      }
    }

    #endregion
  }
