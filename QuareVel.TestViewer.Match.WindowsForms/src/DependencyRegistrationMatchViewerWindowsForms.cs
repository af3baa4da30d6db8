/*
 * Registers the Match test viewer and its printable reports with a type registration service. The
 * two public methods are independent of each other, and each throws on a null service before
 * registering anything.
 */
using QuareVel.AudiologyTestManagement.Model.Match;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Match.WindowsForms.Report;
using System;


namespace QuareVel.TestViewer.Match.WindowsForms
{
	public static class DependencyRegistrationMatchViewerWindowsForms
	{
		public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
		{
			if (typeRegistrationService == null)
				throw new ArgumentNullException("typeRegistrationService");

			// The viewer is registered against ITestViewer with a lifetime-scope lifetime, keyed
			// by MatchTestInformation.TestTypeSignature.
			typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, MatchTestViewer>(
				MatchTestInformation.TestTypeSignature);
		}


		public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
		{
			if (typeRegistrationService == null)
				throw new ArgumentNullException("typeRegistrationService");

			// Each report is registered as its own concrete type with a per-dependency lifetime,
			// covering detail and side-by-side layouts in A4 and Letter sizes.
			typeRegistrationService.TryRegisterTypeAsPerDependency<MatchDetailReportA4, MatchDetailReportA4>();
			typeRegistrationService.TryRegisterTypeAsPerDependency<MatchDetailReportLetter, MatchDetailReportLetter>();
			typeRegistrationService.TryRegisterTypeAsPerDependency<MatchSideBySideReportA4, MatchSideBySideReportA4>();
			typeRegistrationService.TryRegisterTypeAsPerDependency<MatchSideBySideReportLetter, MatchSideBySideReportLetter>();
		}
	}
}
