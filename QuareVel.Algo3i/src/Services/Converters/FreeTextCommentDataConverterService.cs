/*
 * Builds a free-text comment from a downloaded patient record, or returns null when the record has
 * no patient id or no comment text.
 */
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.CommentManagement.Model;
using System;

namespace QuareVel.Algo3i.Services.Converters;

internal class FreeTextCommentDataConverterService : IAlgo3IConvertDataService<FreeTextComment>
{
    public FreeTextComment Get(PatientStruct patientStruct)
    {
        // The patient id becomes both the owner and the reference below, so an empty id yields no
        // comment.
        if (patientStruct.PatientId == Guid.Empty)
        {
            return null;
        }

        // Text made only of whitespace also counts as no comment.
        if (patientStruct.Comments == null || String.IsNullOrWhiteSpace(patientStruct.Comments))
        {
            return null;
        }

        var comment = new FreeTextComment
        {
            Id = patientStruct.CommentId,
            Text = patientStruct.Comments,
            PatientId = patientStruct.PatientId,
            ReferenceId = patientStruct.PatientId,
            CreationDate = patientStruct.DateAndTimeOfScreen,
        };

        return comment;
    }
}
