/*
 * Abstract base for list view models that holds the injected permission and configuration services
 * and exposes save, add, delete and layout-customization permission flags for binding. Derived
 * classes choose permission ids by overriding UserSavePermission, UserAddPermission and
 * UserDeletePermission. Each flag is checked with VerifyAccessPermissionService on every read, and
 * an id left null means allowed. Both initialization paths raise PropertyChanged for the four
 * flags so that bound views read them again. TryLeave and SetIsActive are left to derived classes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.ANNA.UserInterface.ViewModels
{
    public abstract class NonGenericListViewModelBase : ViewModelBase, IProvideViewModelInitialization,
                                                        IProvideAsyncViewModelInitialization,
                                                        Modules.Contracts.Common.IProvideCanLeaveModule,
                                                        QuareVel.UserInterface.Contracts.Gui.Services.IProvidePrepareLogoff
    {
        protected NonGenericListViewModelBase(
            IVerifyAccessPermissionService verifyAccessPermissionService,
            IApplicationSystemInformationService applicationSystemInformationService,
            ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
            ILoadSystemConfigurationService<ANNA.UserInterface.Models.UiLayoutConfiguration> loadUiLayoutSystemConfigurationService,
            ISaveSystemConfigurationService<ANNA.UserInterface.Models.UiLayoutConfiguration> saveUiLayoutSystemConfigurationService)
        {
            // This service is read once below and not stored, so it is checked apart from the
            // stored ones.
            ArgumentNullException.ThrowIfNull(applicationSystemInformationService);

            VerifyAccessPermissionService = verifyAccessPermissionService ?? throw new ArgumentNullException(nameof(verifyAccessPermissionService));
            LoadSystemConfigurationService = loadSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadSystemConfigurationService));
            LoadUiLayoutSystemConfigurationService = loadUiLayoutSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadUiLayoutSystemConfigurationService));
            SaveUiLayoutSystemConfigurationService = saveUiLayoutSystemConfigurationService ?? throw new ArgumentNullException(nameof(saveUiLayoutSystemConfigurationService));

            // Read once at construction; a null SystemConfigurationCapabilities gives false, and
            // later configuration changes do not update this value.
            RibbonControlIsSimplified = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.UseSimplifiedRibbon ?? false;
        }

        /// <summary>
        /// This base only sets it, in PrepareLogoff; nothing here reads it or resets it.
        /// </summary>
        protected bool IsReadyToLogoff;
        protected ILoadSystemConfigurationService<UiLayoutConfiguration>
            LoadUiLayoutSystemConfigurationService { get; }
        protected ISaveSystemConfigurationService<UiLayoutConfiguration>
            SaveUiLayoutSystemConfigurationService { get; }
        protected ILoadSystemConfigurationService<DataConfirmationSystemConfiguration>
            LoadSystemConfigurationService { get; }
        protected IVerifyAccessPermissionService VerifyAccessPermissionService { get; }

        public bool RibbonControlIsSimplified { get; }

        public virtual void Initialize(object parameter)
        {
            // The permission flags are not cached, so these notifications make bindings call the
            // getters again and pick up current rights.
            RaisePropertyChanged(nameof(UserHasSavePermission));
            RaisePropertyChanged(nameof(UserHasAddPermission));
            RaisePropertyChanged(nameof(UserHasDeletePermission));
            RaisePropertyChanged(nameof(UserHasLayoutCustomizationPermission));
        }

        public virtual Task InitializeAsync(object parameter, CancellationToken cancellationToken)
        {
            RaisePropertyChanged(nameof(UserHasSavePermission));
            RaisePropertyChanged(nameof(UserHasAddPermission));
            RaisePropertyChanged(nameof(UserHasDeletePermission));
            RaisePropertyChanged(nameof(UserHasLayoutCustomizationPermission));

            // Completes synchronously after raising the same four notifications as Initialize.
            return Task.CompletedTask;
        }

        public abstract bool TryLeave();
        public abstract void SetIsActive(bool isActive);

        public virtual void PrepareLogoff()
        {
            IsReadyToLogoff = true;
        }

        #region Permissions

        /// <summary>
        /// Null means the save action needs no permission.
        /// </summary>
        protected virtual Guid? UserSavePermission => null;

        /// <summary>
        /// The only virtual flag of the four, so derived classes can replace the whole check, not
        /// just the id.
        /// </summary>
        public virtual bool UserHasSavePermission
        {
            get
            {
                // Example: an override that returns some Guid makes the getter return
                // HasPermission for that Guid; with the default null the getter returns true
                // without calling the service.
                if (UserSavePermission != null)
                {
                    return VerifyAccessPermissionService.HasPermission(UserSavePermission.Value);
                }

                return true;
            }
        }

        protected virtual Guid? UserAddPermission => null;

        public bool UserHasAddPermission
        {
            get
            {
                if (UserAddPermission != null)
                {
                    return VerifyAccessPermissionService.HasPermission(UserAddPermission.Value);
                }

                return true;
            }
        }

        protected virtual Guid? UserDeletePermission => null;

        public bool UserHasDeletePermission
        {
            get
            {
                if (UserDeletePermission != null)
                {
                    return VerifyAccessPermissionService.HasPermission(UserDeletePermission.Value);
                }

                return true;
            }
        }

        /// <summary>
        /// Unlike the other flags there is no null-id shortcut: every read asks the service about
        /// EditConfigurationLayout.
        /// </summary>
        public bool UserHasLayoutCustomizationPermission => VerifyAccessPermissionService.HasPermission(SystemConfigurationPermissions.EditConfigurationLayout);

        #endregion

    }
}
