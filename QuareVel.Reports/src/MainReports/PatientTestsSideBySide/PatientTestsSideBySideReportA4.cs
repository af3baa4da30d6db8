/*
 * Builds the A4 side-by-side patient tests report as a DevExpress XtraReport whose content is put
 * together only when printing starts. The designer setup creates empty margin and detail bands.
 * When BeforePrint fires, the handler reads the selected test dictionary from ReportParameterSet.
 * If the dictionary has entries, the handler applies the watermark, adds the demographics,
 * condensed demographics and comment subreports to the page header, appends the test content in A4
 * layout, and ends with the common footer. Get exposes the report's catalogue entries, built once
 * per instance.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Reports.Services;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;
using QuareVel.UserInterface.SubReports.WithDevExpress.Patients;

namespace QuareVel.Reports.MainReports.PatientTestsSideBySide
{
    // ReSharper disable once RedundantExtendsListEntry
    public class PatientTestsSideBySideReportA4 : XtraReport, IProvideReportService, IAcceptReportParameterSet
    {
        /// <summary>
        /// Injected collaborators, all null-checked in the public constructor; the subreports are
        /// the A4 variants that match this class.
        /// </summary>
        private readonly ISetupReportService _reportSetupService;
        private readonly PatientDemographicsSubReportA4 _patientDemographicsSubReport;
        private readonly PatientDemographicsCondensedSubReportA4 _patientDemographicsCondensedSubReport;
        private readonly PrintPreviewCommentReportA4 _printPreviewCommentReport;
        private readonly CommonPageFooterA4 _commonPageFooterReport;
        private readonly XtraSideBySidePatientTestsReportCreationService _xtraSideBySideReportCreationService;

        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;

        /// <summary>
        /// Read in OnBeforePrint without a null check, so it must be assigned before the report
        /// prints.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }
        /// <summary>
        /// Filled on the first Get call and reused afterwards; as an instance field, each report
        /// object has its own Lazy.
        /// </summary>
        private readonly Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList = new(CreateReportInformation);

        // ReSharper disable once UnusedMember.Local
        private PatientTestsSideBySideReportA4()
        {
            InitializeComponent();
            // Wiring the handler here covers both constructors, because the public constructor
            // chains to this one.
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// The parameterless constructor runs first, so the bands and the BeforePrint handler exist
        /// before the null checks; any null argument then throws ArgumentNullException.
        /// </summary>
        public PatientTestsSideBySideReportA4(ISetupReportService reportSetupService,
                                              PatientDemographicsSubReportA4 patientDemographicsSubReport,
                                              PatientDemographicsCondensedSubReportA4 patientDemographicsCondensedSubReport,
                                              PrintPreviewCommentReportA4 printPreviewCommentReport,
                                              CommonPageFooterA4 commonPageFooterReport,
                                              XtraSideBySidePatientTestsReportCreationService xtraSideBySideReportCreationService ) : this()
        {
            if (reportSetupService == null)
            {
                throw new ArgumentNullException(nameof(reportSetupService));
            }

            if (patientDemographicsSubReport == null)
            {
                throw new ArgumentNullException(nameof(patientDemographicsSubReport));
            }

            if (patientDemographicsCondensedSubReport == null)
            {
                throw new ArgumentNullException(nameof(patientDemographicsCondensedSubReport));
            }

            if (printPreviewCommentReport == null)
            {
                throw new ArgumentNullException(nameof(printPreviewCommentReport));
            }

            if (commonPageFooterReport == null)
            {
                throw new ArgumentNullException(nameof(commonPageFooterReport));
            }

            if (xtraSideBySideReportCreationService == null)
            {
                throw new ArgumentNullException(nameof(xtraSideBySideReportCreationService));
            }

            _reportSetupService = reportSetupService;
            _patientDemographicsSubReport = patientDemographicsSubReport;
            _patientDemographicsCondensedSubReport = patientDemographicsCondensedSubReport;
            _printPreviewCommentReport = printPreviewCommentReport;
            _commonPageFooterReport = commonPageFooterReport;
            _xtraSideBySideReportCreationService = xtraSideBySideReportCreationService;
        }
        
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            // A failed lookup, a null dictionary or an empty one all return early, so the report
            // prints with only its empty bands: no watermark, header, tests or footer.
            if (!ReportParameterSet.TryGetComplexValue(Signatures.ReportParameterSelectedAudiologyTestDictionary, out Dictionary<AudiologyTestInformation, IJalrovexTestInformation>? audiologyTestDictionary) ||
                audiologyTestDictionary == null ||
                !audiologyTestDictionary.Any())
            {
                return;
            }

            _reportSetupService.ApplyWatermark(this);
            
            // The three header subreports are appended in this order and all receive the same
            // ReportParameterSet; only the comment subreport is given the extra argument 0.
            this.AppendSubReport(_patientDemographicsSubReport, ReportParameterSet, ReportContentPosition.PageHeader);
            this.AppendSubReport(_patientDemographicsCondensedSubReport, ReportParameterSet, ReportContentPosition.PageHeader);
            this.AppendSubReport(_printPreviewCommentReport, ReportParameterSet, ReportContentPosition.PageHeader, 0);

            // Passing A4 sets the page size the creation service builds the test layout for; the
            // tests are appended after the header subreports and before the footer.
            _xtraSideBySideReportCreationService.Append(this, audiologyTestDictionary, ReportPaperFormat.A4);

            this.AppendSubReport(_commonPageFooterReport, ReportParameterSet, ReportContentPosition.PageFooter);
        }

        /// <summary>
        /// Returns the same immutable list on every call for this instance.
        /// </summary>
        public IEnumerable<ReportInformation> Get()
        {
            return _lazyReportInformationList.Value;
        }

        /// <summary>
        /// Both entries share one Guid, name and type and differ only in paper format, which
        /// matches the registration that serves both A4 and Default with this class. The name is
        /// supplied through a delegate, so ReportResources is read when the name is requested, not
        /// when the entry is built.
        /// </summary>
        private static IEnumerable<ReportInformation> CreateReportInformation()
        {
            return new[]
            {
                new ReportInformation(
                    new Guid("C88CEA37-5259-4449-A895-70FAFA8D06A4"),
                    () => ReportResources.ReportName_PatientSideBySideReport,
                    typeof(PatientTestsSideBySideReportA4),
                    ReportPaperFormat.A4),

                new ReportInformation(
                    new Guid("C88CEA37-5259-4449-A895-70FAFA8D06A4"),
                    () => ReportResources.ReportName_PatientSideBySideReport,
                    typeof(PatientTestsSideBySideReportA4),
                    ReportPaperFormat.Default)
            }.ToImmutableList();
        }

        /// <summary>
        /// The components container is disposed only when disposing is true; base.Dispose runs in
        /// every case.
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
        /// Layout values come from this type's resources under the keys TopMargin, BottomMargin and
        /// $this. Detail has no resource entry and is given only its name. BeginInit and EndInit
        /// bracket the setup so the report handles the changes as one initialisation.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PatientTestsSideBySideReportA4));
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            Detail = new DetailBand();
            ((ISupportInitialize)this).BeginInit();

            resources.ApplyResources(TopMargin, "TopMargin");
            TopMargin.Name = "TopMargin";

            resources.ApplyResources(BottomMargin, "BottomMargin");
            BottomMargin.Name = "BottomMargin";

            Detail.Name = "Detail";

            Bands.AddRange(new Band[] { TopMargin, BottomMargin, Detail });
            resources.ApplyResources(this, "$this");
            Version = "19.1";
            ((ISupportInitialize)this).EndInit();
        }
    }
}
