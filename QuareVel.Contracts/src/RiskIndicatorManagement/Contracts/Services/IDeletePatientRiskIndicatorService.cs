/*
 * Contract for removing patient risk indicators, either one indicator for one patient or by
 * patient id alone. Each form has a cancellable async twin, and all of them return a bool and a
 * nullable Guid.
 */
namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface IDeletePatientRiskIndicatorService
{
    (bool, Guid?) DeletePatientRiskIndicator(Guid riskIndicatorId, Guid patientId);

    Task<(bool, Guid?)> DeletePatientRiskIndicatorAsync(Guid riskIndicatorId, Guid patientId, CancellationToken cancellationToken);

    (bool, Guid?) DeletePatientRiskIndicatorByPatientId(Guid patientId);

    Task<(bool, Guid?)> DeletePatientRiskIndicatorByPatientIdAsync(Guid patientId, CancellationToken cancellationToken);
}
