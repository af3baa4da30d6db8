using System.Drawing;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace QuareVel.ScreeningReports.SubReports.TestDetailsHeader;

partial class SideBySideTestDetailsHeaderPrintSubReport
{
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        topMarginBand1 = new TopMarginBand();
        detailBand1 = new DetailBand();
        bottomMarginBand1 = new BottomMarginBand();
        _lbHeader = new XRLabel();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        //
        // topMarginBand1
        //
        topMarginBand1.HeightF = 40f;
        topMarginBand1.Name = "topMarginBand1";
        //
        // detailBand1
        //
        detailBand1.Controls.AddRange(new XRControl[] { _lbHeader });
        detailBand1.HeightF = 45f;
        detailBand1.Name = "detailBand1";
        //
        // bottomMarginBand1
        //
        bottomMarginBand1.HeightF = 40f;
        bottomMarginBand1.Name = "bottomMarginBand1";
        //
        // _lbHeader
        //
        _lbHeader.BorderColor = Color.DarkGray;
        _lbHeader.Borders = BorderSide.All;
        _lbHeader.Font = new DXFont("Arial", 8.75f);
        _lbHeader.ForeColor = Color.Black;
        _lbHeader.LocationFloat = new PointFloat(0f, 0f);
        _lbHeader.Multiline = true;
        _lbHeader.Name = "_lbHeader";
        _lbHeader.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
        _lbHeader.SizeF = new SizeF(707f, 45f);
        _lbHeader.StylePriority.UseBorderColor = false;
        _lbHeader.StylePriority.UseBorders = false;
        _lbHeader.StylePriority.UseFont = false;
        _lbHeader.StylePriority.UseForeColor = false;
        _lbHeader.StylePriority.UseTextAlignment = false;
        _lbHeader.Text = "_lbHeader";
        _lbHeader.TextAlignment = TextAlignment.MiddleCenter;
        //
        // SideBySideTestDetailsHeaderPrintSubReport
        //
        Bands.AddRange(new Band[] { topMarginBand1, detailBand1, bottomMarginBand1 });
        Font = new DXFont("Arial", 9.75f);
        Margins = new DXMargins(60f, 60f, 40f, 40f);
        PageHeight = 1169;
        PageWidth = 827;
        PaperKind = DXPaperKind.A4;
        Version = "24.2";
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
    }

    private TopMarginBand topMarginBand1;
    private DetailBand detailBand1;
    private XRLabel _lbHeader;
    private BottomMarginBand bottomMarginBand1;
}
