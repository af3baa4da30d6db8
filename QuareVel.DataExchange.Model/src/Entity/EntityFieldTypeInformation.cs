/*
 * Plain holder for one column of an entity, filled by EntityInformation from a column attribute
 * and its property. UniqueFieldNumber is set for PathFlashDataRecord types, Identifier for all
 * others; ImportFormat maps to InputFormat and ExportFormat to OutputFormat.
 */
using System.Reflection;

namespace QuareVel.DataExchange.Model.Entity
{
    public class EntityFieldTypeInformation
    {
        public string PropertyName { get; set; }
        public PropertyInfo PropertyInfo { get; set; }
        public ushort UniqueFieldNumber { get; set; }
        public DataExchangeDataType DataExchangeDataType { get; set; }
        public bool IsRepeatable { get; set; }
        public int MaxLength { get; set; }
        public int MinLength { get; set; }
        public bool IsMandatory { get; set; }
        public string InputFormat { get; set; }
        public string OutputFormat { get; set; }
        public long OrderNumber { get; set; }
        public string Identifier { get; set; }
        public bool CsvHeaderOnly { get; set; }
        public bool PadToEvenLength { get; set; }
    }
}
