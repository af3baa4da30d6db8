using System.Collections.Generic;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.Contracts.Reports.Services;

/// <summary>
/// A report that describes itself.
/// </summary>
public interface IProvideReportService
{
    IEnumerable<ReportInformation> Get();
}
