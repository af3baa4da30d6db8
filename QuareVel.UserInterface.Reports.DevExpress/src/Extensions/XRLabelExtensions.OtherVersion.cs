using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace QuareVel.UserInterface.Reports.DevExpress.Extensions
{
    public static class XRLabelExtensions
    {
        /// <summary>
        /// Modifies a label to look like a blank input field
        /// </summary>
        public static void ApplyBlankFormField(this XRLabel xrLabel, int width = 300)
        {
            // Only a dotted bottom border is drawn, so the label prints as an empty line to write
            // on.
            xrLabel.Borders = BorderSide.Bottom;
            xrLabel.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel.Width = width;
        }
    }
}
