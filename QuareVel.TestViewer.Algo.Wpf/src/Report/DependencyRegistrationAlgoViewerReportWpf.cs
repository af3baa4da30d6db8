/*
 * Registers the ALGO sub-report view and its view model per dependency, so each resolve builds a
 * new instance. The viewer registration calls it, and it throws on a null registration service.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Algo.Wpf.Report.View;
using QuareVel.TestViewer.Algo.Wpf.Report.ViewModel;

namespace QuareVel.TestViewer.Algo.Wpf.Report;

public static class DependencyRegistrationAlgoViewerReportWpf
{
	#region Public Methods

	public static void RegisterTestViewerReportsWpf([NotNull] ITypeRegistrationService typeRegistrationService)
	{
		if(typeRegistrationService is null)
		{
			throw new ArgumentNullException(nameof(typeRegistrationService));
		}

		typeRegistrationService.TryRegisterTypeAsPerDependency<AlgoTestViewerSubReport, AlgoTestViewerSubReport>();
		typeRegistrationService.TryRegisterTypeAsPerDependency<AlgoTestViewerSubReportViewModel, AlgoTestViewerSubReportViewModel>();
	}

	#endregion
}
