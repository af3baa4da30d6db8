/*
 * Wraps either a test comment or a test tag in one object, with Type recording which is held; each
 * implicit conversion sets Type together with the matching member, and Id reads from whichever
 * member Type selects.
 */
using QuareVel.ANNA.Modules.Patient.Models;

namespace QuareVel.ANNA.Modules.Patient.Models
{
    public class AdditionalTestData
    {
        public AdditionalTestDataType Type { get; set; }

        public PatientTestCommentListItemModel TestComment { get; set; }

        public PatientTestTagListItemModel TestTag { get; set; }

        /// <summary>
        /// The id of the comment or tag that Type selects.
        /// </summary>
        public Guid? Id => Type == AdditionalTestDataType.TestComment ? TestComment?.Id : TestTag?.Id;

        /// <summary>
        /// The member not set stays null, so Id here comes only from TestComment.
        /// </summary>
        public static implicit operator AdditionalTestData(PatientTestCommentListItemModel testComment) =>
            new() { Type = AdditionalTestDataType.TestComment, TestComment = testComment };

        public static implicit operator AdditionalTestData(PatientTestTagListItemModel testTag) =>
            new() { Type = AdditionalTestDataType.TestTag, TestTag = testTag };
    }
}
