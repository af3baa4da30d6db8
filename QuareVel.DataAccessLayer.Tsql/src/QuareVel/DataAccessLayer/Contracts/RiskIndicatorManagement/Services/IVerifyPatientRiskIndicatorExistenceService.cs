using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Returns those of the given patient risk indicators that are stored.
    /// </summary>
    public interface IVerifyPatientRiskIndicatorExistenceService
    {
        IEnumerable<PatientRiskIndicator> VerifyExistence(IEnumerable<PatientRiskIndicator> patientRiskIndicators);
        Task<IEnumerable<PatientRiskIndicator>> VerifyExistenceAsync(IEnumerable<PatientRiskIndicator> patientRiskIndicators, CancellationToken cancellationToken);
    }
}
