/*
 * Holds the logger name the settings seeding service passes to its log factory.
 */
namespace QuareVel.TestViewer.Algo.Wpf;

internal static class Constants
{
	#region Public Properties

	[System.Diagnostics.CodeAnalysis.NotNull]
	public static readonly string LoggerName = "TestViewer.Algo.Wpf";

	#endregion
}
