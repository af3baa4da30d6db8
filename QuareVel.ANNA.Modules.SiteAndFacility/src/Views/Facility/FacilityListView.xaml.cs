/*
 * Code-behind for the facility list view, built like the other list views: the injected view model
 * becomes the DataContext, and lifecycle calls from the host are forwarded to it through optional
 * interfaces.
 */
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.Views;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels;
using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.ANNA.Modules.SiteAndFacility.Views.Facility;

public partial class FacilityListView : UserControl, IFacilityListView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
{
	public FacilityListView(IFacilityListViewModel facilityListViewModel) : base()
	{
		InitializeComponent();

		DataContext = facilityListViewModel;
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
