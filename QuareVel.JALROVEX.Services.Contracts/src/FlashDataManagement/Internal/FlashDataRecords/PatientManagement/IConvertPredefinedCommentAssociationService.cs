/*
 * Contract that converts predefined comment associations into their flash records and back; the
 * element type of the argument decides which Convert overload is bound.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.CommentManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

public interface IConvertPredefinedCommentAssociationService
{
    IEnumerable<PredefinedCommentAssociationFlashRecord> Convert(IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociationList);
    IEnumerable<PredefinedCommentAssociation> Convert(IEnumerable<PredefinedCommentAssociationFlashRecord> devicePredefinedCommentAssociationList);
}
