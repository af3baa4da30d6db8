/*
 * Wraps audit-trail settings in change-tracking StateDataType holders so a list view can show
 * them, know whether they have been edited, and save or undo those edits. Each property setter
 * moves this model's PropertyChanged subscription from the old holder to the new one.
 * OnPropertyChanged then re-raises a holder's inner changes as changes of this model's own
 * properties, plus IsChanged. Commit and Revert pass the accept or undo down to every holder that
 * is set.
 */
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace QuareVel.ANNA.Modules.SystemConfiguration.Models
{
    public class AuditTrailConfigurationViewItemModel : DevExpress.Mvvm.BindableBase, IListViewItemModel, IDataErrorInfo
    {
        public StateDataType<bool> IsAuditTrailEnabled
        {
            get => GetProperty(() => IsAuditTrailEnabled);
            set
            {
                // Unsubscribe while the getter still returns the old holder; after SetProperty it
                // returns the new one, and a replaced holder would keep raising events into this
                // model.
                if (IsAuditTrailEnabled != null) { IsAuditTrailEnabled.PropertyChanged -= OnPropertyChanged; }
                SetProperty(() => IsAuditTrailEnabled, value);
                if (IsAuditTrailEnabled != null) { IsAuditTrailEnabled.PropertyChanged += OnPropertyChanged; }
                // SetProperty raises a notification only when the reference differs, so this extra
                // raise makes sure bindings also re-read the property when the same holder is
                // assigned again.
                RaisePropertyChanged(nameof(IsAuditTrailEnabled));
            }
        }
        public StateDataType<BindableNameValueObject<string, bool>> IsPatientAndTestDataTrackingEnabled
        {
            get => GetProperty(() => IsPatientAndTestDataTrackingEnabled);
            set
            {
                if (IsPatientAndTestDataTrackingEnabled != null) { IsPatientAndTestDataTrackingEnabled.PropertyChanged -= OnPropertyChanged; }
                SetProperty(() => IsPatientAndTestDataTrackingEnabled, value);
                if (IsPatientAndTestDataTrackingEnabled != null) { IsPatientAndTestDataTrackingEnabled.PropertyChanged += OnPropertyChanged; }
                RaisePropertyChanged(nameof(IsPatientAndTestDataTrackingEnabled));
            }
        }
        public StateDataType<BindableNameValueObject<string, bool>> IsConfigurationDataTrackingEnabled
        {
            get => GetProperty(() => IsConfigurationDataTrackingEnabled);
            set
            {
                if (IsConfigurationDataTrackingEnabled != null) { IsConfigurationDataTrackingEnabled.PropertyChanged -= OnPropertyChanged; }
                SetProperty(() => IsConfigurationDataTrackingEnabled, value);
                if (IsConfigurationDataTrackingEnabled != null) { IsConfigurationDataTrackingEnabled.PropertyChanged += OnPropertyChanged; }
                RaisePropertyChanged(nameof(IsConfigurationDataTrackingEnabled));
            }
        }
        public StateDataType<DateTime> Modified
        {
            get => GetProperty(() => Modified);
            set
            {
                if (Modified != null) { Modified.PropertyChanged -= OnPropertyChanged; }
                SetProperty(() => Modified, value);
                if (Modified != null) { Modified.PropertyChanged += OnPropertyChanged; }
                // Modified takes no part in IsChanged, but this still raises IsChanged so bindings
                // re-evaluate after a swap.
                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        /// <summary>
        /// True if at least one of the three flags reports an edit. An unset holder counts as
        /// unchanged, so with all three null the result is false.
        /// </summary>
        public bool IsChanged
        {
            get => IsAuditTrailEnabled?.IsChanged == true ||
                   IsPatientAndTestDataTrackingEnabled?.IsChanged == true ||
                   IsConfigurationDataTrackingEnabled?.IsChanged == true ;
        }

        public bool IsNew { get => GetProperty(() => IsNew); set => SetProperty(() => IsNew, value); }

        public void Commit()
        {
            IsAuditTrailEnabled?.Commit();
            IsPatientAndTestDataTrackingEnabled?.Commit();
            IsConfigurationDataTrackingEnabled?.Commit();
            Modified?.Commit();
            // Commit is the only place shown that clears IsNew.
            IsNew = false;
        }

        /// <summary>
        /// IsNew stays as it is, so a new item remains new after an undo.
        /// </summary>
        public void Revert()
        {
            IsAuditTrailEnabled?.Revert();
            IsPatientAndTestDataTrackingEnabled?.Revert();
            IsConfigurationDataTrackingEnabled?.Revert();
            Modified?.Revert();
        }

        #region IDataErrorInfo

        /// <summary>
        /// Null or empty results are read by WPF binding as "no error", so no field of this item is
        /// ever flagged invalid.
        /// </summary>
        public string Error => string.Empty;
        public string this[string columnName] => null;
        #endregion
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Senders are compared by reference. A change to the master flag re-raises both
            // tracking options as well, so anything bound to them is refreshed when the flag
            // toggles. A change to Modified matches no branch and only raises IsChanged.
            if (sender == IsAuditTrailEnabled)
            {
                RaisePropertyChanged(nameof(IsAuditTrailEnabled));
                RaisePropertyChanged(nameof(IsPatientAndTestDataTrackingEnabled));
                RaisePropertyChanged(nameof(IsConfigurationDataTrackingEnabled));
            }
            if (sender == IsPatientAndTestDataTrackingEnabled)
            {
                RaisePropertyChanged(nameof(IsPatientAndTestDataTrackingEnabled));
            }
            if (sender == IsConfigurationDataTrackingEnabled)
            {
                RaisePropertyChanged(nameof(IsConfigurationDataTrackingEnabled));
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }
}
