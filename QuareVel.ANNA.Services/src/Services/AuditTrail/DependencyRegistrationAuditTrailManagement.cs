using QuareVel.ANNA.Services.Contracts.AuditTrail;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.ANNA.Services.Services.AuditTrail
{
    /// <summary>
    /// This class defines the dependency registration for the <see cref="IAuditTrailManagement"/>.
    /// </summary>
    internal static class DependencyRegistrationAuditTrailManagement
    {
        /// <summary>
        /// This method should be called before any operations of the <see cref="IAuditTrailManagement" /> are called.
        /// </summary>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Registration cannot proceed without a registration service, so a null argument fails
            // fast here.
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            // The service is registered per lifetime scope, so each scope gets its own data load
            // service instance; TryRegister is used so an existing registration for the interface
            // is not replaced.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadAuditTrailDataService, AuditTrailDataLoadService>();
        }
    }
}
