using DevExpress.Xpf.Core;
using QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.ViewModels;
using QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.View;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.Services;

public class SplashScreenManagerService
{
    /// <summary>
    /// Set at the start of each ShowSplashScreen call and cleared once the window is closed.
    /// </summary>
    private SplashScreenManager? _splashScreenManager;

    /// <summary>
    /// Returns false when the branding has no splash screen, and otherwise the last executed step's
    /// result; when there is no non-null step, it returns null.
    /// </summary>
    public async Task<bool?> ShowSplashScreen(
        IEnumerable<ISplashScreenExecutionStepService> executionStepServices,
        ApplicationSystemSplashScreen applicationSystemSplashScreen)
    {
        _splashScreenManager = GetSplashScreenManager(applicationSystemSplashScreen);
        if (_splashScreenManager is null)
        {
            return false;
        }

        // If the manager's view model is not a SplashScreenViewModel, the steps still run but no
        // status or progress is written.
        SplashScreenViewModel? runningViewModel = _splashScreenManager.ViewModel as SplashScreenViewModel;

        _splashScreenManager.Show();

        // An array is reused as is, so the sequence is enumerated at most once; a null sequence
        // becomes an empty array and the loop is skipped.
        ISplashScreenExecutionStepService[] stepServices = executionStepServices as ISplashScreenExecutionStepService[]
                                                           ?? executionStepServices?.ToArray()
                                                           ?? [];

        int totalSteps = stepServices.Length;
        // Kept as a double so the division below is floating point; with int operands, 1 / 3 would
        // give 0.
        double currentSteps = 0;

        bool? result = null;
        foreach (ISplashScreenExecutionStepService stepService in stepServices)
        {
            if (stepService is not null)
            {
                // Null entries are skipped without being counted, yet totalSteps includes them, so
                // with one null among four entries progress peaks at 3 / 4 * 100 = 75.
                currentSteps++;
                
                if (runningViewModel is not null)
                {
                    runningViewModel.Status = stepService.CurrentStepStatus;
                    // Progress is written before the step runs, so it shows the share of steps
                    // started: with 4 steps, the first step shows 25 and the last shows 100 while
                    // it is still running.
                    runningViewModel.Progress = currentSteps / totalSteps * 100;
                }
                
                result = await stepService.ExecuteStep();
                // Both null and false end the loop early; the remaining steps do not run and that
                // value is returned.
                if (!result.HasValue)
                {
                    break;
                }
                if (result is false)
                {
                    break;
                }
            }
        }

        // Closes the window after the loop, also when a step stopped the run early.
        _splashScreenManager?.Close(false);
        _splashScreenManager = null;

        return result;
    }

    private SplashScreenManager? GetSplashScreenManager(ApplicationSystemSplashScreen applicationSystemSplashScreen)
    {
        SplashScreenViewModel splashScreenViewModel = new()
        {
            IsIndeterminate = false,
            Title = string.Empty,
            Subtitle = string.Empty
        };

        if (applicationSystemSplashScreen == ApplicationSystemSplashScreen.Jaltatec)
        {
            splashScreenViewModel.Logo = new Uri(
                "pack://application:,,,/PATH.UserInterface.Wpf.DevExpress;component/Resources/OtoLogo.png");
            splashScreenViewModel.BackgroundLogo = new Uri(
                "pack://application:,,,/PATH.UserInterface.Wpf.DevExpress;component/Resources/OtoSplashScreen.png");
            splashScreenViewModel.Copyright = "Copyright Jaltatec";

            // The view is passed as a factory, so the manager constructs it rather than this
            // method.
            return SplashScreenManager.Create(() => new OtoSplashScreen(), splashScreenViewModel);
        }

        if (applicationSystemSplashScreen == ApplicationSystemSplashScreen.Zalrorio)
        {
            splashScreenViewModel.Logo = new Uri(
                "pack://application:,,,/PATH.UserInterface.Wpf.DevExpress;component/Resources/ZalrorioLogo.png");
            splashScreenViewModel.BackgroundLogo = new Uri(
                "pack://application:,,,/PATH.UserInterface.Wpf.DevExpress;component/Resources/ZalrorioSplashScreen.png");
            splashScreenViewModel.Copyright = "Copyright Zalrorio Medical Incorporated";

            return SplashScreenManager.Create(() => new ZalrorioSplashScreen(), splashScreenViewModel);
        }

        // Both brandings share the QuareVel logo, background and view.
        if (applicationSystemSplashScreen == ApplicationSystemSplashScreen.QuareVel
            || applicationSystemSplashScreen == ApplicationSystemSplashScreen.PathNeuroSoft)
        {
            splashScreenViewModel.Logo = new Uri(
                "pack://application:,,,/PATH.UserInterface.Wpf.DevExpress;component/Resources/QuareVelLogo.png");
            splashScreenViewModel.BackgroundLogo = new Uri(
                "pack://application:,,,/PATH.UserInterface.Wpf.DevExpress;component/Resources/PathSplashScreen.png");
            splashScreenViewModel.Copyright = "Copyright QUAREVEL GmbH";

            return SplashScreenManager.Create(() => new PathSplashScreen(), splashScreenViewModel);
        }

        // Any other branding value ends here, which makes ShowSplashScreen return false without
        // showing a window.
        return null;
    }
}
