/*
 * Loads screening information for many patient ids at once, sync or async, inside
 * DtoBusinessResultEntities rather than as a bare collection.
 */
using QuareVel.Dto;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;

public interface ILoadPatientScreeningInformationService
{
    DtoBusinessResultEntities<PatientManagement.Model.PatientScreeningInformation> Load(IEnumerable<Guid> patientIds);

    Task<DtoBusinessResultEntities<PatientManagement.Model.PatientScreeningInformation>> LoadAsync(
        IEnumerable<Guid> patientIds,
        CancellationToken cancellationToken);
}
