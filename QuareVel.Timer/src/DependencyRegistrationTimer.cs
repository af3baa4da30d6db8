using QuareVel.IoC.Contracts.Services;
using QuareVel.Timer.Contracts.Services;
using QuareVel.Timer.Services;
using System;

namespace QuareVel.Timer;

/// <summary>
/// Dependency registration for this Library.
/// </summary>
public class DependencyRegistrationTimer
{
    /// <summary>
    /// Registers the types from this library for dependency injection.
    /// </summary>
    /// <param name="typeRegistrationService">The dependency registration service.</param>
    /// <exception cref="ArgumentNullException">Thrown if mandatory arguments are not provided.</exception>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        // make sure we are good to go
        if (typeRegistrationService == null)
        {
            // Registration cannot go ahead without a registration service, so a missing one fails
            // at once.
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // watchdog service
        typeRegistrationService.TryRegisterTypeAsPerDependency<IWatchdogService, WatchdogService>();

        // watchdog factory service
        typeRegistrationService.TryRegisterTypeAsPerDependency<IWatchdogFactoryService, WatchdogServiceFactory>();
    }
}
