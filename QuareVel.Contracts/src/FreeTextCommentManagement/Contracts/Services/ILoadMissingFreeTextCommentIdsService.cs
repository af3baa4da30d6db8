/*
 * Declares a lookup that takes a sequence of free text comment ids and returns Guid values in a
 * DtoBusinessResultValues, in blocking and cancellable task forms.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto;

namespace QuareVel.FreeTextCommentManagement.Contracts.Services;

public interface ILoadMissingFreeTextCommentIdsService
{
    DtoBusinessResultValues<Guid> GetMissingFreeTextIds(IEnumerable<Guid> freeTextCommentIds);
    Task<DtoBusinessResultValues<Guid>> GetMissingFreeTextIdsAsync(IEnumerable<Guid> freeTextCommentIds, CancellationToken cancellationToken);
}
