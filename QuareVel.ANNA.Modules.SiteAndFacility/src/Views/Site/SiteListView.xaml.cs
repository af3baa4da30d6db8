/*
 * Code-behind for the site list view. The constructor binds the injected view model as
 * DataContext, and Start, Suspend and PrepareLogoff hand work to it when it implements the
 * relevant interface.
 */
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.Views;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.ANNA.Modules.SiteAndFacility.Views.Site;

public partial class SiteListView : UserControl, ISiteListView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
{
	public SiteListView(ISiteListViewModel siteListViewModel) : base()
	{
		InitializeComponent();

		DataContext = siteListViewModel;
	}

	public bool Start(object? obj = null)
	{
		(DataContext as QuareVel.UserInterface.Contracts.Gui.Services.ViewModels.IProvideViewModelInitialization)?.Initialize(obj);
		return true;
	}

	public bool Suspend(CancellationToken cancellationToken = default)
	{
		// Example: if TryLeave returns false, canLeave is true, SetIsActive(true) is called and
		// Suspend returns true; if TryLeave returns true, both values become false.
		bool canLeave = !(DataContext as IProvideCanLeaveModule)?.TryLeave() ?? false;
		(DataContext as IProvideCanLeaveModule)?.SetIsActive(canLeave);
		return canLeave;
	}

	public void PrepareLogoff()
	{
		(DataContext as QuareVel.UserInterface.Contracts.Gui.Services.IProvidePrepareLogoff)?.PrepareLogoff();
	}
}
