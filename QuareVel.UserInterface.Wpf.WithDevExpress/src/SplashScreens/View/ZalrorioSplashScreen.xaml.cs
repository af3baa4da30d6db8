/*
 * Delays closing the splash window until its Board animation finishes. The first Closing is
 * cancelled while the animation starts. On completion, both handlers are detached and Close runs
 * again, and the window then closes.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Animation;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.View;

public partial class ZalrorioSplashScreen
{
    public ZalrorioSplashScreen()
    {
        InitializeComponent();

        this.Closing += OnClosing;
    }

    private void OnClosing(object? sender, CancelEventArgs? e)
    {
        if (Board is not null)
        {
            Board.Completed += OnAnimationCompleted;
            Board.Begin(this);
        }

        if (e is not null)
        {
            e.Cancel = true;
        }
    }

    private void OnAnimationCompleted(object? sender, EventArgs e)
    {
        if (Board is not null)
        {
            Board.Completed -= OnAnimationCompleted;
        }
        this.Closing -= OnClosing;
        this.Close();
    }
}
