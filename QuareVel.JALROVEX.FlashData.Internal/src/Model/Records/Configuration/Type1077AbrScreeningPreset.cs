/*
 * Holds one ABR screening preset record: a name plus level and category columns. Level and
 * Category are nullable shorts, while their columns declare UInt16. Unlike DeviceConfiguration,
 * the class defines no constructor, so PrimaryRecordId is not assigned here.
 */
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    /// <summary>
    /// Only the record identifier is given, without the DataExchangeSystem argument that
    /// DeviceConfiguration passes. Columns are matched through their UniqueFieldNumbers
    /// identifiers.
    /// </summary>
    [DataExchangeRecord(Identifier = (ushort)32975)]
    [DebuggerDisplay("{PrimaryRecordId} {Name}")]
    internal class Type1077AbrScreeningPreset : FlashDataRecord
    {
        private const int MaxNumberOfPresets = 5;

        /// <summary>
        /// Gets/sets preset Name
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrScreeningPresetConfigName, DataExchangeDataType = DataExchangeDataType.String)]
        public string Name { get; set; }

        /// <summary>
        /// Gets/sets Level for this preset. (Stimulus loudness)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrScreeningPresetLevel, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public short? Level { get; set; }

        /// <summary>
        /// Gets/sets Category for this preset
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrScreeningPresetCategory, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public short? Category { get; set; }
    }
}
