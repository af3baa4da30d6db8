using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace QuareVel.UserInterface.Wpf.Common;

/// <summary>
/// Runs an action on the UI thread of the running application; without an application, or when
/// already on its thread, the action runs on the calling thread.
/// </summary>
public static class WpfThreadHelper
{
    /// <summary>
    /// Runs the action and returns when it has finished.
    /// </summary>
    public static void InvokeOnUiThread(Action action)
    {
        Dispatcher? dispatcher = UiDispatcher;
        if (dispatcher is null || dispatcher.CheckAccess())
        {
            action();
            return;
        }

        dispatcher.Invoke(action);
    }

    /// <summary>
    /// Queues the action on the UI thread; the task completes once it has run.
    /// </summary>
    public static Task BeginInvokeOnUiThread(Action action)
    {
        Dispatcher? dispatcher = UiDispatcher;
        if (dispatcher is null)
        {
            action();
            return Task.CompletedTask;
        }

        return dispatcher.InvokeAsync(action).Task;
    }

    private static Dispatcher? UiDispatcher
    {
        get
        {
            Dispatcher? dispatcher = Application.Current?.Dispatcher;
            return dispatcher is null || dispatcher.HasShutdownStarted ? null : dispatcher;
        }
    }
}
