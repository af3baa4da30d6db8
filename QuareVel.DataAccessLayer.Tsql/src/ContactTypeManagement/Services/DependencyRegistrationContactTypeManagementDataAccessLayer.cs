/*
 * Registers the four ContactType data access services (load, add, change and delete), each against
 * its contract with a lifetime scope. The change service also needs the generic concurrency
 * detection service, which the common registration class maps.
 */
using QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services;
using QuareVel.DataAccessLayer.Tsql.Common;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.ContactTypeManagement.Services
{
  internal static class DependencyRegistrationContactTypeManagementDataAccessLayer
  {
    /// <summary>
    /// Registers the services.
    /// </summary>
    /// <param name="typeRegistrationService">The type registration service.</param>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
      if (typeRegistrationService == null)
      {
        throw new System.ArgumentNullException(nameof(typeRegistrationService));
      }

      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadContactTypeDataAccessService, LoadContactTypeDataAccessService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddContactTypeDataAccessService, AddContactTypeDataAccessService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeContactTypeDataAccessService, ChangeContactTypeDataAccessService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteContactTypeDataAccessService, DeleteContactTypeDataAccessService>();
    }
  }
}
