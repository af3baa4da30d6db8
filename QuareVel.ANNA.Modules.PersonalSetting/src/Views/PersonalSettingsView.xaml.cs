/*
 * Hosts the personal settings screen as a WPF user control whose data context is the injected view
 * model, and passes the module lifecycle calls on to that view model. Start hands its optional
 * argument to the view model's initialization, Suspend asks whether leaving is allowed, and
 * PrepareLogoff relays logoff preparation; each call takes effect only when the view model
 * implements the matching interface.
 */
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.PersonalSetting.View;
using QuareVel.ANNA.Modules.Contracts.PersonalSetting.ViewModel;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace QuareVel.ANNA.Modules.PersonalSetting.Views
{
    /// <summary>
    /// Interaction logic for PersonalSettingsView.xaml
    /// </summary>
    public partial class PersonalSettingsView : UserControl, IPersonalSettingsView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
    {
        public PersonalSettingsView(IPersonalSettingsViewModel personalSettingViewModel)
        {
            InitializeComponent();
            DataContext = personalSettingViewModel;
        }

        public bool Start(object? obj = null)
        {
            if(DataContext is IProvideViewModelInitialization provideViewModelInitialization)
            {
                provideViewModelInitialization.Initialize(obj);
            }

            return true;
        }
        public bool Suspend(CancellationToken cancellationToken = new CancellationToken())
        {
            if (DataContext is IProvideCanLeaveModule provideCanLeaveModule)
            {
                // TryLeave's result is negated, so a false from TryLeave gives mayLeave true,
                // which is both passed to SetIsActive and returned.
                var mayLeave = !provideCanLeaveModule.TryLeave();
                provideCanLeaveModule.SetIsActive(mayLeave);

                return mayLeave;
            }

            return false;
        }
        public void PrepareLogoff()
        {
            if (DataContext is IProvidePrepareLogoff provideCanLeaveModule)
            {
                provideCanLeaveModule.PrepareLogoff();
            }
        }
    }
}
