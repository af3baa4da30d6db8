using QuareVel.IoC.Contracts.Services;

namespace QuareVel.UserInterface.Wpf;

public static class DependencyRegistrationUserInterfaceWpf
{
    /// <summary>
    /// The plain WPF helpers (thread helper, converters, commands, extensions) are created or
    /// called directly, so there is no service of this assembly to register yet.
    /// </summary>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }
    }
}
