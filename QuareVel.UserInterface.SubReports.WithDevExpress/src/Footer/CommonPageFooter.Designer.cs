using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Footer;

public partial class CommonPageFooter
{
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private DetailBand Detail;
    private XRLabel _xrReportDate;
    private XRPageInfo _xrPageInfo1;
    private XRLabel _xrApplicationInformation;

    private void InitializeComponent()
    {
        var reportInitializer = new ReportInitializer(this, "QuareVel.UserInterface.SubReports.WithDevExpress.Footer.CommonPageFooter.repx");

        TopMargin = reportInitializer.GetControl<TopMarginBand>("TopMargin");
        BottomMargin = reportInitializer.GetControl<BottomMarginBand>("BottomMargin");
        Detail = reportInitializer.GetControl<DetailBand>("Detail");
        _xrReportDate = reportInitializer.GetControl<XRLabel>("_xrReportDate");
        _xrPageInfo1 = reportInitializer.GetControl<XRPageInfo>("_xrPageInfo1");
        _xrApplicationInformation = reportInitializer.GetControl<XRLabel>("_xrApplicationInformation");
    }
}
