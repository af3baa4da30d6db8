using System;

namespace QuareVel.Timer.Contracts.Services;

public interface IWatchdogFactoryService
{
    /// <summary>
    /// Returns an initialized watchdog that is not yet active; call Activate to start it.
    /// </summary>
    IWatchdogService Create(int interval, Action watchdogAction, bool reportTimeouts = true, bool autoReset = true);
}
