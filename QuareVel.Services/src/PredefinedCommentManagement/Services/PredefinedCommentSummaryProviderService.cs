using System;
using System.Text;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Extensions.Contracts.Services;

namespace QuareVel.PredefinedCommentManagement.Services
{
    /// <summary>
    /// Provides some information about a predefined comment.
    /// </summary>
    internal class PredefinedCommentSummaryProviderService : IProvidePredefinedCommentSummaryService
    {
        private readonly IProvideStringPrefixFactoryService _stringPrefixFactoryService;


        public PredefinedCommentSummaryProviderService(IProvideStringPrefixFactoryService stringPrefixFactoryService)
        {
            _stringPrefixFactoryService =
                stringPrefixFactoryService ?? throw new ArgumentNullException(nameof(stringPrefixFactoryService));
        }


        /// <summary>
        /// Provides a short info about given predefined comment.
        /// </summary>
        /// <param name="predefinedComment">A predefined comment.</param>
        /// <param name="language">The language used to get translations.</param>
        /// <returns>A string.</returns>
        /// <exception cref="ArgumentNullException">Will be thrown if at least one argument is null.</exception>
        public string Get(DtoPredefinedCommentTranslations predefinedComment, string language)
        {
            ArgumentNullException.ThrowIfNull(predefinedComment);

            StringBuilder stringBuilder = new StringBuilder();

            // A new prefix service is created for every call, so prefixes from one summary do not
            // carry over into another.
            IProvideStringPrefixService stringPrefixService = _stringPrefixFactoryService.Create();

            // The language must match a dictionary key exactly; lookup uses the dictionary's own
            // comparer, so culture casing matters unless that comparer ignores it.
            if (!string.IsNullOrWhiteSpace(language)
                && predefinedComment.Translations is not null
                && predefinedComment.Translations.TryGetValue(language, out var text))
            {
                stringBuilder.Append($"{stringPrefixService.Get()}{FieldLabelResources.CommentField_CommentText}: {text}");
            }
            else
            {
                // Without a usable translation the summary falls back to the internal id, which is
                // empty when PredefinedComment is null rather than throwing.
                stringBuilder.Append($"{stringPrefixService.Get()}{FieldLabelResources.InternalId}: {predefinedComment.PredefinedComment?.Id}");
            }

            return stringBuilder.ToString();
        }
    }
}
