/*
 * Bindable row model for one device in a list view. Only DeviceName is held as a
 * StateDataType<string>, so change tracking, commit, revert and validation apply to the name
 * alone, while the other device fields are plain notifying properties. The model subscribes to the
 * name's state object and passes its changes on as DeviceName and IsChanged notifications. The one
 * exception is while the IDataErrorInfo indexer runs, when the _isValidating flag turns that
 * forwarding off.
 */
using System;
using System.ComponentModel;
using System.Text;
using DevExpress.Mvvm;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.Device.Communication.Model;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class DeviceInformationItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        /// <summary>
        /// Set only while the indexer body runs; OnPropertyChanged checks it so writes to
        /// DeviceName.ValidationError made during validation are not forwarded as DeviceName or
        /// IsChanged changes.
        /// </summary>
        private bool _isValidating = false;
        /// <summary>
        /// Plain auto-property: changing it raises no PropertyChanged.
        /// </summary>
        public Guid Id { get; set; }

        public StateDataType<string> DeviceName
        {
            get => GetProperty(() => DeviceName);
            set
            {
                // Unsubscribing before the swap stops a replaced state object from still reporting
                // into this model.
                if (DeviceName != null)
                    DeviceName.PropertyChanged -= OnPropertyChanged;
                SetProperty(() => DeviceName, value);
                if (DeviceName != null)
                    DeviceName.PropertyChanged += OnPropertyChanged;
                // IsChanged is read from the current DeviceName, so it must be announced again
                // whenever the state object itself is replaced.
                RaisePropertyChanged("IsChanged");
            }
        }


        public int? DeviceTypeCode
        {
            get => GetProperty(() => DeviceTypeCode);
            set => SetProperty(() => DeviceTypeCode, value);
        }


        public string ConnectionString
        {
            get => GetProperty(() => ConnectionString);
            set => SetProperty(() => ConnectionString, value);
        }

        public string Serial
        {
            get => GetProperty(() => Serial);
            set => SetProperty(() => Serial, value);
        }

        public int? BatteryLoad
        {
            get => GetProperty(() => BatteryLoad);
            set => SetProperty(() => BatteryLoad, value);
        }

        public bool? IsCharging
        {
            get => GetProperty(() => IsCharging);
            set => SetProperty(() => IsCharging, value);
        }

        public bool? IsPowerConnected
        {
            get => GetProperty(() => IsPowerConnected);
            set => SetProperty(() => IsPowerConnected, value);
        }

        public int MemoryUsed
        {
            get => GetProperty(() => MemoryUsed);
            set => SetProperty(() => MemoryUsed, value);
        }

        public bool IsSynchronizationAllowed
        {
            get => GetProperty(() => IsSynchronizationAllowed);
            set => SetProperty(() => IsSynchronizationAllowed, value);
        }

        public bool IsFromSameConfigurationSource
        {
            get => GetProperty(() => IsFromSameConfigurationSource);
            set => SetProperty(() => IsFromSameConfigurationSource, value);
        }

        public string SynchronizationInformation
        {
            get => GetProperty(() => SynchronizationInformation);
            set => SetProperty(() => SynchronizationInformation, value);
        }

        public ConnectedDeviceInformation ConnectedDeviceInformation
        {
            get => GetProperty(() => ConnectedDeviceInformation);
            set => SetProperty(() => ConnectedDeviceInformation, value);
        }

        public string Error
        {
            get
            {
                var builder = new StringBuilder();

                // Returns the name's validation message followed by a line break, or an empty
                // string when there is none.
                if (DeviceName?.ValidationError?.Length > 0)
                {
                    builder.AppendLine(DeviceName?.ValidationError);
                }

                return builder.ToString();
            }
        }

        public string this[string columnName]
        {
            get
            {
                // The indexer reports errors through DeviceName.ValidationError and Error, never
                // through its return value, which is always null. Example: columnName "DeviceName"
                // with Value "" sets ValidationError to "DeviceName " followed by the resource
                // text; any other column name leaves all state alone.
                _isValidating = true;
                if (columnName == nameof(this.DeviceName) && this.DeviceName != null)
                {
                    // Cleared first so that a name which now passes loses any earlier message.
                    DeviceName.ValidationError = null;
                    if (string.IsNullOrEmpty(this.DeviceName.Value))
                    {
                        DeviceName.ValidationError = $"{columnName} {StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                    }
                }
                _isValidating = false;
                return null;
            }
        }

        public DeviceInformationItemModel()
        {
            // Starting with a state object holding null means DeviceName is non-null from
            // construction and, through the setter, already subscribed; the name fails validation
            // until a value is entered.
            DeviceName = new StateDataType<string>(null);
        }

        /// <summary>
        /// Commits the name and clears IsNew; the other device fields are left as they are.
        /// </summary>
        public void Commit()
        {
            DeviceName?.Commit();
            IsNew = false;
        }

        public void Revert()
        {
            // Restores only the name and leaves IsNew unchanged.
            DeviceName?.Revert();
        }

        public bool IsChanged => DeviceName?.IsChanged ?? false;

        public bool IsNew
        {
            get => GetProperty(() => IsNew);
            set => SetProperty(() => IsNew, value);
        }

        private void OnPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_isValidating)
            {
                return;
            }

            if (sender == DeviceName)
            {
                RaisePropertyChanged(nameof(DeviceName));
            }
            RaisePropertyChanged(nameof(IsChanged));
        }

    }
}
