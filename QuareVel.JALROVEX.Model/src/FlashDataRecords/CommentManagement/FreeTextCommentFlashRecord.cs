/*
 * Maps a free-text comment onto a flash data record with identifier 29952 in the
 * PathFlashDataRecord system. The comment text goes in a String column and the photo flag in an
 * Int16 column. Every other record field is inherited from FlashDataRecord.
 */
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using System;
using System.Diagnostics;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = (ushort)29952)]
    [DebuggerDisplay("FreeTextComment {PrimaryRecordId} {Text}")]
    public class FreeTextCommentFlashRecord : FlashDataRecord
    {
        [DataExchangeColumn(Identifier = UniqueFieldNumber.CommentText, DataExchangeDataType = DataExchangeDataType.String)]
        public string Text { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.FreeTextCommentHasPhoto, DataExchangeDataType = DataExchangeDataType.Int16)]
        public Int16 HasPhoto { get; set; }
    }
}
