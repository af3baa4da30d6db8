/*
 * Declares a getter for a sequence of report information entries.
 */
using System.Collections.Generic;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.Contracts.Reports.Services;

public interface IProvideAvailableApplicationReportsService
{
    IEnumerable<ReportInformation> Get();
}
