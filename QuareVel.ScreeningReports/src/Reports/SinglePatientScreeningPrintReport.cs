/*
 * Defines a DevExpress print report for one patient's screening result, offered as a pass report
 * in A4, Letter and A5. The container builds it through the public constructor, supplying a setup
 * service and four sub-reports. The main work happens in the BeforePrint handler. It applies paper
 * format, watermark and language font, sets the translated bold title, and then appends the
 * sub-reports to the header, detail and page-footer bands. The sub-reports are added only if
 * ReportParameterSet has been set before printing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using QuareVel.ScreeningReports.Extensions;
using QuareVel.ScreeningReports.Resources;
using QuareVel.ScreeningReports.ReportDto;
using QuareVel.ScreeningReports.SubReports.LogoWithAddress;
using QuareVel.ScreeningReports.SubReports.PassLetterToParents;
using QuareVel.ScreeningReports.SubReports.PatientDemographics;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;

namespace QuareVel.ScreeningReports.Reports;

public partial class SinglePatientScreeningPrintReport : XtraReport, IAcceptReportParameterSet, IProvideReportService
{
    /// <summary>
    /// Applies page settings and translates the title during OnBeforePrint.
    /// </summary>
    private readonly ISetupReportService _reportSetupService;
    private readonly LogoWithAddressPrintSubReport _logoWithAddressReport;
    private readonly PatientDemographicsPrintSubReport _patientDemographicsSubReport;
    private readonly PassLetterToParentsPrintSubReport _passLetterSubReport;
    private readonly CommonPageFooter _commonPageFooterReport;

    /// <summary>
    /// Built on the first call to Get and reused afterwards, so every call returns the same three
    /// entries.
    /// </summary>
    private readonly Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList = new Lazy<IEnumerable<ReportInformation>>(CreateReportInformation);

    /// <summary>
    /// The public constructor chains here, so the designer layout and the BeforePrint subscription
    /// exist before the dependencies are stored.
    /// </summary>
    private SinglePatientScreeningPrintReport()
    {
        InitializeComponent();
        // Starts with an empty list typed to PatientAndTestReportData rather than a null data
        // source.
        DataSource = new List<PatientAndTestReportData>();
        BeforePrint += OnBeforePrint;
        // Unsubscribes the handler when the report is disposed.
        Disposed += (s, e) =>
        {
            BeforePrint -= OnBeforePrint;
        };
    }

    public SinglePatientScreeningPrintReport(ISetupReportService reportSetupService,
        LogoWithAddressPrintSubReport logoWithAddressReport,
        PassLetterToParentsPrintSubReport passLetterSubReport,
        PatientDemographicsPrintSubReport patientDemographicsSubReport,
        CommonPageFooter commonPageFooterReport)
        : this()
    {
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        _logoWithAddressReport = logoWithAddressReport ?? throw new ArgumentNullException(nameof(logoWithAddressReport));
        _passLetterSubReport = passLetterSubReport ?? throw new ArgumentNullException(nameof(passLetterSubReport));
        _patientDemographicsSubReport = patientDemographicsSubReport ?? throw new ArgumentNullException(nameof(patientDemographicsSubReport));
        _commonPageFooterReport = commonPageFooterReport ?? throw new ArgumentNullException(nameof(commonPageFooterReport));
    }

    public ReportParameterSet? ReportParameterSet { get; set; }

    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        // Throws before any page setup if the field-label resources have no ResourceManager,
        // because the title translation below needs one.
        var resourceManager = FieldLabelResources.ResourceManager
            ?? throw new InvalidOperationException("ResourceManager is undefined.");

        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplyWatermark(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        // The font is read after ApplySystemLanguageFont, so the title uses the language font's
        // family at 12 points bold. For example, the designer's Arial 9.75 becomes Arial 12 bold.
        // If the font has no name, null is passed to ApplyFont.
        var titleFont = Font?.Name is not null
            ? new Font(Font.Name, 12f, FontStyle.Bold)
            : null;

        _titleLabel.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, "SinglePatientScreeningReport_Title_Label"));
        _titleLabel.ApplyFont(titleFont);

        // Without a parameter set, only the page setup and title are applied. Otherwise the logo
        // goes into the header, demographics and then the pass letter into the detail band, and
        // the footer into the page footer, in that order.
        if (ReportParameterSet is not null)
        {
            this.AppendSubReport(_logoWithAddressReport, ReportParameterSet, ReportContentPosition.ReportHeader);
            this.AppendSubReport(_patientDemographicsSubReport, ReportParameterSet, ReportContentPosition.Detail);
            this.AppendSubReport(_passLetterSubReport, ReportParameterSet, ReportContentPosition.Detail);
            this.AppendSubReport(_commonPageFooterReport, ReportParameterSet, ReportContentPosition.PageFooter);
        }
    }

    /// <summary>
    /// Get information about this report
    /// </summary>
    public IEnumerable<ReportInformation> Get()
    {
        return _lazyReportInformationList.Value;
    }

    /// <summary>
    /// Returns three entries that differ only in paper format. The name is a delegate, so
    /// ReportResources is read each time the name is requested rather than once here.
    /// </summary>
    private static IEnumerable<ReportInformation> CreateReportInformation()
    {
        return
        [
            new ReportInformation(
                Signatures.PassHearingScreeningReport,
                () => ReportResources.HearingScreeningReport_PassReport,
                typeof(SinglePatientScreeningPrintReport),
                ReportPaperFormat.A4),
            new ReportInformation(
                Signatures.PassHearingScreeningReport,
                () => ReportResources.HearingScreeningReport_PassReport,
                typeof(SinglePatientScreeningPrintReport),
                ReportPaperFormat.Letter),
            new ReportInformation(
                Signatures.PassHearingScreeningReport,
                () => ReportResources.HearingScreeningReport_PassReport,
                typeof(SinglePatientScreeningPrintReport),
                ReportPaperFormat.A5)
        ];
    }
}
