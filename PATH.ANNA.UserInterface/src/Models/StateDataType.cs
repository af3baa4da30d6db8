/*
 * Wraps an editable value together with its original value so a form can tell whether the value
 * changed, accept the change or undo it, and report a validation error through IDataErrorInfo.
 * String values are trimmed on every path into the wrapper: both setters and both implicit
 * conversions. Commit makes the current value the new baseline, and Revert restores the baseline.
 * Changing Value or OriginalValue also raises a change for IsChanged, so bindings on the flag stay
 * current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    /// <summary>
    /// Shows both values and the change flag together while debugging.
    /// </summary>
    [DebuggerDisplay("Value: {Value}/OriginalValue: {OriginalValue}/IsChanged: {IsChanged}")]
    public class StateDataType<T> : BindableBase, IDataErrorInfo
    {
        /// <summary>
        /// Optional. When null, IsChanged falls back to object.Equals. For string types it is never
        /// consulted.
        /// </summary>
        private readonly IEqualityComparer<T> _valueOriginalValueComparer;

        /// <summary>
        /// Value and OriginalValue are assigned before the comparer, so IsChanged notifications
        /// raised during construction are evaluated without it.
        /// </summary>
        public StateDataType(T value, T originalValue, IEqualityComparer<T> valueOriginalValueComparer = null)
        {
            Value = value;
            OriginalValue = originalValue;
            _valueOriginalValueComparer = valueOriginalValueComparer;
            this.Error = null;
            IsRequired = false;
        }

        /// <summary>
        /// Starts with the value equal to the original, so IsChanged is false until Value is
        /// edited.
        /// </summary>
        public StateDataType(T value) : this(value, value, null)
        {
        }

        public bool IsRequired
        {
            get => GetProperty(() => IsRequired);
            set => SetProperty(() => IsRequired, value);
        }

        public T Value { 
            get => GetProperty(() => Value);
            set
            {
                // The value is trimmed before it is stored. Setting " abc " stores "abc", so a
                // value that differs from the original only by outer spaces counts as unchanged.
                SetProperty(() => Value, SanitizeSetValue(value));
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public T OriginalValue
        {
            get => GetProperty(() => OriginalValue);
            private set
            {
                // Private, so the baseline moves only through the constructors or Commit.
                SetProperty(() => OriginalValue, SanitizeSetValue(value));
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public bool IsChanged
        {
            get
            {
                // For strings, null and empty are treated as the same value, and the comparison is
                // culture-invariant. For example, an original of null and a value of "" give
                // false, and "a" against "A" gives true.
                if (typeof(T) == typeof(string))
                {
                    var original = string.IsNullOrEmpty(OriginalValue as string) ? null : OriginalValue as string;
                    var modified = string.IsNullOrEmpty(Value as string) ? null : Value as string;
                    return !string.Equals(original, modified, StringComparison.InvariantCulture);
                }

                // A supplied comparer lets types without value equality, such as collections, be
                // compared by content.
                if (_valueOriginalValueComparer != null)
                {
                    return !_valueOriginalValueComparer.Equals(Value, OriginalValue);
                }

                return !Equals(OriginalValue, Value);
            }
        }
        /// <summary>
        /// Setting the error raises a change for Value rather than for Error, so bindings on Value
        /// query IDataErrorInfo again and show or clear the message.
        /// </summary>
        public string ValidationError
        {
            get => Error;
            set
            {
                Error = value;
                RaisePropertiesChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Sets Error directly, so unlike Revert it raises no change for Value.
        /// </summary>
        public void Commit()
        {
            OriginalValue = Value;
            Error = null;
        }

        /// <summary>
        /// Goes through both public setters, so IsChanged and Value notifications fire and the
        /// error is cleared on screen.
        /// </summary>
        public void Revert()
        {
            Value = OriginalValue;
            ValidationError = null;
        }

        public static implicit operator T(StateDataType<T> sdt)
        {
            // A null wrapper converts to default(T), for example 0 for int and null for string,
            // instead of throwing.
            return sdt == null ? default(T) : SanitizeSetValue(sdt.Value);
        }

        /// <summary>
        /// Creates a new wrapper whose original equals the value. Assigning a raw T to a
        /// StateDataType variable therefore replaces the instance and loses the earlier baseline.
        /// </summary>
        public static implicit operator StateDataType<T>(T o)
        {
            return new StateDataType<T>(SanitizeSetValue(o));
        }

        #region IDataErrorInfo

        /// <summary>
        /// Set through ValidationError or cleared by Commit, since the setter is private.
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// Returns the same single error for every column name, because the wrapper holds one
        /// value.
        /// </summary>
        public string this[string columnName] => Error;

        #endregion

        #region private methods
        
        /// <summary>
        /// A null value is not a string, so it passes through unchanged rather than becoming empty.
        /// </summary>
        private static T SanitizeSetValue(T value)
        {
            // for string type force trimming white spaces
            if (value is string strVal)
            {
                // The round-trip through object is needed because T is not known to be string at
                // compile time.
                value = (T)(object)strVal.Trim();
            }

            return value;
        }
        #endregion
    }
}
