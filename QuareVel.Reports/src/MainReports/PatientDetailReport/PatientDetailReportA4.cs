/*
 * Builds an A4 patient detail report by attaching injected subreports and per-test detail
 * subreports just before it prints. The public constructor checks and stores its collaborators,
 * then hooks BeforePrint and the view model's PropertyChanged event; Dispose unhooks both. On
 * BeforePrint the watermark is applied, four fixed subreports are placed in the page header,
 * detail area and page footer, and the view model is initialized with ReportParameterSet. A later
 * change of the view model's Tests property hands the test dictionary to the creation service,
 * which appends the A4 test subreports. ReportParameterSet must be set before printing, because
 * every subreport and the view model receive it.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Reports.Services;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;
using QuareVel.UserInterface.SubReports.WithDevExpress.Patients;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace QuareVel.Reports.MainReports.PatientDetailReport;

/// <summary>
/// Report that shows the patient details.
/// </summary>
public sealed partial class PatientDetailReportA4 : DevExpress.XtraReports.UI.XtraReport, IProvideReportService, QuareVel.UserInterface.Contracts.Reports.IAcceptReportParameterSet
{
    #region Construction and Destruction
    /// <summary>
    /// Creates PatientDetailReport
    /// This constructor is only used by the interface designer, as it cannot handle the constructor paramters.
    /// </summary>
    private PatientDetailReportA4()
    {
        // Builds the designer-defined bands; the public constructor chains here, so both
        // construction paths share the same layout.
        InitializeComponent();
        // Turns off the parameter prompt before preview, because the report takes its values from
        // ReportParameterSet.
        RequestParameters = false;
    }

    /// <summary>
    /// Creates new PatientDetailReport
    /// </summary>
    /// <param name="reportSetupService"></param>
    /// <param name="patientDemographicsSubReport"></param>
    /// <param name="patientDemographicsCondensedSubReport"></param>
    /// <param name="printPreviewCommentReport"></param>
    /// <param name="commonPageFooterReport"></param>
    /// <param name="viewModel"></param>
    /// <param name="testReportCreationService"></param>
    public PatientDetailReportA4(ISetupReportService reportSetupService,
        PatientDemographicsSubReportA4 patientDemographicsSubReport,
        PatientDemographicsCondensedSubReportA4 patientDemographicsCondensedSubReport,
        PrintPreviewCommentReportA4 printPreviewCommentReport,
        CommonPageFooterA4 commonPageFooterReport,
        PatientDetailReportViewModel viewModel,
        XtraPatientTestsReportCreationService testReportCreationService) : this()
    {
        // Every dependency is checked before any field is stored or any event is hooked, so a null
        // argument never leaves a half-wired report subscribed to the view model.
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

        if (viewModel == null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

		if (testReportCreationService == null)
		{
			throw new ArgumentNullException(nameof(testReportCreationService));
		}


		_reportSetupService = reportSetupService;
        _patientDemographicsSubReport = patientDemographicsSubReport;
		_patientDemographicsCondensedSubReport = patientDemographicsCondensedSubReport;
		_printPreviewCommentReport = printPreviewCommentReport;
		_commonPageFooterReport = commonPageFooterReport;
        _testReportCreationService = testReportCreationService;

		_viewModel = viewModel;

        // These two subscriptions are the only link between printing, the view model and the test
        // subreports; Dispose removes both.
        BeforePrint += OnBeforePrint;
        _viewModel.PropertyChanged += OnViewModelPropertyChanged;
    }

    protected override void Dispose(bool disposing)
    {
        // The flag is set only when disposing is true, so a call with false does not block a later
        // full dispose.
        if (_isDisposed)
        {
            // The object has already been disposed of, so no need to do another pass
            return;
        }
        if (disposing)
        {
            BeforePrint -= OnBeforePrint;
            // _viewModel is null when only the designer constructor ran, because only the public
            // constructor assigns it.
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            components?.Dispose();
            _isDisposed = true;
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Event Handling
    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        // The watermark is applied before any subreport is appended.
        _reportSetupService.ApplyWatermark(this);

        // Both header subreports go to the page header in this order; the condensed demographics
        // go to the detail area and the common footer to the page footer.
        this.AppendSubReport(_patientDemographicsSubReport, ReportParameterSet, ReportContentPosition.PageHeader);
		this.AppendSubReport(_printPreviewCommentReport, ReportParameterSet, ReportContentPosition.PageHeader);
		this.AppendSubReport(_patientDemographicsCondensedSubReport, ReportParameterSet, ReportContentPosition.Detail);
		this.AppendSubReport(_commonPageFooterReport, ReportParameterSet, ReportContentPosition.PageFooter);

        // Initialized last, so if it raises a Tests change, the test subreports are appended after
        // the fixed ones; it gets the same parameter set as the subreports.
        _viewModel.Initialize(ReportParameterSet);
    }

    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Reacts only to the Tests property; a null argument, a null view model and null or empty
        // Tests all skip the append, so no empty test section is added.
        if ("Tests".Equals(e?.PropertyName) && _viewModel?.Tests?.Any() == true)
        {
            AddTestDetailSubReports(_viewModel.Tests);
        }
    }
    #endregion

    #region Internal Methods
    /// <summary>
    /// Appends the test detail sub reports to this main report
    /// </summary>
    /// <param name="audiologyTestDictionary"></param>
    private void AddTestDetailSubReports(Dictionary<AudiologyTestInformation, ITestInformation> audiologyTestDictionary)
    {
        if (audiologyTestDictionary == null)
        {
            throw new ArgumentNullException(nameof(audiologyTestDictionary));
        }

        // The creation service appends one set of subreports for the tests in the dictionary,
        // using the A4 layout.
        _testReportCreationService.Append(this, audiologyTestDictionary, ReportPaperFormat.A4);
    }
    #endregion

    #region IProvideReportService Implementation
    /// <inheritdoc />
    public ReportParameterSet ReportParameterSet { get; set; }

    /// <inheritdoc />
    public IEnumerable<ReportInformation> Get()
    {
        // Returns the same array on every call for this instance; it is built on first use.
        return ReportInformationList.Value;
    }

    /// <summary>
    /// Lazy defers building the entries until Get is first called.
    /// </summary>
    private readonly Lazy<IEnumerable<ReportInformation>> ReportInformationList = new Lazy<IEnumerable<ReportInformation>>(CreateReportInformation);

    private static IEnumerable<ReportInformation> CreateReportInformation()
    {
        // Both entries share one Guid and title and differ only in paper format, so the same
        // report type is offered for A4 and for Default; Letter has its own report class.
        return new[] { 
				new ReportInformation(
					new Guid("C987E7F2-1DD0-4A5E-A8A2-DF06B0D9E7B8"), 
					() => "Detail Report",
					typeof(PatientDetailReportA4),
                    UserInterface.Model.Reports.ReportPaperFormat.A4
				),
                new ReportInformation(
					new Guid("C987E7F2-1DD0-4A5E-A8A2-DF06B0D9E7B8"), 
					() => "Detail Report",
					typeof(PatientDetailReportA4),
					UserInterface.Model.Reports.ReportPaperFormat.Default
				)};
    }
    #endregion

    #region Private Fields
    /// <summary>
    /// Injected through the public constructor; all of these stay null when only the designer
    /// constructor runs.
    /// </summary>
    private readonly ISetupReportService _reportSetupService;
	private readonly XtraPatientTestsReportCreationService _testReportCreationService;

	private readonly PatientDemographicsSubReportA4 _patientDemographicsSubReport;
	private readonly PatientDemographicsCondensedSubReportA4 _patientDemographicsCondensedSubReport;
	private readonly PrintPreviewCommentReportA4 _printPreviewCommentReport;
	private readonly CommonPageFooterA4 _commonPageFooterReport;

	private readonly PatientDetailReportViewModel _viewModel;
    private bool _isDisposed;
    #endregion
}
