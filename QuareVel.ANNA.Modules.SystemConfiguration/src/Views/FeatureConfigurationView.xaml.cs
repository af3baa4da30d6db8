/*
 * Hosts the feature configuration screen as a WPF user control whose Start, Suspend and
 * PrepareLogoff calls are passed on to its view model, but only for the capability interfaces that
 * view model implements.
 */
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.View;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.ViewModel;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using System.Threading;
using System.Windows.Controls;

namespace QuareVel.ANNA.Modules.SystemConfiguration.Views
{
    /// <summary>
    /// Interaction logic for FeatureConfigurationView.xaml
    /// </summary>
    public partial class FeatureConfigurationView : UserControl, IFeatureConfigurationView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
    {
        public FeatureConfigurationView(IFeatureConfigurationViewModel featureConfigurationViewModel)
        {
            InitializeComponent();
            DataContext = featureConfigurationViewModel;
        }

        #region IProvideStartOperation Implementations
        public bool Start(object obj = null)
        {
            if (DataContext is IProvideViewModelInitialization viewModel)
            {
                viewModel.Initialize(obj);
            }
            // Start reports success whether or not the view model accepted initialization, and obj
            // is passed through unchanged, null included.
            return true;
        }
        #endregion

        #region IProvideSuspendOperation Implementations
        public bool Suspend(CancellationToken cancellationToken = default)
        {
            var viewModel = DataContext as IProvideCanLeaveModule;
            // TryLeave runs only when the view model supports it. Its false result becomes true
            // here, meaning the user must answer before the screen is left.
            var isUserInputRequired = viewModel != null && !viewModel.TryLeave();
            if (viewModel != null)
            {
                // The view model stays active exactly when leaving was refused, and is set
                // inactive once TryLeave succeeds.
                viewModel.SetIsActive(isUserInputRequired);
            }
            return isUserInputRequired;
        }
        #endregion

        #region IProvidePrepareLogoff Implementations
        public void PrepareLogoff()
        {
            if (DataContext is IProvidePrepareLogoff viewModel)
            {
                viewModel.PrepareLogoff();
            }
        }
        #endregion
    }
}
