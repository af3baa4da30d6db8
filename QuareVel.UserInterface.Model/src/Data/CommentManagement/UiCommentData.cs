/*
 * Holds one comment record for display, with each DisplayName attribute giving the label shown for
 * its property. Id, Date and UserId are nullable, so a record can exist with these values unset.
 */
using System;
using System.ComponentModel;
 

namespace QuareVel.UserInterface.Model.Data.CommentManagement
{
    public class UiCommentData
    {
        [DisplayName("ID")]
        public Guid? Id { get; set; }

        [DisplayName("Comment Type")]
        public UiCommentDataType Type { get; set; }

        [DisplayName("Comment")]
        public string Comment { get; set; }

        [DisplayName("Comment Date")]
        public DateTime? Date { get; set; }

        [DisplayName("Examiner")]
        public string UserName { get; set; }

        [DisplayName("Examiner ID")]
        public Guid? UserId { get; set; }
    }
}
