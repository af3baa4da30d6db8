using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.UserInterface;

/// <summary>
/// Registers the user interface services of the JALROVEX devices. The application's device views
/// and view models come from the ANNA modules, and the device services from the JALROVEX
/// registrations before this one; the JALROVEX devices bring no user interface service of their
/// own, so nothing is added here.
/// </summary>
public static class DependencyRegistrationAsagUserInterface
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }
    }
}
