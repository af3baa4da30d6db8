/*
 * Generic observable holder that pairs a field name and a display name with a typed value and
 * raises property-change notifications through ObservableEntity.
 */
using QuareVel.UserInterface.Model.Gui;

namespace QuareVel.JALROVEX.Model.Common
{
    public class ConfigurationEntity<T> : ObservableEntity
    {
        #region properties

        #region FieldName

        private string _fieldName;

        public string FieldName
        {
            get => _fieldName;
            set
            {
                // A culture-invariant comparison returns 0 for two nulls, so setting null over
                // null raises no notification. Null against any string counts as a change.
                if (string.Compare(_fieldName, value, System.StringComparison.InvariantCulture) != 0)
                {
                    _fieldName = value;
                    OnPropertyChanged(nameof(FieldName));
                }
            }
        }

        #endregion

        #region DisplayName

        private string _displayName;

        public string DisplayName
        {
            get => _displayName;
            set
            {
                if (string.Compare(_displayName, value, System.StringComparison.InvariantCulture) != 0)
                {
                    _displayName = value;
                    OnPropertyChanged(nameof(DisplayName));
                }
            }
        }

        #endregion

        #region Value

        private T _value;

        public T Value
        {
            get => _value;
            set
            {
                // Value has no equality guard, so every assignment raises a notification, even
                // when the same value is written again.
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        #endregion

        #endregion
    }
}
