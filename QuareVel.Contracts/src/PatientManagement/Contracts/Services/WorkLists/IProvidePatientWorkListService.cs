/*
 * Returns the patient work list as DtoDevicePatient entries inside DtoBusinessResultEntities, sync
 * or async with cancellation.
 */
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.PatientManagement.Contracts.Services.WorkLists;

public interface IProvidePatientWorkListService
{
    DtoBusinessResultEntities<DtoDevicePatient> Get();

    Task<DtoBusinessResultEntities<DtoDevicePatient>> GetAsync(
        CancellationToken cancellationToken);
}
