using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Printing.Services;
using QuareVel.UserInterface.Contracts.Gui.Printing.ViewModel;
using QuareVel.UserInterface.Reports.DevExpress.Printing.Services;
using QuareVel.UserInterface.Reports.DevExpress.Printing.ViewModel;
using System;

namespace QuareVel.UserInterface.Reports.DevExpress.Printing;

/// <summary>
/// Provides service registrations for the print services.
/// </summary>
public static class DependencyRegistrationPrinting
{
	#region Methods

	/// <summary>
	/// Tries to register all services and types related to the current library.
	/// </summary>
	internal static void Register(ITypeRegistrationService typeRegistrationService)
	{
		if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

		// Both types are lifetime-scoped, so each scope the preview service opens for a preview
		// window resolves its own view model instance.
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPrintPreviewService, XtraReportPrintPreviewService>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPrintPreviewViewModel, XtraReportPrintPreviewViewModel>();
	}

	#endregion
}
