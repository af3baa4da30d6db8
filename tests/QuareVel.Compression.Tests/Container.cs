using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Log4Net;

namespace QuareVel.Compression.Tests;

/// <summary>
/// Builds the container the way the application's bootstrap does: logger first, then the parts.
/// </summary>
internal static class Container
{
    public static ITypeResolverService Build(params Action<ITypeRegistrationService>[] registerServices)
    {
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService,
            Path.Combine(Path.GetTempPath(), "QuareVel.Compression.Tests.log"));
        foreach (var register in registerServices)
        {
            register(typeManagementService);
        }

        return typeManagementService.RegistrationComplete();
    }
}
