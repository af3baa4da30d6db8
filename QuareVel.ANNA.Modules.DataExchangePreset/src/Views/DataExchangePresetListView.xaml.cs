/*
 * A WPF user control that shows the preset list and forwards module lifecycle calls to its view
 * model. The constructor sets the injected view model as DataContext. Start, Suspend and
 * PrepareLogoff then call only the optional interfaces that DataContext implements, and skip the
 * rest.
 */
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.DataExchange.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DataExchange.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using System.Threading;
using System.Windows.Controls;

namespace QuareVel.ANNA.Modules.DataExchangePreset.Views
{
    /// <summary>
    /// Interaction logic for DataExchangePresetListView.xaml
    /// </summary>
    public partial class DataExchangePresetListView : UserControl, IDataExchangePresetListView
    {
        public DataExchangePresetListView(IDataExchangePresetListViewModel dataExchangePresetListViewModel)
        {
            InitializeComponent();
            DataContext = dataExchangePresetListViewModel;
        }

        public bool Start(object obj = null)
        {
            if (DataContext is IProvideViewModelInitialization viewModelInitialization)
                viewModelInitialization.Initialize(obj);

            // Returns true whether or not the view model accepted initialization.
            return true;
        }

        public bool Suspend(CancellationToken cancellationToken = default)
        {
            // True only when the view model implements IProvideCanLeaveModule and TryLeave returns
            // false. Without that interface this is false.
            bool wantsToLeave = DataContext is IProvideCanLeaveModule viewModel && !viewModel.TryLeave();
            if (DataContext is IProvideCanLeaveModule moduleToUpdate)
            {
                // The same flag goes to SetIsActive and is returned, so a refused TryLeave passes
                // true.
                moduleToUpdate.SetIsActive(wantsToLeave);
            }

            return wantsToLeave;
        }

        public void PrepareLogoff()
        {
            if (DataContext is IProvidePrepareLogoff viewModel)
                viewModel.PrepareLogoff();
        }
    }
}
