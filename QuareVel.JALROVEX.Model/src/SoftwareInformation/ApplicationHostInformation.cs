using System;
using QuareVel.ApplicationManagement.Model;

namespace QuareVel.JALROVEX.Model.SoftwareInformation;

/// <summary>
/// The program and machine that configured a device; stored on the device as compressed JSON, so
/// a later host can tell whether it is the same configuration source.
/// </summary>
public class ApplicationHostInformation
{
    public ApplicationSystem ApplicationSystem { get; set; }

    public string ApplicationSha { get; set; }

    public string DeviceApiSdkVersionNumber { get; set; }

    public Guid? DataLinkingId { get; set; }

    public Guid? DataStoreProviderId { get; set; }

    public Guid? DataStoreSignature { get; set; }

    public Guid? ApplicationUserId { get; set; }

    public string ApplicationUserLoginName { get; set; }

    public string MachineName { get; set; }

    public string OsUserName { get; set; }
}
