/*
 * DevExpress sub-report showing one picture box filled with a rendered test viewer image.
 * Construction loads the layout from an embedded .repx, records the picture box's base size and
 * hooks BeforePrint. On each print the handler resets the box to that size, applies paper format
 * and font, and passes the box size to the view model. It then builds the data from
 * ReportParameterSet, scales the box and detail band by CustomScale and binds ReportData as
 * DataSource.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using QuareVel.TestViewer.Common.Wpf.Report.ViewModel;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.TestViewer.Common.Wpf.Report.View
{
  public class WpfTestViewerSubReport : XtraReport, IAcceptReportParameterSet
  {
    private readonly ISetupReportService _reportSetupService;
    private readonly WpfTestViewerSubReportViewModel _viewModel;

    private TopMarginBand topMarginBand1;
    private DetailBand detailBand1;
    private BottomMarginBand bottomMarginBand1;
    private XRPictureBox _xrResult;
    private System.Drawing.SizeF _resultBaseSize;

    private WpfTestViewerSubReport()
    {
      InitializeComponent();
      _resultBaseSize = _xrResult.SizeF;

      CustomScale = 1F;

      BeforePrint += OnBeforePrint;
    }

    public WpfTestViewerSubReport(ISetupReportService reportSetupService, WpfTestViewerSubReportViewModel viewModel) : this()
    {
      _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
      _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

      // Set Image Height and Width for Render
      if (_xrResult != null)
      {
        // Gives the view model a size before the first print; OnBeforePrint sets it again after
        // the paper format is applied.
        _viewModel.ReportResultImageWidth = _xrResult.Width;
        _viewModel.ReportResultImageHeight = _xrResult.Height;
      }
    }

    public float CustomScale { get; set; }

    public ReportParameterSet? ReportParameterSet { get; set; }

    private void OnBeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Each print starts from the layout size, so the scaling below does not compound.
      _xrResult.SizeF = _resultBaseSize;
      _reportSetupService.ApplyPaperFormat(this);
      _reportSetupService.ApplySystemLanguageFont(this);

      _viewModel.ReportResultImageWidth = _xrResult.Width;
      _viewModel.ReportResultImageHeight = _xrResult.Height;

      _viewModel.Initialize(ReportParameterSet);

      // Scaling comes after Initialize, so the image is rendered at the unscaled size. With a 400
      // x 200 box and CustomScale 1.5, the box becomes 600 x 300.
      _xrResult.WidthF *= CustomScale;
      _xrResult.HeightF *= CustomScale;

      detailBand1.Height = _xrResult.Height;

      DataSource = _viewModel.ReportData;
    }

    private void InitializeComponent()
    {
      ReportInitializer reportInitializer = new(this, "QuareVel.TestViewer.Common.Wpf.Report.View.WpfTestViewerSubReport.repx");

      topMarginBand1 = reportInitializer.GetControl<TopMarginBand>("topMarginBand1");
      detailBand1 = reportInitializer.GetControl<DetailBand>("detailBand1");
      bottomMarginBand1 = reportInitializer.GetControl<BottomMarginBand>("bottomMarginBand1");
      _xrResult = reportInitializer.GetControl<XRPictureBox>("_xrResult");
    }
  }
}
