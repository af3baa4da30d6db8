namespace QuareVel.UserInterface.Reports.DevExpress.Model;

/// <summary>
/// Constants for the DevExpress reports library.
/// </summary>
internal static class Constants
{
	/// <summary>
	/// The default name of the logger.
	/// </summary>
	public static readonly string LoggerName = "Reports.DevExpress";
}
