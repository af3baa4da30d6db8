/*
 * Fills the shared page footer subreport at print time. The designer partial binds the bands and
 * labels from a stored layout. Each BeforePrint then localises the page-number text, applies paper
 * format and the system language font, and has the view model build one information record from
 * ReportParameterSet. That record becomes the single-row data source.
 */
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.SubReports.WithDevExpress.Properties;
using System;
using System.ComponentModel;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Footer;

public partial class CommonPageFooter : XtraReport, IAcceptReportParameterSet
{
    private readonly ISetupReportService _reportSetupService;
    private readonly CommonPageFooterViewModel _viewModel;

    /// <summary>
    /// Defaults to null, so the host has to assign it before printing because OnBeforePrint hands
    /// it to the view model.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; } = null!;

    private CommonPageFooter()
    {
        InitializeComponent();

        BeforePrint += OnBeforePrint;
    }

    public CommonPageFooter(ISetupReportService reportSetupService, CommonPageFooterViewModel viewModel)
        : this()
    {
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));

        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    }

    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        var resourceManager = SubReportResource.ResourceManager ?? throw new InvalidOperationException("ResourceManager is undefined.");

        if (_xrPageInfo1 is not null)
        {
            // Assigning before appending resets the format on every print, so a reprint does not
            // stack a second suffix.
            _xrPageInfo1.TextFormatString = _reportSetupService.GetSystemLanguageTranslation(resourceManager, "CommonPageFooterSubReport_Page_Label");
            _xrPageInfo1.TextFormatString += " {0} / {1}";
        }

        _reportSetupService.ApplyPaperFormat(this);

        _reportSetupService.ApplySystemLanguageFont(this);

        _viewModel.Initialize(ReportParameterSet);

        DataSource = new ReportInformationUiData[]
        {
            _viewModel.CommonReportInformationUiData
        };
    }
}
