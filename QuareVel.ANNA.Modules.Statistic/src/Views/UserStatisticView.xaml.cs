using QuareVel.ANNA.Modules.Contracts.Statistic.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Statistic.Views;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using DevExpress.Xpf.Grid;
using QuareVel.ANNA.Modules.Statistic.ViewModels;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace QuareVel.ANNA.Modules.Statistic.Views;

/// <summary>
/// Interaction logic for UserStatisticView.xaml
/// </summary>
public partial class UserStatisticView : UserControl, IExaminerStatisticView
{
    private CancellationTokenSource? _cancellationTokenSource;

    /// <summary>
    /// Initializes a new instance of the <see cref="UserStatisticView"/> class.
    /// </summary>
    /// <param name="userStatisticViewModel">The view model used as data context.</param>
    public UserStatisticView(IUserStatisticViewModel userStatisticViewModel)
    {
        InitializeComponent();
        DataContext = userStatisticViewModel;
    }

    private void UsersGrid_OnSelectionChanged(object sender, GridSelectionChangedEventArgs e)
    {
        // Multi-selection is collapsed back to one row. The focused row then becomes the single
        // selection.
        if (UsersGrid.SelectedItems.Count > 1)
        {
            // Clearing inside Begin/EndSelection sends one change notification instead of one per
            // row.
            UsersGrid.BeginSelection();
            UsersGrid.UnselectAll();
            UsersGrid.EndSelection();

            // The selection is deferred to the dispatcher, so it is set after the grid finishes
            // its current selection change.
            SetSelectedUserInUiThread(GetUserFromFocusedItem);
        }
    }

    private void UsersGrid_OnCurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
    {
        // Every change of the focused row becomes the only selected row, which keeps at most one
        // row selected.
        SetSelectedUserInUiThread(GetUserFromFocusedItem);
    }

    private void SetSelectedUserInUiThread(System.Func<UserStatisticViewModel?> getUser)
    {
        // BeginInvoke queues the work and does not wait for it. When Dispatcher is null, nothing
        // is scheduled.
        Dispatcher?.BeginInvoke(
            () =>
            {
                // The SelectedItems property uses a lazy member initialization technique, so we need to simply override the automatically created list
                // (otherwise a current item selection from a previous selection change would be added to this selection).
                UsersGrid.SelectedItems = new List<object> { getUser() };
            });
    }

    /// <summary>
    /// Returns null when the focused row is missing or is not a UserStatisticViewModel. The list
    /// then holds a single null entry.
    /// </summary>
    private UserStatisticViewModel? GetUserFromFocusedItem()
    {
        var selectedUser = UsersGrid.GetFocusedRow() as UserStatisticViewModel;
        return selectedUser;
    }

    /// <summary>
    /// Handles the 'Loaded' event of the view.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private async void OnUserStatisticsViewLoaded(object sender, RoutedEventArgs e)
    {
        // The same per-load token source as in the patient view. It is replaced on every load and
        // never cancelled.
        _cancellationTokenSource = new CancellationTokenSource();
        // Initialize the view asynchronously
        if (DataContext is IProvideAsyncViewModelInitialization viewModel)
        {
            await viewModel.InitializeAsync(null, _cancellationTokenSource.Token);
        }
    }
}
