/*
 * Evaluates screening information across patients within an optional date-of-birth window and
 * applies a MissingDoBRuleType to patients with no birth date, reporting through a
 * DtoBusinessEntity.
 */
using QuareVel.Dto;
using QuareVel.Statistics;

namespace QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation
{
    public interface IEvaluateAllPatientScreeningInformationService
    {
        DtoBusinessEntity Evaluate(
            DateTime? dobStartDate,
            DateTime? dobEndDate,
            MissingDoBRuleType missingDoBRule);

        Task<DtoBusinessEntity> EvaluateAsync(
            DateTime? dobStartDate,
            DateTime? dobEndDate,
            MissingDoBRuleType missingDoBRule,
            CancellationToken cancellationToken);
    }
}
