/*
 * Merges predefined comments from an import into the stored ones and returns the IDs of every
 * comment known afterwards, whether stored or newly added. Stored comments are loaded once into a
 * map by ID, each with a copy of its translations. Each imported entry is then matched against
 * that map, its resource texts are merged per culture, and the comment is added, updated or left
 * alone. Entries that fail to parse, fail to save or throw are reported as skipped through the
 * messaging service, and processing goes on with the next entry.
 */
using System;
using System.Collections.Generic;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.CommentManagement.Model;
using QuareVel.DataExchange.XML;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Contracts.Services;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// Handles import of predefined comments from XML resource. As with risks, a stored comment
    /// keeps its fields and only its texts are merged from the import.
    /// </summary>
    internal class XmlImportCommentsService : IXmlImportCommentsService
    {
        private readonly ILogger _logger;
        private readonly ILoadPredefinedCommentListService _loadPredefinedCommentListService;
        private readonly ISavePredefinedCommentService _savePredefinedCommentService;

        public XmlImportCommentsService(ILogFactoryService logFactoryService,
            ILoadPredefinedCommentListService loadPredefinedCommentListService,
            ISavePredefinedCommentService savePredefinedCommentService)
        {
            // The parameter is checked before use because the logger is created from it below.
            logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _loadPredefinedCommentListService = loadPredefinedCommentListService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentListService));
            _savePredefinedCommentService = savePredefinedCommentService ?? throw new ArgumentNullException(nameof(savePredefinedCommentService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public HashSet<Guid> Import(PredefinedCommentType[] importComments, IMessagingService<XmlDataExchangeMessageCategory> messagingService)
        {
            // Comments already stored, keyed by ID, each with its texts keyed by culture.
            var currentComments = new Dictionary<Guid, (PredefinedComment Comment, Dictionary<string, string> Texts)>();
            foreach (var dtoComment in _loadPredefinedCommentListService.Load(false))
            {
                // Loaded entries that carry no comment object are ignored.
                if (dtoComment.PredefinedComment is not { } comment)
                {
                    continue;
                }

                // Translations are copied into a fresh dictionary, and a null set becomes empty,
                // so the merge below always has a dictionary to write into. A repeated ID keeps
                // the last loaded entry.
                currentComments[comment.Id] = (comment, new Dictionary<string, string>(dtoComment.Translations ?? new Dictionary<string, string>()));
            }

            foreach (var importComment in importComments)
            {
                // Stays true unless the entry is saved or found unchanged. The finally block
                // reports every entry still marked as skipped, including ones left by continue or
                // by an exception.
                var skipped = true;
                var id = importComment.Id;
                try
                {
                    // An ID that is not a GUID ends the entry here. The finally block still
                    // reports it as skipped, but no error is logged.
                    if (!Guid.TryParse(id, out var commentId))
                    {
                        continue;
                    }

                    // When the ID is not stored, current is the default tuple with both parts
                    // null, which selects the new-comment path below.
                    currentComments.TryGetValue(commentId, out var current);
                    // A stored comment is reused as it is, so only a new comment takes its
                    // language, dates and active flag from the import. IsActive defaults to true
                    // when the import leaves it unspecified.
                    var comment = current.Comment ?? new PredefinedComment
                    {
                        Id = commentId,
                        CommentLanguageId = importComment.CommentLanguageId,
                        IsActive = importComment.IsActiveSpecified ? importComment.IsActive : true,
                        Created = importComment.Created,
                        Modified = importComment.Modified
                    };
                    var texts = current.Texts ?? new Dictionary<string, string>();

                    var textsChanged = false;
                    // A missing resource list counts as empty. Example: stored texts {en: "Yes"}
                    // and imported en "Yes", de "Ja" leave en as it is, add de and set
                    // textsChanged.
                    foreach (var resource in importComment.Resource ?? Array.Empty<Resource>())
                    {
                        // A resource without culture or text leaves the stored text untouched.
                        if (string.IsNullOrEmpty(resource?.Culture) || string.IsNullOrEmpty(resource.ResourceText))
                        {
                            continue;
                        }

                        // A text is written only when its culture is new or its wording differs,
                        // so an import that repeats the stored texts leaves textsChanged false.
                        if (!texts.TryGetValue(resource.Culture, out var text) || text != resource.ResourceText)
                        {
                            texts[resource.Culture] = resource.ResourceText;
                            textsChanged = true;
                        }
                    }

                    // A comment not in the map is New even when it has no texts. A stored one is
                    // Changed only when a text was added or replaced; otherwise it is Unchanged,
                    // which saves nothing but still counts as success.
                    var changeState = current.Comment is null ? ChangeState.New : textsChanged ? ChangeState.Changed : ChangeState.Unchanged;
                    var success = true;
                    switch (changeState)
                    {
                        case ChangeState.Changed:
                            // Item1 of the returned tuple is taken as the success flag.
                            success = _savePredefinedCommentService.UpdatePredefinedComment(comment, texts).Item1;
                            break;
                        case ChangeState.New:
                            success = _savePredefinedCommentService.AddPredefinedComment(comment, texts).Item1;
                            if (success)
                            {
                                // Recording the new comment lets a later entry with the same ID in
                                // this import be merged into it instead of being added twice, and
                                // puts the ID into the returned set.
                                currentComments[commentId] = (comment, texts);
                            }
                            break;
                    }

                    skipped = !success;
                }
                catch (Exception e)
                {
                    // An exception is logged and reported as an error message, and the finally
                    // block then adds the skipped report as well.
                    _logger.Error(e, $"Failure while importing predefined comment {id}.");
                    messagingService.Add(XmlDataExchangeMessageCategory.Error, e.Message);
                }
                finally
                {
                    if (skipped)
                    {
                        _logger.Warning($"Skipped import of predefined comment {id}");
                        // When the resource text is missing, the format "{0}" reports just the ID.
                        messagingService.Add(XmlDataExchangeMessageCategory.ImportCommentSkipped,
                            string.Format(XmlResources.Xml_SkippedComment ?? "{0}", id));
                    }
                }
            }

            // The result holds stored comments and those added here; a new comment whose save
            // failed is not in it.
            return new HashSet<Guid>(currentComments.Keys);
        }
    }
}
