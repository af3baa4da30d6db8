/*
 * Maps the executed database command parser interface to its implementation in the container,
 * registering it with a lifetime-scope lifetime.
 */
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.AuditTrail.DataAccessLayer.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.AuditTrail.DataAccessLayer;

public static class DependencyRegistrationAuditTrailDataAccessLayer
{
    /// <summary>
    /// Must run during container setup, before anything resolves the parser interface.
    /// </summary>
    public static void RegisterServices(
        ITypeRegistrationService typeRegistrationService
    )
    {
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IProvideAuditTrailExecutedDbCommandParserService, AuditTrailAuditTrailExecutedDbCommandParserService>();
    }
}
