/*
 * Links a record to one predefined comment by its Guid, stored as instrument record 0x7600. The
 * debugger view shows PrimaryRecordId, which this class does not declare.
 */
using System;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
  // PredefinedCommentAssociation
  [DebuggerDisplay("PredefinedComment-Assoc. {PrimaryRecordId}")]
  [DataExchangeRecord(Identifier = (ushort)0x7600)]
  internal class DevicePredefinedCommentAssociation : FlashDataRecord
  {
    /// <summary>
    /// This Guid is non-nullable, so it always holds a value.
    /// </summary>
    [DataExchangeColumn(
        Identifier          = UniqueFieldNumbers.PredefinedCommentId,
        DataExchangeDataType= DataExchangeDataType.Guid)]
    public Guid PredefinedCommentId
    {
      get;
      set;
    }
  }
}
