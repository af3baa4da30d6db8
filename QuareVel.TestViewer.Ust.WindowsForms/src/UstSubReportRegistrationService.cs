/*
 * Hands the sub-report information of the four Ust report classes to a caller-supplied sub-report
 * registration service, after rejecting a null service with ArgumentNullException.
 */
using System;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.TestViewer.Ust.WindowsForms.Report;

namespace QuareVel.TestViewer.Ust.WindowsForms
{
    /// <summary>
    /// Sub report registration for ust test
    /// </summary>
    public static class UstSubReportRegistrationService
    {
        /// <summary>
        /// Register Sub Reports for Ust
        /// </summary>
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            if (subReportRegistrationService == null)
            {
                throw new ArgumentNullException("subReportRegistrationService");
            }

            // SubReportInformation is read from each report class through its type name, so no
            // report instance is created here. These are the same four classes registered as types
            // in RegisterTestReports.
            subReportRegistrationService.Register(UstDetailReportA4.SubReportInformation);
            subReportRegistrationService.Register(UstDetailReportLetter.SubReportInformation);
            subReportRegistrationService.Register(UstSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(UstSideBySideReportLetter.SubReportInformation);
        }
    }
}
