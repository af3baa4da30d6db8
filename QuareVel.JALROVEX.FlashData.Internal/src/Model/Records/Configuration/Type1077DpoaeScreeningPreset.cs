/*
 * Maps the device record 0x80DF onto typed properties through data-exchange attributes. Each
 * property names the unique field number it is read from or written to, along with its
 * data-exchange type. Base record data such as PrimaryRecordId comes from FlashDataRecord, and the
 * debugger display shows it next to Name.
 */
using System;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    [DataExchangeRecord(Identifier = 0x80DF)]
    [DebuggerDisplay("{PrimaryRecordId} {Name}")]
    internal class Type1077DpoaeScreeningPreset : FlashDataRecord
    {
        /// <summary>
        /// Every identifier is cast with unchecked, so each constant compiles even if it lies
        /// outside the range of the enum's underlying type.
        /// </summary>
        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)0x82F2), DataExchangeDataType = DataExchangeDataType.String)]
        public string Name { get; set; }

        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)0x82F1), DataExchangeDataType = DataExchangeDataType.Int16)]
        public short? Category { get; set; }

        /// <summary>
        /// L1 and L2 are non-nullable, so they read as 0 whenever no value has been set.
        /// </summary>
        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)0x83A1), DataExchangeDataType = DataExchangeDataType.Int16)]
        public UInt16 L1 { get; set; }

        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)0x83A2), DataExchangeDataType = DataExchangeDataType.Int16)]
        public UInt16 L2 { get; set; }

        /// <summary>
        /// These two arrays are separate fields and are not tied to each other by any check in this
        /// class.
        /// </summary>
        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)0x83A3), DataExchangeDataType = DataExchangeDataType.UInt16Array)]
        public UInt16[] Frequencies { get; set; }

        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)0x83A4), DataExchangeDataType = DataExchangeDataType.UInt16Array)]
        public UInt16[] FrequencyOrder { get; set; }

        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)0x83A5), DataExchangeDataType = DataExchangeDataType.Int16)]
        public short? Criterion { get; set; }

        /// <summary>
        /// The float arrays default to null until a value is assigned.
        /// </summary>
        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)0x83A7), DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public float[] CriticalFrequencyValues { get; set; }

        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)0x83A8), DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public float[] MinimumFrequencyLevels { get; set; }

        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)0x83A9), DataExchangeDataType = DataExchangeDataType.Int16)]
        public UInt16? NoiseBandWidth { get; set; }
    }
}
