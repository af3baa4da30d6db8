/*
 * Holds one comment's fields for display, with DisplayName attributes giving each property its
 * shown label, while UiCommentDataType marks the comment as free text, predefined, or patient
 * status.
 */
using System;
using System.ComponentModel;

namespace QuareVel.TestViewer.Dto.CommentManagement;

public enum UiCommentDataType
{
    FreeText = 0,
    Predefined = 1,
    PatientStatus = 2,
}

public class UiCommentData
{
    [DisplayName("ID")]
    public Guid? Id { get; set; }

    [DisplayName("Comment Type")]
    public UiCommentDataType Type { get; set; }

    [DisplayName("Comment")]
    public string? Comment { get; set; }

    [DisplayName("Comment Date")]
    public string? Date { get; set; }

    /// <summary>
    /// Carries the date as a DateTime beside the string Date, and has no DisplayName label.
    /// </summary>
    public DateTime? DateTime { get; set; }

    [DisplayName("Examiner")]
    public string? UserName { get; set; }

    [DisplayName("Examiner ID")]
    public Guid? UserId { get; set; }

    [DisplayName("Photo Data")]
    public byte[]? PhotoRawData {
        get; set;
    }
}
