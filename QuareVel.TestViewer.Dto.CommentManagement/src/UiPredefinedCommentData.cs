/*
 * Holds a predefined comment's ID and text, labeled for display through DisplayName attributes.
 */
using System;
using System.ComponentModel;

namespace QuareVel.TestViewer.Dto.CommentManagement;

public class UiPredefinedCommentData
{
    [DisplayName("ID")]
    public Guid? Id { get; set; }

    [DisplayName("Comment")]
    public string? Comment { get; set; }
}
