/*
 * Marks a property as a data exchange column, carrying its identifier, data type, length limits,
 * format strings and flags; one property can carry several. Enum identifiers are stored as their
 * uint value, so readers get a number rather than the enum.
 */
using System;
using System.ComponentModel;

namespace QuareVel.DataExchange.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class DataExchangeColumnAttribute :System.Attribute
    {
        /// <summary>
        /// Default for OrderNumber: long.MaxValue, the largest long, so it is above any order
        /// number set explicitly.
        /// </summary>
        public static long OrderNumberUndefined = long.MaxValue;

        private object _identifier;
        [Localizable(false)]
        public object Identifier
        {
            get { return _identifier; }
            set
            {
                // Convert.ToUInt32 turns an enum value such as 5 into 5u; a negative enum value
                // throws OverflowException.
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
        public bool CsvHeaderOnly { get; set; }
        public bool PadToEvenLength { get; set; }

        /// <summary>
        /// DataExchangeDataType keeps its default, the first member Empty, and MinLength and
        /// MaxLength stay 0.
        /// </summary>
        public DataExchangeColumnAttribute()
        {
            Identifier    = null;
            IsReadOnly    = false;
            IsMandatory   = false;
            CsvHeaderOnly = false;
            OrderNumber   = OrderNumberUndefined;
            PadToEvenLength = false;
        }

        /// <summary>
        /// Runs the parameterless defaults first; a null identifier throws ArgumentNullException.
        /// </summary>
        public DataExchangeColumnAttribute([Localizable(false)] object identifier) : this()
        {
            Identifier = identifier                  ?? throw new ArgumentNullException(nameof(identifier));
        }

        public DataExchangeColumnAttribute(object identifier, DataExchangeDataType dataExchangeDataType) : this(identifier)
        {
            DataExchangeDataType = dataExchangeDataType;
        }
    }
}
