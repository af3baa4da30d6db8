/*
 * Maps the audit trail data access contracts to their T-SQL implementations, each through
 * TryRegisterTypeAsLifetimeScope. The three pairs are the session list loader and adder, the data
 * entry list loader and adder, and the entity field list loader and adder. A null registration
 * service is rejected with ArgumentNullException before any registration is made.
 */
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.AuditTrailManagement
{
    internal static class DependencyRegistrationAuditTrailManagementDataAccessLayer
    {
        public static void RegisterAuditTrailManagementServices(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Registered with lifetime scope, so the temporary table name that the loader's
            // constructor generates is reused by every call made on the instance the scope
            // resolves.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadAuditTrailSessionListDataAccessService, AuditTrailSessionListDataAccessLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddAuditTrailSessionDataAccessService, AuditTrailSessionAddDataAccessService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadAuditTrailDataEntryListDataAccessService, AuditTrailDataEntryListDataAccessLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddAuditTrailDataEntryDataAccessService, AuditTrailDataEntryAddDataAccessService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadAuditTrailEntityFieldListDataAccessService, AuditTrailEntityFieldListDataAccessLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddAuditTrailEntityFieldDataAccessService, AuditTrailEntityFieldAddDataAccessService>();
        }
    }
}
