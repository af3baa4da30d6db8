using System.Collections.Generic;

using QuareVel.PatientManagement.Model;

namespace QuareVel.CommentManagement.Model
{
    /// <summary>
    ///     Extends <see cref="PredefinedComment" />.
    /// </summary>
    public class ExtendedPredefinedComment : PredefinedComment
    {
        /// <summary>
        ///     Gets or sets a Dictionary with the translations for the current locale.
        /// </summary>
        public Dictionary<string, string> TranslationDictionary { get; set; }
    }
}
