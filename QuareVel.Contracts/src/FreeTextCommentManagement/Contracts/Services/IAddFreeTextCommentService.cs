/*
 * Declares adding a FreeTextComment, blocking or as a cancellable task, with both forms reporting
 * the outcome as a DtoBusinessEntity.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto;

namespace QuareVel.FreeTextCommentManagement.Contracts.Services;

public interface IAddFreeTextCommentService
{
    DtoBusinessEntity Add(FreeTextComment freeTextComment);
    Task<DtoBusinessEntity> AddAsync(FreeTextComment freeTextComment, CancellationToken cancellationToken);
}
