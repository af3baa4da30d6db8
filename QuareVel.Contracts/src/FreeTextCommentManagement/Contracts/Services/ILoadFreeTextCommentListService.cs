/*
 * Declares loading FreeTextComment entities wrapped in DtoBusinessResultEntities, either without a
 * filter or restricted to a given sequence of reference ids.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto;

namespace QuareVel.FreeTextCommentManagement.Contracts.Services;

public interface ILoadFreeTextCommentListService
{
    DtoBusinessResultEntities<FreeTextComment> Load();
    /// <summary>
    /// Each task form mirrors its blocking pair and adds only a CancellationToken.
    /// </summary>
    Task<DtoBusinessResultEntities<FreeTextComment>> LoadAsync(CancellationToken cancellationToken);

    DtoBusinessResultEntities<FreeTextComment> LoadByReferenceIds(IEnumerable<Guid> referenceIds);
    Task<DtoBusinessResultEntities<FreeTextComment>> LoadByReferenceIdsAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken);
}
