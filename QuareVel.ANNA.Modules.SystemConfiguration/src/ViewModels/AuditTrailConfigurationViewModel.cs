/*
 * Presents the audit trail settings as one editable row with three choices: the master switch,
 * patient and test data tracking, and configuration data tracking. Either initializer loads the
 * stored settings and turns the list of skipped components into yes/no selections that point into
 * a shared two-option list. It then publishes one item, which becomes the selection. Saving runs
 * on a worker thread: it rewrites the loaded settings object from the item, rebuilds the skipped
 * component list and stores it. On success the item is committed; on failure a warning is shown,
 * with text from a message provider where one gives it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.ViewModel;
using QuareVel.ANNA.Modules.SystemConfiguration.Models;
using QuareVel.ANNA.Modules.SystemConfiguration.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.AuditTrailManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ANNA.Modules.SystemConfiguration.ViewModels
{
    /// <summary>
    /// ViewModel for the <see cref="AuditTrailConfigurationViewModel"/>
    /// </summary>
    public class AuditTrailConfigurationViewModel : ListViewModelBase<AuditTrailConfigurationViewItemModel>, IAuditTrailConfigurationViewModel
    {
        /// <summary>
        /// Searched on a failed save for the provider whose message category matches the audit
        /// trail management category.
        /// </summary>
        private readonly IProvideMessageIdInformationService[] _messageInformationProviders;
        private readonly ILoadConfigurationService<AuditTrailConfigurationSettings> _loadAuditTrailConfigurationService;
        private readonly ISaveConfigurationService<AuditTrailConfigurationSettings> _saveAuditTrailConfigurationService;

        /// <summary>
        /// Settings object read by the last initialization. The save edits and stores this same
        /// instance, so it is null until Initialize or InitializeAsync has run, and a save without
        /// it reports failure.
        /// </summary>
        private AuditTrailConfigurationSettings _auditTrailConfiguration;

        /// <inheritdoc />
        /// <remarks>Audit trail configuration edit permission.</remarks>
        protected override Guid? UserSavePermission { get; } = AuditTrailPermissions.EditAuditTrailConfiguration;


        /// <summary>
        /// Items to determine the yes-no values of the "IsPatientAndTestDataTrackingEnabled" and "IsConfigurationDataTrackingEnabled" settings.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, bool>> YesNoSetting
        {
            // Both tracking selections in the item hold instances taken from this list, so a
            // selection and the matching list entry are the same object.
            get { return GetProperty(() => YesNoSetting); }
            private set { SetProperty(() => YesNoSetting, value); }
        }


        /// <summary>
        /// Initializes a new <see cref="AuditTrailConfigurationViewModel"/> instance.
        /// </summary>
        public AuditTrailConfigurationViewModel(ILogFactoryService logFactoryService,
                                             ILoadConfigurationService<AuditTrailConfigurationSettings> loadAuditTrailConfigurationService,
                                             ISaveConfigurationService<AuditTrailConfigurationSettings> saveAuditTrailConfigurationService,
                                             IProvideMessageIdInformationService[] messageProviderServices,
                                             IVerifyAccessPermissionService? verifyAccessPermissionService,
                                             IApplicationSystemInformationService applicationSystemInformationService,
                                             ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
                                             ILoadSystemConfigurationService<UserInterface.Models.UiLayoutConfiguration> loadUiLayoutSystemConfigurationService,
                                             ISaveSystemConfigurationService<UserInterface.Models.UiLayoutConfiguration> saveUiLayoutSystemConfigurationService)
            : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, loadUiLayoutSystemConfigurationService, saveUiLayoutSystemConfigurationService)
        {
            // Only these three dependencies are checked here; the rest go to the base class
            // unchecked.
            _loadAuditTrailConfigurationService = loadAuditTrailConfigurationService ?? throw new ArgumentNullException(nameof(loadAuditTrailConfigurationService));
            _saveAuditTrailConfigurationService = saveAuditTrailConfigurationService ?? throw new ArgumentNullException(nameof(saveAuditTrailConfigurationService));
            _messageInformationProviders = messageProviderServices ?? throw new ArgumentNullException(nameof(messageProviderServices));
        }

        /// <inheritdoc/>
        public override async Task InitializeAsync(Object parameter, CancellationToken cancellationToken)
        {
            try
            {
                // Raised for the whole load and cleared in the finally block, so a throwing Load
                // still leaves the view out of the waiting state.
                IsWaiting = true;

                // Two options only: the enabled text mapped to true and the disabled text mapped
                // to false.
                List<BindableNameValueObject<string, bool>> yesNoSetting = new();
                yesNoSetting.AddRange(new[]
                {
                    new BindableNameValueObject<string, bool>
                    {
                        Name = StringResources.AuditTrailConfiguration_OptionEnabled,
                        Value = true
                    },
                    new BindableNameValueObject<string, bool>
                    {
                        Name = StringResources.AuditTrailConfiguration_OptionEnabled_Disabled,
                        Value = false
                    },
                });

                _auditTrailConfiguration = _loadAuditTrailConfigurationService.Load();

                // A tracking flag is on unless its component is in the skip list. Configuration
                // tracking is judged by the system configuration component alone, although a save
                // that turns it off skips seven components, system configuration among them.
                bool isPatientAndTestDataTrackingEnabled = !_auditTrailConfiguration.SkippedAuditTrailComponents.Contains(Signatures.ComponentPatientTestManagement);
                bool isConfigurationDataTrackingEnabled = !_auditTrailConfiguration.SkippedAuditTrailComponents.Contains(Signatures.ComponentSystemConfiguration);

                // Each tracking selection picks the option whose Value equals the derived flag,
                // falling back to the first, enabled, option. For example, a skip list holding
                // only the patient test component yields disabled for patient and test data and
                // enabled for configuration.
                var item = new AuditTrailConfigurationViewItemModel
                {
                    IsAuditTrailEnabled = _auditTrailConfiguration.EnableAuditTrail,
                    IsPatientAndTestDataTrackingEnabled = new StateDataType<BindableNameValueObject<string, bool>>(yesNoSetting.FirstOrDefault(x => x?.Value == isPatientAndTestDataTrackingEnabled) ?? yesNoSetting.First()),
                    IsConfigurationDataTrackingEnabled = new StateDataType<BindableNameValueObject<string, bool>>(yesNoSetting.FirstOrDefault(x => x?.Value == isConfigurationDataTrackingEnabled) ?? yesNoSetting.First())
                };

                YesNoSetting = yesNoSetting;
            
                // The view always gets exactly one row.
                Data = new AuditTrailConfigurationViewItemModel[] { item };

                await base.InitializeAsync(parameter, cancellationToken);

                // The selection is taken from Data after base initialization, making the single
                // row the item that the save reads.
                SelectedItem = Data?.FirstOrDefault();
            }
            finally
            {
                IsWaiting = false;
            }

        }

        /// <inheritdoc/>
        public override void Initialize(Object parameter)
        {
            // Repeats InitializeAsync step for step, calling the synchronous base initializer
            // instead; a change to the load or the mapping has to be made in both.
            try
            {
                IsWaiting = true;

                List<BindableNameValueObject<string, bool>> yesNoSetting = new();
                yesNoSetting.AddRange(new[]
                {
                    new BindableNameValueObject<string, bool>
                    {
                        Name = StringResources.AuditTrailConfiguration_OptionEnabled,
                        Value = true
                    },
                    new BindableNameValueObject<string, bool>
                    {
                        Name = StringResources.AuditTrailConfiguration_OptionEnabled_Disabled,
                        Value = false
                    },
                });

                _auditTrailConfiguration = _loadAuditTrailConfigurationService.Load();

                bool isPatientAndTestDataTrackingEnabled = !_auditTrailConfiguration.SkippedAuditTrailComponents.Contains(Signatures.ComponentPatientTestManagement);
                bool isConfigurationDataTrackingEnabled = !_auditTrailConfiguration.SkippedAuditTrailComponents.Contains(Signatures.ComponentSystemConfiguration);

                var item = new AuditTrailConfigurationViewItemModel
                {
                    IsAuditTrailEnabled = _auditTrailConfiguration.EnableAuditTrail,
                    IsPatientAndTestDataTrackingEnabled = new StateDataType<BindableNameValueObject<string, bool>>(yesNoSetting.FirstOrDefault(x => x?.Value == isPatientAndTestDataTrackingEnabled) ?? yesNoSetting.First()),
                    IsConfigurationDataTrackingEnabled = new StateDataType<BindableNameValueObject<string, bool>>(yesNoSetting.FirstOrDefault(x => x?.Value == isConfigurationDataTrackingEnabled) ?? yesNoSetting.First())
                };

                YesNoSetting = yesNoSetting;

                Data = new AuditTrailConfigurationViewItemModel[] { item };

                base.Initialize(parameter);

                SelectedItem = Data?.FirstOrDefault();
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <inheritdoc/>
        protected override async Task<Boolean> SaveItemChanges()
        {
            (bool Success, Guid? MessageId, DateTime? Modified) = await Task.Run(SaveAuditTrailConfigurationSettingChanges);

            // Failure comes back when there is no selected item, none of its three fields changed,
            // or no settings were loaded. The tuple's MessageId is always null here, so the lookup
            // below passes Guid.Empty.
            if (!Success)
            {
                // Asks the first provider in the audit trail management category for text; if
                // there is no such provider, or it returns null, the generic store-failure text is
                // used.
                string? message = _messageInformationProviders.FirstOrDefault(x => x?.MessageCategoryId == AuditTrailManagementMessageIds.CategoryId)?.GetMessageTextOrDefault(MessageId ?? Guid.Empty);
                message ??= UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(message,
                                       UserInterface.Resources.StringResources.Settings_SaveEntity_MessageBox_Caption,
                                       System.Windows.MessageBoxButton.OK,
                                       System.Windows.MessageBoxImage.Warning);
                // Returning false leaves the item uncommitted.
                return false;
            }

            if (SelectedItem != null)
            {
                // Modified is the item's own value as read during the save, so this writes back
                // what the item already holds.
                if (Modified != null)
                {
                    SelectedItem.Modified = Modified.Value;
                }

                // Commit runs only after the settings were stored.
                SelectedItem.Commit();
            }

            // Makes WPF re-evaluate the CanExecute state of its commands, so command-bound
            // controls refresh after the save.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();

            return true;
        }

        /// <summary>
        /// Runs on a thread-pool thread through Task.Run in SaveItemChanges, and reads and writes
        /// the selected item from there. Returns success with a null message id and the item's
        /// Modified value, or failure with both extras null.
        /// </summary>
        private (bool Success, Guid? MessageId, DateTime? Modified) SaveAuditTrailConfigurationSettingChanges()
        {
            if (SelectedItem != null)
            {
                // Nothing is stored unless at least one of the three wrappers reports a change.
                if (SelectedItem.IsAuditTrailEnabled?.IsChanged == true || SelectedItem.IsPatientAndTestDataTrackingEnabled?.IsChanged == true || SelectedItem.IsConfigurationDataTrackingEnabled?.IsChanged == true)
                {
                    if (_auditTrailConfiguration != null)
                    {
                        // A missing master switch wrapper counts as enabled.
                        _auditTrailConfiguration.EnableAuditTrail = SelectedItem.IsAuditTrailEnabled?.Value ?? true;

                        List<Guid> skippedAuditTrailComponents = new();

                        // With the master switch off, each tracking selection that has a value is
                        // set to the disabled option in the item, so the view shows it off as
                        // well.
                        if (SelectedItem.IsAuditTrailEnabled?.Value != true)
                        {
                            if (SelectedItem.IsPatientAndTestDataTrackingEnabled?.Value != null)
                            {
                                SelectedItem.IsPatientAndTestDataTrackingEnabled.Value = YesNoSetting?.FirstOrDefault(s => s?.Value == false);
                            }

                            if (SelectedItem.IsConfigurationDataTrackingEnabled?.Value != null)
                            {
                                SelectedItem.IsConfigurationDataTrackingEnabled.Value = YesNoSetting?.FirstOrDefault(s => s?.Value == false);
                            }
                        }

                        // Any value other than true, including a missing selection, counts as off
                        // and skips the component.
                        if (SelectedItem.IsPatientAndTestDataTrackingEnabled?.Value?.Value != true)
                        {
                            skippedAuditTrailComponents.Add(Signatures.ComponentPatientTestManagement);
                        }

                        // Turning configuration tracking off skips seven components. Example: with
                        // the master switch off, both selections are forced off, giving one plus
                        // seven, eight entries; with both tracking options on, the list stays
                        // empty.
                        if (SelectedItem.IsConfigurationDataTrackingEnabled?.Value?.Value != true)
                        {
                            skippedAuditTrailComponents.Add(Signatures.ComponentPatientTestConfigurationManagement);
                            skippedAuditTrailComponents.Add(Signatures.ComponentUserProfileManagement);
                            skippedAuditTrailComponents.Add(Signatures.ComponentSiteFacilityManagement);
                            skippedAuditTrailComponents.Add(Signatures.ComponentInstrumentManagement);
                            skippedAuditTrailComponents.Add(Signatures.ComponentSystemConfiguration);
                            skippedAuditTrailComponents.Add(Signatures.ComponentMiscellaneous);
                            skippedAuditTrailComponents.Add(Signatures.ComponentDataExchange);
                        }

                        // The list is rebuilt on each save and replaces whatever the loaded
                        // settings held, including any component not handled here.
                        _auditTrailConfiguration.SkippedAuditTrailComponents = skippedAuditTrailComponents;

                        // Storing runs synchronously on this worker thread; an exception here
                        // surfaces to SaveItemChanges through the awaited Task.Run.
                        _saveAuditTrailConfigurationService.Save(_auditTrailConfiguration);

                        return new(true, null, SelectedItem!.Modified);
                    }
                }
            }

            // Reached when nothing was selected, nothing changed or no settings were loaded;
            // SaveItemChanges then shows the warning.
            return new(false, null, null);
        }
    }
}
