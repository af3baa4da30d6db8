/*
 * Declares per-property column metadata for data exchange: the system a column belongs to, its
 * identifier, its length and format limits, its data type, whether it repeats, and its position.
 * Reflection code such as EntityInformation turns each instance into a field description and reads
 * the identifier as an unsigned number, so the setter stores enum identifiers in numeric form.
 */
using System;
using System.ComponentModel;

namespace QuareVel.DataExchangeManagement.Model
{
    /// <summary>
    /// AllowMultiple lets one property carry several columns, for example one per data exchange
    /// system, and each one becomes its own field entry.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class DataExchangeColumnAttribute : Attribute
    {
        /// <summary>
        /// The default OrderNumber value, long.MaxValue, marks a column that has no explicit
        /// position.
        /// </summary>
        public static long OrderNumberUndefined = long.MaxValue;

        private object _identifier;

        public DataExchangeSystem DataExchangeSystem { get; set; }

        [Localizable(false)]
        public object Identifier
        {
            get => _identifier;
            set
            {
                // An enum identifier is stored as its numeric value, so an enum member with
                // underlying value 7 is kept as the uint 7. Any other value, including null, is
                // stored unchanged.
                if (value is Enum uintEnumValue)
                {
                    var converted = Convert.ToUInt32(value);
                    _identifier = converted;
                    return;
                }

                _identifier = value;
            }
        }

        public bool IsMandatory { get; set; }

        public bool IsReadOnly { get; set; }

        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public string ExportFormat { get; set; }
        public string ImportFormat { get; set; }

        public bool NeedsTermination { get; set; }

        public DataExchangeDataType DataExchangeDataType { get; set; }

        public bool IsRepeatable { get; set; }

        public long OrderNumber { get; set; }

        public bool CsvQuoteString { get; set; }

        public DataExchangeColumnAttribute()
        {
            DataExchangeSystem = DataExchangeSystem.Empty;
            Identifier = null;
            IsReadOnly = false;
            IsMandatory = false;
            CsvQuoteString = true;
            OrderNumber = OrderNumberUndefined;
        }

        public DataExchangeColumnAttribute([Localizable(false)] object identifier) : this()
        {
            Identifier = identifier;
        }

        public DataExchangeColumnAttribute(DataExchangeSystem dataExchangeSystem,
            object identifier, DataExchangeDataType dataExchangeDataType) : this()
        {
            // Unlike the one-argument constructor, this one rejects a null identifier.
            if (identifier == null)
            {
                throw new ArgumentNullException(nameof(identifier));
            }

            DataExchangeSystem = dataExchangeSystem;
            Identifier = identifier;
            DataExchangeDataType = dataExchangeDataType;
        }
    }
}
