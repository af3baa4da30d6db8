/*
 * Shows one connected device and runs its data synchronization, switching what the device's
 * navigation item displays while the run lasts. Initialize takes the navigation item and wraps the
 * device information found in its Content into a one-element Data list. SynchronizeData swaps the
 * item's Content and RightContent for two progress models and runs either the optional Algo3i
 * service or the Asag service on a background task. It then puts the original content back. Asag
 * progress events update the progress models on the UI thread. _isRunning,
 * _cancellationTokenSource and _runningTask are shared with CancelRunningSynchronization, which
 * Dispose and PrepareLogoff call to stop a run and block until it ends.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.ANNA.Modules.Contracts.ConnectedDevice.ViewModels;
using QuareVel.ANNA.Modules.DeviceSynchronization.Model;
using QuareVel.ANNA.Modules.DeviceSynchronization.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.DataExchange.Model;
using QuareVel.Device.Communication.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Wpf.Common;
using System.Drawing;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using QuareVel.Dto;

namespace QuareVel.ANNA.Modules.DeviceSynchronization.ViewModels;

/// <summary>
/// Data holds at most one item: the device taken from the navigation item's Content, or nothing
/// when the parameter does not carry one.
/// </summary>
public class DeviceSynchronizationMainViewModel : ListViewModelBase<DeviceInformationItemModel>, IConnectedDeviceInformationViewModel, IDisposable
{
    /// <summary>
    /// Compared with DeviceTypeCode to send a device to the Algo3i service instead of the Asag
    /// service.
    /// </summary>
    private const int Algo3IDeviceTypeCode = 13926;

    private readonly ISynchronizationAsagDeviceService                          _asagDeviceSynchronizationService;
    private readonly IAsagDeviceSynchronizationContextFactoryService            _asagDeviceSynchronizationContextFactoryService;
    private readonly IMessagingContainerManagerService                          _messagingContainerManager;
    private readonly IApplicationSystemInformationService                       _applicationSystemInformationService;
    /// <summary>
    /// Null when the resolver cannot resolve the service; the Algo3i branch then finishes at once
    /// without doing any work.
    /// </summary>
    private readonly ISynchronizationAlgo3IDeviceService?                       _algo3iDeviceSynchronizationService;


    /// <summary>
    /// Shown in the navigation item's RightContent during a run; its Complete and Incomplete
    /// entries are rewritten by the progress handler. It is null outside a run, so progress
    /// callbacks that arrive later have nothing to update.
    /// </summary>
    private OverallSynchronizationProgressItemModel? _rightContentOverallProgressItemModel;
    /// <summary>
    /// Shown in the navigation item's Content during a run; it carries the step text and the
    /// sub-step counts.
    /// </summary>
    private SubSynchronizationProgressItemModel? _contentStepProgressItemModel;

    /// <summary>
    /// Set by Initialize; SynchronizeData swaps its Content and RightContent and restores them
    /// afterwards.
    /// </summary>
    private DeviceNavigationItemModel? _deviceNavigationItemModel;

    /// <summary>
    /// A new source is created for each run and disposed when the run scope ends;
    /// CancelRunningSynchronization only uses it while _isRunning is true.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;
    private Task? _runningTask;

    /// <summary>
    /// True from just before the device branch until the inner finally; it gates both the
    /// synchronize command and cancellation.
    /// </summary>
    private bool   _isRunning;

    private ICommand? _synchronizeDataCommand;
    private ICommand? _updateDeviceFirmwareCommand;

    /// <summary>
    /// Copied from the device item in Initialize; it is false when no device item was passed.
    /// </summary>
    public bool IsSynchronizationAllowed
    {
        get => GetProperty(() => IsSynchronizationAllowed);
        private set => SetProperty(() => IsSynchronizationAllowed, value);
    }

    public DeviceSynchronizationMainViewModel(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, ISynchronizationAsagDeviceService asagDeviceSynchronizationService, IAsagDeviceSynchronizationContextFactoryService asagDeviceSynchronizationContextFactoryServiceService, IVerifyAccessPermissionService accessPermissionVerificationService, IApplicationSystemInformationService applicationSystemInformationService, IMessagingContainerManagerService messagingContainerManager, ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService, ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService, ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService) : base(logFactoryService, accessPermissionVerificationService, applicationSystemInformationService, loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
    {
        // The resolver is used only inside the constructor, so it is checked here but not stored.
        if (typeResolverService == null) throw new ArgumentNullException(nameof(typeResolverService));
        _asagDeviceSynchronizationService                   = asagDeviceSynchronizationService ?? throw new ArgumentNullException(nameof(asagDeviceSynchronizationService));
        _asagDeviceSynchronizationContextFactoryService     = asagDeviceSynchronizationContextFactoryServiceService ?? throw new ArgumentNullException(nameof(asagDeviceSynchronizationContextFactoryServiceService));
        _messagingContainerManager                          = messagingContainerManager ?? throw new ArgumentNullException(nameof(messagingContainerManager));
        _applicationSystemInformationService                = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));

        // The resolvability check lets the view model work when no Algo3i service is registered.
        if (typeResolverService.IsResolvable<ISynchronizationAlgo3IDeviceService>())
        {
            _algo3iDeviceSynchronizationService = typeResolverService.Resolve<ISynchronizationAlgo3IDeviceService>();
        }

    }

    /// <summary>
    /// Expects a DeviceNavigationItemModel whose Content is a DeviceInformationItemModel. Any other
    /// parameter, including null, leaves Data empty, SelectedItem null and synchronization
    /// disallowed.
    /// </summary>
    public override void Initialize(object parameter)
    {
        try
        {
            IsWaiting = true;
            _deviceNavigationItemModel = parameter as DeviceNavigationItemModel;

            var deviceInformationItemModel = _deviceNavigationItemModel?.Content as DeviceInformationItemModel;
            if (deviceInformationItemModel != null)
            {
                Data = new List<DeviceInformationItemModel>() { deviceInformationItemModel };
                SelectedItem = Data.FirstOrDefault();
            }
            else
            {
                Data = Array.Empty<DeviceInformationItemModel>();
                SelectedItem = null;
            }

            IsSynchronizationAllowed = deviceInformationItemModel?.IsSynchronizationAllowed ?? false;
        }
        finally
        {
            IsWaiting = false;
        }
    }

    /// <summary>
    /// Does the same work as Initialize synchronously and returns a completed task; the
    /// cancellation token is not observed.
    /// </summary>
    public override Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
        try
        {
            IsWaiting = true;
            _deviceNavigationItemModel = parameter as DeviceNavigationItemModel;

            var deviceInformationItemModel = _deviceNavigationItemModel?.Content as DeviceInformationItemModel;
            if (deviceInformationItemModel != null)
            {
                Data = new List<DeviceInformationItemModel>() { deviceInformationItemModel };
                SelectedItem = Data.FirstOrDefault();
            }
            else
            {
                Data = Array.Empty<DeviceInformationItemModel>();
                SelectedItem = null;
            }

            IsSynchronizationAllowed = deviceInformationItemModel?.IsSynchronizationAllowed ?? false;
            return Task.CompletedTask;
        }
        finally
        {
            IsWaiting = false;
        }
        
    }

    public void CancelRunningSynchronization()
    {
        // Returns when no run is active or cancellation was already requested, so Dispose after
        // PrepareLogoff does not cancel a second time.
        if (!_isRunning || (_cancellationTokenSource?.IsCancellationRequested ?? false)) return;

        _cancellationTokenSource?.Cancel();
        // Blocks the calling thread until the background task ends; if that task ends faulted or
        // cancelled, Wait throws an AggregateException to the caller.
        _runningTask?.Wait();
    }


    /// <summary>
    /// Created on first access. Availability comes from IsSynchronizeDataAvailable, and the run's
    /// finally requests a requery so the command state follows _isRunning.
    /// </summary>
    public ICommand SynchronizeDataCommand => _synchronizeDataCommand ??= new DelegateCommand(SynchronizeData, IsSynchronizeDataAvailable);

    /// <summary>
    /// Being async void, the command returns to its caller at the first await, and the rest of the
    /// run continues on the captured UI context.
    /// </summary>
    private async void SynchronizeData()
    {
        var originalRightContent = _deviceNavigationItemModel?.RightContent;
        var originalContent = _deviceNavigationItemModel?.Content;

        // Returning here skips both try blocks, so the navigation item is left exactly as it was.
        if (originalContent == null || originalRightContent == null) return;

        try
        {
            var deviceInformation = Data?.FirstOrDefault();

            // Re-checks the device's allowance when the command runs, since the command's
            // availability check looks only at Data and _isRunning.
            if (deviceInformation?.IsSynchronizationAllowed != true) return;
            if (string.IsNullOrWhiteSpace(deviceInformation.ConnectionString)) return;

            // Select a foreground and a background color which fit to the application to have a nice progress bar.
            var applicationInformation = _applicationSystemInformationService.Get();
            // Only the QLink application system switches to the alternative colour pair.
            var isApplicationSystemAlgoAnna = applicationInformation?.ApplicationSystem == ApplicationSystem.QLink;

            // Color.Name gives the known colour name as a string, for example "White".
            string foregroundColor = Color.White.Name;
            string backgroundColor = "#FFBCBDB8";
            if (isApplicationSystemAlgoAnna)
            {
                backgroundColor = Color.LawnGreen.Name;
                foregroundColor = Color.DarkSlateGray.Name;
            }

            // Starting at 0 complete and 100 incomplete makes the chart show an empty bar until
            // the first progress event replaces these values.
            _rightContentOverallProgressItemModel = new OverallSynchronizationProgressItemModel()
            {
                ProgressData = new ObservableCollection<ProgressChartData>
                    {
                        new()
                        {
                            ProgressElement = OverallSynchronizationProgressElement.Complete, ProgressColor = backgroundColor, Progress = 0
                        },
                        new()
                        {
                            ProgressElement = OverallSynchronizationProgressElement.Incomplete, ProgressColor = foregroundColor, Progress = 100
                        },
                    }

            };

            _contentStepProgressItemModel = new SubSynchronizationProgressItemModel() { ConnectionString = deviceInformation.ConnectionString };

            if (_deviceNavigationItemModel != null)
            {
                _deviceNavigationItemModel.RightContent = _rightContentOverallProgressItemModel;
                _deviceNavigationItemModel.Content = _contentStepProgressItemModel;
            }
                

            // The field and the local refer to the same source. The using declaration disposes it
            // when the outer try block is left, which is after the inner finally and before the
            // content is restored.
            using var cancellationTokenSource = _cancellationTokenSource = new CancellationTokenSource();

            
            try
            {
                _isRunning = true;

                // Only devices with this code and IDevice details take the Algo3i path; no
                // progress handler is attached there, so the bars keep their starting values.
                if (deviceInformation.DeviceTypeCode == Algo3IDeviceTypeCode)
                {
                    
                    var algo3IDeviceInfomration = deviceInformation.ConnectedDeviceInformation?.Details as IDevice;

                    if (algo3IDeviceInfomration != null)
                    {

                        // When the Algo3i service could not be resolved, the lambda returns a
                        // completed task, so the await ends immediately.
                        _runningTask = Task.Run(() =>
                            _algo3iDeviceSynchronizationService?.SynchronizeAsync(algo3IDeviceInfomration, deviceInformation.ConnectionString, _cancellationTokenSource.Token) ?? Task.CompletedTask);
                        await _runningTask;

                        // Returning still runs both finally blocks, so the flags are reset and the
                        // original content comes back.
                        return;
                    } 
                    
                }




                // For the Algo3i code this test fails whenever the earlier one did, so only other
                // device types reach the Asag service. Without IDevice details the run ends with
                // no synchronization.
                if (deviceInformation.ConnectedDeviceInformation?.Details is IDevice deviceInfomration)
                {

                    try
                    {
                        // Subscribed before the first service call so that both the docking
                        // station check and the synchronization report progress. The finally
                        // unsubscribes on every exit, so the service stops calling into this view
                        // model.
                        _asagDeviceSynchronizationService.ProgressChanged += OnAsagDeviceSynchronizationProgressChanged;


                        // A fresh container id is made for each run and passed to the service
                        // through the context; this method deletes the container only on the
                        // cancel path.
                        var messageContainerId = Guid.NewGuid();
                        _messagingContainerManager.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerId);

                        var context = _asagDeviceSynchronizationContextFactoryService.Create(deviceInfomration, deviceInformation.ConnectionString,
                                                                                             messageContainerId);

                        var checkDockingStationUpdateResult =
                            await _asagDeviceSynchronizationService.IsDockingStationUpdateRequiredAsync(context, CancellationToken.None);

                        var continueSynchronization = true;

                        if (checkDockingStationUpdateResult)
                        {
                            // The text is set before the dialog opens, so the step view explains
                            // the pause while the user decides.
                            _contentStepProgressItemModel.ProgressDescription = StringResources.DockingStationUpdateNotification_ProgressText;

                            var message = StringResources.DockingStationUpdateNotification;
                            var messageTitle = StringResources.DockingStationUpdateNotificationTitle;

#pragma warning disable CS0618 // Messagebox from DevExpress is go for me
                            // The modal dialog blocks until answered: OK continues with the
                            // synchronization, and Cancel ends the run after removing the message
                            // container.
                            var result = DXMessageBox.Show(message, messageTitle, MessageBoxButton.OKCancel);

                            if (result == MessageBoxResult.Cancel)
                            {
                                _messagingContainerManager.DeleteMessageContainer(messageContainerId);
                                continueSynchronization = false;
                            }
                        }

                        if (continueSynchronization)
                        {
                            // Runs on the thread pool to keep the UI responsive, using the token
                            // of the source created for this run.
                            _runningTask = Task.Run(() => _asagDeviceSynchronizationService?.SynchronizeAsync(context, _cancellationTokenSource.Token));

                            // The cast works only because this branch assigns a
                            // Task<DtoBusinessEntity> to _runningTask.
                            var result = await (Task<DtoBusinessEntity>) _runningTask;

                            if (result.IsOperationSuccessful == true)
                            {
                                // On success the finished progress stays visible for three seconds
                                // before the outer finally restores the original content.
                                await Task.Delay(3000);
                            }
                        }

                    }
                    finally
                    {
                        _asagDeviceSynchronizationService.ProgressChanged -= OnAsagDeviceSynchronizationProgressChanged;
                    }



                }
            }
            finally
            {
                _runningTask?.Dispose();
                // Clearing the flag makes the command available again and makes
                // CancelRunningSynchronization a no-op.
                _isRunning = false;
                // The requery is posted to the UI thread so the command's CanExecute is evaluated
                // again now that the run is over.
                WpfThreadHelper.BeginInvokeOnUiThread(CommandManager.InvalidateRequerySuggested);
            }
        }
        finally
        {
            // Runs on every exit after the check at the top, including early returns and
            // exceptions, so the device view always comes back.
            if (_deviceNavigationItemModel != null)
            {
                _deviceNavigationItemModel.RightContent = originalRightContent;
                _deviceNavigationItemModel.Content = originalContent;
            }
                
            // Progress callbacks already queued on the UI thread find these null and skip their
            // updates.
            _rightContentOverallProgressItemModel = null;
            _contentStepProgressItemModel = null;
        }
            
    }

    /// <summary>
    /// Only checks for Data and an idle state; the device's own allowance is checked inside
    /// SynchronizeData.
    /// </summary>
    private bool IsSynchronizeDataAvailable()
    {
        return Data != null && !_isRunning;
    }

    private void OnAsagDeviceSynchronizationProgressChanged(object? sender, AsagDeviceSynchronizationEventArgs e)
    {

        // Progress events without arguments are ignored.
        if (e == null) return;

        // Progress events can arrive from the background task, so the bound models are updated
        // asynchronously on the UI thread.
        WpfThreadHelper.BeginInvokeOnUiThread(() =>
        {

            if (_rightContentOverallProgressItemModel?.ProgressData != null)
            {
                // Both entries are created in SynchronizeData. For example, if CurrentStep casts
                // to 3 and TotalSteps has 12 entries, Complete becomes 3 and Incomplete becomes 9.
                _rightContentOverallProgressItemModel.ProgressData.First(x => x?.ProgressElement == OverallSynchronizationProgressElement.Complete).Progress = (int)e.CurrentStep;
                _rightContentOverallProgressItemModel.ProgressData.First(x => x?.ProgressElement == OverallSynchronizationProgressElement.Incomplete).Progress = (e.TotalSteps?.Count() ?? 0) - (int)e.CurrentStep;
            }

            if (_contentStepProgressItemModel != null)
            {
                // A sub-step's own description wins; otherwise the main step is mapped to its
                // localized text, which is null for steps the mapping does not list.
                _contentStepProgressItemModel.ProgressDescription = e.CurrentStepProgress?.Description ?? GetMainSynchronizationProgressDescription(e.CurrentStep);
            }

                
            // Sub-step counts are shown only when the sub-step reports both values; otherwise they
            // are cleared so numbers from an earlier step do not stay on screen.
            if (_contentStepProgressItemModel != null && e.CurrentStepProgress != null && e.CurrentStepProgress?.TotalSteps != null && e.CurrentStepProgress?.CurrentStep != null)
            {
                _contentStepProgressItemModel.ProgressCompleted = e.CurrentStepProgress.CurrentStep;
                _contentStepProgressItemModel.ProgressIncomplete = e.CurrentStepProgress.TotalSteps;
            }

            else if (_contentStepProgressItemModel != null)
            {
                _contentStepProgressItemModel.ProgressCompleted = null;
                _contentStepProgressItemModel.ProgressIncomplete = null;
            }

        });
    }




    /// <summary>
    /// Created on first access; its availability checks Data and _runningTask rather than
    /// _isRunning.
    /// </summary>
    public ICommand UpdateDeviceFirmwareCommand => _updateDeviceFirmwareCommand ??= new DelegateCommand(UpdateDeviceFirmware, IsUpdateDeviceFirmwareAvailable);

    private bool IsUpdateDeviceFirmwareAvailable()
    {
        return Data != null && _runningTask == null;
    }

    private void UpdateDeviceFirmware()
    {

    }


    /// <summary>
    /// Cancels a running synchronization and waits for it to end.
    /// </summary>
    public void Dispose()
    {
        CancelRunningSynchronization();
    }

    public override void PrepareLogoff()
    {
        // The base logoff preparation runs first, then any running synchronization is cancelled
        // and awaited.
        base.PrepareLogoff();
        CancelRunningSynchronization();
    }

    /// <summary>
    /// Maps a main synchronization step to its localized progress text; any step not listed returns
    /// null.
    /// </summary>
    private string? GetMainSynchronizationProgressDescription(AsagDeviceSynchronizationProgressStep step)
    {
        switch (step)
        {
            case AsagDeviceSynchronizationProgressStep.PreparingSync: { return StringResources.AsagDeviceSynchronizationProgressStep_PreparingSync; }
            case AsagDeviceSynchronizationProgressStep.CheckingDeviceFirmware: { return StringResources.AsagDeviceSynchronizationProgressStep_CheckingDeviceFirmware; }
            case AsagDeviceSynchronizationProgressStep.RunningUrgentFirmwareUpdate: { return StringResources.AsagDeviceSynchronizationProgressStep_RunningUrgentFirmwareUpdate; }
            case AsagDeviceSynchronizationProgressStep.InitializingCommunication: { return StringResources.AsagDeviceSynchronizationProgressStep_InitializingCommunication; }
            case AsagDeviceSynchronizationProgressStep.DownloadingData: { return StringResources.AsagDeviceSynchronizationProgressStep_DownloadingData; }
            case AsagDeviceSynchronizationProgressStep.IntegratingData: { return StringResources.AsagDeviceSynchronizationProgressStep_IntegratingData; }
            case AsagDeviceSynchronizationProgressStep.SendingConfigurationData: { return StringResources.AsagDeviceSynchronizationProgressStep_SendingConfigurationData; }
            case AsagDeviceSynchronizationProgressStep.RunningFirmwareUpdate: { return StringResources.AsagDeviceSynchronizationProgressStep_RunningFirmwareUpdate; }
            case AsagDeviceSynchronizationProgressStep.RunningDockingStationUpdate: { return StringResources.AsagDeviceSynchronizationProgressStep_RunningDockingStationUpdate; }
            case AsagDeviceSynchronizationProgressStep.UnlockingDeviceUsers: { return StringResources.AsagDeviceSynchronizationProgressStep_UnlockingDeviceUsers; }
            case AsagDeviceSynchronizationProgressStep.CompletedSync: { return StringResources.AsagDeviceSynchronizationProgressStep_CompletedSync; }
            case AsagDeviceSynchronizationProgressStep.Cancelling: { return StringResources.AsagDeviceSynchronizationProgressStep_Cancelling; }
        }

        return null;
    }
}
