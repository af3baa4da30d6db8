/*
 * Declares an obsolete contract for reading and storing a report logo image, each call reporting
 * success as a boolean.
 */
using System;
using System.Drawing;


namespace QuareVel.UserInterface.Reports.DevExpress.Contracts.Services
{
    [Obsolete("Please use ILoadConfigurationService<ReportConfiguration> and ISaveConfigurationService<ReportConfiguration>")]
    public interface IProvideReportLogoService
    {
        bool TryGet(out Image image);
        bool TrySet(Image image);
    }
}
