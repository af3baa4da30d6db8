/*
 * Contract that maps audit trail configuration settings to the exclusion lists for operations,
 * entities and name prefixes used when commands run.
 */
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Model;

namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Services
{
    public interface IProvideAuditTrailDbCommandExecutionParametersService
    {
        AuditTrailDbCommandExecutionParameters Get(AuditTrailConfigurationSettings settings);
    }
}
