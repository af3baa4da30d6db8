/*
 * Factory contract whose Create call returns a service that turns configuration settings into
 * command execution parameters.
 */
using QuareVel.AuditTrail.Contracts.Model.Settings;

namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Services
{
    public interface IProvideAuditTrailDbCommandExecutionParametersFactoryService
    {
        IProvideAuditTrailDbCommandExecutionParametersService Create();
    }
}
