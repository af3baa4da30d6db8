using System;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Ust;

/// <summary>
/// One class maps three record identifiers, so UST, live-speech and CD-player records all load into
/// this type.
/// </summary>
[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, FlashDataRecordIdentifier.UstRecord)]
[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, FlashDataRecordIdentifier.LiveSpeechRecord)]
[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, FlashDataRecordIdentifier.CdPlayerRecord)]
public class UstTestInformation : AsagTestInformationBase
{
    /// <summary>
    /// Shared by all three mapped record kinds; they are told apart only by TestTypeCode.
    /// </summary>
    public static Guid TestTypeSignature => TestTypeSignatures.TestUst;

    /// <summary>
    /// Returns the same signature as DataExchangeEntitySignature.
    /// </summary>
    public override Guid DetailTestTypeSignature => TestTypeSignature;

    /// <summary>
    /// Every record mapped to this class reports itself as a speech test.
    /// </summary>
    public override TestType TestType => TestType.Ust;

    /// <summary>
    /// Same Guid as DetailTestTypeSignature.
    /// </summary>
    public override Guid DataExchangeEntitySignature => TestTypeSignature;

    /// <summary>
    ///   Test mode (enum: Self/Fixed/Full/ VocaleHearingLevel/NuHear)
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstMode,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    public virtual Nullable<int> UstMode { get; set; }

    /// <summary>
    ///   Voice hearing level for the tested ear (dB SPL)
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstVoiceHearingLevel,
                        DataExchangeDataType = DataExchangeDataType.Int16)]
    public virtual Nullable<int> VoiceHearingLevel { get; set; }

    /// <summary>
    ///   Word understanding level for the tested ear (dB SPL)
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstWordUnderstandingLevel,
                        DataExchangeDataType = DataExchangeDataType.Int16)]
    public virtual Nullable<int> WordUnderstandingLevel { get; set; }

    /// <summary>
    ///   Number of levels tested
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstFixedLevelModeNrTestedLevels,
                        DataExchangeDataType = DataExchangeDataType.UInt8)]
    public virtual Nullable<int> FixedLevelModeNrTestedLevels { get; set; }

    /// <summary>
    ///   Array for up to 8 test levels (dBSPL) The array contains the level of the speech.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstFixedLevelModeSpeechLevel,
                        DataExchangeDataType = DataExchangeDataType.Int8Array)]
    public virtual Int32[] FixedLevelModeSpeechLevelList { get; set; }

    /// <summary>
    ///   Array for up to 8 masking levels (dBSPL). The array contains the level of the shaped noise. If no contralateral
    ///   masking is active the array contains the no-masking-value of -1.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstFixedLevelModeNoiseLevelList,
                        DataExchangeDataType = DataExchangeDataType.Int8Array)]
    public virtual Int32[] FixedLevelModeNoiseLevelList { get; set; }

    /// <summary>
    ///   Number of correct answers
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstFixedLevelModeNrCorrectItems,
                        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual Int32[] FixedLevelModeNrCorrectItemsList { get; set; }

    /// <summary>
    ///   Number of total answers
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstFixedLevelModeNrTotalItems,
                        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual Int32[] FixedLevelModeNrTotalItemsList { get; set; }

    /// <summary>
    ///   Threshold of the suprathreshold atest
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstFixedLevelModeThreshold,
                        DataExchangeDataType = DataExchangeDataType.Float)]
    public Double FixedLevelModeThreshold { get; set; }

    /// <summary>
    ///   SpeechCalType can be the following: 1 = Do not Normalize Speech/Noise When Reading Lists 2 = Normalize
    ///   Speech/Noise (Speech + Noise = 100%) 3 = Normalize Speech, Leave Noise Intact 4 = Based on UI Input with enabled
    ///   Expert Mode
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstSpeechCalType,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    public virtual Nullable<int> SpeechCalType { get; set; }

    /// <summary>
    ///   Module version of UST test
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstModulVersion,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    public virtual Nullable<int> ModulVersion { get; set; }


    /// <summary>
    /// Null means the record held no masking mode; the value is not checked against the enum.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstMaskingMode,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    public virtual Nullable<MaskingModeEnum> MaskingMode { get; set; }

    /// <summary>
    /// Exchanged as 8 bytes although held as int, so a stored value outside the int range would not
    /// fit.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstTestType,
                        DataExchangeDataType = DataExchangeDataType.Int64)]
    public virtual Nullable<int> UstTestType { get; set; }

    /// <summary>
    ///   Standardized, Qualified, Custom
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstTestCategory,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    public virtual Nullable<SpeechTestCategories> TestCategory { get; set; }

    /// <summary>
    /// Byte array exchanged as a list of unsigned 1-byte values, one byte per entry.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UstSymbols,
                        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual Byte[] UstSymbols { get; set; }
}
