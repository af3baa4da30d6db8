/*
 * Hosts the statistic home screen: the injected home view model becomes the data context, and the
 * view implements the DevExpress INavigationAware callbacks but takes no action when navigated to
 * or from.
 */
using QuareVel.ANNA.Modules.Contracts.Statistic.Views;
using DevExpress.Xpf.WindowsUI.Navigation;
using IStatisticHomeViewModel = QuareVel.ANNA.Modules.Contracts.Statistic.ViewModels.IStatisticHomeViewModel;

namespace QuareVel.ANNA.Modules.Statistic.Views;

/// <summary>
/// Interaction logic for StatisticHomeView.xaml
/// </summary>
public partial class StatisticHomeView : IStatisticHomeView, INavigationAware
{
    public StatisticHomeView(IStatisticHomeViewModel statisticHomeViewModel)
    {
        InitializeComponent();
        DataContext = statisticHomeViewModel;
    }
    
    public void NavigatedTo(NavigationEventArgs e) {}
    
    public void NavigatingFrom(NavigatingEventArgs e) {}
    
    public void NavigatedFrom(NavigationEventArgs e) {}
}
