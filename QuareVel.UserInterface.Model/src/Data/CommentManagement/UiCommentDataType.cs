/*
 * Lists the three kinds of comment that UiCommentData.Type can hold.
 */
namespace QuareVel.UserInterface.Model.Data.CommentManagement
{
    public enum UiCommentDataType
    {
        FreeText,
        Predefined,
        PatientStatus
    }
}
