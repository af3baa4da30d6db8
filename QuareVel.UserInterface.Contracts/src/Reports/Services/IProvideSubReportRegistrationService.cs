using System;
using QuareVel.UserInterface.Model.Reports.SubReports;

namespace QuareVel.UserInterface.Contracts.Reports.Services;

/// <summary>
/// Maps paper format, page consumption, content type and detail report signature to a sub-report type.
/// </summary>
public interface IProvideSubReportRegistrationService
{
    void Register(SubReportInformation subReportInformation);

    bool TryGet(SubReportInformation subReportInformationRequest, out Type subReportType);
}
