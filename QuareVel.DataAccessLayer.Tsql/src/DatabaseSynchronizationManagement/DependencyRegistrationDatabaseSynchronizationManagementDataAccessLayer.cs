/*
 * Registers the two synchronization data access contracts, add and load, each mapped to its
 * implementation with a lifetime scope. The load implementation also takes a type resolver, a
 * storage type service and a data store factory, which the container must be able to resolve for
 * it to be built.
 */
using QuareVel.DataAccessLayer.Contracts.DatabaseSynchronizationManagement.Services;
using QuareVel.DataAccessLayer.Tsql.Common;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.DatabaseSynchronizationManagement
{
  internal static class DependencyRegistrationDatabaseSynchronizationManagementDataAccessLayer
  {
    /// <summary>Registers the services.</summary>
    /// <param name="typeRegistrationService">The type registration service.</param>
    public static void RegisterDatabaseSynchronizationManagementServices(ITypeRegistrationService typeRegistrationService)
    {
      if (typeRegistrationService == null)
      {
        throw new System.ArgumentNullException(nameof(typeRegistrationService));
      }

      // Services
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddDatabaseSynchronizationDataAccessService, DatabaseSynchronizationAddDataAccessService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadDatabaseSynchronizationDataAccessService, DatabaseSynchronizationDataAccessLoadService>();
    }
  }
}
