using System.ComponentModel;
using DevExpress.XtraReports.UI;

namespace QuareVel.UserInterface.SubReports.WithDevExpress;

/// <summary>
/// Empty A4 report that the side-by-side report creation fills with one detail report band
/// holding the test sub-reports of both ears.
/// </summary>
public class BlankSidebySideReportA4 : XtraReport
{
    public BlankSidebySideReportA4()
    {
        ((ISupportInitialize)this).BeginInit();
        Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 40F }, new BottomMarginBand { HeightF = 40F }, new DetailBand { HeightF = 0F } });
        Margins = new DevExpress.Drawing.DXMargins(60F, 60F, 40F, 40F);
        PageHeight = 1169;
        PageWidth = 827;
        ((ISupportInitialize)this).EndInit();
    }
}
