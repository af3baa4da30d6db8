using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace QuareVel.ScreeningReports.SubReports.TestDetailsHeader;

partial class SideBySideTestDetailsHeaderSubReport
{
    private void InitializeComponent()
    {
        var reportInitializer = new ReportInitializer(
            this,
            "QuareVel.ScreeningReports.SubReports.TestDetailsHeader.SideBySideTestDetailsHeaderSubReport.repx"
        );

        topMarginBand1 = reportInitializer.GetControl<TopMarginBand>("topMarginBand1");
        detailBand1 = reportInitializer.GetControl<DetailBand>("detailBand1");
        bottomMarginBand1 = reportInitializer.GetControl<BottomMarginBand>("bottomMarginBand1");
        _lbHeader = reportInitializer.GetControl<XRLabel>("_lbHeader");
    }

    private TopMarginBand topMarginBand1;
    private DetailBand detailBand1;
    private BottomMarginBand bottomMarginBand1;
    private XRLabel _lbHeader;
}
