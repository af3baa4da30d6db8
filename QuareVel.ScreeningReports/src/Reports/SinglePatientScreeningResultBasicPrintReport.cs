/*
 * Lays out and fills a printable hearing-screening summary for one patient. The report header
 * holds a logo, a translated title, demographics, comments and column headings. The Detail band
 * prints one row per test record, and a condensed page header repeats the logo and headings on
 * later pages. The public constructor only stores the setup service, the subreports and the view
 * model. OnBeforePrint does the work when printing starts: it translates labels, applies paper
 * format, font and watermark, hands ReportParameterSet to the view model and subreports, and swaps
 * in the real rows. Get offers the same report under several paper formats.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using QuareVel.ScreeningReports.Extensions;
using System.Drawing.Printing;
using DevExpress.XtraReports.Configuration;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;
using QuareVel.ScreeningReports.ReportDto;
using DevExpress.Drawing;
using DevExpress.XtraPrinting.DataNodes;

namespace QuareVel.ScreeningReports.Reports
{
    /// <summary>
    /// Keeps one instance of each subreport for its whole lifetime. OnBeforePrint reattaches them
    /// and resets their parameter sets on every print, so the layout built by InitializeComponent
    /// stays fixed while data and text arrive late.
    /// </summary>
    public class SinglePatientScreeningResultBasicPrintReport : DevExpress.XtraReports.UI.XtraReport, UserInterface.Contracts.Reports.IAcceptReportParameterSet, UserInterface.Contracts.Reports.Services.IProvideReportService
    {
        #region constant members
        #endregion
        #region static members

        #endregion
        #region member

        /// <summary>
        /// OnBeforePrint uses this service for every translation and for the paper format, language
        /// font and watermark applied to this report.
        /// </summary>
        private readonly UserInterface.Reports.DevExpress.Contracts.Services.ISetupReportService? _reportSetupService;

        /// <summary>
        /// One instance serves two XRSubreport controls, in the report header and in the page
        /// header.
        /// </summary>
        private readonly ScreeningReports.SubReports.LogoWithAddress.LogoWithAddressPrintSubReport? _logoWithAddressReport;

        /// <summary>
        /// Full demographics, shown only in the report header under the title.
        /// </summary>
        private readonly ScreeningReports.SubReports.PatientDemographics.PatientDemographicsPrintSubReport? _patientDemographicsSubReport;

        /// <summary>
        /// Condensed demographics, shown only in the page header under the logo.
        /// </summary>
        private readonly ScreeningReports.SubReports.PatientDemographics.PatientDemographicsCondensedPrintSubReport? _patientDemographicsCondensedSubReport;

        /// <summary>
        /// Comment block placed between the demographics and the column headings in the report
        /// header.
        /// </summary>
        private readonly UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments.PrintPreviewCommentReport? _printPreviewCommentReport;

        /// <summary>
        /// Footer subreport for the PageFooter band. It is the only subreport that is never given
        /// the parameter set.
        /// </summary>
        private readonly CommonPageFooter? _commonPageFooterReport;

        /// <summary>
        /// Declared nullable because the private constructor leaves it unset. The public
        /// constructor guarantees a value, which OnBeforePrint dereferences without checking.
        /// </summary>
        private readonly SinglePatientScreeningResultBasicReportViewModel? _viewModel;
        #endregion
        #region construction and destruction

        /// <summary>
        /// Leaves every injected field null. It is only reached through the public constructor,
        /// which fills them all.
        /// </summary>
        private SinglePatientScreeningResultBasicPrintReport()
        {
            // Must run before the handlers below are attached, because it creates PageHeader.
            // Without it the PageHeader access would throw.
            this.InitializeComponent();

            // Starts as an empty list of PatientAndTestReportData, so the report has a typed data
            // source before the view model supplies the real rows in OnBeforePrint.
            this.DataSource = new List<ReportDto.PatientAndTestReportData>();
            // BeforePrint fires when document creation begins, so every print or preview reruns
            // the whole setup in OnBeforePrint.
            this.BeforePrint += this.OnBeforePrint;

            // The band's BeforePrint fires each time the page header is about to print on a page,
            // so the handler acts as a per-page gate.
            this.PageHeader.BeforePrint += this.OnPageHeaderBeforePrint;

            // Detaches both handlers on dispose, so the report and its page header band do not
            // keep references to this instance.
            this.Disposed += (s, e) =>
            {
                this.BeforePrint -= this.OnBeforePrint;
                this.PageHeader.BeforePrint -= this.OnPageHeaderBeforePrint;
            };
        }

        /// <summary>
        /// Chains to the private constructor first, so the layout and the event wiring exist before
        /// the readonly fields are assigned here. These fields are assigned nowhere else.
        /// </summary>
        public SinglePatientScreeningResultBasicPrintReport(
            UserInterface.Reports.DevExpress.Contracts.Services.ISetupReportService reportSetupService,
            ScreeningReports.SubReports.LogoWithAddress.LogoWithAddressPrintSubReport logoWithAddressReport,
            ScreeningReports.SubReports.PatientDemographics.PatientDemographicsPrintSubReport patientDemographicsSubReport,
            ScreeningReports.SubReports.PatientDemographics.PatientDemographicsCondensedPrintSubReport patientDemographicsCondensedSubReport,
            UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments.PrintPreviewCommentReport printPreviewCommentReport,
            CommonPageFooter commonPageFooterReport,
            SinglePatientScreeningResultBasicReportViewModel viewModel) : this()
        {
            // Every dependency is required. A missing one throws here instead of failing later
            // inside OnBeforePrint.
            this._reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
            this._logoWithAddressReport = logoWithAddressReport ?? throw new ArgumentNullException(nameof(logoWithAddressReport));
            this._patientDemographicsSubReport = patientDemographicsSubReport ?? throw new ArgumentNullException(nameof(patientDemographicsSubReport));
            this._patientDemographicsCondensedSubReport = patientDemographicsCondensedSubReport ?? throw new ArgumentNullException(nameof(patientDemographicsCondensedSubReport));
            this._printPreviewCommentReport = printPreviewCommentReport ?? throw new ArgumentNullException(nameof(printPreviewCommentReport));
            this._commonPageFooterReport = commonPageFooterReport ?? throw new ArgumentNullException(nameof(commonPageFooterReport));

            this._viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        #endregion
        #region publics


        #endregion
        #region IAcceptReportParameterSet
        /// <summary>
        /// Has no default value. OnBeforePrint reads it four times: once for the view model and
        /// once for each of three subreports. The logo and footer never receive it.
        /// </summary>
        public UserInterface.Model.Reports.ReportParameterSet ReportParameterSet { get; set; }

        #endregion
        #region IProvideReportService

        /// <summary>
        /// Built once per report instance, on the first Get call. Later calls return the same three
        /// entries.
        /// </summary>
        private readonly System.Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList = new System.Lazy<IEnumerable<ReportInformation>>(CreateReportInformation);

        /// <summary>
        /// The default Lazy mode builds the list once even if first calls race, and every caller
        /// gets the same array.
        /// </summary>
        public IEnumerable<ReportInformation> Get()
        {
            return this._lazyReportInformationList.Value;
        }

        /// <summary>
        /// Registers one report signature and title under three paper formats. Only the
        /// ReportPaperFormat differs, and ApplyPaperFormat later picks the page size to match.
        /// </summary>
        private static IEnumerable<ReportInformation> CreateReportInformation()
        {
            // The title is passed as a delegate, so the resource string is read only when a caller
            // asks for it. It is then resolved under whatever UI culture applies at that moment.
            var a4Portrait = new ReportInformation(Signatures.PatientHearingScreeningResultBasicReport,
                () => ScreeningReports.Resources.ReportResources.HearingScreeningReport_BasicOverallReport, typeof(SinglePatientScreeningResultBasicPrintReport), ReportPaperFormat.A4);

            var usLetterPortrait = new ReportInformation(Signatures.PatientHearingScreeningResultBasicReport,
                () => ScreeningReports.Resources.ReportResources.HearingScreeningReport_BasicOverallReport, typeof(SinglePatientScreeningResultBasicPrintReport), ReportPaperFormat.Letter);

            // The third registration differs only by requesting A5.
            var usLevalPortrait = new ReportInformation(Signatures.PatientHearingScreeningResultBasicReport,
                () => ScreeningReports.Resources.ReportResources.HearingScreeningReport_BasicOverallReport, typeof(SinglePatientScreeningResultBasicPrintReport), ReportPaperFormat.A5);

            // The order is A4, Letter, then A5.
            return new[] { a4Portrait, usLetterPortrait, usLevalPortrait };
        }
        #endregion

        #region Event-Handler

        /// <summary>
        /// Required to suppress the page header on page 1.
        /// </summary>
        private bool _firstPage = true;
        /// <summary>
        /// The report header already prints the logo and column headings on page one. Cancelling
        /// this band there keeps them from appearing twice on that page.
        /// </summary>
        private void OnPageHeaderBeforePrint(object sender, CancelEventArgs? e)
        {
            // With no event args there is nothing to cancel, and the flag stays unchanged, so the
            // next call with args is still treated as page one.
            if (e == null) return;
            // Cancels the page header only on its first BeforePrint, so page one shows just the
            // full report header. Every later call prints the condensed header. The flag is set to
            // false once and never set back to true.
            e.Cancel = this._firstPage;
            this._firstPage = false;
        }

        /// <summary>
        /// Runs in this order: translations, icons, layout and fonts, data, then subreports. It
        /// relies on the public constructor, because every injected field is dereferenced here
        /// without a null check.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs? e)
        {

            // Both column tables and the title are translated from this resource set, so without
            // it no label can be localised.
            var resourceManager = FieldLabelResources.ResourceManager ?? throw new InvalidOperationException("ResourceManager is undefined.");


            // Each key is looked up in the system language and replaces the English designer text.
            this._titleLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningReultBasicReport_Title_Label"));
            this._tcTypeColumnLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Type_Column_Label"));
            this._tcProtocolColumnLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Protocol_Column_Label"));
            this._tcDateColumnLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Date_Column_Label"));
            this._tcTestDurationColumnLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Duration_Column_Label"));
            this._tcReportEquipmentLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Instrument_Column_Label"));
            this._tcReportExaminerLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Examiner_Column_Label"));


            // The page-header table repeats the report-header columns with the same keys, so both
            // headers read alike.
            this._tcPageTypeColumnLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Type_Column_Label"));
            this._tcPageProtocolColumnLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Protocol_Column_Label"));
            this._tcPageDateColumnLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Date_Column_Label"));
            this._tcPageTestDurationColumnLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Duration_Column_Label"));
            this._tcPageEquipmentLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Instrument_Column_Label"));
            this._tcPageExaminerLabel.ApplyText(this._reportSetupService.GetSystemLanguageTranslation(resourceManager,
                "SinglePatientScreeningResultBasicReport_Examiner_Column_Label"));
            // The ear icons come from resources at print time, so the designer leaves the picture
            // boxes empty.
            this._tcImageLeftEarColumn.ApplyImage(ScreeningReports.Resources.ReportResources.Ear_Left);
            // In both header tables the right-ear icon sits in the cell before the left-ear icon.
            // This matches the Detail band, where the right result is at x 170 and the left result
            // at x 208.
            this._tcImageRightEarColumn.ApplyImage(ScreeningReports.Resources.ReportResources.Ear_Right);
            this._tcPageLeftEarColumn.ApplyImage(ScreeningReports.Resources.ReportResources.Ear_Left);
            this._tcPageRightEarColumn.ApplyImage(ScreeningReports.Resources.ReportResources.Ear_Right);

            // Paper format and system-language font must be applied before boldFont is built.
            // boldFont reads this.Font.Name, so the bold titles use the language font rather than
            // the designer's Arial.
            this._reportSetupService.ApplyPaperFormat(this);
            this._reportSetupService.ApplySystemLanguageFont(this);
            // Applied on every print, together with the paper format and font, so a reused
            // instance picks up any change in the service's settings.
            this._reportSetupService.ApplyWatermark(this);

            // Fixed at 10 pt bold, whatever the base font size is. It stays null when the report
            // font has no name.
            var boldFont = this.Font?.Name == null ? null : new Font(this.Font.Name, 10, FontStyle.Bold);

            // Example: with Arial 9.75 changed by the service to another family, boldFont becomes
            // that family at 10 pt bold. The title then keeps this font because its
            // StylePriority.UseFont is false.
            this._titleLabel.ApplyFont(boldFont);

            // Only the two column-header tables and the title are bold. Detail rows keep the base
            // report font.
            this.table1.ApplyFont(boldFont);
            // table2 receives the same font as table1, so the repeated headings on later pages
            // match page one.
            this.table2.ApplyFont(boldFont);

            // The view model needs the parameter set before ReportData is read. ReportParameterSet
            // must therefore be assigned by the caller before printing starts.
            this._viewModel.Initialize(ReportParameterSet);
            // Replaces the empty placeholder list and the designer's objectDataSource1. The Detail
            // band binds Type, Protocol, Date, Duration, Instrument, Examiner and the ear and
            // grouping images by name from these rows.
            this.DataSource = this._viewModel.ReportData;

            // The same logo subreport instance feeds both the report header and the repeated page
            // header.
            this._logoSubReportControl.AssignReportSource(this._logoWithAddressReport);
            // This copy appears on every page after the first, once the page header is no longer
            // cancelled.
            this._pageHeaderLogoSubReportControl.AssignReportSource(this._logoWithAddressReport);

            // Each subreport gets the parameter set before it is attached, so it can resolve its
            // own data for the same patient and tests.
            this._patientDemographicsSubReport.ReportParameterSet = ReportParameterSet;
            // Sits at y 112.6 in the report header, just below the title, which spans y 23 to
            // 112.6.
            this._patientDemographicsSubReportControl.AssignReportSource(this._patientDemographicsSubReport);

            this._printPreviewCommentReport.ReportParameterSet = ReportParameterSet;
            // Sits at y 135.6, directly above the column headings at y 158.6.
            this._printPreviewCommentSubReportControl.AssignReportSource(this._printPreviewCommentReport);

            // The condensed demographics feed only the page header, so they appear from page two
            // onward.
            this._patientDemographicsCondensedSubReport.ReportParameterSet = ReportParameterSet;
            // Sits at y 30 in the page header, between the logo at y 0 and table2 at y 53.
            this._patientDemographicsCondensedSubReportControl.AssignReportSource(this._patientDemographicsCondensedSubReport);

            // The same footer instance is reattached on every print without any parameters.
            this._pageFooterSubReportControl.AssignReportSource(this._commonPageFooterReport);
        }

        #endregion
        #region overrides

        /// <summary>
        /// Disposes the designer component container, which holds objectDataSource1, before the
        /// base report is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent. The null check only matters if
            // disposal happens before it runs.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region privates

        /// <summary>
        /// Designer layout. Detail columns line up with the header cells: grouping image 0–27, type
        /// 27–85, protocol 85–170, two ear result images 170–246, date 246–380, duration 380–445,
        /// instrument 445–605 and examiner 605–705.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.pictureBox2 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label6 = new DevExpress.XtraReports.UI.XRLabel();
            this.label5 = new DevExpress.XtraReports.UI.XRLabel();
            this.label4 = new DevExpress.XtraReports.UI.XRLabel();
            this.label3 = new DevExpress.XtraReports.UI.XRLabel();
            this.label2 = new DevExpress.XtraReports.UI.XRLabel();
            this.label1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrGroupImage = new DevExpress.XtraReports.UI.XRPictureBox();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.line1 = new DevExpress.XtraReports.UI.XRLine();
            this.table1 = new DevExpress.XtraReports.UI.XRTable();
            this.tableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this._tcTypeColumnLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcProtocolColumnLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this.tableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcImageRightEarColumn = new DevExpress.XtraReports.UI.XRPictureBox();
            this.tableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcImageLeftEarColumn = new DevExpress.XtraReports.UI.XRPictureBox();
            this._tcDateColumnLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcTestDurationColumnLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcReportEquipmentLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcReportExaminerLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._logoSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this._titleLabel = new DevExpress.XtraReports.UI.XRLabel();
            this._patientDemographicsSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this._printPreviewCommentSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.line2 = new DevExpress.XtraReports.UI.XRLine();
            this.table2 = new DevExpress.XtraReports.UI.XRTable();
            this.tableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this._tcPageTypeColumnLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcPageProtocolColumnLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcPageLeftEarResultColumnLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcPageRightEarColumn = new DevExpress.XtraReports.UI.XRPictureBox();
            this._tcPageRightEarResultColumnLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcPageLeftEarColumn = new DevExpress.XtraReports.UI.XRPictureBox();
            this._tcPageDateColumnLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcPageTestDurationColumnLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcPageEquipmentLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._tcPageExaminerLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this._pageHeaderLogoSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this._patientDemographicsCondensedSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this._pageFooterSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.Style1 = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this.table1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.table2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 40F;
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 43.54165F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pictureBox2,
            this.pictureBox1,
            this.label6,
            this.label5,
            this.label4,
            this.label3,
            this.label2,
            this.label1,
            this.xrGroupImage});
            this.Detail.HeightF = 34.42F;
            this.Detail.Name = "Detail";
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // pictureBox2
            // 
            this.pictureBox2.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this.pictureBox2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[LeftEarResultImage]")});
            this.pictureBox2.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            this.pictureBox2.LocationFloat = new DevExpress.Utils.PointFloat(208.0001F, 0F);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.SizeF = new System.Drawing.SizeF(38F, 34.42F);
            this.pictureBox2.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox1
            // 
            this.pictureBox1.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this.pictureBox1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[RightEarResultImage]")});
            this.pictureBox1.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            this.pictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(170F, 0F);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeF = new System.Drawing.SizeF(38.00012F, 34.42F);
            this.pictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // label6
            // 
            this.label6.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Examiner]")});
            this.label6.LocationFloat = new DevExpress.Utils.PointFloat(605.4583F, 0.003306071F);
            this.label6.Multiline = true;
            this.label6.Name = "label6";
            this.label6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.label6.SizeF = new System.Drawing.SizeF(100F, 34.41669F);
            this.label6.Text = "label6";
            // 
            // label5
            // 
            this.label5.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this.label5.CanGrow = false;
            this.label5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Instrument]")});
            this.label5.LocationFloat = new DevExpress.Utils.PointFloat(445.0001F, 0F);
            this.label5.Multiline = true;
            this.label5.Name = "label5";
            this.label5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.label5.SizeF = new System.Drawing.SizeF(160.4583F, 34.42F);
            this.label5.Text = "label5";
            // 
            // label4
            // 
            this.label4.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this.label4.CanGrow = false;
            this.label4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Duration]")});
            this.label4.LocationFloat = new DevExpress.Utils.PointFloat(380.4583F, 0F);
            this.label4.Multiline = true;
            this.label4.Name = "label4";
            this.label4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.label4.SizeF = new System.Drawing.SizeF(65F, 34.42F);
            this.label4.Text = "label4";
            // 
            // label3
            // 
            this.label3.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this.label3.CanGrow = false;
            this.label3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Date]")});
            this.label3.LocationFloat = new DevExpress.Utils.PointFloat(246F, 0F);
            this.label3.Multiline = true;
            this.label3.Name = "label3";
            this.label3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.label3.SizeF = new System.Drawing.SizeF(134F, 34F);
            this.label3.Text = "label3";
            // 
            // label2
            // 
            this.label2.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this.label2.CanGrow = false;
            this.label2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Protocol]")});
            this.label2.LocationFloat = new DevExpress.Utils.PointFloat(85.62508F, 0F);
            this.label2.Multiline = true;
            this.label2.Name = "label2";
            this.label2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.label2.SizeF = new System.Drawing.SizeF(84F, 34F);
            this.label2.Text = "label2";
            // 
            // label1
            // 
            this.label1.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this.label1.CanGrow = false;
            this.label1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Type]")});
            this.label1.LocationFloat = new DevExpress.Utils.PointFloat(27F, 0F);
            this.label1.Name = "label1";
            this.label1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.label1.SizeF = new System.Drawing.SizeF(58F, 34F);
            this.label1.Text = "label1";
            // 
            // xrGroupImage
            // 
            this.xrGroupImage.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this.xrGroupImage.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[GroupingImage]")});
            this.xrGroupImage.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrGroupImage.Name = "xrGroupImage";
            this.xrGroupImage.SizeF = new System.Drawing.SizeF(27F, 34.42F);
            this.xrGroupImage.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.line1,
            this.table1,
            this._logoSubReportControl,
            this._titleLabel,
            this._patientDemographicsSubReportControl,
            this._printPreviewCommentSubReportControl});
            this.ReportHeader.HeightF = 194.5417F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // line1
            // 
            this.line1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 184.3333F);
            this.line1.Name = "line1";
            this.line1.SizeF = new System.Drawing.SizeF(707F, 10.20834F);
            // 
            // table1
            // 
            this.table1.LocationFloat = new DevExpress.Utils.PointFloat(27.18137F, 158.5833F);
            this.table1.Name = "table1";
            this.table1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.table1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.tableRow1});
            this.table1.SizeF = new System.Drawing.SizeF(679.8186F, 25.75002F);
            this.table1.StylePriority.UseTextAlignment = false;
            this.table1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // tableRow1
            // 
            this.tableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this._tcTypeColumnLabel,
            this._tcProtocolColumnLabel,
            this.tableCell1,
            this.tableCell3,
            this._tcDateColumnLabel,
            this._tcTestDurationColumnLabel,
            this._tcReportEquipmentLabel,
            this._tcReportExaminerLabel});
            this.tableRow1.Name = "tableRow1";
            this.tableRow1.Weight = 11.5D;
            // 
            // _tcTypeColumnLabel
            // 
            this._tcTypeColumnLabel.Multiline = true;
            this._tcTypeColumnLabel.Name = "_tcTypeColumnLabel";
            this._tcTypeColumnLabel.Text = "Type";
            this._tcTypeColumnLabel.Weight = 0.7050750437904624D;
            // 
            // _tcProtocolColumnLabel
            // 
            this._tcProtocolColumnLabel.Multiline = true;
            this._tcProtocolColumnLabel.Name = "_tcProtocolColumnLabel";
            this._tcProtocolColumnLabel.Text = "Protocol";
            this._tcProtocolColumnLabel.Weight = 1.1636487048489688D;
            // 
            // tableCell1
            // 
            this.tableCell1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._tcImageRightEarColumn});
            this.tableCell1.Multiline = true;
            this.tableCell1.Name = "tableCell1";
            this.tableCell1.Weight = 0.49721454854744307D;
            // 
            // _tcImageRightEarColumn
            // 
            this._tcImageRightEarColumn.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this._tcImageRightEarColumn.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            this._tcImageRightEarColumn.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.525879E-05F);
            this._tcImageRightEarColumn.Name = "_tcImageRightEarColumn";
            this._tcImageRightEarColumn.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this._tcImageRightEarColumn.SizeF = new System.Drawing.SizeF(32F, 25.75F);
            this._tcImageRightEarColumn.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this._tcImageRightEarColumn.StylePriority.UsePadding = false;
            // 
            // tableCell3
            // 
            this.tableCell3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._tcImageLeftEarColumn});
            this.tableCell3.Multiline = true;
            this.tableCell3.Name = "tableCell3";
            this.tableCell3.Weight = 0.497214298978632D;
            // 
            // _tcImageLeftEarColumn
            // 
            this._tcImageLeftEarColumn.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this._tcImageLeftEarColumn.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.525879E-05F);
            this._tcImageLeftEarColumn.Name = "_tcImageLeftEarColumn";
            this._tcImageLeftEarColumn.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this._tcImageLeftEarColumn.SizeF = new System.Drawing.SizeF(32F, 25.75F);
            this._tcImageLeftEarColumn.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this._tcImageLeftEarColumn.StylePriority.UsePadding = false;
            // 
            // _tcDateColumnLabel
            // 
            this._tcDateColumnLabel.Multiline = true;
            this._tcDateColumnLabel.Name = "_tcDateColumnLabel";
            this._tcDateColumnLabel.Text = "Date";
            this._tcDateColumnLabel.Weight = 1.759330422642258D;
            // 
            // _tcTestDurationColumnLabel
            // 
            this._tcTestDurationColumnLabel.Multiline = true;
            this._tcTestDurationColumnLabel.Name = "_tcTestDurationColumnLabel";
            this._tcTestDurationColumnLabel.Text = "Duration";
            this._tcTestDurationColumnLabel.Weight = 0.8504985768659955D;
            // 
            // _tcReportEquipmentLabel
            // 
            this._tcReportEquipmentLabel.Multiline = true;
            this._tcReportEquipmentLabel.Name = "_tcReportEquipmentLabel";
            this._tcReportEquipmentLabel.Text = "Equipment";
            this._tcReportEquipmentLabel.Weight = 2.093534957442023D;
            // 
            // _tcReportExaminerLabel
            // 
            this._tcReportExaminerLabel.Multiline = true;
            this._tcReportExaminerLabel.Name = "_tcReportExaminerLabel";
            this._tcReportExaminerLabel.Text = "Examiner";
            this._tcReportExaminerLabel.Weight = 1.32863338165718D;
            // 
            // _logoSubReportControl
            // 
            this._logoSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this._logoSubReportControl.Name = "_logoSubReportControl";
            this._logoSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            // 
            // _titleLabel
            // 
            this._titleLabel.AnchorHorizontal = DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left;
            this._titleLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            this._titleLabel.Multiline = true;
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 10, 10, 100F);
            this._titleLabel.SizeF = new System.Drawing.SizeF(707F, 89.58334F);
            this._titleLabel.StylePriority.UseFont = false;
            this._titleLabel.StylePriority.UsePadding = false;
            this._titleLabel.StylePriority.UseTextAlignment = false;
            this._titleLabel.Text = "SUMMARY REPORT\r\n";
            this._titleLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // _patientDemographicsSubReportControl
            // 
            this._patientDemographicsSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 112.5833F);
            this._patientDemographicsSubReportControl.Name = "_patientDemographicsSubReportControl";
            this._patientDemographicsSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            // 
            // _printPreviewCommentSubReportControl
            // 
            this._printPreviewCommentSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 135.5833F);
            this._printPreviewCommentSubReportControl.Name = "_printPreviewCommentSubReportControl";
            this._printPreviewCommentSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.line2,
            this.table2,
            this._pageHeaderLogoSubReportControl,
            this._patientDemographicsCondensedSubReportControl});
            this.PageHeader.HeightF = 98.54158F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.PrintOn = DevExpress.XtraReports.UI.PrintOnPages.NotWithReportFooter;
            // 
            // line2
            // 
            this.line2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 78.75005F);
            this.line2.Name = "line2";
            this.line2.SizeF = new System.Drawing.SizeF(707F, 10.54158F);
            // 
            // table2
            // 
            this.table2.LocationFloat = new DevExpress.Utils.PointFloat(27.18136F, 53F);
            this.table2.Name = "table2";
            this.table2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.table2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.tableRow2});
            this.table2.SizeF = new System.Drawing.SizeF(679.817F, 25.75F);
            this.table2.StylePriority.UseTextAlignment = false;
            this.table2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // tableRow2
            // 
            this.tableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this._tcPageTypeColumnLabel,
            this._tcPageProtocolColumnLabel,
            this._tcPageLeftEarResultColumnLabel,
            this._tcPageRightEarResultColumnLabel,
            this._tcPageDateColumnLabel,
            this._tcPageTestDurationColumnLabel,
            this._tcPageEquipmentLabel,
            this._tcPageExaminerLabel});
            this.tableRow2.Name = "tableRow2";
            this.tableRow2.StylePriority.UseFont = false;
            this.tableRow2.Weight = 11.5D;
            // 
            // _tcPageTypeColumnLabel
            // 
            this._tcPageTypeColumnLabel.Multiline = true;
            this._tcPageTypeColumnLabel.Name = "_tcPageTypeColumnLabel";
            this._tcPageTypeColumnLabel.Text = "Type";
            this._tcPageTypeColumnLabel.Weight = 0.7050749580945628D;
            // 
            // _tcPageProtocolColumnLabel
            // 
            this._tcPageProtocolColumnLabel.Multiline = true;
            this._tcPageProtocolColumnLabel.Name = "_tcPageProtocolColumnLabel";
            this._tcPageProtocolColumnLabel.Text = "Protocol";
            this._tcPageProtocolColumnLabel.Weight = 1.017915678797651D;
            // 
            // _tcPageLeftEarResultColumnLabel
            // 
            this._tcPageLeftEarResultColumnLabel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._tcPageRightEarColumn});
            this._tcPageLeftEarResultColumnLabel.Multiline = true;
            this._tcPageLeftEarResultColumnLabel.Name = "_tcPageLeftEarResultColumnLabel";
            this._tcPageLeftEarResultColumnLabel.StylePriority.UseTextAlignment = false;
            this._tcPageLeftEarResultColumnLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this._tcPageLeftEarResultColumnLabel.TextFormatString = "{0:d}";
            this._tcPageLeftEarResultColumnLabel.Weight = 0.45843904192689644D;
            // 
            // _tcPageRightEarColumn
            // 
            this._tcPageRightEarColumn.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this._tcPageRightEarColumn.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            this._tcPageRightEarColumn.LocationFloat = new DevExpress.Utils.PointFloat(1.525879E-05F, 0F);
            this._tcPageRightEarColumn.Name = "_tcPageRightEarColumn";
            this._tcPageRightEarColumn.SizeF = new System.Drawing.SizeF(32F, 25.75005F);
            this._tcPageRightEarColumn.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // _tcPageRightEarResultColumnLabel
            // 
            this._tcPageRightEarResultColumnLabel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._tcPageLeftEarColumn});
            this._tcPageRightEarResultColumnLabel.Multiline = true;
            this._tcPageRightEarResultColumnLabel.Name = "_tcPageRightEarResultColumnLabel";
            this._tcPageRightEarResultColumnLabel.StylePriority.UseTextAlignment = false;
            this._tcPageRightEarResultColumnLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this._tcPageRightEarResultColumnLabel.Weight = 0.45843902865748887D;
            // 
            // _tcPageLeftEarColumn
            // 
            this._tcPageLeftEarColumn.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this._tcPageLeftEarColumn.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            this._tcPageLeftEarColumn.LocationFloat = new DevExpress.Utils.PointFloat(6.103516E-05F, 0F);
            this._tcPageLeftEarColumn.Name = "_tcPageLeftEarColumn";
            this._tcPageLeftEarColumn.SizeF = new System.Drawing.SizeF(32F, 25.75001F);
            this._tcPageLeftEarColumn.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // _tcPageDateColumnLabel
            // 
            this._tcPageDateColumnLabel.Multiline = true;
            this._tcPageDateColumnLabel.Name = "_tcPageDateColumnLabel";
            this._tcPageDateColumnLabel.Text = "Date";
            this._tcPageDateColumnLabel.Weight = 1.6221298646590259D;
            // 
            // _tcPageTestDurationColumnLabel
            // 
            this._tcPageTestDurationColumnLabel.Multiline = true;
            this._tcPageTestDurationColumnLabel.Name = "_tcPageTestDurationColumnLabel";
            this._tcPageTestDurationColumnLabel.Text = "Duration";
            this._tcPageTestDurationColumnLabel.Weight = 0.784172041823805D;
            // 
            // _tcPageEquipmentLabel
            // 
            this._tcPageEquipmentLabel.Multiline = true;
            this._tcPageEquipmentLabel.Name = "_tcPageEquipmentLabel";
            this._tcPageEquipmentLabel.Text = "Equipment";
            this._tcPageEquipmentLabel.Weight = 1.9302694763459343D;
            // 
            // _tcPageExaminerLabel
            // 
            this._tcPageExaminerLabel.CanShrink = true;
            this._tcPageExaminerLabel.Multiline = true;
            this._tcPageExaminerLabel.Name = "_tcPageExaminerLabel";
            this._tcPageExaminerLabel.Text = "Examiner";
            this._tcPageExaminerLabel.Weight = 1.2249971218982854D;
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
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._pageFooterSubReportControl});
            this.PageFooter.HeightF = 23F;
            this.PageFooter.Name = "PageFooter";
            // 
            // _pageFooterSubReportControl
            // 
            this._pageFooterSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this._pageFooterSubReportControl.Name = "_pageFooterSubReportControl";
            this._pageFooterSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSourceType = null;
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // Style1
            // 
            this.Style1.BorderColor = System.Drawing.Color.WhiteSmoke;
            this.Style1.Name = "Style1";
            this.Style1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // SinglePatientScreeningResultBasicPrintReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail,
            this.ReportHeader,
            this.PageHeader,
            this.PageFooter});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new DevExpress.Drawing.DXMargins(60F, 60F, 40F, 43.54165F);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.Style1});
            this.Version = "24.2";
            ((System.ComponentModel.ISupportInitialize)(this.table1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.table2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
       
        #region fields

        /// <summary>
        /// Holds objectDataSource1, which makes Dispose release it with the container.
        /// </summary>
        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        /// <summary>
        /// Shows LeftEarResultImage from the current row at x 208 to 246, zoomed to fit.
        /// </summary>
        private XRPictureBox pictureBox2;
        /// <summary>
        /// Shows RightEarResultImage at x 170 to 208, zoomed to fit.
        /// </summary>
        private XRPictureBox pictureBox1;
        /// <summary>
        /// Bound to Examiner. Unlike label1 to label5, it leaves CanGrow at its default of true, so
        /// long text can grow the row beyond 34.42.
        /// </summary>
        private XRLabel label6;
        /// <summary>
        /// Bound to Instrument. CanGrow is false, so text is clipped to the fixed row height.
        /// </summary>
        private XRLabel label5;
        /// <summary>
        /// Bound to Duration, at x 380 to 445.
        /// </summary>
        private XRLabel label4;
        /// <summary>
        /// Bound to Date, at x 246 to 380.
        /// </summary>
        private XRLabel label3;
        /// <summary>
        /// Bound to Protocol, at x 85.6 to 169.6.
        /// </summary>
        private XRLabel label2;
        /// <summary>
        /// Bound to Type, at x 27 to 85.
        /// </summary>
        private XRLabel label1;
        /// <summary>
        /// Bound to GroupingImage. It fills the first 27 units, and both header tables start at x
        /// 27.18 to leave that gap.
        /// </summary>
        private XRPictureBox xrGroupImage;
        private ReportHeaderBand ReportHeader;
        private XRLine line1;
        /// <summary>
        /// Cell widths come from relative weights over the 679.8-unit table width. Type is 0.705 of
        /// a total of about 8.90, which gives about 54 units. Each ear cell is 0.497 of the total,
        /// which gives 38 units and lands exactly on 170 to 208 and 208 to 246, matching the Detail
        /// pictures.
        /// </summary>
        private XRTable table1;
        private XRTableRow tableRow1;
        private XRTableCell _tcTypeColumnLabel;
        private XRTableCell _tcProtocolColumnLabel;
        private XRTableCell tableCell1;
        private XRPictureBox _tcImageRightEarColumn;
        private XRTableCell tableCell3;
        private XRPictureBox _tcImageLeftEarColumn;
        private XRTableCell _tcDateColumnLabel;
        private XRTableCell _tcTestDurationColumnLabel;
        private XRTableCell _tcReportEquipmentLabel;
        private XRTableCell _tcReportExaminerLabel;
        private XRSubreport _logoSubReportControl;
        private XRLabel _titleLabel;
        private XRSubreport _patientDemographicsSubReportControl;
        private XRSubreport _printPreviewCommentSubReportControl;
        /// <summary>
        /// Its PrintOn is NotWithReportFooter, and OnPageHeaderBeforePrint cancels its first print.
        /// </summary>
        private PageHeaderBand PageHeader;
        private XRLine line2;
        /// <summary>
        /// Uses different weights than table1, with a total of about 8.20. Each ear cell at 0.458
        /// still works out to about 38 units.
        /// </summary>
        private XRTable table2;
        private XRTableRow tableRow2;
        private XRTableCell _tcPageTypeColumnLabel;
        private XRTableCell _tcPageProtocolColumnLabel;
        /// <summary>
        /// This cell holds the right-ear picture, and the next one holds the left-ear picture,
        /// keeping the same right-then-left order as the report header.
        /// </summary>
        private XRTableCell _tcPageLeftEarResultColumnLabel;
        private XRPictureBox _tcPageRightEarColumn;
        private XRTableCell _tcPageRightEarResultColumnLabel;
        private XRPictureBox _tcPageLeftEarColumn;
        private XRTableCell _tcPageDateColumnLabel;
        private XRTableCell _tcPageTestDurationColumnLabel;
        private XRTableCell _tcPageEquipmentLabel;
        private XRTableCell _tcPageExaminerLabel;
        private XRSubreport _pageHeaderLogoSubReportControl;
        private XRSubreport _patientDemographicsCondensedSubReportControl;
        private PageFooterBand PageFooter;
        private XRSubreport _pageFooterSubReportControl;
        /// <summary>
        /// Its DataSourceType is null. It is the report's data source only from InitializeComponent
        /// until the constructor and then OnBeforePrint replace it.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// Added to the report StyleSheet with a WhiteSmoke border colour and zero padding.
        /// </summary>
        private XRControlStyle Style1;
        #endregion
    }
}
