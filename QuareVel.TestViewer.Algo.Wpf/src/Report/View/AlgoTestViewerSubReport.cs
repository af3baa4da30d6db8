/*
 * Report whose layout comes from an embedded .repx resource, with a single picture box showing the
 * rendered viewer image. The public constructor gives the view model the picture box size before
 * any printing. BeforePrint then applies paper format and font, initializes the view model with
 * the parameter set the host assigned, and binds its data.
 */
using System;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.TestViewer.Algo.Wpf.Report.ViewModel;
using System.ComponentModel;

namespace QuareVel.TestViewer.Algo.Wpf.Report.View;

public class AlgoTestViewerSubReport : XtraReport, IAcceptReportParameterSet
{
    private readonly ISetupReportService _reportSetupService;
    private readonly AlgoTestViewerSubReportViewModel _viewModel;

    private TopMarginBand topMarginBand1;
    private DetailBand detailBand1;
    private BottomMarginBand bottomMarginBand1;
    private XRPictureBox _xrResult;
    private ObjectDataSource objectDataSource1;

    /// <summary>
    /// The public constructor chains to this one, so the controls, including _xrResult, are loaded
    /// before their size is read.
    /// </summary>
    private AlgoTestViewerSubReport()
    {
        InitializeComponent();

        BeforePrint += OnBeforePrint;
    }

    public AlgoTestViewerSubReport(
        ISetupReportService reportSetupService,
        AlgoTestViewerSubReportViewModel viewModel) : this()
    {
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

        if (_xrResult is not null)
        {
            // These report control dimensions are passed on unchanged as the bitmap's pixel width
            // and height.
            _viewModel.ReportResultImageWidth = _xrResult.Width;
            _viewModel.ReportResultImageHeight = _xrResult.Height;
        }
    }

    public ReportParameterSet ReportParameterSet
    {
        get;
        set;
    }

    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        // If the parameter set is null or lacks the test list, Initialize changes nothing and the
        // earlier ReportData, possibly null, is bound.
        _viewModel.Initialize(ReportParameterSet);

        DataSource = _viewModel.ReportData;
    }

    private void InitializeComponent()
    {
        var initializer = new DevExpress.XtraReports.ReportInitializer(this, "QuareVel.TestViewer.Algo.Wpf.Report.View.AlgoTestViewerSubReport.repx");

        topMarginBand1 = initializer.GetControl<TopMarginBand>("topMarginBand1");
        detailBand1 = initializer.GetControl<DetailBand>("detailBand1");
        bottomMarginBand1 = initializer.GetControl<BottomMarginBand>("bottomMarginBand1");
        _xrResult = initializer.GetControl<XRPictureBox>("_xrResult");
        objectDataSource1 = initializer.GetDataSource<ObjectDataSource>("objectDataSource1");
    }
}
