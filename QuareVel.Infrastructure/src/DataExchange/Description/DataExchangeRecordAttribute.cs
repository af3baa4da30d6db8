using System;
using System.ComponentModel;
using QuareVel.DataExchangeManagement.Model;

namespace QuareVel.DataExchange.Description
{
    /// <summary>
    /// Marks a class as a record of an exchange system; each attribute adds one record identifier,
    /// read by EntityInformation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DataExchangeRecordAttribute : Attribute
    {
        private object _identifier;

        public DataExchangeRecordAttribute()
        {
        }

        public DataExchangeRecordAttribute(DataExchangeSystem dataExchangeSystem, [Localizable(false)] object identifier = null)
        {
            DataExchangeSystem = dataExchangeSystem;
            Identifier = identifier;
        }

        /// <summary>
        /// Enum identifiers are stored as their uint value, as column identifiers are.
        /// </summary>
        [Localizable(false)]
        public object Identifier
        {
            get => _identifier;
            set => _identifier = value is Enum ? Convert.ToUInt32(value) : value;
        }

        public DataExchangeSystem DataExchangeSystem { get; set; }
    }
}
