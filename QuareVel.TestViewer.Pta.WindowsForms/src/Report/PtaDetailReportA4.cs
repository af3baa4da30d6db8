/*
 * Prints a PTA audiogram as an A4 sub-report. The constructor places one chart in a detail band
 * and applies the paper format. BeforePrint then draws the PTA test found in ReportParameterSet
 * into that chart.
 */
using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Pta.WindowsForms.Report;

/// <summary>
/// The audiogram of a PTA test as its detail sub-report on A4 paper. The Letter and side-by-side
/// reports print the same audiogram in their own slots.
/// </summary>
public class PtaDetailReportA4 : XtraReport, IAcceptReportParameterSet
{
    /// <summary>
    /// Pairs A4 paper and half-page use with this class and the PTA test type signature.
    /// </summary>
    public static readonly SubReportInformation SubReportInformation = new(ReportPaperFormat.A4, SubReportPageConsumption.HalfPage,
        SubReportContentType.TestDetail, typeof(PtaDetailReportA4), PtaTestInformation.TestTypeSignature);

    private readonly Chart _ptaChart = new() { Width = 650, Height = 450 };

    public PtaDetailReportA4(ISetupReportService setupReportService)
    {
        if (setupReportService is null)
        {
            // Without the setup service no paper format could be applied, so construction fails at
            // once.
            throw new ArgumentNullException(nameof(setupReportService));
        }

        _ptaChart.ChartAreas.Add(new ChartArea("ChartArea1"));
        // The band is 460 high, 10 more than the 450-high chart it holds.
        var detail = new DetailBand { HeightF = 460 };
        detail.Controls.Add(new WinControlContainer { WinControl = _ptaChart, WidthF = 650, HeightF = 450 });
        Bands.Add(detail);
        BeforePrint += OnBeforePrint;

        setupReportService.ApplyPaperFormat(this);
    }

    public ReportParameterSet ReportParameterSet { get; set; }

    /// <summary>
    /// Draws the audiogram of the PTA test in the parameter set; other tests leave the chart empty.
    /// </summary>
    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        // Unlike the other test reports, a missing parameter set or detail entry here does not
        // throw; the chart just stays empty.
        if (ReportParameterSet is null
            || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var value)
            || value is not PtaTestInformation testInformation)
        {
            return;
        }

        // The audiogram images go onto the chart before the test's data is drawn.
        PtaViewerHelper.AddAudiogramImagesToChart(_ptaChart);
        PtaViewerHelper.UpdatePtaChart(testInformation, _ptaChart);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            BeforePrint -= OnBeforePrint;
            // The handler is detached before the chart is disposed.
            _ptaChart.Dispose();
        }

        base.Dispose(disposing);
    }
}
