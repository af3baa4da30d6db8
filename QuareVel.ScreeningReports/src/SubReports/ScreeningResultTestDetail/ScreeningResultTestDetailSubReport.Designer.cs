using DevExpress.XtraReports;

namespace QuareVel.ScreeningReports.SubReports.ScreeningResultTestDetail;

partial class ScreeningResultTestDetailSubReport
{
    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        ReportInitializer ri = new(this, "QuareVel.ScreeningReports.SubReports.ScreeningResultTestDetail.ScreeningResultTestDetailSubReport.repx");
        topMarginBand1 = ri.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("topMarginBand1");
        detailBand1 = ri.GetControl<DevExpress.XtraReports.UI.DetailBand>("detailBand1");
        bottomMarginBand1 = ri.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("bottomMarginBand1");
        _sbTestComments = ri.GetControl<DevExpress.XtraReports.UI.XRSubreport>("_sbTestComments");
        _sbTestResult = ri.GetControl<DevExpress.XtraReports.UI.XRSubreport>("_sbTestResult");
        _sbTestHeader = ri.GetControl<DevExpress.XtraReports.UI.XRSubreport>("_sbTestHeader");
    }
}
