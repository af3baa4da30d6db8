/*
 * Tries to update a target PatientScreeningInformation from an alien one and wraps the bool
 * outcome in a DtoBusinessResultEntity.
 */
using QuareVel.Dto;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.WorkLists;

public interface IEvaluateWorkListService
{
    DtoBusinessResultEntity<bool> TryUpdate(
        PatientManagement.Model.PatientScreeningInformation target,
        PatientManagement.Model.PatientScreeningInformation alien);
}
