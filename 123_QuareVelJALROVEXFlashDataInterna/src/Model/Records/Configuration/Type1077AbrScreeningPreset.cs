using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    /// <summary>
    /// Screening preset record under identifier 32975.
    /// </summary>
    [DataExchangeRecord(Identifier = (ushort)32975)]
    [DebuggerDisplay("{PrimaryRecordId} {Name}")]
    internal class Type1077AbrScreeningPreset : FlashDataRecord
    {
        /// <summary>
        /// Not referenced by this class.
        /// </summary>
        private const int MaxNumberOfPresets = 5;

        /// <summary>
        /// Gets/sets preset Name
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ScreeningDefinitionName, DataExchangeDataType = DataExchangeDataType.CharArray)]
        public string Name { get; set; }

        /// <summary>
        /// Gets/sets Level for this preset. (Stimulus loudness)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ScreeningDefinitionEntityStimulusLoudness, DataExchangeDataType = DataExchangeDataType.UnsignedInteger)]
        public short? Level { get; set; }

        /// <summary>
        /// Gets/sets Category for this preset
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ScreeningDefinitionEntityPresetName, DataExchangeDataType = DataExchangeDataType.UnsignedInteger)]
        public short? Category { get; set; }
    }
}
