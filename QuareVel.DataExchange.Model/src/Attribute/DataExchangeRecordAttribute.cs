/*
 * Marks a class as a record of one data exchange system, optionally with a record identifier; a
 * class may carry several. Enum identifiers are stored as their uint value.
 */
using System;
using System.ComponentModel;

namespace QuareVel.DataExchange.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DataExchangeRecordAttribute : System.Attribute
    {
        private object _identifier;
        public object Identifier
        {
            get{return _identifier;}
            set
            {
                if (value is Enum)
                {
                    uint numericIdentifier = Convert.ToUInt32(value);
                    _identifier = numericIdentifier;
                }
                else
                {
                    _identifier = value;
                }
            }
        }

        public DataExchangeSystem DataExchangeSystem { get; }

        /// <summary>
        /// Private, so every use must name a system through one of the public constructors.
        /// </summary>
        private DataExchangeRecordAttribute() { }

        public DataExchangeRecordAttribute(DataExchangeSystem dataExchangeSystem) : this()
        {
            DataExchangeSystem = dataExchangeSystem;
        }

        /// <summary>
        /// Unlike the column attribute, a null identifier is accepted and left null.
        /// </summary>
        public DataExchangeRecordAttribute(DataExchangeSystem dataExchangeSystem, [Localizable(false)] object identifier) : this(dataExchangeSystem)
        {
            Identifier = identifier;
        }
    }
}
