/*
 * Describes one mapped property of an entity: its reflection handle, the numeric field number
 * taken from its column identifier, and the type, length, mandatory and format settings copied
 * from that column attribute.
 */
using System.Reflection;
using QuareVel.DataExchange.Description;

namespace QuareVel.DataExchangeManagement.Model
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
    }
}
