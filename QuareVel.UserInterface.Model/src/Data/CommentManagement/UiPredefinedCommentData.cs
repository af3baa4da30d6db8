/*
 * Holds one predefined comment entry: a nullable ID and its text, each labelled through
 * DisplayName for display.
 */
using System;
using System.ComponentModel;
 

namespace QuareVel.UserInterface.Model.Data.CommentManagement
{
    public class UiPredefinedCommentData
    {
        [DisplayName("ID")]
        public Guid? Id { get; set; }

        [DisplayName("Comment")]
        public string Comment { get; set; }
    }
}
