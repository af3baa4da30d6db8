/*
 * Loads predefined comment translations either as a list, optionally limited to active comments,
 * or for specific ids, each with a cancellable async form.
 */
using QuareVel.Dto;
using QuareVel.Dto.PredefinedCommentManagement;

namespace QuareVel.PredefinedCommentManagement.Contracts.Services;

public interface ILoadPredefinedCommentListService
{
    IEnumerable<DtoPredefinedCommentTranslations> Load(bool loadActiveCommentsOnly);
        
    Task<IEnumerable<DtoPredefinedCommentTranslations>> LoadAsync(
        bool loadActiveCommentsOnly,
        CancellationToken cancellationToken);

    /// <summary>
    /// The id lookup returns a DtoBusinessResultEntities wrapper, while the flag-based Load returns
    /// a bare enumerable.
    /// </summary>
    DtoBusinessResultEntities<DtoPredefinedCommentTranslations> LoadByIds(
        IEnumerable<Guid> predefinedCommentIds);
        
    Task<DtoBusinessResultEntities<DtoPredefinedCommentTranslations>> LoadByIdsAsync(
        IEnumerable<Guid> predefinedCommentIds,
        CancellationToken cancellationToken);
}
