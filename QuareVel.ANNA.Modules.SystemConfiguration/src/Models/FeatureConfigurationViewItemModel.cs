/*
 * Wraps the on/off state of five screening test modules in change-tracking StateDataType holders
 * for one row of a list view. It tracks whether any of them has been edited and lets the caller
 * save or undo those edits. Each property setter detaches OnPropertyChanged from the holder being
 * replaced and attaches it to the new one. In this way, edits made inside a holder reach the view
 * as a change of the matching property and of IsChanged. Commit and Revert pass the accept or undo
 * down to each holder that is set. Commit also marks the item as no longer new.
 */
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace QuareVel.ANNA.Modules.SystemConfiguration.Models
{
    public class FeatureConfigurationViewItemModel : DevExpress.Mvvm.BindableBase, IListViewItemModel, IDataErrorInfo
    {
        public StateDataType<BindableNameValueObject<string, bool>> IsAbrScreeningEnabled
        {
            get => GetProperty(() => IsAbrScreeningEnabled);
            set
            {
                // The old holder must be detached before SetProperty swaps it. Once the getter
                // returns the new holder, the old one could no longer be reached to remove the
                // handler, and it would keep notifying this model.
                if (IsAbrScreeningEnabled != null) { IsAbrScreeningEnabled.PropertyChanged -= OnPropertyChanged; }
                SetProperty(() => IsAbrScreeningEnabled, value);
                if (IsAbrScreeningEnabled != null) { IsAbrScreeningEnabled.PropertyChanged += OnPropertyChanged; }
                // SetProperty notifies only when the reference changes. Raising here as well makes
                // a binding re-read the property even when the same holder is assigned again.
                RaisePropertyChanged(nameof(IsAbrScreeningEnabled));
            }
        }
        public StateDataType<BindableNameValueObject<string, bool>> IsAssrScreeningEnabled
        {
            get => GetProperty(() => IsAssrScreeningEnabled);
            set
            {
                if (IsAssrScreeningEnabled != null) { IsAssrScreeningEnabled.PropertyChanged -= OnPropertyChanged; }
                SetProperty(() => IsAssrScreeningEnabled, value);
                if (IsAssrScreeningEnabled != null) { IsAssrScreeningEnabled.PropertyChanged += OnPropertyChanged; }
                RaisePropertyChanged(nameof(IsAssrScreeningEnabled));
            }
        }
        public StateDataType<BindableNameValueObject<string, bool>> IsDpoaeScreeningEnabled
        {
            get => GetProperty(() => IsDpoaeScreeningEnabled);
            set
            {
                if (IsDpoaeScreeningEnabled != null) { IsDpoaeScreeningEnabled.PropertyChanged -= OnPropertyChanged; }
                SetProperty(() => IsDpoaeScreeningEnabled, value);
                if (IsDpoaeScreeningEnabled != null) { IsDpoaeScreeningEnabled.PropertyChanged += OnPropertyChanged; }
                RaisePropertyChanged(nameof(IsDpoaeScreeningEnabled));
            }
        }
        public StateDataType<BindableNameValueObject<string, bool>> IsTeoaeScreeningEnabled
        {
            get => GetProperty(() => IsTeoaeScreeningEnabled);
            set
            {
                if (IsTeoaeScreeningEnabled != null) { IsTeoaeScreeningEnabled.PropertyChanged -= OnPropertyChanged; }
                SetProperty(() => IsTeoaeScreeningEnabled, value);
                if (IsTeoaeScreeningEnabled != null) { IsTeoaeScreeningEnabled.PropertyChanged += OnPropertyChanged; }
                RaisePropertyChanged(nameof(IsTeoaeScreeningEnabled));
            }
        }
        public StateDataType<BindableNameValueObject<string, bool>> IsAepsScreeningEnabled
        {
            get => GetProperty(() => IsAepsScreeningEnabled);
            set
            {
                if (IsAepsScreeningEnabled != null) { IsAepsScreeningEnabled.PropertyChanged -= OnPropertyChanged; }
                SetProperty(() => IsAepsScreeningEnabled, value);
                if (IsAepsScreeningEnabled != null) { IsAepsScreeningEnabled.PropertyChanged += OnPropertyChanged; }
                RaisePropertyChanged(nameof(IsAepsScreeningEnabled));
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
                // Modified is not counted in IsChanged, yet swapping it still raises IsChanged so
                // dependent bindings re-evaluate.
                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        /// <summary>
        /// ORs the five module holders and treats an unset holder as unchanged. For example, if
        /// only IsDpoaeScreeningEnabled reports IsChanged, the result is true. With every holder
        /// null it is false.
        /// </summary>
        public bool IsChanged
        {
            get => IsAbrScreeningEnabled?.IsChanged == true ||
                   IsAssrScreeningEnabled?.IsChanged == true ||
                   IsDpoaeScreeningEnabled?.IsChanged == true ||
                   IsTeoaeScreeningEnabled?.IsChanged == true ||
                   IsAepsScreeningEnabled?.IsChanged == true;
        }

        public bool IsNew { get => GetProperty(() => IsNew); set => SetProperty(() => IsNew, value); }

        /// <summary>
        /// Accepts the current values of every set holder, Modified included. It then clears IsNew,
        /// so a saved item is no longer treated as new.
        /// </summary>
        public void Commit()
        {
            IsAbrScreeningEnabled?.Commit();
            IsAssrScreeningEnabled?.Commit();
            IsDpoaeScreeningEnabled?.Commit();
            IsTeoaeScreeningEnabled?.Commit();
            IsAepsScreeningEnabled?.Commit();
            Modified?.Commit();
            IsNew = false;
        }

        /// <summary>
        /// Unlike Commit, this leaves IsNew untouched.
        /// </summary>
        public void Revert()
        {
            IsAbrScreeningEnabled?.Revert();
            IsAssrScreeningEnabled?.Revert();
            IsDpoaeScreeningEnabled?.Revert();
            IsTeoaeScreeningEnabled?.Revert();
            IsAepsScreeningEnabled?.Revert();
            Modified?.Revert();
        }

        #region IDataErrorInfo

        /// <summary>
        /// WPF binding treats an empty Error and a null per-column result as valid, so this item
        /// never reports a validation error.
        /// </summary>
        public string Error => string.Empty;
        public string this[string columnName] => null;
        #endregion

        #region Private methods

        /// <summary>
        /// Matches the sender by reference against each holder and re-raises that property's name,
        /// so a flag flipped inside a holder refreshes the control bound to it. A sender that
        /// matches none of the branches, such as Modified, raises only IsChanged.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == IsAbrScreeningEnabled)
            {
                RaisePropertyChanged(nameof(IsAbrScreeningEnabled));
            }
            if (sender == IsAssrScreeningEnabled)
            {
                RaisePropertyChanged(nameof(IsAssrScreeningEnabled));
            }
            if (sender == IsDpoaeScreeningEnabled)
            {
                RaisePropertyChanged(nameof(IsDpoaeScreeningEnabled));
            }
            if (sender == IsTeoaeScreeningEnabled)
            {
                RaisePropertyChanged(nameof(IsTeoaeScreeningEnabled));
            }
            // Raised after every holder event, whichever branch matched, so a save or undo command
            // can re-check IsChanged after any inner edit.
            RaisePropertyChanged(nameof(IsChanged));
        }
        #endregion
    }
}
