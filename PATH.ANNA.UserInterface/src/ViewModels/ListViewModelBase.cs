/*
 * Base view model for a master list with one editable selected item, plus an optional mode for
 * customizing the form and grid layout. Commands bound from the view call private handlers. Those
 * handlers run the virtual hooks (SaveItemChanges, DeleteItem, AddItem, CancelChanges), which
 * subclasses override to touch real data. Initialize or InitializeAsync must run first: it
 * captures the designer layouts, restores any stored customization and loads the confirmation
 * settings that later commands read. CheckSuspendAnyAction guards every way of leaving the current
 * row, filter or view: it asks the user what to do with invalid or unsaved edits, and returns true
 * when the move must be blocked. IsWaiting is set while a save or delete runs. It disables every
 * other command and enables only CancelWaitOperationCommand.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using DevExpress.Mvvm;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ANNA.UserInterface.Services;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.UserInterface.Wpf.WithDevExpress.DevExpressExtensions.TableView;

namespace QuareVel.ANNA.UserInterface.ViewModels;

/// <summary>
/// Universal Base class for a <see cref="ViewModelBase"/> showing a list of <see cref="T"/> and allowing editing a single <see cref="T"/>
/// Implements the custom commands for editing a single item as well as saving, deleting, adding and cancelling changes of the current <see cref="SelectedItem"/>.
/// Also provides a <see cref="Data"/> as list of T and a <see cref="SelectedItem"/> as the currently selected item.
/// </summary>
public abstract class ListViewModelBase<T> : NonGenericListViewModelBase
    where T : class, IListViewItemModel
{
    #region fields

    /// <summary>
    /// Created from the factory in the constructor; never null after construction succeeds.
    /// </summary>
    protected readonly ILogger Logger;
    /// <summary>
    /// Makes the layout capture and restore in Initialize/InitializeAsync happen once per instance,
    /// however often the view model is initialized again.
    /// </summary>
    private bool _isLayoutInitialized;
    /// <summary>
    /// Form and grid layouts as the view first built them, captured before any stored customization
    /// is applied. Reset and cancel fall back to these buffers.
    /// </summary>
    private byte[] _uiFactoryFormLayout;
    private byte[] _uiFactoryGridLayout;
    /// <summary>
    /// Selection saved when customization starts; FinalizeLayoutCustomization puts it back and
    /// clears this field.
    /// </summary>
    private T _selectedItemBeforeCustomizing;
    private ICommand _saveChangesCommand;
    private ICommand _cancelChangesCommand;
    private ICommand _addItemCommand;
    private ICommand _deleteItemCommand;
    private ICommand _startLayoutCustomizationCommand;
    private ICommand _resetLayoutCustomizationCommand;
    private ICommand _focusedRowChangingCommand;
    private ICommand _filterItemChangingCommand;
    private ICommand _cancelWaitOperationCommand;

    #endregion

    #region commands

    /// <summary>
    /// Saves the current <see cref="SelectedItem"/>.
    /// </summary>
    public ICommand SaveChangesCommand
    {
        // Each command is created on first access and cached, so bindings always see the same
        // instance; the second delegate is its CanExecute check.
        get => _saveChangesCommand ??= new DelegateCommand(SaveChangesInternal, IsSaveChangesAvailable);
    }

    /// <summary>
    /// Cancels all changes of the current <see cref="SelectedItem"/>.
    /// </summary>
    public ICommand CancelChangesCommand
    {
        get => _cancelChangesCommand ??= new DelegateCommand(CancelChangesInternal, IsCancelChangesAvailable);
    }

    /// <summary>
    /// Adds a new empty <see cref="T"/>.
    /// </summary>
    public ICommand AddItemCommand
    {
        get => _addItemCommand ??= new DelegateCommand<object>(AddItemInternal, IsAddItemAvailable);
    }

    /// <summary>
    /// Deletes the currently selected <see cref="T"/>.
    /// </summary>
    public ICommand DeleteItemCommand
    {
        // The command parameter is typed as T, so the view passes the row to delete rather than
        // relying on SelectedItem.
        get => _deleteItemCommand ??= new DelegateCommand<T>(DeleteItemInternal, IsDeleteItemAvailable);
    }

    public ICommand StartLayoutCustomizationCommand
    {
        // Enabled only when an unchanged, already persisted item is selected and no customization
        // is running.
        get => _startLayoutCustomizationCommand ??= new DelegateCommand(StartLayoutCustomizationInternal, IsStartLayoutCustomizationAvailable);
    }

    public ICommand ResetLayoutCustomizationCommand
    {
        // Enabled only while in layout customization mode.
        get => _resetLayoutCustomizationCommand ??= new DelegateCommand(ResetLayoutCustomizationInternal, IsResetLayoutCustomizationInternalAvailable);
    }

    /// <summary>
    /// Executed when the row focus is being changed and checks if the ViewModel allows to leave to row safely.
    /// </summary>
    public ICommand FocusedRowChangingCommand
    {
        // Has no CanExecute check; the handler itself cancels the focus change through the event
        // arguments.
        get => _focusedRowChangingCommand ??= new DelegateCommand<FocusedRowCancelEventArgs>(FocusedRowChanging);
    }

    /// <summary>
    /// Executed when the list filter changes and checks if the ViewModel allows to change the filter safely.
    /// </summary>
    public ICommand FilterItemChangingCommand
    {
        get => _filterItemChangingCommand ??= new DelegateCommand<CancelEventArgs>(FilterItemChanging);
    }

    public ICommand CancelWaitOperationCommand
    {
        // Enabled only while IsWaiting is true.
        get => _cancelWaitOperationCommand ??= new DelegateCommand(CancelWaitOperationInternal, IsCancelWaitOperationAvailable);
    }

    #endregion

    #region base methods

    /// <summary>
    /// Set true at the end of either initialize path and otherwise driven from outside through
    /// SetIsActive.
    /// </summary>
    protected bool IsActive { get; private set; }

    public override bool TryLeave()
    {
        // CheckSuspendAnyAction returns true when the user chose to stay, so leaving is allowed
        // only when it returns false.
        return !CheckSuspendAnyAction();
    }

    public override void SetIsActive(bool isActive)
    {
        IsActive = isActive;
    }

    /// <summary>
    /// These services are looked up again on every access rather than cached; code below uses ?. on
    /// them in most places because a lookup may yield nothing.
    /// </summary>
    public IMessageBoxService MessageBoxService => this.GetService<IMessageBoxService>();

    public ILayoutControlSaveRestoreService LayoutControlSaveRestoreService => this.GetService<ILayoutControlSaveRestoreService>();

    public IGridControlSaveRestoreService GridControlSaveRestoreService => this.GetService<IGridControlSaveRestoreService>();

    #endregion

    #region properties

    /// <summary>
    /// List of all <see cref="T"/>.
    /// </summary>
    public IEnumerable<T> Data
    {
        get => GetProperty<IEnumerable<T>>(() => Data);
        set => SetProperty<IEnumerable<T>>(() => Data, value);
    }

    /// <summary>
    /// The currently selected <see cref="T"/> in the <see cref="Data"/>.
    /// </summary>
    public virtual T SelectedItem
    {
        get => GetProperty<T>(() => SelectedItem);
        set => SetProperty<T>(() => SelectedItem, value);
    }

    /// <summary>
    /// The chosen filter string
    /// </summary>
    public string SelectedFilterString
    {
        get => GetProperty<string>(() => SelectedFilterString);
        set => SetProperty<string>(() => SelectedFilterString, value);
    }

    public string SearchString
    {
        get => GetProperty<string>(() => SearchString);
        set => SetProperty<string>(() => SearchString, value);
    }

    public int FocusedRowHandle
    {
        get => GetProperty<int>(() => FocusedRowHandle);
        set => SetProperty<int>(() => FocusedRowHandle, value);
    }

    public bool IsLayoutCustomization
    {
        get => GetProperty<bool>(() => IsLayoutCustomization);
        set => SetProperty<bool>(() => IsLayoutCustomization, value);
    }

    public bool SaveMasterListLayout
    {
        get => GetProperty<bool>(() => SaveMasterListLayout);
        set => SetProperty<bool>(() => SaveMasterListLayout, value);
    }

    public UiLayoutConfiguration UiLayoutConfiguration
    {
        get => GetProperty<UiLayoutConfiguration>(() => UiLayoutConfiguration);
        set => SetProperty<UiLayoutConfiguration>(() => UiLayoutConfiguration, value);
    }

    public virtual string UiLayoutConfigurationSettingName
    {
        get => GetProperty<string>(() => UiLayoutConfigurationSettingName);
        set => SetProperty<string>(() => UiLayoutConfigurationSettingName, value);
    }

    protected DataConfirmationSystemConfiguration DataConfirmationSystemConfiguration
    {
        get => GetProperty<DataConfirmationSystemConfiguration>(() => DataConfirmationSystemConfiguration);
        set => SetProperty<DataConfirmationSystemConfiguration>(() => DataConfirmationSystemConfiguration, value);
    }

    public bool IsWaiting
    {
        get => GetProperty<bool>(() => IsWaiting);
        set => SetProperty<bool>(() => IsWaiting, value);
    }

    #endregion

    #region constructor

    /// <exception cref="ArgumentNullException">
    /// <paramref name="logFactoryService"/> was <see langword="null"/>.
    /// </exception>
    protected ListViewModelBase(
        ILogFactoryService logFactoryService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        IApplicationSystemInformationService applicationSystemInformationService,
        ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
        ILoadSystemConfigurationService<UiLayoutConfiguration> loadUiLayoutSystemConfigurationService,
        ISaveSystemConfigurationService<UiLayoutConfiguration> saveUiLayoutSystemConfigurationService) :
        base(
            verifyAccessPermissionService,
            applicationSystemInformationService,
            loadSystemConfigurationService,
            loadUiLayoutSystemConfigurationService,
            saveUiLayoutSystemConfigurationService
        )
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        // Only the log factory is checked here; the other services go to the base constructor
        // unchecked by this class.
        Logger = logFactoryService.Create(Models.Constants.LoggerName);
    }

    #endregion

    #region public methods

    /// <summary>
    /// Initializes this ViewModel. The initial state for the current <see cref="SelectedItem"/> is usually set here.
    /// </summary>
    public override void Initialize(object parameter)
    {
        base.Initialize(parameter);

        // Leaves any customization still open from an earlier activation, restoring the selection
        // that was saved when it started.
        FinalizeLayoutCustomization();

        if (!_isLayoutInitialized)
        {
            // The layouts are captured before the stored customization is restored, so these
            // buffers hold the designer layout and not the user's version.
            _uiFactoryFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();
            _uiFactoryGridLayout = GridControlSaveRestoreService?.SaveLayoutToBuffer();

            // With no explicit name set, the runtime type name becomes the key under which this
            // screen's layout is stored, so each concrete subclass gets its own entry.
            UiLayoutConfigurationSettingName ??= GetType().Name;
            UiLayoutConfiguration = LoadUiLayoutSystemConfigurationService.Load(Signatures.ComponentCoreServices, UiLayoutConfigurationSettingName);

            // An empty or missing buffer is treated as "no customization" and the designer layout
            // stays in place.
            if (UiLayoutConfiguration?.CustomizedFormLayout?.Any() == true)
            {
                LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(UiLayoutConfiguration.CustomizedFormLayout);
            }

            if (UiLayoutConfiguration?.CustomizedGridLayout?.Any() == true)
            {
                GridControlSaveRestoreService?.RestoreLayoutFromBuffer(UiLayoutConfiguration.CustomizedGridLayout);
            }
            _isLayoutInitialized = true;
        }

        // Moves focus back to the first row on every initialization, including the later ones that
        // skip the layout block.
        FocusedRowHandle = 0;
        // Loaded on every initialization, so changes to the confirmation and warning settings take
        // effect the next time the view is initialized.
        DataConfirmationSystemConfiguration = LoadSystemConfigurationService.Load(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingDataConfirmationSystemConfiguration);

        IsActive = true;
    }

    /// <summary>
    /// Asynchronous twin of Initialize with the same order of steps; the two must be kept in sync
    /// when either changes.
    /// </summary>
    public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameter, cancellationToken);

        FinalizeLayoutCustomization();

        if (!_isLayoutInitialized)
        {
            _uiFactoryFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();
            _uiFactoryGridLayout = GridControlSaveRestoreService?.SaveLayoutToBuffer();

            UiLayoutConfigurationSettingName ??= GetType().Name;
            UiLayoutConfiguration = await LoadUiLayoutSystemConfigurationService.LoadAsync(Signatures.ComponentCoreServices, UiLayoutConfigurationSettingName, cancellationToken);

            if (UiLayoutConfiguration?.CustomizedFormLayout?.Any() == true)
            {
                LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(UiLayoutConfiguration.CustomizedFormLayout);
            }

            if (UiLayoutConfiguration?.CustomizedGridLayout?.Any() == true)
            {
                GridControlSaveRestoreService?.RestoreLayoutFromBuffer(UiLayoutConfiguration.CustomizedGridLayout);
            }
            _isLayoutInitialized = true;
        }

        FocusedRowHandle = 0;
        DataConfirmationSystemConfiguration = await LoadSystemConfigurationService.LoadAsync(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingDataConfirmationSystemConfiguration, cancellationToken);

        IsActive = true;
    }

    #endregion

    #region internal methods

    /// <summary>
    /// Checked in this order: busy, then permissions, then layout mode. In layout mode saving is
    /// offered regardless of the selected item.
    /// </summary>
    protected virtual bool IsSaveChangesAvailable()
    {
        if (IsWaiting)
        {
            return false;
        }

        if (!UserHasSavePermission && !UserHasLayoutCustomizationPermission)
        {
            return false;
        }

        if (IsLayoutCustomization)
        {
            return true;
        }

        // An item can be saved only when it has changes and its IDataErrorInfo.Error text is
        // empty, so any validation message disables saving.
        return SelectedItem?.IsChanged == true && ((IDataErrorInfo)SelectedItem)?.Error.Length == 0;
    }

    protected virtual bool IsCancelChangesAvailable()
    {
        if (IsWaiting)
        {
            return false;
        }

        if (!UserHasSavePermission && !UserHasLayoutCustomizationPermission)
        {
            return false;
        }

        if (IsLayoutCustomization)
        {
            return true;
        }

        // Unlike saving, cancel is also offered for a new item that has no edits yet, because
        // cancelling removes it from the list.
        return SelectedItem != null && (SelectedItem.IsChanged || SelectedItem.IsNew);
    }

    protected virtual bool IsAddItemAvailable(object param)
    {
        if (IsWaiting)
        {
            return false;
        }

        return UserHasAddPermission && !IsLayoutCustomization;
    }

    protected virtual bool IsDeleteItemAvailable(T arg)
    {
        if (IsWaiting)
        {
            return false;
        }

        return UserHasDeletePermission && !IsLayoutCustomization;
    }

    protected virtual bool IsStartLayoutCustomizationAvailable()
    {
        if (IsWaiting)
        {
            return false;
        }

        if (!IsLayoutCustomization)
        {
            // Both checks are false when SelectedItem is null, so customization cannot start
            // without a selection.
            if (SelectedItem?.IsChanged == false && SelectedItem?.IsNew == false)
            {
                return true;
            }
        }

        return false;
    }

    protected virtual bool IsResetLayoutCustomizationInternalAvailable()
    {
        if (IsWaiting)
        {
            return false;
        }

        return IsLayoutCustomization;
    }

    protected virtual bool IsCancelWaitOperationAvailable()
    {
        if (IsWaiting)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Default hooks do nothing and report success; subclasses override them to persist, delete or
    /// add. The returned bool only decides whether a success message may be shown.
    /// </summary>
    protected virtual Task<bool> SaveItemChanges()
    {
        return Task.FromResult(true);
    }

    /// <summary>
    /// Default cancel: a new item is removed from the list, while an existing item reverts its own
    /// edits.
    /// </summary>
    protected virtual void CancelChanges()
    {
        if (SelectedItem?.IsNew == true)
        {
            // Except builds a deferred sequence without the new item (and, as LINQ Except does,
            // with duplicates merged). For example, Data [A, B, N] with N selected becomes [A, B]
            // and A is then selected.
            Data = Data?.Except(new[] { SelectedItem });

            if (Data?.Any() != true)
            {
                SelectedItem = null;
            }
            else
            {
                SelectedItem = Data?.FirstOrDefault();
            }
        }
        else
        {
            SelectedItem?.Revert();
        }
    }

    protected virtual void AddItem(object param)
    {
    }

    protected virtual Task<bool> DeleteItem(T item)
    {
        return Task.FromResult(true);
    }

    protected virtual void StartLayoutCustomization()
    {
    }

    protected virtual void ResetLayoutCustomization()
    {
    }

    protected virtual void CancelWaitOperation()
    {
    }

    /// <summary>
    /// Returns true when the pending action must be blocked. It returns false without asking when
    /// the user cannot save, nothing is selected, or the selection is not part of Data.
    /// </summary>
    protected virtual bool CheckSuspendAnyAction()
    {
        if (!UserHasSavePermission || SelectedItem == null || Data?.Contains(SelectedItem) != true)
        {
            return false;
        }

        var leaving = false;
        // Invalid edits take priority: the discard dialog appears only when the item has
        // validation errors, and returns None otherwise.
        var discardChangesResult = GetDiscardChangesResult();

        if (discardChangesResult == MessageBoxResult.None)
        {
            // Reached only when there was no validation error; the prompt appears only for layout
            // customization or an item with changes.
            var unsavedChangesResult = GetUnsavedChangesResult();

            if (unsavedChangesResult == MessageBoxResult.Yes)
            {
                // The save is started but not awaited, so this method returns false and the action
                // goes ahead while the save is still running.
                SaveChangesInternal();
            }
            else if (unsavedChangesResult == MessageBoxResult.No)
            {
                CancelChangesInternal();
            }
            else if (unsavedChangesResult == MessageBoxResult.Cancel)
            {
                // Cancel, or a dialog closed by its default Cancel, keeps the user where they are.
                leaving = true;
            }
        }
        else if (discardChangesResult == MessageBoxResult.Yes)
        {
            // Discarding invalid edits reverts or removes the item and lets the action go ahead;
            // answering No blocks it.
            CancelChangesInternal();
        }
        else if (discardChangesResult == MessageBoxResult.No)
        {
            leaving = true;
        }


        return leaving;
    }

    private async void DeleteItemInternal(T item)
    {
        // Deleting first leaves any open layout customization, so the saved selection is restored
        // before the delete.
        FinalizeLayoutCustomization();

        // The confirmation appears only when the loaded settings ask for it; with no settings
        // loaded, the delete goes ahead without asking.
        if (DataConfirmationSystemConfiguration?.DeleteConfirmation == true)
        {
            if (MessageBoxService.Show(StringResources.Settings_DeleteEntity_Confirm_MessageBox_Text, StringResources.Settings_DeleteEntity_MessageBox_Caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }
        }

        try
        {
            // Set before the awaited hook runs, which turns off the other commands until the
            // finally block clears it.
            IsWaiting = true;

            var result = await DeleteItem(item);

            // Checked after the hook returns, so an override that removes the last item from Data
            // leaves nothing selected.
            if (Data?.Any() != true)
            {
                SelectedItem = null;
            }

            if (result)
            {
                if (DataConfirmationSystemConfiguration?.UpdateWarning == true)
                {
                    MessageBoxService.Show(StringResources.Settings_DeleteEntity_Success_MessageBox_Text, StringResources.Settings_DeleteEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex);

            // The localized error text is formatted with a line break as its argument; the
            // exception details go only to the log.
            MessageBoxService.Show(string.Format(StringResources.Settings_DeleteEntity_Error_MessageBox_Text, Environment.NewLine), StringResources.Settings_DeleteEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    private async void SaveChangesInternal()
    {
        // In layout mode this command saves the layout, not the item, and skips the save
        // confirmation and IsWaiting entirely.
        if (IsLayoutCustomization)
        {
            UiLayoutConfiguration ??= new UiLayoutConfiguration();
            UiLayoutConfiguration.CustomizedFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();
            // The grid layout is stored only when SaveMasterListLayout is set; otherwise a null
            // buffer is stored and the grid uses its designer layout next time.
            UiLayoutConfiguration.CustomizedGridLayout = SaveMasterListLayout ? GridControlSaveRestoreService?.SaveLayoutToBuffer() : null;
            try
            {
                await SaveUiLayoutSystemConfigurationService.AddOrUpdateSystemConfigurationAsync(Signatures.ComponentCoreServices, UiLayoutConfigurationSettingName, UiLayoutConfiguration, CancellationToken.None);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                MessageBoxService?.Show(string.Format(StringResources.Settings_SaveEntity_Error_MessageBox_Text, Environment.NewLine), StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                // On failure the method returns before FinalizeLayoutCustomization, so the user
                // stays in customization mode and can try again.
                return;
            }
            // Leaves customization mode only after the store call succeeded.
            FinalizeLayoutCustomization();
            return;
        }

        if (DataConfirmationSystemConfiguration?.SaveConfirmation == true)
        {
            if (MessageBoxService.Show(StringResources.Settings_SaveEntity_Confirm_MessageBox_Text, StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }
        }

        try
        {
            IsWaiting = true;

            // Thrown exceptions are logged and shown as an error dialog; a false result shows
            // nothing.
            var success = await SaveItemChanges();

            if (success)
            {
                if (DataConfirmationSystemConfiguration?.UpdateWarning == true)
                {
                    MessageBoxService.Show(StringResources.Settings_SaveEntity_Success_MessageBox_Text, StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex);

            MessageBoxService.Show(string.Format(StringResources.Settings_SaveEntity_Error_MessageBox_Text, Environment.NewLine), StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    private void CancelChangesInternal()
    {
        // In layout mode this command drops unsaved layout edits: each control goes back to the
        // stored customization if one exists, otherwise to the designer layout.
        if (IsLayoutCustomization)
        {
            if (UiLayoutConfiguration != null)
            {
                if (UiLayoutConfiguration.CustomizedFormLayout?.Any() == true)
                {
                    LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(UiLayoutConfiguration.CustomizedFormLayout);
                    // Must run while IsLayoutCustomization is still true, because it returns at
                    // once when the flag is cleared. Only the form branches restore the saved
                    // selection this way.
                    FinalizeLayoutCustomization();
                }
                else if (_uiFactoryFormLayout?.Any() == true)
                {
                    LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
                    FinalizeLayoutCustomization();
                }

                if (UiLayoutConfiguration.CustomizedGridLayout?.Any() == true)
                {
                    GridControlSaveRestoreService?.RestoreLayoutFromBuffer(UiLayoutConfiguration.CustomizedGridLayout);
                }
                else if (_uiFactoryGridLayout?.Any() == true)
                {
                    GridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryGridLayout);
                }
            }

            // Cleared even when no layout configuration was loaded and nothing was restored.
            IsLayoutCustomization = false;
            return;
        }

        CancelChanges();
    }

    private void AddItemInternal(object param)
    {
        // Adding counts as leaving the current item, so unsaved or invalid edits are dealt with
        // first, and the add is dropped if the user chooses to stay.
        if (CheckSuspendAnyAction())
        {
            return;
        }

        AddItem(param);
    }

    private void StartLayoutCustomizationInternal()
    {
        IsLayoutCustomization = true;
        // The selection is saved after the flag is set; FinalizeLayoutCustomization restores it
        // when customization ends by saving, cancelling, resetting, deleting or re-initializing.
        _selectedItemBeforeCustomizing = SelectedItem;

        StartLayoutCustomization();
    }

    private void ResetLayoutCustomizationInternal()
    {
        // Empty or missing designer buffers are skipped, which leaves those controls as they
        // currently are.
        if (_uiFactoryFormLayout?.Any() == true)
        {
            LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
        }

        if (_uiFactoryGridLayout?.Any() == true)
        {
            GridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryGridLayout);
        }

        if (UiLayoutConfiguration != null)
        {
            UiLayoutConfiguration.CustomizedFormLayout = null;
            UiLayoutConfiguration.CustomizedGridLayout = null;
        }

        // The cleared configuration is stored synchronously; if none was ever loaded, a null
        // configuration is passed to the store.
        SaveUiLayoutSystemConfigurationService.AddOrUpdateSystemConfiguration(Signatures.ComponentCoreServices, UiLayoutConfigurationSettingName, UiLayoutConfiguration);

        ResetLayoutCustomization();
        // The subclass hook runs while layout mode is still on; then the mode ends and the saved
        // selection comes back.
        FinalizeLayoutCustomization();
    }

    private void FocusedRowChanging(FocusedRowCancelEventArgs e)
    {
        if (e == null)
        {
            return;
        }

        // The focus change is cancelled whenever the user chose to stay on the current row.
        e.Cancel = CheckSuspendAnyAction();
        // Set only for a forward move between real rows while nothing is selected. For example,
        // old 2, new 3 and SelectedItem null gives true; negative handles, which the grid uses for
        // rows other than data rows, never set it.
        e.FocusPreviousRow = e.NewRowHandle >= 0 && e.OldRowHandle >= 0 && e.NewRowHandle > e.OldRowHandle && SelectedItem == null;
    }

    private void FilterItemChanging(CancelEventArgs e)
    {
        if (e == null)
        {
            return;
        }

        // Filter changes are guarded like row changes, since a new filter can hide the item being
        // edited.
        e.Cancel = CheckSuspendAnyAction();
    }

    private MessageBoxResult GetUnsavedChangesResult()
    {
        var result = MessageBoxResult.None;

        if (IsLayoutCustomization || SelectedItem?.IsChanged == true)
        {
            // Cancel is the default button, so closing the dialog without choosing keeps the user
            // where they are; with no message box service the result stays None.
            result = MessageBoxService?.Show(StringResources.Settings_UnsavedChanges_ConfirmationMessageBox_Text, StringResources.Settings_UnsavedChanges_ConfirmationMessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel) ?? MessageBoxResult.None;
        }

        return result;
    }

    private MessageBoxResult GetDiscardChangesResult()
    {
        var result = MessageBoxResult.None;

        // The cast exposes IDataErrorInfo.Error; a non-empty text means the item has validation
        // errors.
        if (((IDataErrorInfo)SelectedItem)?.Error.Length > 0)
        {
            // Cuts Environment.NewLine's length from the end of the error text. For example, "Name
            // required\r\n" becomes "Name required" before the discard question is added on a new
            // line.
            var validationText = SelectedItem.Error[..^Environment.NewLine.Length];
            validationText = validationText + Environment.NewLine + StringResources.Settings_DiscardChanges_ConfirmationMessageBox_Text;
            result = MessageBoxService?.Show(validationText, StringResources.Settings_DiscardChanges_ConfirmationMessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Warning) ?? MessageBoxResult.None;
        }

        return result;
    }

    /// <summary>
    /// Safe to call at any time: outside customization mode it does nothing, so callers use it
    /// freely before other actions.
    /// </summary>
    private void FinalizeLayoutCustomization()
    {
        if (!IsLayoutCustomization)
        {
            return;
        }

        // Restores the selection from before customization began, which may be null if nothing was
        // saved.
        SelectedItem = _selectedItemBeforeCustomizing;
        _selectedItemBeforeCustomizing = null;

        IsLayoutCustomization = false;
    }

    private void CancelWaitOperationInternal()
    {
        // Only forwards to the virtual hook; the base does nothing, so cancelling a wait has an
        // effect only when a subclass overrides CancelWaitOperation.
        CancelWaitOperation();
    }

    #endregion
}
