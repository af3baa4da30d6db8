/*
 * Describes one ABR screening preset stored as a flash data record. The record attribute uses a
 * fixed literal identifier, and each column attribute binds the name or a setting to a numbered
 * field. The settings are nullable 16-bit values, so a preset can hold no value for a field
 * instead of zero. The default age group uses the same field identifier as
 * AbrQuickTestInformation.AgeGroup.
 */
using System;
using System.Diagnostics;

using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.JALROVEX.Model.FlashData;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr
{
    /// <summary>
    /// The debugger display shows the inherited record id next to Name, so presets can be told
    /// apart when inspected.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = 0x80CF)]
    [DebuggerDisplay("{PrimaryRecordId} {Name}")]
    public class Type1077AbrScreeningPreset : FlashDataRecord
    {
        #region Constants

        private const int MaxNumberOfPresets = 5;

        #endregion

        #region Presentation

        /// <summary>
        /// The name is the only string field of the preset.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrScreeningPresetConfigName, DataExchangeDataType = DataExchangeDataType.String)]
        public string Name { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrScreeningPresetLevel, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort? Level { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrScreeningPresetCategory, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort? Category { get; set; }
        
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrScreeningPresetAutoStart, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort? AbrAutoStart { get; set; }

        /// <summary>
        /// This field is separate from the notch frequency that AbrQuickTestInformation stores as
        /// MainFrequency.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrScreeningPresetMainsFrequency, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort? MainsFrequency { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrScreeningPresetNoStimulusPause, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort? NoStimulusPause { get; set; }

        /// <summary>
        /// The algorithm-id that corresponds specifically to the age-group for which the screening's optimized.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickNormAreaId, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort? DefaultAgeGroup { get; set; }

        #endregion
    }
}
