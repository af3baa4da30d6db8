/*
 * Plain field configuration record holding a field name, a display name, an active flag and
 * membership in three mandatory groups, with no change notification. Setting any of the three
 * group flags to true also switches IsActive on. Clearing a group flag leaves IsActive as it is.
 * IsActive is a plain auto-property, so it can still be set to false later while a group flag
 * remains true.
 */
using System.Diagnostics;

namespace QuareVel.JALROVEX.Model.Common
{
    /// <summary>
    /// The debugger shows the instance by its backing field name.
    /// </summary>
    [DebuggerDisplay("{_fieldName}")]
    public class FieldConfigurationEntity
    {
        #region properties

        private string _fieldName;

        public string FieldName
        {
            get => _fieldName;

            set
            {
                // The name is only reassigned when it differs under a culture-invariant
                // comparison. A null value over a non-null name still clears it.
                if (string.Compare(_fieldName, value, System.StringComparison.InvariantCulture) != 0)
                {
                    _fieldName = value;
                }
            }
        }

        private string _displayName;

        public string DisplayName
        {
            get => _displayName;

            set
            {
                if (string.Compare(_displayName, value, System.StringComparison.InvariantCulture) != 0)
                {
                    _displayName = value;
                }
            }
        }

        public bool IsActive { get; set; }

        private bool _isInMandatoryGroup1;

        public bool IsInMandatoryGroup1
        {
            get => _isInMandatoryGroup1;
            set
            {
                if (_isInMandatoryGroup1 != value)
                {
                    _isInMandatoryGroup1 = value;

                    // Example: with IsActive false, setting IsInMandatoryGroup1 to true leaves
                    // both flags true. Setting it back to false keeps IsActive true.
                    if (value && !IsActive)
                    {
                        IsActive = true;
                    }
                }
            }
        }

        private bool _isInMandatoryGroup2;

        public bool IsInMandatoryGroup2
        {
            get => _isInMandatoryGroup2;
            set
            {
                if (_isInMandatoryGroup2 != value)
                {
                    _isInMandatoryGroup2 = value;

                    if (value && !IsActive)
                    {
                        IsActive = true;
                    }
                }
            }
        }

        private bool _isInMandatoryGroup3;

        public bool IsInMandatoryGroup3
        {
            get => _isInMandatoryGroup3;
            set
            {
                if (_isInMandatoryGroup3 != value)
                {
                    _isInMandatoryGroup3 = value;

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
