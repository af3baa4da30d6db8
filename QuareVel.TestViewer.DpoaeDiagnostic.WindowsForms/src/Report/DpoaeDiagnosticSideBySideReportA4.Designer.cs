using DevExpress.XtraReports.UI;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Report;

public partial class DpoaeDiagnosticSideBySideReportA4
{
    #region Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraReports.UI.DetailBand EmptyDetails;
    private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
    private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;

    private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;

    private DevExpress.XtraReports.UI.XRLabel xrResultGraphLabel;
    private DevExpress.XtraReports.UI.WinControlContainer winControlContainer3;
    private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
    private DevExpress.XtraReports.UI.XRTable _xrTableOaeData;
    private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell;
    private DevExpress.XtraReports.UI.DetailBand DetailBand;
    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;

    /// <summary>
    /// Initializes the report.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DpoaeDiagnosticSideBySideReportA4));
        EmptyDetails = new DetailBand();
        topMarginBand1 = new TopMarginBand();
        bottomMarginBand1 = new BottomMarginBand();
        xrControlStyle1 = new XRControlStyle();
        winControlContainer3 = new WinControlContainer();
        chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
        xrResultGraphLabel = new XRLabel();
        _xrTableOaeData = new DevExpress.XtraReports.UI.XRTable();
        xrTableRow8 = new DevExpress.XtraReports.UI.XRTableRow();
        xrTableCell = new DevExpress.XtraReports.UI.XRTableCell();
        DetailBand = new DetailBand();
        TopMargin = new TopMarginBand();
        BottomMargin = new BottomMarginBand();
        ((System.ComponentModel.ISupportInitialize)chart1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)_xrTableOaeData).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        // 
        // EmptyDetails
        // 
        resources.ApplyResources(EmptyDetails, "EmptyDetails");
        EmptyDetails.Name = "EmptyDetails";
        EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        EmptyDetails.StylePriority.UseFont = false;
        // 
        // topMarginBand1
        // 
        resources.ApplyResources(topMarginBand1, "topMarginBand1");
        topMarginBand1.Name = "topMarginBand1";
        // 
        // bottomMarginBand1
        // 
        resources.ApplyResources(bottomMarginBand1, "bottomMarginBand1");
        bottomMarginBand1.Name = "bottomMarginBand1";
        // 
        // xrControlStyle1
        // 
        xrControlStyle1.Name = "xrControlStyle1";
        xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        // 
        // winControlContainer3
        // 
        resources.ApplyResources(winControlContainer3, "winControlContainer3");
        winControlContainer3.Name = "winControlContainer3";
        winControlContainer3.WinControl = chart1;
        // 
        // chart1
        // 
        resources.ApplyResources(chart1, "chart1");
        chart1.Name = "chart1";
        // 
        // xrResultGraphLabel
        // 
        resources.ApplyResources(xrResultGraphLabel, "xrResultGraphLabel");
        xrResultGraphLabel.KeepTogether = true;
        xrResultGraphLabel.Name = "xrResultGraphLabel";
        xrResultGraphLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrResultGraphLabel.StylePriority.UseBackColor = false;
        xrResultGraphLabel.StylePriority.UseFont = false;
        xrResultGraphLabel.StylePriority.UseTextAlignment = false;
        // 
        // _xrTableOaeData
        // 
        _xrTableOaeData.KeepTogether = true;
        resources.ApplyResources(_xrTableOaeData, "_xrTableOaeData");
        _xrTableOaeData.Name = "_xrTableOaeData";
        _xrTableOaeData.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            xrTableRow8});
        // 
        // xrTableRow8
        // 
        xrTableRow8.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            xrTableCell});
        xrTableRow8.Name = "xrTableRow8";
        resources.ApplyResources(xrTableRow8, "xrTableRow8");
        // 
        // xrTableCell
        // 
        xrTableCell.Name = "xrTableCell";
        resources.ApplyResources(xrTableCell, "xrTableCell");
        // 
        // DetailBand
        // 
        DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrResultGraphLabel,
            winControlContainer3,
            _xrTableOaeData});
        resources.ApplyResources(DetailBand, "DetailBand");
        DetailBand.KeepTogether = true;
        DetailBand.Name = "DetailBand";
        DetailBand.StylePriority.UseFont = false;
        // 
        // TopMargin
        // 
        resources.ApplyResources(TopMargin, "TopMargin");
        TopMargin.Name = "TopMargin";
        // 
        // BottomMargin
        // 
        resources.ApplyResources(BottomMargin, "BottomMargin");
        BottomMargin.Name = "BottomMargin";
        // 
        // DpoaeDiagnosticSideBySideReportA4
        // 
        Bands.AddRange(new Band[] { DetailBand, TopMargin, BottomMargin });
        resources.ApplyResources(this, "$this");
        StyleSheet.AddRange(new XRControlStyle[] { xrControlStyle1 });
        Version = "19.1";
        ((System.ComponentModel.ISupportInitialize)chart1).EndInit();
        ((System.ComponentModel.ISupportInitialize)_xrTableOaeData).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
    }
    #endregion
}
