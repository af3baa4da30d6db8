/*
 * Registers a predefined-comment record under identifier 29696 with no columns of its own; all its
 * content is inherited from FlashRecordBaseWithLocalization.
 */
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = (ushort)29696)]
    public class PredefinedCommentFlashRecord : FlashRecordBaseWithLocalization
    {
    }
}
