using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultTestDetail;

/// <summary>
/// Sub report for multiple audiology tests with sub test details.
/// </summary>
partial class SinglePatientScreeningResultTestDetailSubReport
{
    /// <summary>
    /// Disposes all resources.
    /// </summary>
    /// <param name="disposing">Indicates whether gets called by user-code directly (<c>true</c>) or is part of a finalizer (<c>false</c>).</param>
    protected override void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            BeforePrint -= OnBeforePrint;

            _isDisposed = true;
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        var reportInitializer = new ReportInitializer(this, "QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultTestDetail.SinglePatientScreeningResultTestDetailSubReport.repx");
        this.topMarginBand1 = reportInitializer.GetControl<global::DevExpress.XtraReports.UI.TopMarginBand>("topMarginBand1");
        this.detailBand1 = reportInitializer.GetControl<global::DevExpress.XtraReports.UI.DetailBand>("detailBand1");
        this.bottomMarginBand1 = reportInitializer.GetControl<global::DevExpress.XtraReports.UI.BottomMarginBand>("bottomMarginBand1");
    }

    /// <summary>
    /// Flag indicating the report was disposed already.
    /// </summary>
    private bool _isDisposed;
    private TopMarginBand topMarginBand1;
    private DetailBand detailBand1;
    private BottomMarginBand bottomMarginBand1;
}
