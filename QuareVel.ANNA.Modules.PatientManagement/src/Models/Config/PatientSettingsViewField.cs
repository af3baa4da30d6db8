/*
 * Holds the editable settings of one patient field: whether it is active, its membership in three
 * mandatory groups, whether it goes into the QR code, and its order number. Each setting is stored
 * as a state wrapper that reports its own IsChanged. Every property setter hooks that wrapper's
 * PropertyChanged event into OnPropertyChanged. OnPropertyChanged forwards the change under the
 * property's own name, keeps the flags consistent and re-raises IsChanged. Turning IsActive off
 * clears the four membership flags, and turning any of them on switches IsActive on.
 */
#region PatientSettingsView

using QuareVel.PatientManagement.Model.FieldConfigurations;
using System.ComponentModel;
using QuareVel.ANNA.UserInterface.Models;

#endregion

namespace QuareVel.ANNA.Modules.PatientManagement.Models.Config
{
    /// <summary>
    /// The base class carries the field's Name as a string and its Value as a PatientFieldNumber,
    /// as its type arguments set.
    /// </summary>
    public class PatientSettingsViewField : BindableNameValueObject<string, PatientFieldNumber>
    {

        #region Properties

        public StateDataType<bool> IsActive
        {
            get
            {
                return GetProperty(() => IsActive);
            }
            // The handler is detached from the old wrapper before it is replaced, so an instance
            // that is no longer held cannot keep raising this field's notifications. It is
            // attached to the new wrapper so that edits made through its Value reach
            // OnPropertyChanged. IsChanged is raised because it is computed from whichever
            // wrappers are current.
            set
            {
                if (IsActive != null)
                {
                    IsActive.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty(() => IsActive, value);
                if (IsActive != null)
                {
                    IsActive.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<bool> IsInMandatoryGroup1
        {
            get
            {
                return GetProperty(() => IsInMandatoryGroup1);
            }
            // This follows the same detach, store and attach order as IsActive, and the same order
            // is repeated for the other settings below.
            set
            {
                if (IsInMandatoryGroup1 != null)
                {
                    IsInMandatoryGroup1.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty(() => IsInMandatoryGroup1, value);
                if (IsInMandatoryGroup1 != null)
                {
                    IsInMandatoryGroup1.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<bool> IsInMandatoryGroup2
        {
            get
            {
                return GetProperty(() => IsInMandatoryGroup2);
            }
            set
            {
                if (IsInMandatoryGroup2 != null)
                {
                    IsInMandatoryGroup2.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty(() => IsInMandatoryGroup2, value);
                if (IsInMandatoryGroup2 != null)
                {
                    IsInMandatoryGroup2.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<bool> IsInMandatoryGroup3
        {
            get
            {
                return GetProperty(() => IsInMandatoryGroup3);
            }
            set
            {
                if (IsInMandatoryGroup3 != null)
                {
                    IsInMandatoryGroup3.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty(() => IsInMandatoryGroup3, value);
                if (IsInMandatoryGroup3 != null)
                {
                    IsInMandatoryGroup3.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<bool> IsInQrCode
        {
            get
            {
                return GetProperty(() => IsInQrCode);
            }
            set
            {
                if (IsInQrCode != null)
                {
                    IsInQrCode.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty(() => IsInQrCode, value);
                if (IsInQrCode != null)
                {
                    IsInQrCode.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<int> OrderNumber
        {
            get
            {
                return GetProperty(() => OrderNumber);
            }
            // Unlike the flags, OrderNumber takes part in no rule in OnPropertyChanged, so its
            // edits only show up in IsChanged.
            set
            {
                if (OrderNumber != null)
                {
                    OrderNumber.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty(() => OrderNumber, value);
                if (OrderNumber != null)
                {
                    OrderNumber.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// A null wrapper counts as unchanged, so a field made with the parameterless constructor
        /// reports false until its properties are set. For example, if only OrderNumber reports a
        /// change, the result is true.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return (IsActive?.IsChanged ?? false)
                    || (IsInMandatoryGroup1?.IsChanged ?? false)
                    || (IsInMandatoryGroup2?.IsChanged ?? false)
                    || (IsInMandatoryGroup3?.IsChanged ?? false)
                    || (IsInQrCode?.IsChanged ?? false)
                    || (OrderNumber?.IsChanged ?? false);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Every wrapper is left null here, so no change events reach this field until its
        /// properties are assigned.
        /// </summary>
        public PatientSettingsViewField()
        {

        }

        /// <summary>
        /// Each setting of the source is read through an explicit conversion to a plain bool or
        /// int. It is then assigned through its setter, which turns it back into a wrapper and
        /// subscribes to it.
        /// </summary>
        public PatientSettingsViewField(PatientSettingsViewField field) : base(field.Name, field.Value)
        {
            IsActive = (bool)field.IsActive;
            IsInMandatoryGroup1 = (bool)field.IsInMandatoryGroup1;
            IsInMandatoryGroup2 = (bool)field.IsInMandatoryGroup2;
            IsInMandatoryGroup3 = (bool)field.IsInMandatoryGroup3;
            IsInQrCode = (bool)field.IsInQrCode;
            OrderNumber = (int)field.OrderNumber;
        }

        #endregion

        #region Events

        /// <summary>
        /// The sender is matched against each current wrapper to find which setting changed. For
        /// example, with IsActive false, setting IsInQrCode.Value to true arrives here with sender
        /// IsInQrCode. That raises IsInQrCode and sets IsActive.Value to true, which enters this
        /// method again with sender IsActive. Because IsActive is now true, nothing is cleared.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == IsActive)
            {
                // The property's own name is raised so that bindings reading the wrapper through
                // its conversion pick up the new value.
                RaisePropertyChanged(nameof(IsActive));
                if (!IsActive)
                {
                    // The values are cleared in place, so each keeps its original and reports the
                    // change. Setting a value to false never sets IsActive back to true, so this
                    // cannot loop.
                    IsInMandatoryGroup1.Value = false;
                    IsInMandatoryGroup2.Value = false;
                    IsInMandatoryGroup3.Value = false;
                    IsInQrCode.Value = false;
                }
            }

            if (sender == IsInMandatoryGroup1)
            {
                RaisePropertyChanged(nameof(IsInMandatoryGroup1));
                if (IsInMandatoryGroup1)
                {
                    IsActive.Value = true;
                }
            }

            if (sender == IsInMandatoryGroup2)
            {
                RaisePropertyChanged(nameof(IsInMandatoryGroup2));
                if (IsInMandatoryGroup2)
                {
                    IsActive.Value = true;
                }
            }

            if (sender == IsInMandatoryGroup3)
            {
                RaisePropertyChanged(nameof(IsInMandatoryGroup3));
                if (IsInMandatoryGroup3)
                {
                    IsActive.Value = true;
                }
            }

            if (sender == IsInQrCode)
            {
                RaisePropertyChanged(nameof(IsInQrCode));
                if (IsInQrCode)
                {
                    IsActive.Value = true;
                }
            }

            if (sender == OrderNumber)
            {
                RaisePropertyChanged(nameof(OrderNumber));
            }

            // This is raised for every event from a subscribed wrapper, including events that
            // match no branch, because any of them may have changed that wrapper's own IsChanged.
            RaisePropertyChanged(nameof(IsChanged));
        }

        #endregion

    }
}
