/*
 * Registers the assembly services with the given type registration service, each implementation
 * under its contract interface with a lifetime-scope registration. Call it once during container
 * setup, before any of these contracts are resolved.
 */
using System;
using QuareVel.Assembly.Contracts.Services;
using QuareVel.Assembly.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Assembly;

public static class DependencyRegistrationAssemblyServices
{
  public static void RegisterServices(
    ITypeRegistrationService typeRegistrationService)
  {
    if( typeRegistrationService == null )
    {
      throw new ArgumentNullException(nameof(typeRegistrationService));
    }

    // Each call maps one contract to its implementation. AssemblyLoadingService needs an
    // ILogFactoryService, which this method does not register, so that contract must already be
    // resolvable from the same container.
    typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAssemblyInformationService, AssemblyInformationService>();
    typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideEntryAssemblyService, EntryAssemblyProviderService>();
    typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideExecutingAssemblyService, ExecutingAssemblyProviderService>();
    typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAssemblyLoadingService, AssemblyLoadingService>();
    typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadResourceFromAssemblyService, LoadResourceFromAssemblyService>();
  }
}
