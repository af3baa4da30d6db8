/*
 * Holds the editable user-management settings as eight StateDataType wrappers, each keeping its
 * own changed state along with commit and revert. Every setter unhooks the old wrapper's
 * PropertyChanged, stores the new wrapper and hooks it, so OnPropertyChanged can relay any inner
 * edit as a change of the owning property and of IsChanged. IsChanged is true when at least one
 * non-null wrapper reports a change. Commit and Revert pass through to each non-null wrapper, and
 * Commit also clears IsNew. Validation text comes only from LockingTime and PasswordRule, through
 * Error.
 */
using System.ComponentModel;
using DevExpress.Mvvm;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.PatientManagement.Model;
using QuareVel.UserManagement.Model;
using System;

namespace QuareVel.ANNA.Modules.UserAndProfile.Models.Config
{
    public class UserProfileSettingsViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        private bool _isValidating;

        /// <summary>
        /// Only LockingTime (value 0) and PasswordRule (no selection) get wrappers here, and they
        /// go through their setters, so they are already hooked; the other six stay null until
        /// assigned, which is why every member below guards them with ?.
        /// </summary>
        public UserProfileSettingsViewItemModel()
        {
            LockingTime = new StateDataType<int>(0);
            PasswordRule = new StateDataType<BindableNameValueObject<string, PasswordComplexity>>(null);
        }

        public StateDataType<BindableNameValueObject<string, bool>> IsUserManagementActive
        {
            get => GetProperty(() => IsUserManagementActive);
            set
            {
                // Unhook the outgoing wrapper first; otherwise a replaced wrapper would still
                // raise this model's notifications and keep the model reachable through the
                // handler. The setters below repeat this pattern.
                if (IsUserManagementActive != null)
                    IsUserManagementActive.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => IsUserManagementActive, value);

                // Assigning null is allowed and simply leaves nothing subscribed.
                if (IsUserManagementActive != null)
                    IsUserManagementActive.PropertyChanged += OnPropertyChanged;

                // IsChanged has no setter, so it must be raised by hand; a new wrapper brings its
                // own IsChanged state, which can flip the aggregate.
                RaisePropertyChanged("IsChanged");
            }
        }

        public StateDataType<BindableNameValueObject<string, Guid?>> AutoLoginUser
        {
            get => GetProperty(() => AutoLoginUser);
            set
            {
                if (AutoLoginUser != null)
                    AutoLoginUser.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => AutoLoginUser, value);

                if (AutoLoginUser != null)
                    AutoLoginUser.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }

        public StateDataType<BindableNameValueObject<string, Guid?>> DefaultUserProfile
        {
            get => GetProperty(() => DefaultUserProfile);
            set
            {
                if (DefaultUserProfile != null)
                    DefaultUserProfile.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => DefaultUserProfile, value);

                if (DefaultUserProfile != null)
                    DefaultUserProfile.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }

        public StateDataType<bool> IsTransferData
        {
            get => GetProperty(() => IsTransferData);
            set
            {
                if (IsTransferData != null)
                    IsTransferData.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => IsTransferData, value);

                if (IsTransferData != null)
                    IsTransferData.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }

        public StateDataType<int> LockingTime
        {
            get => GetProperty(() => LockingTime);
            set
            {
                if (LockingTime != null)
                    LockingTime.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => LockingTime, value);

                if (LockingTime != null)
                    LockingTime.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }

        public StateDataType<BindableNameValueObject<string, PasswordComplexity>> PasswordRule
        {
            get => GetProperty(() => PasswordRule);
            set
            {
                if (PasswordRule != null)
                    PasswordRule.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => PasswordRule, value);

                if (PasswordRule != null)
                    PasswordRule.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }
     
        public StateDataType<BindableNameValueObject<string, DataLoadOption>> DefaultPatientDataLoadOption
        { 

            get =>  GetProperty(() => DefaultPatientDataLoadOption);

            set
            {
                if (DefaultPatientDataLoadOption != null)
                    DefaultPatientDataLoadOption.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => DefaultPatientDataLoadOption, value);

                if (DefaultPatientDataLoadOption != null)
                    DefaultPatientDataLoadOption.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }


        public StateDataType<bool> DefaultPatientDataLoadOptionIncludeWorklist
        {
            get => GetProperty(() => DefaultPatientDataLoadOptionIncludeWorklist);

            set
            {
                if (DefaultPatientDataLoadOptionIncludeWorklist != null)
                    DefaultPatientDataLoadOptionIncludeWorklist.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => DefaultPatientDataLoadOptionIncludeWorklist, value);

                if (DefaultPatientDataLoadOptionIncludeWorklist != null)
                    DefaultPatientDataLoadOptionIncludeWorklist.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }





        public bool IsChanged
        {
            // The double negation reduces to an OR, with null wrappers counted as unchanged.
            // Example: if only PasswordRule changed, the result is !(true && false && ...) =
            // !false = true; if all are unchanged or null, it is !(true && ... && true) = false.
            get => !(
                !(LockingTime?.IsChanged ?? false) &&
                !(PasswordRule?.IsChanged ?? false) &&
                !(DefaultUserProfile?.IsChanged ?? false) &&
                !(IsTransferData?.IsChanged ?? false) &&
                !(AutoLoginUser?.IsChanged ?? false) &&
                !(IsUserManagementActive?.IsChanged ?? false) &&
                !(DefaultPatientDataLoadOption?.IsChanged ?? false) &&
                !(DefaultPatientDataLoadOptionIncludeWorklist?.IsChanged ?? false));
        }

        public bool IsNew
        {
            // Plain flag outside the change tracking: it does not feed IsChanged, and only Commit
            // resets it.
            get => GetProperty(() => IsNew);
            set => SetProperty(() => IsNew, value);
        }

        /// <summary>
        /// Makes each non-null wrapper's current value its new baseline and marks the item as no
        /// longer new; null wrappers are skipped.
        /// </summary>
        public void Commit()
        {
            IsUserManagementActive?.Commit();
            DefaultUserProfile?.Commit();
            IsTransferData?.Commit();
            AutoLoginUser?.Commit();
            LockingTime?.Commit();
            PasswordRule?.Commit();
            DefaultPatientDataLoadOption?.Commit();
            DefaultPatientDataLoadOptionIncludeWorklist?.Commit();

            IsNew = false;
        }

        /// <summary>
        /// Returns each non-null wrapper to its last committed value; unlike Commit, it leaves
        /// IsNew as it is.
        /// </summary>
        public void Revert()
        {
            IsUserManagementActive?.Revert();
            DefaultUserProfile?.Revert();
            IsTransferData?.Revert();
            AutoLoginUser?.Revert();
            LockingTime?.Revert();
            PasswordRule?.Revert();
            DefaultPatientDataLoadOption?.Revert();
            DefaultPatientDataLoadOptionIncludeWorklist?.Revert();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_isValidating)
                return;

            // Senders are matched by reference with independent ifs, so a wrapper shared by two
            // properties raises both names, and a sender that matches none still raises IsChanged
            // below.
            if (sender == LockingTime)
                RaisePropertiesChanged("LockingTime");
            if (sender == PasswordRule)
                RaisePropertiesChanged("PasswordRule");
            if (sender == DefaultUserProfile)
                RaisePropertiesChanged("DefaultUserProfile");
            if (sender == IsTransferData)
                RaisePropertiesChanged("IsTransferData");
            if (sender == AutoLoginUser)
                RaisePropertiesChanged("AutoLoginUser");
            if (sender == IsUserManagementActive)
                RaisePropertiesChanged("IsUserManagementActive");

            if (sender == DefaultPatientDataLoadOption)
                RaisePropertiesChanged("DefaultPatientDataLoadOption");

            if (sender == DefaultPatientDataLoadOptionIncludeWorklist)
                RaisePropertiesChanged("DefaultPatientDataLoadOptionIncludeWorklist");

            // Raised for every relayed change, since any inner edit may change the aggregate.
            RaisePropertyChanged("IsChanged");
        }

        #region Implementation of IDataErrorInfo

        /// <summary>
        /// Only LockingTime and PasswordRule contribute, and each non-empty message ends with a
        /// line break, so two messages give two lines. With no messages the result is an empty
        /// string, not null.
        /// </summary>
        public string Error
        {
            get
            {
                var sb = new System.Text.StringBuilder();

                // A null wrapper or a null message makes the lifted comparison false, so that
                // property is skipped.
                if (LockingTime?.ValidationError?.Length > 0)
                    sb.AppendLine(LockingTime?.ValidationError);
                if (PasswordRule?.ValidationError?.Length > 0)
                    sb.AppendLine(PasswordRule?.ValidationError);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns null for every column name, so no per-property error is reported here.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                _isValidating = false;

                return null;
            }
        }

        #endregion Implementation of IDataErrorInfo
    }
}
