/*
 * Maps the open generic concurrency detection interface to its generic implementation, so a
 * request for any entity type resolves to a new instance per dependency. One example is the
 * ContactType checker that the change service takes.
 */
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.Common
{
  internal static class DependencyRegistrationDataAccessServiceCommon
  {
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
      if (typeRegistrationService == null)
      {
        throw new System.ArgumentNullException(nameof(typeRegistrationService));
      }

      // Common services
      typeRegistrationService.TryRegisterGenericTypeAsPerDependency(
        typeof(IProvideUniqueEntityConcurrencyDetectionService<>),
        typeof(UniqueEntityConcurrencyDetectionService<>));
    }
  }
}
