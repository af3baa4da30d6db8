using System;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
  // ClientDetailData2
  [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, (ushort)0xD100)]
  internal class DevicePatientStatusInformation : FlashDataRecord
  {
    /// <summary>
    /// Unlike the patient record, these columns do not set DataExchangeSystem; only the record
    /// attribute names the system.
    /// </summary>
    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.FacilityId,     // 0x800F Flash status record - facility ID
        DataExchangeDataType= DataExchangeDataType.Guid)]
    public Guid? FacilityId
    {
      get;
      set;
    }

    /// <summary>
    /// Role is kept both as a number and as text (RoleText) so either form can be read.
    /// </summary>
    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.TrackingRole,       // 0xD106 Flash status record - role
        DataExchangeDataType= DataExchangeDataType.Int32)]
    public Int32? Role
    {
      get;
      set;
    }

    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.TrackingRoleText, // 0xD109 Flash status record - role as string
        DataExchangeDataType= DataExchangeDataType.String)]
    public String RoleText
    {
      get;
      set;
    }

    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.TrackingAttendance,     // 0xD101 Flash status record - attendance
        DataExchangeDataType= DataExchangeDataType.Int32)]
    public Int32? Attendance
    {
      get;
      set;
    }

    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.TrackingReassessment,   // 0xD102 Flash status record - re-assessment
        DataExchangeDataType= DataExchangeDataType.Int32)]
    public Int32? Reassessment
    {
      get;
      set;
    }

    /// <summary>
    /// Declared with the Byte data type while the property is an Int32 array, so each element must
    /// fit in one byte on the wire.
    /// </summary>
    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.TrackingResultBothEars,     // 0xD103 Flash status record - result
        DataExchangeDataType= DataExchangeDataType.Int32Array)]
    public Int32[] Result
    {
      get;
      set;
    }

    /// <summary>
    /// Each ear has its own ICD code field; left is 0xD104 and right is 0xD108, so the codes are
    /// not adjacent.
    /// </summary>
    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.TrackingLeftEarIcdCode, // 0xD104 Flash status record - ICD code left ear
        DataExchangeDataType= DataExchangeDataType.String)]
    public String IcdCodeLeftEar
    {
      get;
      set;
    }


    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.TrackingRightEarIcdCode,// 0xD108 Flash status record - ICD code right ear
        DataExchangeDataType= DataExchangeDataType.String)]
    public String IcdCodeRightEar
    {
      get;
      set;
    }

    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.TrackingComment,    // 0xD107 Flash status record - comment
        DataExchangeDataType= DataExchangeDataType.String)]
    public String Comment
    {
      get;
      set;
    }

    /// <summary>
    /// Opaque blob; its inner layout is not interpreted by this class.
    /// </summary>
    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.TrackingTestReferences, // 0xD105 Flash status record - test references
        DataExchangeDataType= DataExchangeDataType.UInt8Array)]
    public Byte[] TestReferences
    {
      get;
      set;
    }

  }
}
