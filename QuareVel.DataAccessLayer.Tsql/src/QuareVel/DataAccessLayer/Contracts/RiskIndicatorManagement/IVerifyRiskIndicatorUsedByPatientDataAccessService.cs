using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement
{
    /// <summary>
    /// Checks whether any patient uses a risk indicator.
    /// </summary>
    public interface IVerifyRiskIndicatorUsedByPatientDataAccessService
    {
        bool IsRiskIndicatorUsedByAnyPatient(Guid riskIndicatorId);
        Task<bool> IsRiskIndicatorUsedByAnyPatientAsync(Guid riskIndicatorId, CancellationToken cancellationToken);
    }
}
