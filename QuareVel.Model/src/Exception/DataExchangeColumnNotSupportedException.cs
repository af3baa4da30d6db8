/*
 * Signals that a property of some owner type cannot be used as a data exchange column, carrying
 * the owner type, the property's type and name, and the namespace, class and method name of an
 * extension offered in its place.
 */
using System;

namespace QuareVel.Exceptions
{
    public class DataExchangeColumnNotSupportedException : NotSupportedException
    {
        public Type UnsupportedOwnerType { get; private set; }
        public Type UnsupportedPropertyType { get; private set; }
        public string UnsupportedPropertyName { get; private set; }
        public string ReplacementExtensionClassNamespace { get; private set; }
        public string ReplacementExtensionClassName { get; private set; }
        public string ReplacementExtensionMethodName { get; private set; }

        /// <summary>
        /// Values are stored as given with no null checks, the private setters mean they can only
        /// be set here, and the message goes to NotSupportedException.
        /// </summary>
        public DataExchangeColumnNotSupportedException(Type unsupportedOwnerType, Type unsupportedPropertyType,
            string unsupportedPropertyName, string replacementExtensionClassNamespace,
            string replacementExtensionClassName, string replacementExtensionMethodName, string message) :
            base(message)
        {
            UnsupportedOwnerType = unsupportedOwnerType;
            UnsupportedPropertyType = unsupportedPropertyType;
            UnsupportedPropertyName = unsupportedPropertyName;
            ReplacementExtensionClassNamespace = replacementExtensionClassNamespace;
            ReplacementExtensionClassName = replacementExtensionClassName;
            ReplacementExtensionMethodName = replacementExtensionMethodName;

        }
    }
}
