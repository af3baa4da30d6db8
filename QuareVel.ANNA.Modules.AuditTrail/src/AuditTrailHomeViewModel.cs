/*
 * Holds the home screen's content, which is the injected list view, and relays initialization and
 * logoff down to it. Content is a DevExpress ViewModelBase property, so a view bound to it is told
 * when it changes.
 */
using System.Windows.Controls;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.AuditTrail;
using QuareVel.ANNA.Modules.Contracts.AuditTrail.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.AuditTrail;

internal class AuditTrailHomeViewModel : ViewModelBase, IAuditTrailHomeViewModel
{
    #region Content

    public UserControl? Content
    {
        get => GetProperty(() => Content);
        set => SetProperty(() => Content, value);
    }

    #endregion Content

    #region ctor

    public AuditTrailHomeViewModel(IAuditTrailListView auditTrailListView)
    {
        // The as cast leaves Content null if the list view is not a UserControl, and then every
        // relay below does nothing.
        Content = auditTrailListView as UserControl;
    }

    #endregion ctor

    #region IProvideViewModelInitialization

    /// <summary>
    /// The parameter is not passed on: Start runs with its default argument, so the list view calls
    /// its own view model's Initialize with null.
    /// </summary>
    public void Initialize(object? parameter)
    {
        if (Content is IProvideStartOperation contentViewModel)
            contentViewModel.Start();
    }

    #endregion IProvideViewModelInitialization

    #region IProvideAsyncViewModelInitialization

    /// <summary>
    /// Awaits only when the content supports async start; otherwise the returned task finishes
    /// without doing anything.
    /// </summary>
    public async Task InitializeAsync(object? parameter, CancellationToken cancellationToken)
    {
        if (Content is IProvideAsyncStartOperation contentViewModel)
            await contentViewModel.StartAsync(cancellationToken);
    }

    #endregion IProvideAsyncViewModelInitialization

    #region IProvidePrepareLogoff

    public void PrepareLogoff()
    {
        if (Content is IProvidePrepareLogoff contentViewModel)
            contentViewModel.PrepareLogoff();
    }

    #endregion IProvidePrepareLogoff
}
