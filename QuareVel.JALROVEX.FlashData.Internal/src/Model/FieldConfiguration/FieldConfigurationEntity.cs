/*
 * Observable settings for a single field: its name, a display name, an active flag and membership
 * in three mandatory groups. Each setter raises property-changed only when the value really
 * changes. Joining a mandatory group switches the field on, so a field placed in a group is never
 * left inactive by that setter.
 */
using System;
using QuareVel.Infrastructure.Mvvm.Model;
using System.Diagnostics;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.FieldConfiguration
{
    /// <summary>
    /// The debugger shows the raw field name, which keeps entries apart in watch windows.
    /// </summary>
    [DebuggerDisplay("{_fieldName}")]
    public class FieldConfigurationEntity : ObservableEntity
    {
        #region private fields
        string _fieldName;
        string _displayName;
        bool _isActive;
        bool _isInMandatoryGroup1;
        bool _isInMandatoryGroup2;
        bool _isInMandatoryGroup3;
        #endregion


        #region public properties
        public string FieldName
        {
            get => _fieldName;
            set
            {
                if (string.Compare(_fieldName, value, StringComparison.InvariantCulture) != 0)
                {
                    _fieldName = value;
                    OnPropertyChanged();
                }
            }
        }


        public string DisplayName
        {
            get => _displayName;
            set
            {
                if (string.Compare(_displayName, value, StringComparison.InvariantCulture) != 0)
                {
                    _displayName = value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// Setting this to false does not check the group flags, so a field can end up inactive
        /// while a group flag remains true.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    OnPropertyChanged();
                }
            }
        }


        public bool IsInMandatoryGroup1
        {
            get => _isInMandatoryGroup1;
            set
            {
                // The guard stops repeated assignments from raising notifications or re-running
                // the activation step below.
                if (_isInMandatoryGroup1 != value)
                {
                    _isInMandatoryGroup1 = value;
                    OnPropertyChanged();
                    // Entering a group activates the field through the IsActive property rather
                    // than its field, so IsActive raises its own notification. Leaving a group
                    // does not deactivate the field.
                    if (value && !IsActive)
                    {
                        IsActive = true;
                    }
                }
            }
        }


        public bool IsInMandatoryGroup2
        {
            get => _isInMandatoryGroup2;
            set
            {
                if (_isInMandatoryGroup2 != value)
                {
                    _isInMandatoryGroup2 = value;
                    OnPropertyChanged();
                    if (value && !IsActive)
                    {
                        IsActive = true;
                    }
                }
            }
        }


        public bool IsInMandatoryGroup3
        {
            get => _isInMandatoryGroup3;
            set
            {
                if (_isInMandatoryGroup3 != value)
                {
                    _isInMandatoryGroup3 = value;
                    OnPropertyChanged();
                    if (value && !IsActive)
                    {
                        IsActive = true;
                    }
                }
            }
        }
        #endregion
    }
}
