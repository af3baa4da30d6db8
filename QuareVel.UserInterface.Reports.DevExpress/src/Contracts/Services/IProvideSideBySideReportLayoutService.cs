/*
 * Declares a contract that lays out a report's header box control from audiology test information
 * and an ITestInformation instance.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using DevExpress.XtraReports.UI;


namespace QuareVel.UserInterface.Reports.DevExpress.Contracts.Services
{
    public interface IProvideSideBySideReportLayoutService
    {
        void ApplyHeaderBoxLayout(XRControl xrControl, AudiologyTestInformation audiologyTestInformation, ITestInformation testInformation);
    }
}
