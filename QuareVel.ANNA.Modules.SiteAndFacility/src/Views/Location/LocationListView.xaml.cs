/*
 * Code-behind for the location list view, which holds no logic of its own. The injected view model
 * is made the DataContext, and start, suspend and logoff requests are relayed to it through casts
 * to optional interfaces.
 */
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.Views;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels;
using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.ANNA.Modules.SiteAndFacility.Views.Location;

public partial class LocationListView : UserControl, ILocationListView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
{
	public LocationListView(ILocationListViewModel locationListViewModel) : base()
	{
		InitializeComponent();

		// Assigned after InitializeComponent; every later method reaches the view model only
		// through this property, so replacing DataContext changes where lifecycle calls go.
		DataContext = locationListViewModel;
	}
	public bool Start(object? obj = null)
	{
		(DataContext as QuareVel.UserInterface.Contracts.Gui.Services.ViewModels.IProvideViewModelInitialization)?.Initialize(obj);
		return true;
	}

	public bool Suspend(CancellationToken cancellationToken = default)
	{
		bool canLeave = !(DataContext as IProvideCanLeaveModule)?.TryLeave() ?? false;
		(DataContext as IProvideCanLeaveModule)?.SetIsActive(canLeave);
		return canLeave;
	}

	public void PrepareLogoff()
	{
		(DataContext as QuareVel.UserInterface.Contracts.Gui.Services.IProvidePrepareLogoff)?.PrepareLogoff();
	}
}
