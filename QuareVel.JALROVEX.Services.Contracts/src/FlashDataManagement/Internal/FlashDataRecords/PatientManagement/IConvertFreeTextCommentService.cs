/*
 * Contract that converts between free text comments and their flash records in both directions,
 * using two Convert overloads chosen by element type.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.CommentManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

public interface IConvertFreeTextCommentService
{
    IEnumerable<FreeTextCommentFlashRecord> Convert(IEnumerable<FreeTextComment> freeTextCommentList);
    IEnumerable<FreeTextComment> Convert(IEnumerable<FreeTextCommentFlashRecord> deviceFreeTextCommentList);
}
