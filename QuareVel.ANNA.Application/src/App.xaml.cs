/*
 * Runs the WPF application: startup enables rounded corners on DevExpress themed windows, then
 * creates an AppBootstrap from this app and its startup arguments and awaits it. On exit, that
 * bootstrap's Exit is called.
 */
using System.Windows;
using DevExpress.Xpf.Core;

namespace QuareVel.ANNA.Application
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private AppBootstrap _appBootstrap;
        
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            ThemedWindow.RoundCorners = true;

            _appBootstrap = new AppBootstrap(this, e);

            await _appBootstrap.Bootstrap();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            _appBootstrap.Exit();
        }
    }
}
