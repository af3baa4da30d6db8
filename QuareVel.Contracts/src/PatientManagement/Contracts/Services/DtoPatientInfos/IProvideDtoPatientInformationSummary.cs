/*
 * Declares turning a DtoPatientInformation into one summary string.
 */
using QuareVel.Dto.PatientManagement;

namespace QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;

public interface IProvideDtoPatientInformationSummary
{
    string GetFullSummary(DtoPatientInformation dtoPatientInformation);
}
