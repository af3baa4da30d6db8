/*
 * Registers the sub-report and its view model with the container, each under its own concrete
 * type. A null service throws ArgumentNullException before anything is registered. The report's
 * public constructor takes the view model as a parameter.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Common.Wpf.Report.View;
using QuareVel.TestViewer.Common.Wpf.Report.ViewModel;

namespace QuareVel.TestViewer.Common.Wpf.Report;

internal static class DependencyRegistrationCommonViewerReportWpf
{
  public static void RegisterTestViewerReportsWpf(ITypeRegistrationService typeRegistrationService)
  {
    if (typeRegistrationService == null)
    {
      throw new ArgumentNullException(nameof(typeRegistrationService));
    }

    typeRegistrationService.TryRegisterTypeAsPerDependency<WpfTestViewerSubReport, WpfTestViewerSubReport>();
    typeRegistrationService.TryRegisterTypeAsPerDependency<WpfTestViewerSubReportViewModel, WpfTestViewerSubReportViewModel>();
  }
}
