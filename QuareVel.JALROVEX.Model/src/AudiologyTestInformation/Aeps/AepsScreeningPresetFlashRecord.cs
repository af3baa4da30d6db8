/*
 * Declares a flash data record that holds ABR/ASSR screening preset settings, bound to data
 * exchange columns through attributes on each property. The record type is registered under the
 * literal identifier 32906 rather than a named FlashDataRecordIdentifier member. Every column
 * except Name is a nullable ushort written as UInt16, so each can hold null as well as a value
 * from 0 to 65535.
 */
using System;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.JALROVEX.Model.FlashData;
using DataExchangeDataType = QuareVel.DataExchange.Model.DataExchangeDataType;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Aeps;

/// <summary>
/// Represents a record holding ABR/ASSR screening preset/program data
/// </summary>
[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = (ushort)32906)]
[System.Diagnostics.DebuggerDisplay("{PrimaryRecordId} {Name}")]
public class AepsScreeningPresetFlashRecord : FlashDataRecord
{
    /// <summary>
    /// Name is the only string column; together with PrimaryRecordId it forms the label shown in
    /// the debugger.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningPresetConfigName,
        DataExchangeDataType = DataExchangeDataType.String)]
    public string Name { get; set; }

    // Category is the same for Abr and Assr
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningPresetCategory,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public ushort? Category { get; set; }

    /// <summary>
    /// This setting and the next two are bound to Assr-named field numbers, although the record
    /// carries both Abr and Assr settings.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningPresetAutoStart,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public ushort? AutoStart { get; set; }
    
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningPresetMainsFrequency,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public ushort? MainsFrequency { get; set; }
    
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningPresetNoStimulusPause,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public ushort? NoStimulusPause { get; set; }
    
    /// <summary>
    /// AbrLevel and AssrLevel are separate columns, so a preset keeps one level for each test kind.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningPresetLevel,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public ushort? AbrLevel { get; set; }

    /// <summary>
    /// The property name differs from its field number AbrQuickNormAreaId, so trace this column by
    /// the field number.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrQuickNormAreaId,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public ushort? DefaultAgeGroup { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningPresetLevel,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public ushort? AssrLevel { get; set; }
    
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningPresetCriterion,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public ushort? Criterion { get; set; }
    
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AssrScreeningMaxTestTime,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public ushort? MaxTestTime { get; set; }
}
