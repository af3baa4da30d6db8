/*
 * Maps free-text comments to flash records and back. Each public overload rejects a null list,
 * then hands every element to the private single-item overload of the matching type and collects
 * the results in a new list. Null comments are skipped on the way out, but a null flash record
 * reaches the private overload and throws ArgumentNullException.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.CommentManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

internal class FreeTextCommentConverterService : IConvertFreeTextCommentService
{
    public IEnumerable<FreeTextCommentFlashRecord> Convert(IEnumerable<FreeTextComment> freeTextCommentList)
    {
        // The null check runs before anything is enumerated, so a null list never produces a
        // partial result.
        if (freeTextCommentList == null)
        {
            throw new ArgumentNullException(nameof(freeTextCommentList));
        }

        var deviceFreeTextCommentList = new List<FreeTextCommentFlashRecord>();

        // Reuses the input when it is already an array; any other sequence is copied once into a
        // new array.
        var freeTextComments = freeTextCommentList as FreeTextComment[] ?? freeTextCommentList.ToArray();

        foreach (var freeTextComment in freeTextComments)
        {
            // Null entries are dropped, so the result can be shorter than the input.
            if (freeTextComment is not null)
            {
                var deviceFreeTextComment = Convert(freeTextComment);
                deviceFreeTextCommentList.Add(deviceFreeTextComment);
            }
        }

        return deviceFreeTextCommentList;
    }

    public IEnumerable<FreeTextComment> Convert(IEnumerable<FreeTextCommentFlashRecord> deviceFreeTextCommentList)
    {
        if (deviceFreeTextCommentList == null)
        {
            throw new ArgumentNullException(nameof(deviceFreeTextCommentList));
        }

        var freeTextCommentList = new List<FreeTextComment>();

        foreach (var deviceFreeTextComment in deviceFreeTextCommentList)
        {
            var freeTextComment = Convert(deviceFreeTextComment);
            freeTextCommentList.Add(freeTextComment);
        }

        return freeTextCommentList;
    }

    private FreeTextCommentFlashRecord Convert(FreeTextComment freeTextComment)
    {
        if (freeTextComment == null)
        {
            throw new ArgumentNullException(nameof(freeTextComment));
        }

        var dstFreeTextComment = new FreeTextCommentFlashRecord
        {
            PrimaryRecordId = freeTextComment.Id,
            ReferenceId = freeTextComment.ReferenceId,
            Text = freeTextComment.Text,
            UserId = freeTextComment.UserAccountId
        };

        // A null CreationDate falls back to the Created value.
        dstFreeTextComment.CreationDate = freeTextComment.CreationDate ?? freeTextComment.Created;
        dstFreeTextComment.HasPhoto = (short)(freeTextComment.HasPhoto ? 1 : 0);

        return dstFreeTextComment;
    }

    private FreeTextComment Convert(FreeTextCommentFlashRecord freeTextCommentFlashRecord)
    {
        if (freeTextCommentFlashRecord == null)
        {
            throw new ArgumentNullException(nameof(freeTextCommentFlashRecord));
        }

        var freeTextComment = new FreeTextComment();

        // When the record has no id, Id keeps whatever the new FreeTextComment starts with; the
        // same holds for ReferenceId below.
        if (freeTextCommentFlashRecord.PrimaryRecordId.HasValue)
        {
            freeTextComment.Id = freeTextCommentFlashRecord.PrimaryRecordId.Value;
        }

        if (freeTextCommentFlashRecord.ReferenceId.HasValue)
        {
            freeTextComment.ReferenceId = freeTextCommentFlashRecord.ReferenceId.Value;
        }

        freeTextComment.Text = freeTextCommentFlashRecord.Text;
        // Created is not filled in this direction; only CreationDate is copied back.
        freeTextComment.CreationDate = freeTextCommentFlashRecord.CreationDate;
        freeTextComment.UserAccountId = freeTextCommentFlashRecord.UserId;
        // Only a stored 1 reads as true; 0 or any other value, such as 2, gives false.
        freeTextComment.HasPhoto = freeTextCommentFlashRecord.HasPhoto == 1;

        return freeTextComment;
    }
}
