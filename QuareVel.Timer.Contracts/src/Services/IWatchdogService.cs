using System;

namespace QuareVel.Timer.Contracts.Services;

/// <summary>
/// A timer that runs an action once its interval has passed without a restart.
/// </summary>
public interface IWatchdogService
{
    Guid Id { get; }

    bool IsRunning { get; }

    /// <summary>
    /// The interval is in milliseconds; with autoReset the action repeats every interval.
    /// </summary>
    void Initialize(int interval, Action watchDogAction, bool reportTimeouts, bool autoReset);

    void Activate();

    void DeActivate();

    /// <summary>
    /// Starts the interval again from now.
    /// </summary>
    void Restart();

    /// <summary>
    /// Starts again with a new interval; a value of zero or less keeps the old one.
    /// </summary>
    void Restart(int interval);
}
