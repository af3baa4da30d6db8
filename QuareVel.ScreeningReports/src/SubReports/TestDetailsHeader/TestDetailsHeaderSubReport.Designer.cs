namespace QuareVel.ScreeningReports.SubReports.TestDetailsHeader;

partial class TestDetailsHeaderSubReport
{
    private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
    private DevExpress.XtraReports.UI.DetailBand detailBand1;
    private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
    private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
    private DevExpress.XtraReports.UI.XRTable table2;
    private DevExpress.XtraReports.UI.XRTableRow tableRow2;
    private DevExpress.XtraReports.UI.XRTableCell tableCell7;
    private DevExpress.XtraReports.UI.XRTableCell tableCell2;
    private DevExpress.XtraReports.UI.XRTableCell tableCell8;
    private DevExpress.XtraReports.UI.XRTableCell tableCell1;
    private DevExpress.XtraReports.UI.XRTableCell tableCell3;
    private DevExpress.XtraReports.UI.XRTableCell tableCell11;
    private DevExpress.XtraReports.UI.XRTableCell tableCell12;
    private DevExpress.XtraReports.UI.XRPictureBox pictureBox1;
    private DevExpress.XtraReports.UI.XRPictureBox pictureBox2;
    private DevExpress.XtraReports.UI.XRLine line1;
    private DevExpress.XtraReports.UI.XRTable table1;
    private DevExpress.XtraReports.UI.XRTableRow tableRow1;
    private DevExpress.XtraReports.UI.XRTableCell _tcTypeColumnLabel;
    private DevExpress.XtraReports.UI.XRTableCell _tcProtocolColumnLabel;
    private DevExpress.XtraReports.UI.XRTableCell _tcTestDateColumnLabel;
    private DevExpress.XtraReports.UI.XRTableCell _tcLeftEarResultColumn;
    private DevExpress.XtraReports.UI.XRTableCell _tcRightEarResultColumn;
    private DevExpress.XtraReports.UI.XRTableCell _tcInstrumentColumnLabel;
    private DevExpress.XtraReports.UI.XRTableCell _tcExaminerColumnLabel;
    private DevExpress.XtraReports.UI.XRPictureBox _tcRightEarResultColumnImage;
    private DevExpress.XtraReports.UI.XRPictureBox _tcLeftEarResultColumnImage;

    /// <summary>
    /// Initializes the component.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new DevExpress.XtraReports.ReportInitializer(this, "QuareVel.ScreeningReports.SubReports.TestDetailsHeader.TestDetailsHeaderSubReport.repx");

        this.topMarginBand1 = resources.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("topMarginBand1");
        this.detailBand1 = resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("detailBand1");
        this.bottomMarginBand1 = resources.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("bottomMarginBand1");
        this.ReportHeader = resources.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
        this.table2 = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("table2");
        this.tableRow2 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow2");
        this.tableCell7 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell7");
        this.tableCell2 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell2");
        this.tableCell8 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell8");
        this.tableCell1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell1");
        this.tableCell3 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell3");
        this.tableCell11 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell11");
        this.tableCell12 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell12");
        this.pictureBox1 = resources.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("pictureBox1");
        this.pictureBox2 = resources.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("pictureBox2");
        this.line1 = resources.GetControl<DevExpress.XtraReports.UI.XRLine>("line1");
        this.table1 = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("table1");
        this.tableRow1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow1");
        this._tcTypeColumnLabel = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("_tcTypeColumnLabel");
        this._tcProtocolColumnLabel = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("_tcProtocolColumnLabel");
        this._tcTestDateColumnLabel = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("_tcTestDateColumnLabel");
        this._tcLeftEarResultColumn = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("_tcLeftEarResultColumn");
        this._tcRightEarResultColumn = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("_tcRightEarResultColumn");
        this._tcInstrumentColumnLabel = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("_tcInstrumentColumnLabel");
        this._tcExaminerColumnLabel = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("_tcExaminerColumnLabel");
        this._tcRightEarResultColumnImage = resources.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("_tcRightEarResultColumnImage");
        this._tcLeftEarResultColumnImage = resources.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("_tcLeftEarResultColumnImage");
    }
}
