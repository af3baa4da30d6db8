/*
 * Wraps a supplied async delegate and a lazily built status string as a splash-screen step. The
 * status text is computed on the first read of CurrentStepStatus, and each ExecuteStep call awaits
 * the delegate and passes its nullable result straight through.
 */
using QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;

namespace QuareVel.ANNA.Application.SplashscreenExecution;

internal class AppBootstrapExecutionStepService : ISplashScreenExecutionStepService
{
    private readonly Func<Task<bool?>> _runner;
    private readonly Lazy<string> _lazyCurrentStepStatus;

    public AppBootstrapExecutionStepService(Func<Task<bool?>> runner, Lazy<string> stepStatus)
    {
        _runner = runner;
        _lazyCurrentStepStatus = stepStatus;
    }


    public string CurrentStepStatus => _lazyCurrentStepStatus.Value;


    public async Task<bool?> ExecuteStep()
    {
        return await _runner();
    }
}
