using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using System;
using System.ComponentModel;
using QuareVel.ScreeningReports.Extensions;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics;

/// <summary>
/// Localized sub-report displaying essential patient demographic details suited for condensed output.
/// </summary>
public class PatientDemographicsCondensedSubReport : XtraReport, IAcceptReportParameterSet
{
    private readonly ISetupReportService _reportSetupService;
    private readonly PatientDemographicsSubReportViewModel _viewModel;
    private bool _isDisposed;
    private TopMarginBand topMarginBand1;
    private DetailBand detailBand1;
    private BottomMarginBand bottomMarginBand1;
    private XRLabel _xrLabelPatientContactFullName;
    private XRLabel _xrLabelPatientPatientRecordNumber;
    private XRLabel _labelPatientId;
    private XRLabel _labelPatientName;
    private ObjectDataSource objectDataSource1;

    /// <summary>
    /// Initializes a new instance of the <see cref="PatientDemographicsCondensedSubReport"/> class.
    /// </summary>
    /// <param name="reportSetupService">Service responsible for applying localization and paper settings.</param>
    /// <param name="viewModel">View model supplying patient data and render options.</param>
    public PatientDemographicsCondensedSubReport(
        ISetupReportService reportSetupService,
        PatientDemographicsSubReportViewModel viewModel) : this()
    {
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        // Forces the condensed layout regardless of what the caller set, because this sub-report
        // only has the condensed bands.
        _viewModel.UseCondensed = true;
    }

    /// <summary>
    /// Private constructor required by the report initializer.
    /// </summary>
    private PatientDemographicsCondensedSubReport()
    {
        // The designer controls must be loaded before the handler is attached, so that
        // OnBeforePrint never sees unassigned label fields.
        InitializeComponent();
        BeforePrint += OnBeforePrint;
    }

    /// <summary>
    /// Gets or sets the parameter set supplied by the host report.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; } = null!;

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        // Guards against a second Dispose call; the flag is set only on the disposing path, so a
        // finalizer pass alone still reaches the base class.
        if (_isDisposed) return;

        if (disposing)
        {
            // Detaches the handler so the report no longer holds a reference to this instance's
            // callback after disposal.
            BeforePrint -= OnBeforePrint;
            _isDisposed = true;
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Applies localization, paper settings, and data mapping prior to rendering.
    /// </summary>
    /// <param name="sender">Event sender supplied by the report framework.</param>
    /// <param name="e">Event arguments supplied by the report framework.</param>
    private void OnBeforePrint(object? sender, CancelEventArgs e)
    {
        var resourceManager = FieldLabelResources.ResourceManager ??
                              throw new InvalidOperationException("ResourceManager is undefined.");

        // Each caption is the translated field name followed by the translated suffix, both looked
        // up in the system language, not the patient's language.
        _labelPatientName.ApplyText(
            _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_FullPatientName") +
            _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_Suffix"));
        _labelPatientId.ApplyText(
            _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_PatientRecordNumber") +
            _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_Suffix"));

        // Paper format and font are applied on every print, so a language change between prints is
        // picked up.
        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        // Must run before the blank-form check below, since ShowBlankFormFields and PatientData
        // are read from the view model only after it has taken the host's parameter set.
        _viewModel.Initialize(ReportParameterSet);

        // Blank forms skip data binding entirely: DataSource is left unassigned, so only the
        // captions and the empty fill-in fields render, never patient values.
        if (_viewModel.ShowBlankFormFields)
        {
            _xrLabelPatientPatientRecordNumber?.ApplyBlankFormField(300);
            _xrLabelPatientContactFullName?.ApplyBlankFormField(300);
            return;
        }

        DataSource = _viewModel.PatientData;
    }

    /// <summary>
    /// Loads the report layout and binds its bands, labels and data source.
    /// </summary>
    private void InitializeComponent()
    {
        var initializer = new ReportInitializer(this,
            "QuareVel.ScreeningReports.SubReports.PatientDemographics.PatientDemographicsCondensedSubReport.repx");
        topMarginBand1 = initializer.GetControl<TopMarginBand>("topMarginBand1");
        detailBand1 = initializer.GetControl<DetailBand>("detailBand1");
        bottomMarginBand1 = initializer.GetControl<BottomMarginBand>("bottomMarginBand1");
        _xrLabelPatientContactFullName = initializer.GetControl<XRLabel>("_xrLabelPatientContactFullName");
        _xrLabelPatientPatientRecordNumber = initializer.GetControl<XRLabel>("_xrLabelPatientPatientRecordNumber");
        _labelPatientId = initializer.GetControl<XRLabel>("_labelPatientId");
        _labelPatientName = initializer.GetControl<XRLabel>("_labelPatientName");
        objectDataSource1 = initializer.GetDataSource<ObjectDataSource>("objectDataSource1");
    }
}
