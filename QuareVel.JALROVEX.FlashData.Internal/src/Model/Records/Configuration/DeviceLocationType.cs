/*
 * Defines a location type record with a single name column, bound to its own data exchange record
 * identifier.
 */
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    [DataExchangeRecord(Identifier = (ushort)41472)]
    [DebuggerDisplay("Location {PrimaryRecordId} {Name}")]
    internal class DeviceLocationType : FlashDataRecord
    {
        /// <summary>
        /// Gets/sets the location type name
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LocationTypeName, DataExchangeDataType = DataExchangeDataType.String)]
        public string Name { get; set; }

        /// <summary>
        /// Unlike DeviceConfiguration, this constructor assigns no PrimaryRecordId, so that value
        /// comes from the base class or a caller.
        /// </summary>
        public DeviceLocationType()
        {
        }
    }
}
