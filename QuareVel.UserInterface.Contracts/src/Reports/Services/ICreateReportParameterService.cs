/*
 * Declares building a named report parameter from a value of any type.
 */
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.Contracts.Reports.Services;

public interface ICreateReportParameterService
{
    ReportParameter Create<T>(string name, T value);
}
