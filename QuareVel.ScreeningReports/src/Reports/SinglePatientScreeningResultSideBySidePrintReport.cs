/*
 * Builds a DevExpress report that prints one patient's screening results. The report is made of
 * injected sub-reports placed in four bands: a report header with logo, title, full demographics
 * and comments; a page header with logo and condensed demographics; a detail band with the
 * side-by-side results; and a page footer. The caller sets ReportParameterSet. At each print, the
 * BeforePrint handler translates the title and lets the setup service apply paper format,
 * watermark and font. It then hands that parameter set to four of the sub-reports and attaches
 * every sub-report to its control. Get exposes the descriptors under which the report is offered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using QuareVel.ScreeningReports.Resources;
using QuareVel.ScreeningReports.SubReports.LogoWithAddress;
using QuareVel.ScreeningReports.SubReports.PatientDemographics;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;
using QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultSideBySide;

namespace QuareVel.ScreeningReports.Reports
{
   /// <summary>
   /// Report listing one patient's screening results side by side. All sub-reports are injected and
   /// are only wired to their subreport controls in OnBeforePrint, so the designer layout holds
   /// empty placeholders until printing.
   /// </summary>
   public class SinglePatientScreeningResultSideBySidePrintReport : XtraReport, IAcceptReportParameterSet, IProvideReportService
   {
      #region Fields
      /// <summary>
      /// Used only inside OnBeforePrint, for the title translation and for the three adjustments it
      /// makes to this report.
      /// </summary>
      private readonly ISetupReportService _reportSetupService;
      /// <summary>
      /// One instance feeds two subreport controls: the report-header logo and the page-header
      /// logo.
      /// </summary>
      private readonly LogoWithAddressPrintSubReport _logoWithAddressReport;
      private readonly PatientDemographicsPrintSubReport _patientDemographicsSubReport;
      private readonly PatientDemographicsCondensedPrintSubReport _patientDemographicsCondensedSubReport;
      private readonly SinglePatientScreeningResultSideBySidePrintSubReport _singlePatientScreeningResultSideBySideSubReport;
      private readonly PrintPreviewCommentReport _printPreviewCommentReport;
      private readonly CommonPageFooter _commonPageFooterReport;
      /// <summary>
      /// InitializeComponent never assigns this, so it stays null and the check in Dispose skips
      /// it.
      /// </summary>
      private IContainer components = null;
      private TopMarginBand TopMargin;
      private BottomMarginBand BottomMargin;
      private DetailBand Detail;
      private XRSubreport _singlePatientScreeningResultSideBySideSubReportControl;

      /// <summary>
      /// An instance field, not a static one, so each new report builds its own descriptor array on
      /// its first Get call. The default Lazy mode runs the factory at most once, even if Get is
      /// called from several threads.
      /// </summary>
      private readonly System.Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList = new(CreateReportInformation);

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
      #endregion
      #region ControlBag
      /// <summary>
      /// Parameterless constructor used by the public one; it builds the layout and hooks
      /// BeforePrint, which is unhooked again when the report is disposed.
      /// </summary>
      private SinglePatientScreeningResultSideBySidePrintReport()
      {
         // The controls must exist before OnBeforePrint is hooked, because the handler writes to
         // them.
         InitializeComponent();
         this.BeforePrint += OnBeforePrint;
         this.Disposed += (s, e) =>
         {
            this.BeforePrint -= OnBeforePrint;
         };
      }
      /// <summary>
      /// Every dependency is required; a null argument throws ArgumentNullException before the
      /// report can be printed.
      /// </summary>
      public SinglePatientScreeningResultSideBySidePrintReport(ISetupReportService reportSetupService,
                                                           LogoWithAddressPrintSubReport logoWithAddressReport,
                                                           PatientDemographicsPrintSubReport patientDemographicsSubReport,
                                                           PatientDemographicsCondensedPrintSubReport patientDemographicsCondensedSubReport,
                                                           SinglePatientScreeningResultSideBySidePrintSubReport singlePatientScreeningResultSideBySideSubReport,
                                                           PrintPreviewCommentReport printPreviewCommentReport,
                                                           CommonPageFooter commonPageFooterReport)
         : this()
      {
         // Each readonly field is set once here. The throw expressions run in argument order, so
         // when several arguments are null, the exception names the first of them.
         _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
         _logoWithAddressReport = logoWithAddressReport ?? throw new ArgumentNullException(nameof(logoWithAddressReport));
         _patientDemographicsSubReport = patientDemographicsSubReport ?? throw new ArgumentNullException(nameof(patientDemographicsSubReport));
         _patientDemographicsCondensedSubReport = patientDemographicsCondensedSubReport ?? throw new ArgumentNullException(nameof(patientDemographicsCondensedSubReport));
         _singlePatientScreeningResultSideBySideSubReport = singlePatientScreeningResultSideBySideSubReport ?? throw new ArgumentNullException(nameof(singlePatientScreeningResultSideBySideSubReport));
         _printPreviewCommentReport = printPreviewCommentReport ?? throw new ArgumentNullException(nameof(printPreviewCommentReport));
         _commonPageFooterReport  = commonPageFooterReport ?? throw new ArgumentNullException(nameof(commonPageFooterReport));   
      }
      #endregion

      #region IAcceptReportParameterSet
      /// <summary>
      /// Set by the caller before printing; OnBeforePrint passes this same instance on to each
      /// parameterised sub-report.
      /// </summary>
      public ReportParameterSet ReportParameterSet { get; set; }

      #endregion

      #region IProvideReportService

      /// <summary>
      /// Returns the same cached sequence each time; only the first call runs
      /// CreateReportInformation.
      /// </summary>
      public IEnumerable<ReportInformation> Get()
      {
         return _lazyReportInformationList.Value;
      }

      /// <summary>
      /// One entry per paper format (Letter, A4, A5), all with the same signature, title and report
      /// type, so the report is offered once per format. Built once through the Lazy field and
      /// reused on every Get call.
      /// </summary>
      private static IEnumerable<ReportInformation> CreateReportInformation()
      {
         // Titles are passed as lambdas, so ReportResources is read each time a title is
         // requested, not once when this array is built and cached.
         return new[]
         {
            new ReportInformation(Signatures.PatientHearingScreeningResultSideBySideReport, () => ReportResources.HearingScreeningReport_SideBySideReport, typeof(SinglePatientScreeningResultSideBySidePrintReport), ReportPaperFormat.Letter),
            new ReportInformation(Signatures.PatientHearingScreeningResultSideBySideReport, () => ReportResources.HearingScreeningReport_SideBySideReport, typeof(SinglePatientScreeningResultSideBySidePrintReport), ReportPaperFormat.A4),
            new ReportInformation(Signatures.PatientHearingScreeningResultSideBySideReport, () => ReportResources.HearingScreeningReport_SideBySideReport, typeof(SinglePatientScreeningResultSideBySidePrintReport), ReportPaperFormat.A5)
         };
      }

      #endregion

      #region EventHandler

      /// <summary>
      /// Runs before every print, so the wiring below is repeated each time the report is printed.
      /// </summary>
      private void OnBeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
      {
         // Translate labels first
         var resources = FieldLabelResources.ResourceManager;
         // The designer text "SIDE BY SIDE REPORT" is only a placeholder; the printed title always
         // comes from the system language translation.
         _titleLabel.Text = _reportSetupService.GetSystemLanguageTranslation(
             resources, "SinglePatientScreeningReultSideBySideReport_Title_Label");

         // Each call receives this report and changes it in place. ApplySystemLanguageFont must
         // run before the title font line below, which copies this.Font.Name.
         _reportSetupService.ApplyPaperFormat(this);
         _reportSetupService.ApplyWatermark(this);
         _reportSetupService.ApplySystemLanguageFont(this);
         // Set after ApplySystemLanguageFont so the title keeps the report's current font face but
         // at 12 pt bold, and is not overwritten by the later font step.
         this._titleLabel.Font = new Font(this.Font.Name, 12, FontStyle.Bold);

         // The same logo sub-report instance feeds both the first-page report header and the
         // repeating page header.
         _logoSubReportControl.ReportSource = _logoWithAddressReport;
         // The page header skips pages that carry the report header. On the first page the
         // report-header logo prints, and on later pages this one does; both show the same
         // sub-report.
         _pageHeaderLogoSubReportControl.ReportSource = _logoWithAddressReport;

         // The parameter set is assigned before the ReportSource in each pair, so the sub-report
         // already has its data when it is attached.
         _patientDemographicsSubReport.ReportParameterSet = ReportParameterSet;
         _patientDemographicsSubReportControl.ReportSource = _patientDemographicsSubReport;

         _printPreviewCommentReport.ReportParameterSet = ReportParameterSet;
         _printPreviewCommentSubReportControl.ReportSource = _printPreviewCommentReport;

         _patientDemographicsCondensedSubReport.ReportParameterSet = ReportParameterSet;
         _patientDemographicsCondensedSubReportControl.ReportSource = _patientDemographicsCondensedSubReport;


         // The results sub-report fills the Detail band. Whatever ReportParameterSet holds,
         // including null, is passed on unchanged.
         _singlePatientScreeningResultSideBySideSubReport.ReportParameterSet = ReportParameterSet;
         _singlePatientScreeningResultSideBySideSubReportControl.ReportSource = _singlePatientScreeningResultSideBySideSubReport;


         // The footer sub-report takes no parameter set here.
         _pageFooterSubReportControl.ReportSource = _commonPageFooterReport;

      }

      #endregion

      /// <summary>
      /// Disposes only the designer container; the injected sub-reports are not disposed here.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         // Always reached, so the base report's own cleanup runs even when disposing is false.
         base.Dispose(disposing);
      }

      #region Designer Code
      /// <summary>
      /// Dimensions are in hundredths of an inch. A4 is 827 wide, and the 60 left and right margins
      /// leave 707, the width of the title label. The report header stacks the logo at 0 and the
      /// title at 23, which is 89.58 high and ends at 112.58. Full demographics sit at 112.58 and
      /// comments at 135.58, so the band height of 158.58 is 135.58 plus the 23 of the comments
      /// control. In the page header, condensed demographics sit at 30 under the logo at 0. These
      /// page values hold until OnBeforePrint calls ApplyPaperFormat.
      /// </summary>
      private void InitializeComponent()
      {
         TopMargin = new TopMarginBand();
         BottomMargin = new BottomMarginBand();
         Detail = new DetailBand();
         ReportHeader = new ReportHeaderBand();
         PageHeader = new PageHeaderBand();
         PageFooter = new PageFooterBand();
         _singlePatientScreeningResultSideBySideSubReportControl = new XRSubreport();
         _printPreviewCommentSubReportControl = new XRSubreport();
         _patientDemographicsSubReportControl = new XRSubreport();
         _logoSubReportControl = new XRSubreport();
         _titleLabel = new XRLabel();
         _pageHeaderLogoSubReportControl = new XRSubreport();
         _patientDemographicsCondensedSubReportControl = new XRSubreport();
         _pageFooterSubReportControl = new XRSubreport();
         ((ISupportInitialize)(this)).BeginInit()
            ;
         // 
         // TopMargin
         // 
         TopMargin.Height = 40;
         TopMargin.Name = "TopMargin";
         // 
         // BottomMargin
         // 
         BottomMargin.Height = 40;
         BottomMargin.Name = "BottomMargin";
         // 
         // Detail
         // 
         Detail.Controls.AddRange(new XRControl[] {
            _singlePatientScreeningResultSideBySideSubReportControl});
         Detail.Height = 23;
         Detail.Name = "Detail";

         // 
         // ReportHeader
         // 
         ReportHeader.Controls.AddRange(new XRControl[] {
            _printPreviewCommentSubReportControl,
            _patientDemographicsSubReportControl,
            _logoSubReportControl,
            _titleLabel});
         ReportHeader.HeightF = 158.5833F;
         ReportHeader.Name = "ReportHeader";
         // 
         // PageHeader
         // 
         PageHeader.Controls.AddRange(new XRControl[] {
            _pageHeaderLogoSubReportControl,
            _patientDemographicsCondensedSubReportControl});
         PageHeader.Height = 60;
         PageHeader.Name = "PageHeader";
         PageHeader.PrintOn = PrintOnPages.NotWithReportHeaderAndReportFooter;
         // 
         // PageFooter
         // 
         PageFooter.Controls.AddRange(new XRControl[] { _pageFooterSubReportControl });
         PageFooter.Height = 23;
         PageFooter.Name = "PageFooter";

         // 
         // _singlePatientScreeningResultSideBySideSubReportControl
         // 
         _singlePatientScreeningResultSideBySideSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
         _singlePatientScreeningResultSideBySideSubReportControl.Name = "_singlePatientScreeningResultSideBySideSubReportControl";
         _singlePatientScreeningResultSideBySideSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);

         // 
         // _printPreviewCommentSubReportControl
         // 
         _printPreviewCommentSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 135.5833F);
         _printPreviewCommentSubReportControl.Name = "_printPreviewCommentSubReportControl";
         _printPreviewCommentSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
         // 
         // _patientDemographicsSubReportControl
         // 
         _patientDemographicsSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 112.5833F);
         _patientDemographicsSubReportControl.Name = "_patientDemographicsSubReportControl";
         _patientDemographicsSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
         // 
         // _logoSubReportControl
         // 
         _logoSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
         _logoSubReportControl.Name = "_logoSubReportControl";
         _logoSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
         // 
         // _titleLabel
         // 
         _titleLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
         _titleLabel.Multiline = true;
         _titleLabel.Name = "_titleLabel";
         _titleLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 10, 10, 100F);
         _titleLabel.SizeF = new System.Drawing.SizeF(707F, 89.58334F);
         _titleLabel.StylePriority.UseFont = false;
         _titleLabel.StylePriority.UsePadding = false;
         _titleLabel.StylePriority.UseTextAlignment = false;
         _titleLabel.Text =
             "SIDE BY SIDE REPORT\r\n";
         _titleLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
         // 
         // _pageHeaderLogoSubReportControl
         // 
         _pageHeaderLogoSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
         _pageHeaderLogoSubReportControl.Name = "_pageHeaderLogoSubReportControl";
         _pageHeaderLogoSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
         // 
         // _patientDemographicsCondensedSubReportControl
         // 
         _patientDemographicsCondensedSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 30F);
         _patientDemographicsCondensedSubReportControl.Name = "_patientDemographicsCondensedSubReportControl";
         _patientDemographicsCondensedSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
         // 
         // _pageFooterSubReportControl
         // 
         _pageFooterSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
         _pageFooterSubReportControl.Name = "_pageFooterSubReportControl";
         _pageFooterSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
         // 
         // SinglePatientScreeningResultReport
         // 
         Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            TopMargin,
            BottomMargin,
            Detail,
            ReportHeader,
            PageHeader,
            PageFooter});
         DisplayName = "SinglePatientScreeningResultReport";
         Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
         Margins = new DevExpress.Drawing.DXMargins(60F, 60F, 40F, 40F);
         PageHeight = 1169;
         PageWidth = 827;
         PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
         Version = "24.2";
         ((ISupportInitialize)(this)).EndInit();
      }
      #endregion

   }
}
