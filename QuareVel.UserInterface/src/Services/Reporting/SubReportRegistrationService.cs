using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports.SubReports;

namespace QuareVel.UserInterface.Services.Reporting
{
  /// <summary>
  /// This <see cref="SubReportRegistrationService"/> is responsible for providing registration mechanisms for
  /// UI sub-reports.
  /// </summary>
  internal class SubReportRegistrationService : IProvideSubReportRegistrationService
  {
    /// <summary>
    /// Lookups scan this set linearly by field values, so the hash set only prevents adding the
    /// same instance twice, not two entries with equal fields.
    /// </summary>
    private readonly HashSet<SubReportInformation> _registry;

    /// <summary>
    /// Initializes a new instance of the <see cref="SubReportRegistrationService"/> class.
    /// </summary>
    public SubReportRegistrationService()
    {
      _registry = new HashSet<SubReportInformation>();
    }

    /// <summary>
    /// The Register method registers the specified <see cref="SubReportInformation"/> with the service.
    /// </summary>
    /// <param name="subReportInformation">The sub-report information to register.</param>
    /// <exception cref="ArgumentNullException">subReportInformation</exception>
    public void Register(SubReportInformation subReportInformation)
    {
      if (subReportInformation == null)
      {
        throw new ArgumentNullException(nameof(subReportInformation));
      }

      // An entry with the same four keys is replaced, whatever its sub-report type, so each key
      // keeps only the type registered last.
      SubReportInformation fallenOutOfScope = _registry.Where(sri => sri != null).FirstOrDefault(sri =>
                                              sri.ContentType == subReportInformation.ContentType &&
                                              sri.PageConsumption == subReportInformation.PageConsumption &&
                                              sri.PaperFormat == subReportInformation.PaperFormat &&
                                              sri.DetailReportSignature == subReportInformation.DetailReportSignature);
      if (fallenOutOfScope != null)
      {
        _registry.Remove(fallenOutOfScope);
      }

      _registry.Add(subReportInformation);
    }

    /// <summary>
    /// The TryGet method tries to retrieve the information whether the specified
    /// sub.-report information request is provided by this service.
    /// </summary>
    /// <param name="subReportInformationRequest">The sub-report information.</param>
    /// <param name="subReportType">The type of sub-report.</param>
    /// <returns>
    /// <see langword="true"/> if the sub-report information request is found; otherwise <see langword="false"/>.
    /// </returns>
    /// <exception cref="ArgumentNullException">subReportInformationRequest</exception>
    public bool TryGet(SubReportInformation subReportInformationRequest, out Type subReportType)
    {
      if (subReportInformationRequest == null)
      {
        throw new ArgumentNullException(nameof(subReportInformationRequest));
      }

      // The sub-report type is left out of the match because it is the value being looked up;
      // Register keeps at most one entry for these four keys.
      SubReportInformation subReportInformation = _registry.Where(sri => sri != null).FirstOrDefault(sri =>
                                              sri.PaperFormat == subReportInformationRequest.PaperFormat &&
                                              sri.PageConsumption == subReportInformationRequest.PageConsumption &&
                                              sri.ContentType == subReportInformationRequest.ContentType &&
                                              sri.DetailReportSignature == subReportInformationRequest.DetailReportSignature);

      // No match is not an error: the out type is set to null and false is returned.
      if (subReportInformation == null)
      {
        subReportType = null;
        return false;
      }

      subReportType = subReportInformation.SubReportType;
      return true;
    }
  }
}
