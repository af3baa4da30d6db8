using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Nora;
using QuareVel.Nora.Model;

namespace QuareVel.Connectivity.Tests;

/// <summary>
/// NoRa's container as its App builds it, through NoRa's own registrations, on an empty
/// configuration file in a temporary folder; the WPF parts (the user interface services and the
/// main window) are left out, the window's view model is registered as the patient viewer
/// registers it.
/// </summary>
internal static class NoahContainer
{
    public static ITypeResolverService Create()
    {
        var folder = Path.Combine(Path.GetTempPath(), "qv-nora-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var configurationFileName = Path.Combine(folder, "NoRa.json");
        File.WriteAllText(configurationFileName, "{}");

        var typeManagement = new AutofacTypeManagementService();
        DependencyRegistrationNoRaServices.RegisterFrameworkServices(typeManagement, configurationFileName);
        DependencyRegistrationNoRaServices.RegisterServices(typeManagement, configurationFileName);
        typeManagement.TryRegisterTypeAsLifetimeScope<TestModuleMainWindowViewModel, TestModuleMainWindowViewModel>();
        var resolver = typeManagement.RegistrationComplete();

        resolver.Resolve<ISetupApplicationSystemInformationService>().Setup(ApplicationSystem.NoRa, ApplicationBranding.QuareVel, "NoRa");
        resolver.Resolve<ISetupApplicationEnvironmentInformationService>().Setup(folder, null, null);
        return resolver;
    }
}
