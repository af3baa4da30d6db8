/*
 * Read-only event data holding a property name with its old and new values, all set once by the
 * constructor.
 */
using System;
using System.Runtime.CompilerServices;

namespace QuareVel.Infrastructure.Mvvm.Model
{
    public class PropertyValueChangedEventArgs : EventArgs
    {
        #region Properties

        public string PropertyName { get; }

        public object OldValue { get; }

        public object NewValue { get; }

        #endregion

        /// <summary>
        /// If the name is omitted, CallerMemberName fills in the calling member's name.
        /// </summary>
        public PropertyValueChangedEventArgs([CallerMemberName] string propertyName = null,  object oldValue = null, object newValue = null)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
