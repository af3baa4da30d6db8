/*
 * Declares saving a DtoPatientInformation, blocking or as a cancellable task, with the outcome
 * reported as a DtoBusinessEntity.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;

public interface ISaveDtoPatientInformationService
{
    DtoBusinessEntity Save(DtoPatientInformation dtoPatientInformation);
    Task<DtoBusinessEntity> SaveAsync(DtoPatientInformation dtoPatientInformation, CancellationToken cancellationToken);
}
