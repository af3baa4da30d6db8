/*
 * Describes one flash data record type whose single Guid column ties the record's PrimaryRecordId
 * to a predefined comment.
 */
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using System;
using System.Diagnostics;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement
{
    /// <summary>
    /// Record type 30208; links a record id to a predefined comment through PredefinedCommentId.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = (ushort)30208)]
    [DebuggerDisplay("PredefinedComment-Assoc. {PrimaryRecordId}")]
    public class PredefinedCommentAssociationFlashRecord : FlashDataRecord
    {
        /// <summary>
        /// Non-nullable, so a record created without setting this carries Guid.Empty rather than
        /// having no value.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.PredefinedCommentId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid PredefinedCommentId { get; set; }
    }
}
