using QuareVel.CommentManagement.Model;

namespace QuareVel.Dto.PredefinedCommentManagement
{
    /// <summary>
    /// Data transfer object defintion for predefined comment and their translations.
    /// </summary>
    public class DtoPredefinedCommentTranslations
    {
        /// <summary>
        /// The predefined comment.
        /// </summary>
        public PredefinedComment PredefinedComment { get; set; }

        /// <summary>
        /// The translations of the predefined comment.
        /// Key - Language code
        /// Value - Transaltion.
        /// </summary>
        public IDictionary<string, string> Translations { get; set; }
    }
}
