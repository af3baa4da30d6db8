using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace QuareVel.UserInterface.Reports.DevExpress.Extensions;

/// <summary>
/// Extends the DevExpress XtraReports XRLabel class.
/// </summary>
public static class XrLabelExtensions
{
	/// <summary>
	/// Applies a default blank form field style to the given XRLabel.
	/// </summary>
	/// <param name="width">Specify the desired width of the output field.</param>
	public static void ApplyBlankFormField(this XRLabel xrLabel, int width = 300)
	{
		// With only a dotted bottom border, the label renders as a blank line to be filled in. The
		// width defaults to 300.
		xrLabel.Borders = BorderSide.Bottom;
		xrLabel.BorderDashStyle = BorderDashStyle.Dot;
		xrLabel.Width = width;
	}
}
