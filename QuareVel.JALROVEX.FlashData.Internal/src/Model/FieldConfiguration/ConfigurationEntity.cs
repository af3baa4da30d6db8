/*
 * Observable holder pairing a field name and a display name with a value of type T for binding.
 * Each setter stores the new value and raises a property-changed notification through the base
 * entity.
 */
using System;
using QuareVel.Infrastructure.Mvvm.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.FieldConfiguration
{
    internal class ConfigurationEntity<T> : ObservableEntity
    {
        #region private fields
        string _fieldName;
        string _displayName;
        T _value;
        #endregion


        #region public properties
        public string FieldName
        {
            get => _fieldName;
            set
            {
                // The culture-invariant comparison treats null and null as equal, so assigning the
                // same text again raises no notification.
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


        public T Value
        {
            get => _value;
            set
            {
                // Value has no equality check, so every assignment raises PropertyChanged, even
                // one that repeats the current value.
                _value = value;
                OnPropertyChanged();
            }
        }
        #endregion
    }
}
