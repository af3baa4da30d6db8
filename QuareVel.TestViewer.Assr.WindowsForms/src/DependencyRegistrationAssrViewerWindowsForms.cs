/*
 * Registers the ASSR viewer types with the container. RegisterTestViewerWindowsForms maps
 * ITestViewer to AssrTestViewer under the ASSR test type signature and adds its view model in
 * lifetime scope. RegisterReports adds the four report classes per dependency: detail and
 * side-by-side, each in A4 and Letter.
 */
using System;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.Assr.WindowsForms
{
	public static class DependencyRegistrationAssrViewerWindowsForms
	{
		#region public interface

		public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
		{
			// Both methods reject a null service before registering anything.
			if (typeRegistrationService == null) {
				throw new ArgumentNullException(nameof(typeRegistrationService));
			}

			// The test viewer
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, AssrTestViewer>(AssrTestInformation.TestTypeSignature);
			// The view model is registered as its own type, so callers resolve it by the concrete
			// class.
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<AssrTestViewerViewModel, AssrTestViewerViewModel>();
		}

		public static void RegisterReports(ITypeRegistrationService typeRegistrationService)
		{
			if (typeRegistrationService == null) {
				throw new ArgumentNullException(nameof(typeRegistrationService));
			}

			// The report viewers for the test
			typeRegistrationService.TryRegisterTypeAsPerDependency<Report.AssrDetailReportA4, Report.AssrDetailReportA4>();
			typeRegistrationService.TryRegisterTypeAsPerDependency<Report.AssrDetailReportLetter, Report.AssrDetailReportLetter>();
			typeRegistrationService.TryRegisterTypeAsPerDependency<Report.AssrSideBySideReportA4, Report.AssrSideBySideReportA4>();
			typeRegistrationService.TryRegisterTypeAsPerDependency<Report.AssrSideBySideReportLetter, Report.AssrSideBySideReportLetter>();
		}
		#endregion
	}
}
