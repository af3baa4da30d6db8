/*
 * Builds the Letter-size side-by-side patient tests report, with the same lifecycle as
 * PatientTestsSideBySideReportA4 but with Letter subreports. The designer setup creates empty
 * bands. When BeforePrint fires, a non-empty test dictionary from ReportParameterSet leads to a
 * watermark, three header subreports, the footer and then the test content in Letter layout. Get
 * returns a catalogue with one Letter entry, built once per instance.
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
    public class PatientTestsSideBySideReportLetter : XtraReport, IProvideReportService, IAcceptReportParameterSet
    {
        /// <summary>
        /// Injected collaborators, all null-checked in the public constructor; the subreports are
        /// the Letter variants that match this class.
        /// </summary>
        private readonly ISetupReportService _reportSetupService;
        private readonly PatientDemographicsSubReportLetter _patientDemographicsSubReport;
        private readonly PatientDemographicsCondensedSubReportLetter _patientDemographicsCondensedSubReport;
        private readonly PrintPreviewCommentReportLetter _printPreviewCommentReport;
        private readonly CommonPageFooterLetter _commonPageFooterReport;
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
        /// Filled on the first Get call and reused afterwards, one Lazy per report object.
        /// </summary>
        private readonly Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList = new(CreateReportInformation);

        // ReSharper disable once UnusedMember.Local
        private PatientTestsSideBySideReportLetter()
        {
            InitializeComponent();
            // Wiring the handler here covers both constructors, because the public constructor
            // chains to this one.
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// The parameterless constructor runs first, so the bands and the handler exist before the
        /// null checks; any null argument then throws ArgumentNullException.
        /// </summary>
        public PatientTestsSideBySideReportLetter(ISetupReportService reportSetupService,
                                                  PatientDemographicsSubReportLetter patientDemographicsSubReport,
                                                  PatientDemographicsCondensedSubReportLetter patientDemographicsCondensedSubReport,
                                                  PrintPreviewCommentReportLetter printPreviewCommentReport,
                                                  CommonPageFooterLetter commonPageFooterReport,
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
            // A failed lookup, a null dictionary or an empty one all return early, leaving the
            // report with only its empty bands.
            if (!ReportParameterSet.TryGetComplexValue(Signatures.ReportParameterSelectedAudiologyTestDictionary, out Dictionary<AudiologyTestInformation, IJalrovexTestInformation>? audiologyTestDictionary) ||
                audiologyTestDictionary == null ||
                !audiologyTestDictionary.Any())
            {
                return;
            }

            _reportSetupService.ApplyWatermark(this);

            // Header order differs from the A4 class: here the comment subreport comes before the
            // condensed demographics, and none of the header calls pass the extra argument 0.
            this.AppendSubReport(_patientDemographicsSubReport, ReportParameterSet, ReportContentPosition.PageHeader);
            this.AppendSubReport(_printPreviewCommentReport, ReportParameterSet, ReportContentPosition.PageHeader);
            this.AppendSubReport(_patientDemographicsCondensedSubReport, ReportParameterSet, ReportContentPosition.PageHeader);
            // The footer is appended before the test content and is the call given the extra
            // argument 0, whereas the A4 class gives that argument to the comment subreport and
            // adds the footer last.
            this.AppendSubReport(_commonPageFooterReport, ReportParameterSet, ReportContentPosition.PageFooter, 0);

            // Letter is passed so the test layout matches this class.
            _xtraSideBySideReportCreationService.Append(this, audiologyTestDictionary, ReportPaperFormat.Letter);
        }

        /// <summary>
        /// Returns the same immutable list on every call for this instance.
        /// </summary>
        public IEnumerable<ReportInformation> Get()
        {
            return _lazyReportInformationList.Value;
        }

        /// <summary>
        /// There is a single Letter entry with its own Guid. Default is not listed because the
        /// registration binds Default to the A4 class.
        /// </summary>
        private static IEnumerable<ReportInformation> CreateReportInformation()
        {
            // The name comes from the same resource as the A4 report, so both sizes show under one
            // display name and are told apart by format and Guid.
            return new[]
            {
                new ReportInformation(
                    new Guid("A1271D57-16C2-482F-8AC9-45B61941D823"),
                    () => ReportResources.ReportName_PatientSideBySideReport,
                    typeof(PatientTestsSideBySideReportLetter),
                    ReportPaperFormat.Letter)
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
        /// The resource manager is keyed on this Letter type, so margin and report settings come
        /// from this class's own resources rather than the A4 ones. BeginInit and EndInit bracket
        /// the setup so the report handles the changes as one initialisation.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PatientTestsSideBySideReportLetter));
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
