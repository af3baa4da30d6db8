/*
 * Hosts the audit trail list as a WPF control bound to the injected list view model. Start,
 * suspend and logoff calls from its host are passed on to that view model when it implements the
 * matching interface. Without that interface they do nothing, or report a fixed result.
 */
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.AuditTrail.ViewModels;
using QuareVel.ANNA.Modules.Contracts.AuditTrail.Views;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.AuditTrail.Views;

public partial class AuditTrailListView : UserControl, IAuditTrailListView
{
    #region ctor

    public AuditTrailListView(IAuditTrailListViewModel auditTrailListViewModel)
    {
        InitializeComponent();
        DataContext = auditTrailListViewModel;
    }

    #endregion ctor

    #region IProvideStartOperation

    public bool Start(object? obj = default)
    {
        if (DataContext is IProvideViewModelInitialization viewModel)
            viewModel.Initialize(obj);

        // Start reports success whether or not the view model was initialized.
        return true;
    }

    #endregion IProvideStartOperation

    #region IProvideSuspendOperation

    public bool Suspend(CancellationToken cancellationToken = default)
    {
        if (DataContext is not IProvideCanLeaveModule changeModeService)
            return false;

        // True only when the view model's TryLeave refuses. False also when the view model does
        // not support leaving checks.
        return !changeModeService.TryLeave();
    }

    #endregion IProvideSuspendOperation

    #region IProvidePrepareLogoff

    public void PrepareLogoff()
    {
        // Logoff preparation is skipped when the view model does not implement it.
        if (DataContext is IProvidePrepareLogoff viewModel)
            viewModel.PrepareLogoff();
    }

    #endregion IProvidePrepareLogoff
}
