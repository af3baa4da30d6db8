/*
 * Builds a letter-size patient detail report from an externally supplied report parameter set.
 * When printing begins, OnBeforePrint applies a watermark, appends four injected subreports and
 * then hands the parameter set to the view model. The view model's Tests change notification calls
 * back into OnViewModelPropertyChanged, which appends one group of test subreports through the
 * creation service. ReportParameterSet therefore has to be assigned before printing starts. Get
 * separately describes this report to callers through a single cached ReportInformation entry.
 */
using System;
using System.Linq;
using QuareVel.Reports.Services;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using DevExpress.Data.Extensions;
using DevExpress.XtraReports.UI;
using System.ComponentModel;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;
using System.Collections.Generic;
using QuareVel.UserInterface.SubReports.WithDevExpress.Patients;

namespace QuareVel.Reports.MainReports.PatientDetailReport
{
    /// <summary>
    /// This is a class derived from XtraReport for printing the details of a patient together with
    /// the selected tests in letter paper format.
    /// </summary>
    public sealed partial class PatientDetailReportLetter : DevExpress.XtraReports.UI.XtraReport,
                                                     IProvideReportService,
                                                     IAcceptReportParameterSet
    {
        #region Declarations

        private readonly ISetupReportService _reportSetupService;
        /// <summary>
        /// These subreports are injected rather than created here, and OnBeforePrint appends each
        /// one with the current ReportParameterSet.
        /// </summary>
        private readonly PatientDemographicsSubReportLetter _patientDemographicsSubReport;
        private readonly PatientDemographicsCondensedSubReportLetter _patientDemographicsCondensedSubReport;
        private readonly PrintPreviewCommentReportLetter _printPreviewCommentReport;
        private readonly CommonPageFooterLetter _commonPageFooterReport;
        private readonly XtraPatientTestsReportCreationService _testReportCreationService;
        /// <summary>
        /// The report subscribes to this view model's PropertyChanged in the constructor, so its
        /// Tests updates drive which test subreports are added.
        /// </summary>
        private readonly PatientDetailReportViewModel _viewModel;
        /// <summary>
        /// Set only on the disposing path, so handler detachment and component disposal run at most
        /// once even if Dispose is called repeatedly.
        /// </summary>
        private bool _isDisposed;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// When disposing is false, the flag stays unset and only the base call runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Detaching both handlers stops the view model's event from keeping a reference to
                // this report and stops late notifications from adding subreports to a disposed
                // report.
                this.BeforePrint -= OnBeforePrint;

                if (_viewModel is not null)
                {
                    _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                }

                components?.Dispose();
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer bands. Turning RequestParameters off stops the viewer from prompting
        /// for parameter values, because they arrive through ReportParameterSet instead.
        /// </summary>
        private PatientDetailReportLetter()
        {
            InitializeComponent();
            this.RequestParameters = false;
        }

        /// <summary>
        /// Create an instance of the report class.
        /// </summary>
        /// <param name="reportSetupService">Report setup service that is used to setup the report.</param>
        /// <param name="patientDemographicsSubReport">The xtra report object that holds the subreport being put in the print report.</param>
        /// <param name="patientDemographicsCondensedSubReport">The xtra report object that holds the subreport being put in the print report.</param>
        /// <param name="printPreviewCommentReport">The xtra report object that holds the subreport being put in the print report.</param>
        /// <param name="commonPageFooterReport">The xtra report object that holds the sub report being put in the print report.</param>
        /// <param name="viewModel">The view model that provides the tests to be printed.</param>
        /// <param name="testReportCreationService">Services for creating reports that pertain to tests.</param>
        public PatientDetailReportLetter(
            ISetupReportService reportSetupService,
            PatientDemographicsSubReportLetter patientDemographicsSubReport,
            PatientDemographicsCondensedSubReportLetter patientDemographicsCondensedSubReport,
            PrintPreviewCommentReportLetter printPreviewCommentReport,
            CommonPageFooterLetter commonPageFooterReport,
            PatientDetailReportViewModel viewModel,
            XtraPatientTestsReportCreationService testReportCreationService)
            : this()
        {
            // Every dependency is null-checked before any handler is attached, so a null argument
            // throws without leaving a half-wired report.
            this._reportSetupService = reportSetupService ?? throw new System.ArgumentNullException(paramName: nameof(reportSetupService));
            this._patientDemographicsSubReport = patientDemographicsSubReport ?? throw new System.ArgumentNullException(paramName: nameof(patientDemographicsSubReport));
            this._patientDemographicsCondensedSubReport = patientDemographicsCondensedSubReport ?? throw new System.ArgumentNullException(paramName: nameof(patientDemographicsCondensedSubReport));
            this._printPreviewCommentReport = printPreviewCommentReport ?? throw new System.ArgumentNullException(paramName: nameof(printPreviewCommentReport));
            this._commonPageFooterReport = commonPageFooterReport ?? throw new System.ArgumentNullException(paramName: nameof(commonPageFooterReport));
            this._viewModel = viewModel ?? throw new System.ArgumentNullException(paramName: nameof(viewModel));

            _testReportCreationService = testReportCreationService ?? throw new ArgumentNullException(paramName: nameof(testReportCreationService));

            // Both subscriptions are undone in Dispose.
            this.BeforePrint += OnBeforePrint;
            this._viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Steps run in a fixed order: watermark first, then two page-header subreports, one detail
        /// subreport and one page-footer subreport, all sharing the same parameter set.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            _reportSetupService.ApplyWatermark(xtraReport: this);

            this.AppendSubReport(subReport: this._patientDemographicsSubReport,
                                 reportParameterSet: this.ReportParameterSet,
                                 reportContentPosition: ReportContentPosition.PageHeader);

            this.AppendSubReport(subReport: this._printPreviewCommentReport,
                                 reportParameterSet: this.ReportParameterSet,
                                 reportContentPosition: ReportContentPosition.PageHeader);

            this.AppendSubReport(subReport: this._patientDemographicsCondensedSubReport,
                                 reportParameterSet: this.ReportParameterSet,
                                 reportContentPosition: ReportContentPosition.Detail);

            this.AppendSubReport(subReport: this._commonPageFooterReport,
                                 reportParameterSet: this.ReportParameterSet,
                                 reportContentPosition: ReportContentPosition.PageFooter);

            // This call comes last. Initialize sets Tests, which raises PropertyChanged, so the
            // test subreports are appended after the four above. If ReportParameterSet is null,
            // Initialize returns early and no tests are added. Because the Tests setter skips a
            // value equal to the current one, passing the same dictionary instance again raises no
            // notification and appends nothing.
            this._viewModel.Initialize(obj: this.ReportParameterSet);
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a "Tests" notification with a non-empty dictionary adds subreports. A null
            // event argument yields a null name, so the equality check fails; a null or empty
            // dictionary is also skipped.
            if ("Tests".Equals(obj: e?.PropertyName) &&
                this._viewModel?.Tests?.Any() == true)
            {
                this.AddTestDetailSubReports(audiologyTestDictionary: this._viewModel.Tests);
            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// The caller already filters out null, so this guard only matters for other callers. The
        /// work is delegated to the creation service with Letter format so the test subreports
        /// match this report's paper size.
        /// </summary>
        private void AddTestDetailSubReports(Dictionary<QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation, QuareVel.AudiologyTestManagement.Contracts.Model.ITestInformation> audiologyTestDictionary)
        {
            if (audiologyTestDictionary == null)
            {
                throw new ArgumentNullException(paramName: nameof(audiologyTestDictionary));
            }

            // Add tests to the report:
            this._testReportCreationService.Append(rootReport: this,
                                                   testDictionary: audiologyTestDictionary,
                                                   paperFormat: ReportPaperFormat.Letter);
        }

        #endregion

        #region Implementation of IAcceptReportParameterSet

        /// <summary>
        /// Assigned by the caller before printing and read in OnBeforePrint, both for subreport
        /// setup and for the view model's test lookup.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion

        #region Implementation of IProvideReportService

        /// <inheritdoc />
        public IEnumerable<ReportInformation> Get()
        {
            // Each call returns the same cached sequence instance.
            return this._lazyReportInformationList.Value;
        }

        /// <summary>
        /// Lazy's default thread-safe mode runs the factory at most once per report instance, even
        /// under concurrent calls to Get.
        /// </summary>
        private readonly Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList =
            new Lazy<IEnumerable<ReportInformation>>(valueFactory: CreateReportInformation);

        /// <summary>
        /// Produces exactly one entry, pairing a fixed identifier with the display name, this type
        /// and Letter paper format.
        /// </summary>
        private static IEnumerable<ReportInformation> CreateReportInformation()
        {
            return new[]
            {
                new ReportInformation(
                    id: new Guid(g: "3D37AE6E-69D1-4F29-9197-6008CB04CB22"),
                    reportNameProvider: () => "Detail Report",
                    type: typeof(PatientDetailReportLetter),
                    paperFormat: ReportPaperFormat.Letter)
            };
        }

        #endregion
    }
}
