/*
 * Declares adding a DtoPatientInformation, blocking or as a cancellable task, with the outcome
 * reported as a DtoBusinessEntity.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;

public interface IAddDtoPatientInformationService
{
    DtoBusinessEntity Add(DtoPatientInformation dtoPatientInformation);
    Task<DtoBusinessEntity> AddAsync(DtoPatientInformation dtoPatientInformation, CancellationToken cancellationToken);
}
