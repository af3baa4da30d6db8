/*
 * Describes one Assr screening preset as a flash data record whose layout comes from attributes.
 * The record attribute ties the class to a numeric record identifier. Each DataExchangeColumn
 * pairs a property with a UniqueFieldNumber member and a declared data type.
 */
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.JALROVEX.Model.FlashData;
using System.Diagnostics;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr
{
    [DataExchangeRecord(QuareVel.DataExchange.Model.DataExchangeSystem.PathFlashDataRecord, Identifier = 32905)]
    [DebuggerDisplay("{PrimaryRecordId} {Name}")]
    public class AssrScreeningPresetFlashRecord : FlashDataRecord
    {
        /// <summary>
        /// Name is the only String column; the rest are nullable numbers.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningPresetConfigName, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.String)]
        public string Name { get; set; }

        /// <summary>
        /// Typed ushort? but declared as Int32 on the column; every ushort value from 0 to 65535
        /// fits in Int32, and the other numeric columns below follow the same pattern.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningPresetLevel, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public ushort? Level { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningPresetCategory, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public ushort? Category { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningPresetAutoStart, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public ushort? AutoStart { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningPresetMainsFrequency, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public ushort? MainsFrequency { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningPresetNoStimulusPause, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public ushort? NoStimulusPause { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningPresetCriterion, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public ushort? Criterion { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningMaxTestTime, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public ushort? MaxTestTime { get; set; }
    }
}
