using QuareVel.TestViewer.Reflex.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.TestViewer.Reflex.WindowsForms
{
    /// <summary>
    /// Provides methods for registering sub-reports of <see cref="T:DevExpress.XtraReports.UI.XtraReport"/> specific to the Reflex Testsystem.
    /// </summary>
    /// <remarks>
    /// This static class is part of the Reflex testsystem's reporting infrastructure.
    /// </remarks>
    public static class ReflexSubReportRegistrationService
    {
        /// <summary>
        /// Registers all sub-reports for the XtraReports specific to the Reflex Testsystem using the given sub-report registration service.
        /// </summary>
        /// <param name="subReportRegistrationService">The service used to register the sub-reports.</param>
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            // There is no null check here, so a null service fails on this first call.
            subReportRegistrationService.Register(ReflexDetailReportA4.SubReportInformation);
            // Each paper size carries its own sub-report information, so both must be registered
            // for combined printing to offer either size.
            subReportRegistrationService.Register(ReflexDetailReportLetter.SubReportInformation);
            
            // The side-by-side reports follow the same rule and need both their A4 and Letter
            // entries.
            subReportRegistrationService.Register(ReflexSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(ReflexSideBySideReportLetter.SubReportInformation);
        }
    }
}
