/*
 * Declares a settable report parameter set on any type that takes one.
 */
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.Contracts.Reports;

public interface IAcceptReportParameterSet
{
    ReportParameterSet ReportParameterSet { get; set; }
}
