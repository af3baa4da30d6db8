using QuareVel.Logger.Contracts.Services;
using QuareVel.Timer.Contracts.Services;
using QuareVel.Timer.Model;
using System;
using System.Diagnostics;
using System.Timers;

namespace QuareVel.Timer.Services;

/// <summary>
/// Provides an instance of a <i>watch dog</i> (a timer that executes an action).
/// </summary>
[DebuggerDisplay("{Id} {_timer.Enabled} {_timer.Interval}")]
internal class WatchdogService : IWatchdogService
{
    private readonly ILogger _logger;

    // our timer instance
    private System.Timers.Timer? _timer;

    // the defined action
    private Action? _watchDogAction;

    private bool _reportTimeouts;

    /// <summary>
    /// Gets the ID of this watch dog.
    /// </summary>
    public Guid Id { get; protected set; }

    /// <summary>
    /// Indicates whether or not the watch dog is currently running.
    /// </summary>
    public bool IsRunning
    {
        // Before Initialize there is no timer, so the watchdog reports that it is not running.
        get { return _timer?.Enabled ?? false; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WatchdogService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The logger factory service to get the logger instance from.</param>
    /// <exception cref="ArgumentNullException">Thrown if mandatory argumen are not provided.</exception>
    public WatchdogService(ILogFactoryService logFactoryService)
    {
        // check arguments
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        // initialize values
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Initializes the watchdog so that the defined action is executed after a defined interval after
    /// start of the watch dog.
    /// </summary>
    /// <param name="interval">The interval in milliseconds after some action is to be executed.</param>
    /// <param name="watchDogAction">The action to execute after a defined interval elapsed.</param>
    /// <param name="reportTimeouts">Indicates if a log output is to be written upon execution of the action.</param>
    /// <param name="autoReset">Indicates of the timer shall be restarted after it elapsed or not.</param>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if mandatory arguments are out of range.</exception>
    /// <exception cref="ArgumentNullException">Thrown if mandatory arguments are not provided.</exception>
    public void Initialize(int interval, Action watchDogAction, bool reportTimeouts, bool autoReset)
    {
        // check arguments
        if (interval <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(interval));
        }

        if (watchDogAction == null)
        {
            throw new ArgumentNullException(nameof(watchDogAction));
        }

        // remember internal stuff
        Id = Guid.NewGuid();

        _logger.Debug($"Creating watch dog [{Id}] to check every {interval} ms.");

        // The interval is passed straight to System.Timers.Timer, so it counts in milliseconds; a
        // value of 5000 fires the action five seconds after Activate.
        _timer = new System.Timers.Timer(interval);
        _watchDogAction = watchDogAction;
        _reportTimeouts = reportTimeouts;

        // configure timer
        _timer.AutoReset = autoReset;
        // Calling Initialize again creates a fresh timer and Id, and the earlier timer keeps its
        // handler subscribed.
        _timer.Elapsed += WatchDogTimerElapsed;
    }

    /// <summary>
    /// Activates the timer.
    /// </summary>
    public void Activate()
    {
        // The comparison with false also skips the call when there is no timer yet, so Activate
        // before Initialize does nothing.
        if (_timer?.Enabled == false)
        {
            _logger.Debug($"Activating watch dog [{Id}].");

            _timer.Start();
        }
    }

    /// <summary>
    /// De-Activates the timer.
    /// </summary>
    public void DeActivate()
    {
        if (_timer?.Enabled ?? false)
        {
            _logger.Debug($"Deactivating watch dog [{Id}].");

            _timer.Stop();
        }
    }

    /// <summary>
    /// Restarts the (currently) running timer.
    /// </summary>
    public void Restart()
    {
        // is required
        if (_timer != null &&
            _timer.Enabled)
        {
            // stop
            _logger.Debug($"Stopping watch dog [{Id}] for restart.");

            // Stopping before starting makes the timer count the full interval again from now,
            // which is what keeps a watchdog from firing while it is fed regularly.
            _timer.Stop();

            // start
            _timer.Start();

            _logger.Debug($"Restarted watch dog (with AutoReset) [{Id}] with interval of {_timer.Interval} ms.");
        }
        else if (_timer != null &&
                 !_timer.AutoReset)
        {
            // start
            _timer.Start();

            _logger.Debug($"Restarted watch dog (no AutoReset) [{Id}] with interval of {_timer.Interval} ms.");
        }
    }

    /// <summary>
    /// Restarts the (previously running) timer with another interval.
    /// </summary>
    /// <param name="interval">The interval in milliseconds after some action is to be executed.</param>
    public void Restart(int interval)
    {
        // is required
        if (_timer != null && _timer.Enabled)
        {
            // stop
            _logger.Debug($"Stopping watch dog [{Id}] for restart.");

            _timer.Stop();

            // change interval
            if (interval > 0)
            {
                _timer.Interval = interval;
            }

            // start
            _timer.Start();

            _logger.Debug($"Restarted watch dog (with AutoReset) [{Id}] with requested interval of {_timer.Interval} ms.");
        }
        else if (_timer != null &&
                 !_timer.AutoReset)
        {
            // change interval
            if (interval > 0)
            {
                // Setting the interval before Start means the new value applies to this run, for
                // example Restart(2000) fires two seconds later.
                _timer.Interval = interval;
            }

            // start
            _timer.Start();

            _logger.Debug($"Restarted watch dog (no AutoReset) [{Id}] with requested interval of {_timer.Interval} ms.");
        }
    }

    /// <summary>
    /// Handles <see cref="System.Timers.Timer.Elapsed"/> events.
    /// </summary>
    /// <param name="sender">The originator of the event as defined by .NET.</param>
    /// <param name="e">Event arguments.</param>
    private void WatchDogTimerElapsed(object? sender, ElapsedEventArgs? e)
    {
        // check
        if (sender == null ||
            e == null)
        {
            return;
        }

        // do we report the timeout?
        if (_reportTimeouts)
        {
            _logger.Debug($"Watch dog [{Id}] is executing defined timeout action at {e.SignalTime}");
        }

        // do the real work
        try
        {
            // This runs on a thread-pool thread, so the action may overlap a later elapsed event
            // or a call to Restart.
            _watchDogAction?.Invoke();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while executing action for watch dog [{Id}].");
        }

        // do we report the timeout?
        if (_reportTimeouts)
        {
            _logger.Debug($"Watch dog [{Id}] has executed defined timeout action at {DateTime.Now:g}");
        }
    }
}
