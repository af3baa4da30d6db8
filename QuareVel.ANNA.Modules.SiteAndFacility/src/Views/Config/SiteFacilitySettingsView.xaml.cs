/*
 * Code-behind for the site-facility settings view. It takes its view model by constructor
 * injection and makes it the DataContext. It passes the host's start, suspend and logoff calls on
 * to the view model when the view model implements the matching interface.
 */
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.Views.Settings;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels.Settings;
using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.ANNA.Modules.SiteAndFacility.Views.Config;

public partial class SiteFacilitySettingsView : UserControl, ISiteFacilitySettingsView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
{
	public SiteFacilitySettingsView(ISiteFacilitySettingsViewModel siteFacilitySettingsViewModel) : base()
	{
		InitializeComponent();

		DataContext = siteFacilitySettingsViewModel;
	}
	public bool Start(object? obj = null)
	{
		(DataContext as QuareVel.UserInterface.Contracts.Gui.Services.ViewModels.IProvideViewModelInitialization)?.Initialize(obj);
		return true;
	}

	public bool Suspend(CancellationToken cancellationToken = default)
	{
		// The lifted ! turns a TryLeave result of true into false and false into true; if
		// DataContext lacks IProvideCanLeaveModule the result is null, and ?? gives false.
		bool canLeave = !(DataContext as IProvideCanLeaveModule)?.TryLeave() ?? false;
		(DataContext as IProvideCanLeaveModule)?.SetIsActive(canLeave);
		return canLeave;
	}

	public void PrepareLogoff()
	{
		(DataContext as QuareVel.UserInterface.Contracts.Gui.Services.IProvidePrepareLogoff)?.PrepareLogoff();
	}
}
