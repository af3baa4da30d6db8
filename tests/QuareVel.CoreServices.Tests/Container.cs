using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Log4Net;

namespace QuareVel.CoreServices.Tests;

/// <summary>
/// Builds the container the way the application's bootstrap does: logger first, then the part.
/// </summary>
internal static class Container
{
    public static ITypeResolverService Build(Action<ITypeRegistrationService> registerServices)
    {
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService,
            Path.Combine(Path.GetTempPath(), "QuareVel.CoreServices.Tests.log"));
        registerServices(typeManagementService);

        return typeManagementService.RegistrationComplete();
    }
}
