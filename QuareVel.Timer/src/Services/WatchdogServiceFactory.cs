using QuareVel.IoC.Contracts.Services;
using QuareVel.Timer.Contracts.Services;
using System;

namespace QuareVel.Timer.Services;

/// <summary>
/// Implements a factory service to create <see cref="IWatchdogService"/> instances.
/// </summary>
internal class WatchdogServiceFactory : IWatchdogFactoryService
{
    private readonly ITypeResolverService _typeResolverService;

    /// <summary>
    /// Initializes a new instance of the <see cref="WatchdogServiceFactory"/> class.
    /// </summary>
    /// <param name="typeResolverService">The type resolver service.</param>
    /// <exception cref="ArgumentNullException">Thrown if mandatory argument isn't provided.</exception>
    public WatchdogServiceFactory(ITypeResolverService typeResolverService)
    {
        // The resolver is needed on every Create call, so a missing one fails at construction
        // rather than later.
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
    }

    /// <summary>
    /// Creates a watchdog that calls back if it has not been restarted in the specified time.
    /// </summary>
    /// <param name="interval">The interval time in ms.</param>
    /// <param name="watchdogAction">The action to execute after a defined interval elapsed.</param>
    /// <param name="reportTimeouts">Indicates if a log output is to be written upon execution of the action.</param>
    /// <param name="autoReset">Indicates of the timer shall be restarted after it elapsed or not.</param>
    /// <returns>The watchdog service instance.</returns>
    public IWatchdogService Create(int interval, Action watchdogAction, bool reportTimeouts = true, bool autoReset = true)
    {
        // create
        IWatchdogService? watchdogService = _typeResolverService.Resolve<IWatchdogService>();

        // If resolution yields null, Initialize is skipped and null is returned to the caller.
        // Otherwise the argument checks in Initialize apply here too, so a non-positive interval
        // or a null action throws from Create.
        watchdogService?.Initialize(interval, watchdogAction, reportTimeouts, autoReset);

        // done
        return watchdogService;
    }
}
