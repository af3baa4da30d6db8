/*
 * Supplies the category id and failure message ids for audiology test information management; each
 * property parses its string into an equal Guid on every read.
 */
#region

using System;

#endregion

namespace QuareVel.AudiologyTestManagement;

public class AudiologyTestInformationManagementMessageIds
{
	#region Fields

	public static Guid CategoryId => new("829F4EE4-3620-4042-B031-AB776E4439D6");

	public static Guid DataStoreSaveFailure => new("C3CEE738-609A-4CE2-8CFA-B64A6068AE16");

	public static Guid AudiologyTestLoadMissingIdsDataStoreFailure => new("8CF213D7-EF3A-409A-98E4-DC0FA993A132");

	public static Guid AudiologyTestLoadNewExportIdsFailed => new("61510DE3-F60D-4B45-BE7A-29992C2DD819");

	#endregion
}
