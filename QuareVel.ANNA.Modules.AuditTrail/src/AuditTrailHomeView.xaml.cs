/*
 * Hosts the audit trail home screen as a WPF control whose data context is the injected home view
 * model. Start, suspend and logoff calls are passed on to that view model only when it implements
 * the matching interface, and are otherwise ignored. Start hands its argument to Initialize.
 */
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.AuditTrail;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.AuditTrail;

public partial class AuditTrailHomeView : UserControl, IAuditTrailHomeView
{
    #region ctor

    public AuditTrailHomeView(IAuditTrailHomeViewModel auditTrailHomeViewModel)
    {
        InitializeComponent();
        DataContext = auditTrailHomeViewModel;
    }

    #endregion ctor

    #region IProvideStartOperation

    public bool Start(object? obj = default)
    {
        if (DataContext is IProvideViewModelInitialization viewModel)
            viewModel.Initialize(obj);

        // Start reports success whether or not the view model took part.
        return true;
    }

    #endregion IProvideStartOperation

    #region IProvideSuspendOperation

    public bool Suspend(CancellationToken cancellationToken = default)
    {
        if (DataContext is not IProvideCanLeaveModule changeModeService)
            return false;

        // Returns the inverse of TryLeave, so true means the view model refused to leave. A data
        // context that cannot be asked gives false.
        return !changeModeService.TryLeave();
    }

    #endregion IProvideSuspendOperation

    #region IProvidePrepareLogoff

    public void PrepareLogoff()
    {
        if (DataContext is IProvidePrepareLogoff viewModel)
            viewModel.PrepareLogoff();
    }

    #endregion IProvidePrepareLogoff
}
