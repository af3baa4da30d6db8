using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services;

/// <summary>
/// Service to save or create patient as well as screening information
/// </summary>
/// <remarks>
/// This service is used at the moment for cases where the Patient + Patient signature + screening information belongs together
/// </remarks>
public interface IAddPatientWithScreeningInformationService
{
    /// <summary>
    /// Adds the patient and the screening information in one call because they belong together.
    /// </summary>
    DtoBusinessEntity Add(DtoPatientInformation dtoPatientInformation, PatientManagement.Model.PatientScreeningInformation patientScreeningInformation);
    Task<DtoBusinessEntity> AddAsync(DtoPatientInformation dtoPatientInformation, PatientManagement.Model.PatientScreeningInformation patientScreeningInformation, CancellationToken cancellationToken);
}
