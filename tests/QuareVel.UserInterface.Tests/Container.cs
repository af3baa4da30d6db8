/*
 * Builds a new Autofac-backed container for each call, runs each registration callback against it
 * in the order given, completes registration, and resolves one T from the result.
 */
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.UserInterface.Tests;

/// <summary>
/// Builds the container the way AppBootstrap.RegisterDependencies does.
/// </summary>
internal static class Container
{
    public static T Resolve<T>(params Action<ITypeRegistrationService>[] registrations)
    {
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        foreach (var register in registrations)
        {
            register(typeManagementService);
        }

        return typeManagementService.RegistrationComplete().Resolve<T>();
    }
}
