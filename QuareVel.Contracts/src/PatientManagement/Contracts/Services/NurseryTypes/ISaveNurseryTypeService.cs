/*
 * Add and update contracts for NurseryType, each offered sync and async and each returning a
 * DtoBusinessEntity.
 */
using QuareVel.Dto;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.NurseryTypes
{
    public interface ISaveNurseryTypeService
    {
        DtoBusinessEntity Add(NurseryType nurseryType);

        /// <summary>
        /// The async add keeps the name Add and is told apart only by the extra CancellationToken,
        /// unlike UpdateAsync.
        /// </summary>
        Task<DtoBusinessEntity> Add(
            NurseryType nurseryType,
            CancellationToken cancellationToken);

        DtoBusinessEntity Update(NurseryType nurseryType);

        Task<DtoBusinessEntity> UpdateAsync(
            NurseryType nurseryType,
            CancellationToken cancellationToken);
    }
}
