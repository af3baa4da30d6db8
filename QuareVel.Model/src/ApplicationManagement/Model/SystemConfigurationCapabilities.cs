/*
 * Bundles boolean switches for optional configuration features; each one starts false until it is
 * set.
 */
#region

using System;

#endregion

namespace QuareVel.ApplicationManagement.Model;

public class SystemConfigurationCapabilities
{
	#region Properties

	public bool UseSimplifiedRibbon { get; set; }

	public bool SupportsPatientWorkingList { get; set; }

	public bool SupportsPatientDataLoadOptions { get; set; }

	public bool SupportsHierarchicalUserProfile { get; set; }

	public bool SupportsBarQrCodeSetup { get; set; }

	public bool SupportsOverallScreeningResultSetup { get; set; }
		
	public bool SupportFeatureSetup { get; set; }

	public bool SupportPhotoComments { get; set; }

	/// <summary>
	/// Marked obsolete, so any code that still reads or writes this flag gets a deprecation
	/// warning.
	/// </summary>
	[Obsolete]
	public bool DisplayQrComboBoxInConfiguration { get; set; }

	#endregion
}
