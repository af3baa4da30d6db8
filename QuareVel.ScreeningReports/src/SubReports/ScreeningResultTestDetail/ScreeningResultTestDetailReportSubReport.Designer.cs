using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.ScreeningReports.SubReports.ScreeningResultTestDetail;

partial class ScreeningResultTestDetailReportSubReport
{
    /// <summary>
    ///     Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
        detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
        bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
        _sbTestComments = new DevExpress.XtraReports.UI.XRSubreport();
        _sbTestResult = new DevExpress.XtraReports.UI.XRSubreport();
        _sbTestHeader = new DevExpress.XtraReports.UI.XRSubreport();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        // 
        // topMarginBand1
        // 
        topMarginBand1.HeightF = 0F;
        topMarginBand1.Name = "topMarginBand1";
        // 
        // detailBand1
        // 
        detailBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { _sbTestComments, _sbTestResult, _sbTestHeader });
        detailBand1.HeightF = 69F;
        detailBand1.Name = "detailBand1";
        // 
        // bottomMarginBand1
        // 
        bottomMarginBand1.HeightF = 0F;
        bottomMarginBand1.Name = "bottomMarginBand1";
        // 
        // _sbTestComments
        // 
        _sbTestComments.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46F);
        _sbTestComments.Name = "_sbTestComments";
        _sbTestComments.SizeF = new System.Drawing.SizeF(100F, 23F);
        // 
        // _sbTestResult
        // 
        _sbTestResult.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
        _sbTestResult.Name = "_sbTestResult";
        _sbTestResult.SizeF = new System.Drawing.SizeF(100F, 23F);
        // 
        // _sbTestHeader
        // 
        _sbTestHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        _sbTestHeader.Name = "_sbTestHeader";
        _sbTestHeader.SizeF = new System.Drawing.SizeF(100F, 23F);
        // 
        // ScreeningResultTestDetailReportSubReport
        // 
        Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { topMarginBand1, detailBand1, bottomMarginBand1 });
        Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        Margins = new DevExpress.Drawing.DXMargins(60F, 60F, 0F, 0F);
        PageHeight = 1169;
        PageWidth = 827;
        PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
        Version = "24.2";
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
    }

    #endregion
    #region Fields

    /// <summary>
    ///     Wraps _reportSetupService.
    /// </summary>
    private readonly ISetupReportService _reportSetupService;

    /// <summary>
    ///     Wraps typeResolverService.
    /// </summary>
    private readonly ITypeResolverService _typeResolverService;

    private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
    private DevExpress.XtraReports.UI.DetailBand detailBand1;
    private DevExpress.XtraReports.UI.XRSubreport _sbTestComments;
    private DevExpress.XtraReports.UI.XRSubreport _sbTestResult;
    private DevExpress.XtraReports.UI.XRSubreport _sbTestHeader;
    private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;

    #endregion
}
