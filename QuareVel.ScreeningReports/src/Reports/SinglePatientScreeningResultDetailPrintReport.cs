#pragma warning disable CS8618

using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using System.ComponentModel;
using System.Drawing;
using QuareVel.ScreeningReports.Resources;
using QuareVel.ScreeningReports.SubReports.LogoWithAddress;
using QuareVel.ScreeningReports.SubReports.PatientDemographics;
using QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultTestDetail;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;

namespace QuareVel.ScreeningReports.Reports
{
    /// <summary>
    /// Prints one patient's hearing screening detail. The report header holds logo, title,
    /// demographics and comments. Later pages show a page header with logo and condensed
    /// demographics. Every page has the common footer.
    /// </summary>
    public class SinglePatientScreeningResultDetailPrintReport : XtraReport, IAcceptReportParameterSet, IProvideReportService
    {
        /// <summary>
        /// Filled only by the injecting constructor and read only in OnBeforePrint, where each
        /// becomes the ReportSource of a slot created in InitializeComponent.
        /// </summary>
        private readonly ISetupReportService _reportSetupService;
        private readonly LogoWithAddressPrintSubReport _logoWithAddressReport;
        private readonly PatientDemographicsPrintSubReport _patientDemographicsSubReport;
        private readonly PatientDemographicsCondensedPrintSubReport _patientDemographicsCondensedSubReport;
        private readonly SinglePatientScreeningResultTestDetailSubReport _singlePatientScreeningResultTestDetailSubReport;
        private readonly PrintPreviewCommentReport _printPreviewCommentReport;
        private readonly CommonPageFooter _commonPageFooterReport;

        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        /// <summary>
        /// Slots created empty by InitializeComponent; their ReportSource stays unset until
        /// OnBeforePrint runs.
        /// </summary>
        private XRSubreport _singlePatientScreeningResultTestDetailSubReportControl;
        private ReportHeaderBand ReportHeader;
        private XRSubreport _printPreviewCommentSubReportControl;
        private XRSubreport _patientDemographicsSubReportControl;
        private XRSubreport _logoSubReportControl;
        private XRLabel _titleLabel;
        private PageHeaderBand PageHeader;
        private XRSubreport _pageHeaderLogoSubReportControl;
        private XRSubreport _patientDemographicsCondensedSubReportControl;
        private PageFooterBand PageFooter;
        private XRSubreport _pageFooterSubReportControl;

        public SinglePatientScreeningResultDetailPrintReport()
        {
            // Builds the bands and empty subreport slots with A4 defaults; no subreport or service
            // is touched here.
            InitializeComponent();

            // Subscribing here means every instance hooks OnBeforePrint exactly once, because the
            // injecting constructor chains through this() before storing its dependencies.
            BeforePrint += OnBeforePrint;
            // Unhooks the handler on dispose so the subscription does not outlive the report.
            Disposed += (s, e) => BeforePrint -= OnBeforePrint;
        }

        /// <summary>
        /// Every subreport is injected here and must not be null. The parameterless constructor
        /// leaves these fields unset, which fails once OnBeforePrint runs.
        /// </summary>
        public SinglePatientScreeningResultDetailPrintReport(ISetupReportService reportSetupService,
            LogoWithAddressPrintSubReport logoWithAddressReport,
            PatientDemographicsPrintSubReport patientDemographicsSubReport,
            PatientDemographicsCondensedPrintSubReport patientDemographicsCondensedSubReport,
            SinglePatientScreeningResultTestDetailSubReport singlePatientScreeningResultTestDetailSubReport,
            PrintPreviewCommentReport printPreviewCommentReport,
            CommonPageFooter commonPageFooterReport) : this()
        {
            // Each check throws at construction, so a missing dependency shows up here rather than
            // as a NullReferenceException inside OnBeforePrint.
            _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
            _logoWithAddressReport = logoWithAddressReport ?? throw new ArgumentNullException(nameof(logoWithAddressReport));
            _patientDemographicsSubReport = patientDemographicsSubReport ?? throw new ArgumentNullException(nameof(patientDemographicsSubReport));
            _patientDemographicsCondensedSubReport = patientDemographicsCondensedSubReport ?? throw new ArgumentNullException(nameof(patientDemographicsCondensedSubReport));
            _singlePatientScreeningResultTestDetailSubReport = singlePatientScreeningResultTestDetailSubReport ?? throw new ArgumentNullException(nameof(singlePatientScreeningResultTestDetailSubReport));
            _printPreviewCommentReport = printPreviewCommentReport ?? throw new ArgumentNullException(nameof(printPreviewCommentReport));
            _commonPageFooterReport = commonPageFooterReport ?? throw new ArgumentNullException(nameof(commonPageFooterReport));
        }

        /// <summary>
        /// Must be assigned before printing. OnBeforePrint hands it on to the subreports that show
        /// patient data.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; } = null!;

        /// <summary>
        /// The list is built once per report instance on first call to Get and reused afterwards.
        /// </summary>
        private readonly Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList = new(CreateReportInformation);

        /// <summary>
        /// Repeated calls return the same cached array, not a fresh one.
        /// </summary>
        public IEnumerable<ReportInformation> Get() => _lazyReportInformationList.Value;

        /// <summary>
        /// Offers the same report under one signature and title in three paper sizes: A4, Letter
        /// and A5. The type alone is the same for all three, so they differ only by format.
        /// </summary>
        private static IEnumerable<ReportInformation> CreateReportInformation()
             => new[]
               {
                    new ReportInformation(Signatures.PatientHearingScreeningResultDetailReport,
                        () => ReportResources.HearingScreeningReport_DetailReport,
                        typeof(SinglePatientScreeningResultDetailPrintReport),
                        ReportPaperFormat.A4),
                    new ReportInformation(Signatures.PatientHearingScreeningResultDetailReport,
                        () => ReportResources.HearingScreeningReport_DetailReport,
                        typeof(SinglePatientScreeningResultDetailPrintReport),
                        ReportPaperFormat.Letter),
                    new ReportInformation(Signatures.PatientHearingScreeningResultDetailReport,
                        () => ReportResources.HearingScreeningReport_DetailReport,
                        typeof(SinglePatientScreeningResultDetailPrintReport),
                        ReportPaperFormat.A5)
               };
        /// <summary>
        /// Runs before the report is printed. The translated title, paper format, watermark and
        /// font are all set here, so creating the report alone never calls the setup service.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            // The resource key is passed exactly as spelled. Correcting its spelling here alone
            // would break the lookup unless the resource entry is renamed as well.
            var fieldLabelResourcesReportResources = FieldLabelResources.ResourceManager;
            // Overwrites the default text "DETAIL REPORT" set in InitializeComponent with the
            // translation for the system language.
            _titleLabel.Text = _reportSetupService.GetSystemLanguageTranslation(fieldLabelResourcesReportResources, "SinglePatientScreeningReultDetailReport_Title_Label");

            // These calls receive the whole report after the title is set; the A4 size, margins
            // and Arial 9.75 font from InitializeComponent are the values they start from.
            _reportSetupService.ApplyPaperFormat(this);
            _reportSetupService.ApplyWatermark(this);
            _reportSetupService.ApplySystemLanguageFont(this);
            // The font is set after ApplySystemLanguageFont so the title uses the face that call
            // chose. The bold 12-point size would otherwise be lost.
            _titleLabel.Font = new Font(Font.Name, 12, FontStyle.Bold);

            // ReportSource is assigned at print time because the injected subreports do not exist
            // yet when InitializeComponent runs.
            _logoSubReportControl.ReportSource = _logoWithAddressReport;
            // The same logo instance fills both the first-page header and the later-page header.
            _pageHeaderLogoSubReportControl.ReportSource = _logoWithAddressReport;

            // Each subreport gets the parameter set before it becomes a ReportSource, so it prints
            // with this report's patient data. If ReportParameterSet was never assigned, null is
            // passed along.
            _patientDemographicsSubReport.ReportParameterSet = ReportParameterSet;
            _patientDemographicsSubReportControl.ReportSource = _patientDemographicsSubReport;

            _printPreviewCommentReport.ReportParameterSet = ReportParameterSet;
            _printPreviewCommentSubReportControl.ReportSource = _printPreviewCommentReport;

            _patientDemographicsCondensedSubReport.ReportParameterSet = ReportParameterSet;
            _patientDemographicsCondensedSubReportControl.ReportSource = _patientDemographicsCondensedSubReport;

            _singlePatientScreeningResultTestDetailSubReport.ReportParameterSet = ReportParameterSet;
            _singlePatientScreeningResultTestDetailSubReportControl.ReportSource = _singlePatientScreeningResultTestDetailSubReport;

            // The footer is the one subreport attached without a parameter set.
            _pageFooterSubReportControl.ReportSource = _commonPageFooterReport;
        }

        /// <summary>
        /// Disposes the designer container, if any, before the base report; the base call raises
        /// Disposed and so runs the unhook handler added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the report header top to bottom with touching edges: the logo sits at 0 with
        /// height 23, the title runs from 23 for 89.58334 to 112.5833, demographics run to 135.5833
        /// and comments to 158.5833, which is exactly the header height. The title width of 707
        /// equals the A4 page width of 827 less the 60 left and 60 right margins. PageHeader uses
        /// NotWithReportHeader, so page one shows the full header and later pages the 60-high
        /// condensed one. Moving a header control means adjusting every control below it and the
        /// band height.
        /// </summary>
        private void InitializeComponent()
        {
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this._singlePatientScreeningResultTestDetailSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this._printPreviewCommentSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this._patientDemographicsSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this._logoSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this._titleLabel = new DevExpress.XtraReports.UI.XRLabel();
            this._pageHeaderLogoSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this._patientDemographicsCondensedSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this._pageFooterSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // TopMargin
            //
            this.TopMargin.HeightF = 40F;
            this.TopMargin.Name = "TopMargin";
            //
            // BottomMargin
            //
            this.BottomMargin.HeightF = 40F;
            this.BottomMargin.Name = "BottomMargin";
            //
            // Detail
            //
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._singlePatientScreeningResultTestDetailSubReportControl});
            this.Detail.HeightF = 23F;
            this.Detail.Name = "Detail";
            //
            // ReportHeader
            //
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._printPreviewCommentSubReportControl,
            this._patientDemographicsSubReportControl,
            this._logoSubReportControl,
            this._titleLabel});
            this.ReportHeader.HeightF = 158.5833F;
            this.ReportHeader.Name = "ReportHeader";
            //
            // PageHeader
            //
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._pageHeaderLogoSubReportControl,
            this._patientDemographicsCondensedSubReportControl});
            this.PageHeader.HeightF = 60F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.PrintOn = DevExpress.XtraReports.UI.PrintOnPages.NotWithReportHeader;
            //
            // PageFooter
            //
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._pageFooterSubReportControl});
            this.PageFooter.HeightF = 23F;
            this.PageFooter.Name = "PageFooter";
            //
            // _singlePatientScreeningResultTestDetailSubReportControl
            //
            this._singlePatientScreeningResultTestDetailSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this._singlePatientScreeningResultTestDetailSubReportControl.Name = "_singlePatientScreeningResultTestDetailSubReportControl";
            this._singlePatientScreeningResultTestDetailSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            //
            // _printPreviewCommentSubReportControl
            //
            this._printPreviewCommentSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 135.5833F);
            this._printPreviewCommentSubReportControl.Name = "_printPreviewCommentSubReportControl";
            this._printPreviewCommentSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            //
            // _patientDemographicsSubReportControl
            //
            this._patientDemographicsSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 112.5833F);
            this._patientDemographicsSubReportControl.Name = "_patientDemographicsSubReportControl";
            this._patientDemographicsSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            //
            // _logoSubReportControl
            //
            this._logoSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this._logoSubReportControl.Name = "_logoSubReportControl";
            this._logoSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            //
            // _titleLabel
            //
            this._titleLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            this._titleLabel.Multiline = true;
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 10, 10, 100F);
            this._titleLabel.SizeF = new System.Drawing.SizeF(707F, 89.58334F);
            this._titleLabel.StylePriority.UseFont = false;
            this._titleLabel.StylePriority.UsePadding = false;
            this._titleLabel.StylePriority.UseTextAlignment = false;
            this._titleLabel.Text = "DETAIL REPORT\r\n";
            this._titleLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            //
            // _pageHeaderLogoSubReportControl
            //
            this._pageHeaderLogoSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this._pageHeaderLogoSubReportControl.Name = "_pageHeaderLogoSubReportControl";
            this._pageHeaderLogoSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            //
            // _patientDemographicsCondensedSubReportControl
            //
            this._patientDemographicsCondensedSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 30F);
            this._patientDemographicsCondensedSubReportControl.Name = "_patientDemographicsCondensedSubReportControl";
            this._patientDemographicsCondensedSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            //
            // _pageFooterSubReportControl
            //
            this._pageFooterSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this._pageFooterSubReportControl.Name = "_pageFooterSubReportControl";
            this._pageFooterSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            //
            // SinglePatientScreeningResultDetailPrintReport
            //
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail,
            this.ReportHeader,
            this.PageHeader,
            this.PageFooter});
            this.DisplayName = "SinglePatientScreeningResultReport";
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new DevExpress.Drawing.DXMargins(60F, 60F, 40F, 40F);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.Version = "24.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
