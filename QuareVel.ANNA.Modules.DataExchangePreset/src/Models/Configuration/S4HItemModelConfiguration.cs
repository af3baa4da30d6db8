/*
 * Holds an editable S4H connection configuration built from an EspConfigurationSetting. The remote
 * address, manufacturer id, home site and default user profile each sit in a StateDataType wrapper
 * that tracks pending change, validation message, commit and revert. Setters subscribe
 * OnPropertyChanged to the current wrapper, so a nested edit re-raises that property and the
 * computed IsChanged. The IDataErrorInfo indexer validates Site, RemoteAddress and Profile by
 * writing messages onto their wrappers, and Error joins those messages; ManufacturerId is neither
 * validated nor reported.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.DataExchangePreset.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.DataExchange.PRISARIA.Contracts.Model;
using System;
using System.ComponentModel;
using System.Text;

namespace QuareVel.ANNA.Modules.DataExchangePreset.Models.Configuration
{
    public class S4HItemModelConfiguration : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        /// <summary>
        /// Guards OnPropertyChanged while the indexer writes ValidationError, so validation is not
        /// reported as an edit.
        /// </summary>
        private bool _isValidating;
        public StateDataType<string> RemoteAddress
        {
            get => GetProperty(() => RemoteAddress);
            set
            {
                // Unsubscribe the old wrapper before storing the new one and subscribe afterwards,
                // so only the current wrapper forwards changes; the other three setters follow the
                // same order.
                if (RemoteAddress != null)
                    RemoteAddress.PropertyChanged -= OnPropertyChanged;
                SetProperty(() => RemoteAddress, value);

                if (RemoteAddress != null)
                    RemoteAddress.PropertyChanged += OnPropertyChanged;

                // IsChanged is computed, so it is raised after every replacement.
                RaisePropertyChanged("IsChanged");
            }
        }
        public StateDataType<string> ManufacturerId
        {
            get => GetProperty(() => ManufacturerId);
            set
            {
                if (ManufacturerId != null)
                    ManufacturerId.PropertyChanged -= OnPropertyChanged;
                SetProperty(() => ManufacturerId, value);

                if (ManufacturerId != null)
                    ManufacturerId.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }
        public StateDataType<string> Site
        {
            get => GetProperty(() => Site);
            set
            {
                if (Site != null)
                    Site.PropertyChanged -= OnPropertyChanged;
                SetProperty(() => Site, value);

                if (Site != null)
                    Site.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }
        public StateDataType<Guid> Profile
        {
            get => GetProperty(() => Profile);
            set
            {
                if (Profile != null)
                    Profile.PropertyChanged -= OnPropertyChanged;
                SetProperty(() => Profile, value);

                if (Profile != null)
                    Profile.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }

        public virtual bool IsChanged
        {
            get
            {
                // Short-circuits on the first wrapper that has an uncommitted change; null
                // wrappers count as unchanged.
                return
                    (RemoteAddress?.IsChanged ?? false) ||
                    (ManufacturerId?.IsChanged ?? false) ||
                    (Site?.IsChanged ?? false) ||
                    (Profile?.IsChanged ?? false);
            }
        }

        public bool IsNew
        {
            get => GetProperty(() => IsNew);
            set => SetProperty(() => IsNew, value);
        }

        public S4HItemModelConfiguration(EspConfigurationSetting s4HConfigurationSetting)
        {
            // The setting is dereferenced directly, so the argument must not be null; each
            // assignment runs a setter and subscribes to the new wrapper.
            RemoteAddress = s4HConfigurationSetting.EspRemoteAddress;
            ManufacturerId = s4HConfigurationSetting.ManufacturerId;
            Site = s4HConfigurationSetting.HomeSite;
            Profile = s4HConfigurationSetting.DefaultUserProfileId;
        }

        public virtual void Commit()
        {
            RemoteAddress?.Commit();
            ManufacturerId?.Commit();
            Site?.Commit();
            Profile?.Commit();

            // IsNew is cleared only by Commit; Revert leaves it unchanged.
            IsNew = false;
        }

        public void Revert()
        {
            RemoteAddress?.Revert();
            ManufacturerId?.Revert();
            Site?.Revert();
            Profile?.Revert();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_isValidating)
                return;

            // Re-raise the name of whichever wrapper changed, so bindings on its nested value
            // refresh.
            if (sender == RemoteAddress)
                RaisePropertyChanged(nameof(RemoteAddress));
            else if (sender == ManufacturerId)
                RaisePropertyChanged(nameof(ManufacturerId));
            else if (sender == Site)
                RaisePropertyChanged(nameof(Site));
            else if (sender == Profile)
                RaisePropertyChanged(nameof(Profile));

            // Raised for every forwarded change, because any wrapper edit can flip the computed
            // result.
            RaisePropertyChanged("IsChanged");
        }

        public string Error
        {
            get
            {
                var sb = new StringBuilder();

                // Messages join in RemoteAddress, Site, Profile order, each followed by a line
                // break; ManufacturerId is not read here, and no messages give an empty string.
                if (RemoteAddress?.ValidationError?.Length > 0)
                    sb.AppendLine(RemoteAddress?.ValidationError);
                if (Site?.ValidationError?.Length > 0)
                    sb.AppendLine(Site?.ValidationError);
                if (Profile?.ValidationError?.Length > 0)
                    sb.AppendLine(Profile?.ValidationError);

                return sb.ToString();
            }
        }

        public string this[string columnName]
        {
            get
            {
                // Set before any ValidationError write, so the resulting wrapper events are
                // dropped by OnPropertyChanged.
                _isValidating = true;

                // Each call validates only the named column; other wrappers keep whatever message
                // they had from their last check.
                if (columnName == nameof(Site) && Site != null)
                {
                    Site.ValidationError = null;

                    // Null or empty text fails, but whitespace-only text passes IsNullOrEmpty and
                    // is accepted.
                    if (string.IsNullOrEmpty(Site.Value))
                        Site.ValidationError = $"{StringResources.Config_Site_LayoutItem_Label} {UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                }

                else if (columnName == nameof(RemoteAddress) && RemoteAddress != null)
                {
                    RemoteAddress.ValidationError = null;

                    if (string.IsNullOrEmpty(RemoteAddress.Value))
                        RemoteAddress.ValidationError = $"{StringResources.Config_S4HRemoteAddress_LayoutItem_Label} {UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                }
                else if (columnName == nameof(Profile) && Profile != null)
                {
                    Profile.ValidationError = null;

                    // A profile id equal to Guid.Empty fails; for example, it produces the profile
                    // label, a space and the shared invalid-field text.
                    if (Profile.Value == Guid.Empty)
                        Profile.ValidationError = $"{StringResources.Config_DefaultUserProfile_LayoutItem_Label} {UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                }

                _isValidating = false;

                // Always null; results are read back through Error and the wrappers'
                // ValidationError.
                return null;
            }
        }
    }
}
