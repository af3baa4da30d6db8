/*
 * Holds the results of one speech test as exchanged with an instrument. The record attributes tie
 * the class to three flash record identifiers of one exchange system, and each column attribute
 * binds a property to a field number and a wire data type. The two overriding signature properties
 * return the static test-type Guid. PercentageOfCorrectItem derives one text value per tested
 * level from the parallel fixed-level arrays, so those arrays must be filled and aligned before it
 * is read.
 */
using System;
using System.Collections.Generic;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Ust
{
  /// <summary>
  /// The class carries three record identifiers under the same exchange system, so these record
  /// kinds share this one property layout.
  /// </summary>
  [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.UstRecord)]
  [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.LiveSpeechRecord)]
  [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.CdPlayerRecord)]
  public class UstTestInformation : TestInformationBase
  {
    public static Guid TestTypeSignature
    {
      get { return Signatures.TestUst; }
    }

    /// <summary>
    /// Both this and DataExchangeEntitySignature return the static signature, so instance and
    /// type-level lookups give the same Guid.
    /// </summary>
    public override Guid DetailTestTypeSignature
    {
      get { return TestTypeSignature; }
    }

    public override TestType TestType
    {
      get { return TestType.Ust; }
    }

    public override Guid DataExchangeEntitySignature
    {
      get { return TestTypeSignature; }
    }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstMode, DataExchangeDataType = DataExchangeDataType.Int32)]
    public virtual Int32? UstMode { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstVoiceHearingLevel, DataExchangeDataType = DataExchangeDataType.UInt8)]
    public virtual Int32? VoiceHearingLevel { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstWordUnderstandingLevel, DataExchangeDataType = DataExchangeDataType.UInt8)]
    public virtual Int32? WordUnderstandingLevel { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstFixedLevelModeNrTestedLevels, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual Int32? FixedLevelModeNrTestedLevels { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstFixedLevelModeSpeechLevel, DataExchangeDataType = DataExchangeDataType.Int32Array)]
    public virtual Int32[] FixedLevelModeSpeechLevelList { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstFixedLevelModeNoiseLevelList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
    public virtual Int32[] FixedLevelModeNoiseLevelList { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstFixedLevelModeNrCorrectItems, DataExchangeDataType = DataExchangeDataType.Int16Array)]
    public virtual Int32[] FixedLevelModeNrCorrectItemsList { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstFixedLevelModeNrTotalItems, DataExchangeDataType = DataExchangeDataType.Int16Array)]
    public virtual Int32[] FixedLevelModeNrTotalItemsList { get; set; }

    /// <summary>
    /// This property is a plain double, not virtual and not nullable, so an unset threshold reads
    /// as 0 rather than null.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstFixedLevelModeThreshold, DataExchangeDataType = DataExchangeDataType.Double)]
    public double FixedLevelModeThreshold { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstSpeechCalType, DataExchangeDataType = DataExchangeDataType.Int32)]
    public virtual Int32? SpeechCalType { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstModulVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
    public virtual Int32? ModulVersion { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstMaskingMode, DataExchangeDataType = DataExchangeDataType.Int32)]
    public virtual MaskingModeEnum? MaskingMode { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstTestType, DataExchangeDataType = DataExchangeDataType.String)]
    public virtual Int32? UstTestType { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstTestCategory, DataExchangeDataType = DataExchangeDataType.Int32)]
    public virtual SpeechTestCategories? TestCategory { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumbers.UstSymbols, DataExchangeDataType = DataExchangeDataType.Int16Array)]
    public virtual byte[] UstSymbols { get; set; }


    /// <summary>
    /// The arrays are read by shared index, and the speech level list sets the count. The correct
    /// and total lists need at least as many entries, and none of the three may be null, or the
    /// getter throws.
    /// </summary>
    public string[] PercentageOfCorrectItem
    {
      get
      {
        var result = new List<string>();
        for (int i = 0; i < FixedLevelModeSpeechLevelList.Length; i++)
        {
          
          // NaN stays when the total for a level is zero or negative, so such a level yields the
          // current culture's NaN text.
          var percent = float.NaN;
          if (FixedLevelModeNrTotalItemsList[i] > 0)
          {
            // Integer division runs before the float assignment, so the result is truncated. For
            // example, 7 correct of 9 total gives 700 / 9 = 77, not 77.78.
            percent = (100 * FixedLevelModeNrCorrectItemsList[i]) / FixedLevelModeNrTotalItemsList[i];
          }

          // ToString uses the current culture, so the text can differ between machines.
          result.Add(percent.ToString());
        }
        
        return result.ToArray();
      }
    }
  }
}
