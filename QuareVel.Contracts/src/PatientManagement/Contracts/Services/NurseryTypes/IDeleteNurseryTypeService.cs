/*
 * Deletes a nursery type by Guid, in sync and cancellable async forms that both return a
 * DtoBusinessEntity.
 */
using QuareVel.Dto;

namespace QuareVel.PatientManagement.Contracts.Services.NurseryTypes
{
    public interface IDeleteNurseryTypeService
    {
        DtoBusinessEntity Delete(Guid nurseryTypeId);

        Task<DtoBusinessEntity> DeleteAsync(
            Guid nurseryTypeId,
            CancellationToken cancellationToken);
    }
}
