/*
 * Passes the sub-report information of four report classes (detail and side-by-side layouts, each
 * in A4 and Letter forms) to a registration service supplied by the caller.
 */
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Report;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms {
	public static class DpoaeDiagnosticSubReportRegistrationService {
		/// <summary>
		/// A null service throws NullReferenceException at the first Register call, before anything
		/// is registered.
		/// </summary>
		public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService) {
			subReportRegistrationService.Register(DpoaeDiagnosticDetailReportA4.SubReportInformation);
            subReportRegistrationService.Register(DpoaeDiagnosticDetailReportLetter.SubReportInformation);
			subReportRegistrationService.Register(DpoaeDiagnosticSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(DpoaeDiagnosticSideBySideReportLetter.SubReportInformation);
		}
	}
}
