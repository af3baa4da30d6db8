/*
 * Contract that adds a PatientRiskIndicator, synchronously or asynchronously, returning a bool and
 * a nullable Guid.
 */
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface ISavePatientRiskIndicatorService
{
    (bool, Guid?) AddPatientRiskIndicator(PatientRiskIndicator patientRiskIndicator);

    Task<(bool, Guid?)> AddPatientRiskIndicatorAsync(PatientRiskIndicator patientRiskIndicator, CancellationToken cancellationToken);
}
