/*
 * Edits the application-wide system settings as a single editable row: the language, the save,
 * delete and modify confirmation prompts, and the local data store backup. Initialization loads
 * three configuration objects through their load services. It maps the stored values onto entries
 * of the language list and a Yes/No list, then publishes the row as Data and SelectedItem. Saving
 * runs on a worker thread, writes back only the configuration groups whose fields report a change,
 * and then either commits the row or shows a warning. A PropertyChanged handler on the selected
 * row pushes the save-confirmation choice into the shared DataConfirmationSystemConfiguration as
 * soon as it is edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.SystemConfiguration.Models;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.SystemRecoveryManagement.Model;
using ApplicationSystemInformationService = QuareVel.ApplicationManagement.Contracts.Services.IApplicationSystemInformationService;
using SaveSystemConfigurationService = QuareVel.SystemConfigurationManagement.Contracts.Services.ISaveSystemConfigurationService<QuareVel.ANNA.UserInterface.Models.UiLayoutConfiguration>;

namespace QuareVel.ANNA.Modules.SystemConfiguration.ViewModels;

/// <summary>
/// Presents one SystemConfigurationViewItemModel through the list base class. The base constructor
/// receives the logger, permission, system information and layout services, while this class keeps
/// its own load/save pairs for the three configuration groups.
/// </summary>
public class SystemConfigurationViewModel :
    ListViewModelBase<SystemConfigurationViewItemModel>,
    Contracts.SystemConfiguration.ViewModel.ISystemConfigurationViewModel
{
    /// <summary>
    /// Searched after a failed save for the provider whose MessageCategoryId equals the system
    /// configuration category, so that a message id can be turned into text.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;
    /// <summary>
    /// Load and save services come in pairs, one pair per configuration group: common (language),
    /// data confirmation and local data store backup. Each load result is mapped into the row
    /// during initialization. Each save is called only when a field of its group reports a change.
    /// </summary>
    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;
    private readonly ISaveConfigurationService<CommonSystemConfiguration> _saveCommonSystemConfigurationService;
    private readonly ILoadConfigurationService<DataConfirmationSystemConfiguration> _loadDataConfirmationSystemConfigurationService;
    private readonly ISaveConfigurationService<DataConfirmationSystemConfiguration> _saveDataConfirmationSystemConfigurationService;
    private readonly ILoadConfigurationService<StandaloneApplicationBackupConfiguration> _loadLocalDataStoreBackupConfigurationService;
    private readonly ISaveConfigurationService<StandaloneApplicationBackupConfiguration> _saveLocalDataStoreBackupConfigurationService;
    
    /// <summary>
    /// Created on the first access of BrowseBackupFolderCommand and reused afterwards.
    /// </summary>
    private ICommand _browseBackupFolderCommand;
    

    /// <summary>
    /// Supplies the EditConfiguration permission id as the save permission for this view.
    /// </summary>
    protected override Guid? UserSavePermission => SystemConfigurationPermissions.EditConfiguration;

    #region Services
    /// <summary>
    /// Resolved anew through GetService on each access. When it yields null, BrowserBackupFolder
    /// returns without doing anything.
    /// </summary>
    private IFolderBrowserDialogService FolderBrowserDialogService => GetService<IFolderBrowserDialogService>();
    #endregion

    #region Properties
    /// <summary>
    /// Built once in the constructor and not refreshed by either Initialize method. Each entry
    /// pairs a display name with a language code, and that code is matched against the stored
    /// SystemLanguage.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, string>> Languages
    {
        get => GetProperty(() => Languages);
        private set => SetProperty(() => Languages, value);
    }

    /// <summary>
    /// Holds two entries, Yes with true and No with false, rebuilt on each initialization. Every
    /// Yes/No field of the row holds one of these same instances, or null.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, bool>> YesNo
    {
        get => GetProperty(() => YesNo);
        private set => SetProperty(() => YesNo, value);
    }
    #endregion

    #region Commands
    /// <summary>
    /// Browse Backup Folder for Backup
    /// </summary>
    public ICommand BrowseBackupFolderCommand =>
        _browseBackupFolderCommand ??= new DelegateCommand(BrowserBackupFolder, IsBrowseBackupFolderAvailable);
    #endregion

    #region Constructor
    /// <summary>
    /// Every dependency not handed to the base class is checked for null and throws
    /// ArgumentNullException. The language list service is only read here and is not kept.
    /// </summary>
    public SystemConfigurationViewModel(
        ILogFactoryService logFactoryService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        ApplicationSystemInformationService applicationSystemInformationService,
        ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
        ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
        SaveSystemConfigurationService layoutConfigurationSaveService,
        IProvideApplicationLanguageListService applicationLanguageListService,
        IProvideMessageIdInformationService[] messageProviderServices,
        ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
        ISaveConfigurationService<CommonSystemConfiguration> saveCommonSystemConfigurationService,
        ILoadConfigurationService<DataConfirmationSystemConfiguration> loadDataConfirmationSystemConfigurationService,
        ISaveConfigurationService<DataConfirmationSystemConfiguration> saveDataConfirmationSystemConfigurationService,
        ILoadConfigurationService<StandaloneApplicationBackupConfiguration> loadLocalDataStoreBackupConfigurationService,
        ISaveConfigurationService<StandaloneApplicationBackupConfiguration> saveLocalDataStoreBackupConfigurationService)
        : base(
            logFactoryService,
            verifyAccessPermissionService,
            applicationSystemInformationService,
            loadSystemConfigurationService,
            layoutConfigurationLoadService,
            layoutConfigurationSaveService)
    {
        ArgumentNullException.ThrowIfNull(applicationLanguageListService);

        _messageInformationProviders = messageProviderServices ?? throw new ArgumentNullException(nameof(messageProviderServices));
        _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
        _saveCommonSystemConfigurationService = saveCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(saveCommonSystemConfigurationService));
        _loadDataConfirmationSystemConfigurationService = loadDataConfirmationSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadDataConfirmationSystemConfigurationService));
        _saveDataConfirmationSystemConfigurationService = saveDataConfirmationSystemConfigurationService ?? throw new ArgumentNullException(nameof(saveDataConfirmationSystemConfigurationService));
        _loadLocalDataStoreBackupConfigurationService = loadLocalDataStoreBackupConfigurationService ?? throw new ArgumentNullException(nameof(loadLocalDataStoreBackupConfigurationService));
        _saveLocalDataStoreBackupConfigurationService = saveLocalDataStoreBackupConfigurationService ?? throw new ArgumentNullException(nameof(saveLocalDataStoreBackupConfigurationService));

        // Materialized with ToList, so the language service is queried once. Each entry shows the
        // native name and stores the code as its Value.
        Languages =
            applicationLanguageListService.Get().Select(
                l => new BindableNameValueObject<string, string>
                {
                    Name = l.nativeName,
                    Value = l.code
                }) .ToList();
    }

    /// <summary>
    /// Rebuilds the row from the stored configuration. IsWaiting is cleared in the finally block,
    /// so it is reset even if a load or the base initialization throws.
    /// </summary>
    public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
        try
        {
            IsWaiting = true;

            // The handler is detached from the previous row before that row is replaced. Without
            // this, the discarded row would stay subscribed and could still write into the shared
            // confirmation settings.
            if (SelectedItem != null)
            {
                SelectedItem.PropertyChanged -= ConfirmationConfirmSaveChanged;
            }

            var yesNo = new List<BindableNameValueObject<string, bool>>();

            yesNo.AddRange(new[]
                           {
                               new BindableNameValueObject<string, bool>
                               {
                                   Name = StringResources.Settings_Yes_ComboBox_Item,
                                   Value = true
                               },
                               new BindableNameValueObject<string, bool>
                               {
                                   Name = StringResources.Settings_No_ComboBox_Item,
                                   Value = false
                               } });

            // The three loads run synchronously on the calling thread, before the base
            // initialization is awaited.
            var commonSystemConfiguration = _loadCommonSystemConfigurationService.Load();
            var confirmations = _loadDataConfirmationSystemConfigurationService.Load();
            var localDataStoreBackupConfiguration = _loadLocalDataStoreBackupConfigurationService.Load();

            // Each stored value becomes a reference to the list entry with an equal Value, or null
            // when nothing matches. For example, a stored SaveConfirmation of false selects the No
            // entry, while a null value matches neither entry and leaves IsConfirmSave null. The
            // backup flag and folder are copied directly.
            var data = new SystemConfigurationViewItemModel
            {
                SystemLanguage = Languages?.FirstOrDefault(d => d != null && d.Value == commonSystemConfiguration.SystemLanguage),
                IsConfirmSave = yesNo.FirstOrDefault(d => d != null && d.Value == confirmations.SaveConfirmation),
                IsConfirmDelete = yesNo.FirstOrDefault(d => d != null && d.Value == confirmations.DeleteConfirmation),
                IsWarnModify = yesNo.FirstOrDefault(d => d != null && d.Value == confirmations.UpdateWarning),
                IsBackupActive = localDataStoreBackupConfiguration.IsBackupActive,
                BackupFolder = localDataStoreBackupConfiguration.BackupFolder,
                ConfirmStartBackup = yesNo.FirstOrDefault(d => d != null && d.Value == localDataStoreBackupConfiguration.ConfirmStartBackup)
            };

            YesNo = yesNo;
            Data = new[]
                   {
                       data
                   };
            
            // Runs after Data is assigned and before SelectedItem is set, so the base
            // initialization sees the new row.
            await base.InitializeAsync(parameter, cancellationToken);
            
            // Data holds exactly one element, so this picks the row that was just built.
            SelectedItem = Data?.FirstOrDefault();
            
            if (SelectedItem != null)
            {
                SelectedItem.PropertyChanged += ConfirmationConfirmSaveChanged;
            }
        }
        finally
        {
            IsWaiting = false;
        }
    }

    /// <summary>
    /// Synchronous twin of InitializeAsync with the same steps in the same order. Any change to the
    /// mapping has to be made in both methods.
    /// </summary>
    public override void Initialize(object parameter)
    {
        try
        {
            IsWaiting = true;

            if (SelectedItem != null)
            {
                SelectedItem.PropertyChanged -= ConfirmationConfirmSaveChanged;
            }

            var yesNo = new List<BindableNameValueObject<string, bool>>();
    
                yesNo.AddRange(new[]
                               {
                                   new BindableNameValueObject<string, bool>
                                   {
                                       Name = StringResources.Settings_Yes_ComboBox_Item,
                                       Value = true
                                   },
                                   new BindableNameValueObject<string, bool>
                                   {
                                       Name = StringResources.Settings_No_ComboBox_Item,
                                       Value = false
                                   } });
    
            var commonSystemConfiguration = _loadCommonSystemConfigurationService.Load();
            var confirmations = _loadDataConfirmationSystemConfigurationService.Load();
            var localDataStoreBackupConfiguration = _loadLocalDataStoreBackupConfigurationService.Load();

            var data = new SystemConfigurationViewItemModel
            {
                SystemLanguage = Languages?.FirstOrDefault(d => d != null && d.Value == commonSystemConfiguration.SystemLanguage),
                IsConfirmSave = yesNo.FirstOrDefault(d => d != null && d.Value == confirmations.SaveConfirmation),
                IsConfirmDelete = yesNo.FirstOrDefault(d => d != null && d.Value == confirmations.DeleteConfirmation),
                IsWarnModify = yesNo.FirstOrDefault(d => d != null && d.Value == confirmations.UpdateWarning),
                IsBackupActive = localDataStoreBackupConfiguration.IsBackupActive,
                BackupFolder = localDataStoreBackupConfiguration.BackupFolder,
                ConfirmStartBackup = yesNo.FirstOrDefault(d => d != null && d.Value == localDataStoreBackupConfiguration.ConfirmStartBackup)
            };
            
            YesNo = yesNo;
            Data = new[]
                   {
                       data
                   };
    
            base.Initialize(parameter);
            
            SelectedItem = Data?.FirstOrDefault();
            
            if (SelectedItem != null)
            {
                SelectedItem.PropertyChanged += ConfirmationConfirmSaveChanged;
            }
        }
        finally
        {
            IsWaiting = false;
        }
    }
    #endregion
    
    #region Helper
    /// <summary>
    /// Runs SaveSystemConfigurationChanges on a thread-pool thread, then handles the result after
    /// the await. On failure it shows a warning and returns false. On success it copies the
    /// modified time into the row, commits the row and returns true.
    /// </summary>
    protected override async Task<bool> SaveItemChanges()
    {
        var (success, messageId, modified) = await Task.Run(SaveSystemConfigurationChanges);

        if (!success)
        {
            // resolve message information

            var messageProvider = _messageInformationProviders.FirstOrDefault(
                x => x != null && x.MessageCategoryId == SystemConfigurationManagementMessageIds.CategoryId);

            // A null id is looked up as Guid.Empty. If no provider matches or the provider returns
            // null, the generic store-failure text is shown.
            var message = messageProvider?.GetMessageTextOrDefault(messageId ?? Guid.Empty) ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

            MessageBoxService.Show(
                message,
                StringResources.Settings_SaveEntity_MessageBox_Caption,
                MessageBoxButton.OK,
                MessageBoxImage.Warning);

            return false;
        }
        
        // The row is committed only after the save step has reported success.
        if (SelectedItem != null)
        {
            if (modified.HasValue)
            {
                SelectedItem.Modified = modified.Value;
            }
	            
            SelectedItem.Commit();
        }
        
        // Makes WPF re-query CanExecute on all commands after the commit.
        CommandManager.InvalidateRequerySuggested();

        return true;
    }

    /// <summary>
    /// Writes each configuration group only when one of its fields reports IsChanged, in the order
    /// language, confirmations, backup. Only the confirmation save is wrapped in try/catch. An
    /// exception from the language or backup save leaves this method and surfaces through the
    /// awaited Task.Run in SaveItemChanges.
    /// </summary>
    private (bool Success, Guid? MessageId, DateTime? Modified) SaveSystemConfigurationChanges()
    {
        // Without a row there is nothing to save, and this is reported as a failure with no
        // message id and no modified time.
        if (SelectedItem == null)
        {
            return (false, null, null);
        }

        // Only a failed confirmation save sets this to false.
        var success = true;
        
        // save changes

        if (SelectedItem.SystemLanguage?.IsChanged == true)
        {
            // A missing selection or value falls back to the code "en".
            var commonSystemConfiguration = new CommonSystemConfiguration
            {
                SystemLanguage = SelectedItem.SystemLanguage?.Value?.Value ?? "en"
            };

            _saveCommonSystemConfigurationService.Save(commonSystemConfiguration);
        }

        // A change to any one of the three confirmation fields writes all three together, taking
        // the unchanged ones from the current row.
        if (((SelectedItem.IsConfirmSave?.IsChanged == true) ||
             (SelectedItem.IsConfirmDelete?.IsChanged == true) ||
             (SelectedItem.IsWarnModify?.IsChanged == true)))
        {
            var confirmationSystemConfiguration = new DataConfirmationSystemConfiguration
            {
                SaveConfirmation = SelectedItem.IsConfirmSave?.Value?.Value,
                DeleteConfirmation = SelectedItem.IsConfirmDelete?.Value?.Value,
                UpdateWarning = SelectedItem.IsWarnModify?.Value?.Value
            };

            // The shared DataConfirmationSystemConfiguration is swapped in before the save so the
            // new confirmation rules apply at once; if Save throws, the previous object is put
            // back and success is set to false.
            var oldSettings = DataConfirmationSystemConfiguration;
            DataConfirmationSystemConfiguration = confirmationSystemConfiguration;

            try
            {
                _saveDataConfirmationSystemConfigurationService.Save(confirmationSystemConfiguration);
            }
            catch
            {
                DataConfirmationSystemConfiguration = oldSettings;
                success = false;
            }
        }

        // When backup is inactive, the folder is stored as null and ConfirmStartBackup as false,
        // whatever the row shows. For example, turning backup off with a folder entered saves
        // IsBackupActive false, BackupFolder null and ConfirmStartBackup false.
        if ((SelectedItem?.IsBackupActive?.IsChanged == true ||
             SelectedItem?.BackupFolder?.IsChanged == true ||
             SelectedItem?.ConfirmStartBackup?.IsChanged == true))
        {
            var backupConfiguration = new StandaloneApplicationBackupConfiguration
            {
                IsBackupActive = (bool)SelectedItem?.IsBackupActive,
                BackupFolder = (bool)SelectedItem?.IsBackupActive
                    ? SelectedItem?.BackupFolder
                    : null,
                ConfirmStartBackup = (bool)SelectedItem?.IsBackupActive
                    ? SelectedItem?.ConfirmStartBackup.Value?.Value ?? false
                    : false
            };
            
            _saveLocalDataStoreBackupConfigurationService.Save(backupConfiguration);
            
            // Update data in UI

            SelectedItem.BackupFolder = (StateDataType<string>)backupConfiguration.BackupFolder;
        }

        // Reports failure if a confirmation save was rolled back or SelectedItem is missing.
        // The message id is always null here, so a failure message falls back to the
        // generic text.
        return (success, null, SelectedItem.Modified);
    }
    /// <summary>
    /// Keeps the shared confirmation settings in step with the row while the user edits. Only a
    /// change of IsConfirmSave is copied, and nothing happens while the shared object is null.
    /// </summary>
    private void ConfirmationConfirmSaveChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e == null)
        {
            return;
        }

        if (e.PropertyName == nameof(SystemConfigurationViewItemModel.IsConfirmSave) &&
            DataConfirmationSystemConfiguration != null)
        {
            DataConfirmationSystemConfiguration.SaveConfirmation = SelectedItem?.IsConfirmSave?.Value?.Value;
        }
    }

    #endregion
    
    #region Commands
    /// <summary>
    /// Browsing is always enabled.
    /// </summary>
    private bool IsBrowseBackupFolderAvailable() => true;
    /// <summary>
    /// Shows the folder dialog and copies the chosen path into BackupFolder.Value, but only when
    /// the dialog reports success and the row has a BackupFolder field. A cancelled dialog leaves
    /// the folder unchanged.
    /// </summary>
    private void BrowserBackupFolder()
    {
        if (FolderBrowserDialogService == null)
        {
            return;
        }

        var success = FolderBrowserDialogService.ShowDialog();

        if (success)
        {
            if (SelectedItem?.BackupFolder != null)
            {
                SelectedItem.BackupFolder.Value = FolderBrowserDialogService.ResultPath;
            }
        }
    }
    #endregion
}
