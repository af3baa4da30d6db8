/*
 * Keeps a glyph item's three synchronization properties in step with a DeviceInformationItemModel.
 * The constructor copies the current values and subscribes to the source's PropertyChanged event.
 * After that, every change on the source, whichever property raised it, re-copies all three values
 * as they are. Dispose removes the subscription. Until then the source keeps a reference to this
 * item through the handler, so owners should dispose it when the item is dropped.
 */
using QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class DeviceSyncGlyphItemModel : GlyphItemModel, IDisposable
    {
        /// <summary>
        /// Kept only so that Dispose can unsubscribe from the same instance it attached to.
        /// </summary>
        private readonly DeviceInformationItemModel _deviceInformationItemModel;

        public DeviceSyncGlyphItemModel(string name, DeviceInformationItemModel deviceInformationItemModel) : base(name)
        {
            _deviceInformationItemModel = deviceInformationItemModel;
            // A null source fails here with a NullReferenceException, because the argument is not
            // checked before use.
            _deviceInformationItemModel.PropertyChanged += OnDeviceInformationItemModemPropertyChanged;
            IsSynchronizationAllowed = deviceInformationItemModel.IsSynchronizationAllowed;
            IsFromSameConfigurationSource = deviceInformationItemModel.IsFromSameConfigurationSource;
            // A null, empty or whitespace-only source text falls back to "Synchronize". For
            // example, "   " shows "Synchronize", while "Last sync failed" is shown unchanged.
            SynchronizationInformation = string.IsNullOrWhiteSpace(deviceInformationItemModel.SynchronizationInformation) ? "Synchronize" : deviceInformationItemModel.SynchronizationInformation;
        }

        public bool IsSynchronizationAllowed
        {
            get => GetProperty<bool>(() => IsSynchronizationAllowed);
            set => SetProperty(() => IsSynchronizationAllowed, value);
        }

        public bool IsFromSameConfigurationSource
        {
            get => GetProperty<bool>(() => IsFromSameConfigurationSource);
            set => SetProperty(() => IsFromSameConfigurationSource, value);
        }

        public string SynchronizationInformation
        {
            get => GetProperty<string>(() => SynchronizationInformation);
            set => SetProperty(() => SynchronizationInformation, value);
        }

        private void OnDeviceInformationItemModemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The pattern check ignores events whose sender is not a DeviceInformationItemModel,
            // so only the subscribed source updates this item.
            if (sender is DeviceInformationItemModel model)
            {
                IsSynchronizationAllowed = model.IsSynchronizationAllowed;
                IsFromSameConfigurationSource = model.IsFromSameConfigurationSource;
                SynchronizationInformation = model.SynchronizationInformation;
            }
        }

        /// <summary>
        /// Unsubscribes only and leaves the copied values in place. Calling it twice just removes a
        /// handler that is no longer attached.
        /// </summary>
        public void Dispose()
        {
            _deviceInformationItemModel.PropertyChanged -= OnDeviceInformationItemModemPropertyChanged;
        }
    }
}
