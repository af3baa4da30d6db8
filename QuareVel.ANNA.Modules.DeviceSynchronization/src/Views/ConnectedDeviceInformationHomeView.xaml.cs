/*
 * Hosts the connected-device information screen as a WPF control that hands its lifecycle calls to
 * its view model. The constructor binds the injected view model as data context, and Start,
 * Suspend, PrepareLogoff and Dispose each forward only when that object implements the matching
 * optional interface.
 */
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.ConnectedDevice.ViewModels;
using QuareVel.ANNA.Modules.Contracts.ConnectedDevice.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using System;
using System.Threading;
using System.Windows.Controls;

namespace QuareVel.ANNA.Modules.DeviceSynchronization.Views
{
    /// <summary>
    /// Interaction logic for ConnectedDeviceHomeView.xaml
    /// </summary>
    public partial class ConnectedDeviceInformationHomeView : UserControl, IConnectedDeviceInformationView
    {
        private readonly IConnectedDeviceInformationViewModel _viewModel;

        public ConnectedDeviceInformationHomeView(IConnectedDeviceInformationViewModel viewModel)
        {
            // The view model becomes DataContext before InitializeComponent, so bindings built
            // from the XAML already find it.
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            DataContext = viewModel;
            InitializeComponent();
        }

        public bool Start(object obj = null)
        {

            // Initialization is optional, and Start returns true whether or not it ran.
            if (_viewModel is IProvideViewModelInitialization vm)
            {
                vm.Initialize(obj);
            }

            return true;
        }

        public bool Suspend(CancellationToken cancellationToken = default)
        {
            var provider = DataContext as IProvideCanLeaveModule;
            // A true result means the view stays active: it is true only when TryLeave refuses,
            // and false when leaving succeeds or the data context lacks the interface.
            var isActive = provider is not null && !provider.TryLeave();

            if (provider is not null)
            {
                // The provider is told the resulting state, for example SetIsActive(false) after a
                // successful leave.
                provider.SetIsActive(isActive);
            }

            return isActive;
        }

        /// <summary>
        /// Bereitet das Logoff vor.
        /// Regelt die Freigabe bestimmter Ressourcen.
        /// </summary>
        public void PrepareLogoff()
        {
            if (DataContext is IProvidePrepareLogoff entryPoint)
            {
                entryPoint.PrepareLogoff();
            }
        }

        /// <summary>
        /// Führt anwendungsspezifische Aufgaben durch, die nicht verwaltete Ressourcen zurückgeben, zurückzusetzen oder als nicht verwendet markieren.
        /// </summary>
        public void Dispose()
        {
            if (DataContext is IDisposable entryPoint)
            {
                entryPoint.Dispose();
            }
        }
    }
}
