/*
 * Try-pattern sub-report creation: returns success and hands the instance out through an out
 * parameter.
 */
using QuareVel.UserInterface.Model.Reports.SubReports;

namespace QuareVel.UserInterface.Contracts.Reports.Services;

public interface IProvideSubReportCreationService
{
    bool TryCreate<T>(SubReportInformation subReportInformation, out T reportInstance) where T : class;
}
