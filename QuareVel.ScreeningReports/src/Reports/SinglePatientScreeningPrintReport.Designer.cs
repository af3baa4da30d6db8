namespace QuareVel.ScreeningReports.Reports;

partial class SinglePatientScreeningPrintReport
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components!.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Component

    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;

    private DevExpress.XtraReports.UI.DetailBand Detail;
    private DevExpress.XtraReports.UI.XRLabel _titleLabel;

    private void InitializeComponent()
    {
        TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
        BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
        Detail = new DevExpress.XtraReports.UI.DetailBand();
        _titleLabel = new DevExpress.XtraReports.UI.XRLabel();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        // 
        // TopMargin
        // 
        TopMargin.HeightF = 40F;
        TopMargin.Name = "TopMargin";
        // 
        // BottomMargin
        // 
        BottomMargin.HeightF = 40F;
        BottomMargin.Name = "BottomMargin";
        // 
        // Detail
        // 
        Detail.Controls.AddRange([_titleLabel]);
        Detail.HeightF = 89.58334F;
        Detail.Name = "Detail";
        // 
        // _titleLabel
        // 
        _titleLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        _titleLabel.Multiline = true;
        _titleLabel.Name = "_titleLabel";
        _titleLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 10, 10, 100F);
        _titleLabel.SizeF = new System.Drawing.SizeF(707F, 89.58334F);
        _titleLabel.StylePriority.UseFont = false;
        _titleLabel.StylePriority.UsePadding = false;
        _titleLabel.StylePriority.UseTextAlignment = false;
        _titleLabel.Text = "HEARING SCREENING REPORT\r\nPASS";
        _titleLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        // 
        // SinglePatientScreeningPrintReport
        // 
        Bands.AddRange([TopMargin, BottomMargin, Detail]);
        Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        Margins = new DevExpress.Drawing.DXMargins(60f, 60f, 40f, 40f);
        PageHeight = 1169;
        PageWidth = 827;
        PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
        Version = "24.2";
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
    }

    #endregion
}
