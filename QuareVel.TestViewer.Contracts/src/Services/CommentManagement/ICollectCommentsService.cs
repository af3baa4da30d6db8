/*
 * Declares how predefined comment associations, free-text comments and patient status information
 * are turned into one sequence of UI comment data for a given culture. The sequence can come back
 * directly from Collect or through a task from CollectAsync, with the same four inputs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using QuareVel.CommentManagement.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.TestViewer.Dto.CommentManagement;

namespace QuareVel.TestViewer.Contracts.Services.CommentManagement;

public interface ICollectCommentsService
{
    IEnumerable<UiCommentData> Collect(string culture, IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations, IEnumerable<FreeTextComment> freeTextComments, IEnumerable<PatientStatusInformation> patientStatusInformation);

    Task<IEnumerable<UiCommentData>> CollectAsync(string culture, IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations,
    IEnumerable<FreeTextComment> freeTextComments, IEnumerable<PatientStatusInformation> patientStatusInformation);

}
