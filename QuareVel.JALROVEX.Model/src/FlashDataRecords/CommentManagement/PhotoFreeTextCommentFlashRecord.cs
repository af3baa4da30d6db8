/*
 * Extends a free-text comment with raw photo bytes, which carry no column attribute.
 */
namespace QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement
{
    public class PhotoFreeTextCommentFlashRecord : FreeTextCommentFlashRecord
    {
        public byte[] PhotoRawData { get; set; }
    }
}
