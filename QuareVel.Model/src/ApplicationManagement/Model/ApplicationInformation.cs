/*
 * Carries descriptive data about an application: its title, system, branding, Sha string, data
 * linking configuration name, release, version and revision.
 */
#region

using System;

#endregion

namespace QuareVel.ApplicationManagement.Model;

public class ApplicationInformation
{
	#region Properties

	public string ApplicationTitle { get; set; }

	public ApplicationSystem ApplicationSystem { get; set; }

	public ApplicationBranding ApplicationBranding { get; set; }
		
	public string ApplicationSha { get; set; }

	public string DataLinkingConfigurationName { get; set; }

	public SoftwareRelease SoftwareRelease { get; set; }

	public DateTime? ExpirationDate { get; set; }

	public string Version { get; set; }

	public int Revision { get; set; }
	/// <summary>
	/// Holds the feature flags; this reference stays null until a caller assigns it.
	/// </summary>
	public SystemConfigurationCapabilities SystemConfigurationCapabilities { get; set; }

	#endregion
}
