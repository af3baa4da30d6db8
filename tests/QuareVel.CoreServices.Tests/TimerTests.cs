/*
 * Checks watchdogs made by the timer factory. A one-shot watchdog runs its action once after its
 * interval and then stops. A watchdog that keeps being restarted fires only after the restarts
 * end. The factory rejects a zero interval and a null action.
 */
using QuareVel.Timer;
using QuareVel.Timer.Contracts.Services;
using Xunit;

namespace QuareVel.CoreServices.Tests;

public class TimerTests
{
    [Fact]
    public void WatchdogFiresOnceAfterItsInterval()
    {
        using var resolver = Container.Build(DependencyRegistrationTimer.RegisterServices);
        using var fired = new ManualResetEventSlim();
        // The 50 ms watchdog is not running after Create and starts only on Activate.
        var watchdog = resolver.Resolve<IWatchdogFactoryService>().Create(50, fired.Set, false, false);

        Assert.False(watchdog.IsRunning);
        watchdog.Activate();

        Assert.True(fired.Wait(TimeSpan.FromSeconds(10)));
        Assert.False(watchdog.IsRunning);
    }

    [Fact]
    public void RestartedWatchdogDoesNotFireWhileFed()
    {
        using var resolver = Container.Build(DependencyRegistrationTimer.RegisterServices);
        using var fired = new ManualResetEventSlim();
        var watchdog = resolver.Resolve<IWatchdogFactoryService>().Create(600, fired.Set);
        watchdog.Activate();

        // Ten restarts 100 ms apart keep the 600 ms interval from running out during about one
        // second of feeding.
        for (var i = 0; i < 10; i++)
        {
            Thread.Sleep(100);
            watchdog.Restart();
        }

        Assert.False(fired.IsSet);
        // Once the restarts stop the action fires, and DeActivate then stops the watchdog.
        Assert.True(fired.Wait(TimeSpan.FromSeconds(10)));
        watchdog.DeActivate();
        Assert.False(watchdog.IsRunning);
    }

    [Fact]
    public void WatchdogNeedsAPositiveIntervalAndAnAction()
    {
        using var resolver = Container.Build(DependencyRegistrationTimer.RegisterServices);
        var factory = resolver.Resolve<IWatchdogFactoryService>();

        Assert.Throws<ArgumentOutOfRangeException>(() => factory.Create(0, () => { }));
        Assert.Throws<ArgumentNullException>(() => factory.Create(10, null!));
    }
}
