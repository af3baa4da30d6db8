#region Using Directives

using DevExpress.XtraReports.UI;
using QuareVel.ScreeningReports.Extensions;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;

#endregion

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics;

/// <summary>
///     This is a subreport. It uses a special way of calling
///     the constructor.
/// </summary>
/// <seealso cref="DevExpress.XtraReports.UI.XtraReport" />
/// <seealso cref="QuareVel.UserInterface.Contracts.Reports.IAcceptReportParameterSet" />
public partial class PatientDemographicsCondensedPrintSubReport : XtraReport, IAcceptReportParameterSet
{
    #region Constructors and Destructors

    /// <summary>
    /// Reachable only through the public constructor, which assigns the service and view model that
    /// the BeforePrint handler relies on.
    /// </summary>
    private PatientDemographicsCondensedPrintSubReport()
    {
        InitializeComponent();

        #region Event Subscription

        BeforePrint += OnBeforePrint;

        Disposed += (_, _) => { BeforePrint -= OnBeforePrint; };

        #endregion
    }

    /// <exception cref="ArgumentNullException">
    ///     The injected services are null.
    /// </exception>
    public PatientDemographicsCondensedPrintSubReport(
        ISetupReportService reportSetupService,
        PatientDemographicsSubReportViewModel viewModel) :
        this()
    {
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

        // Set before BeforePrint calls Initialize on the view model.
        _viewModel.UseCondensed = true;
    }

    #endregion

    #region Properties

    /// <summary>
    ///     Gets or sets the <see cref="ReportParameterSet" />.
    /// </summary>
    /// <value>
    ///     The report parameter set.
    /// </value>
    /// <remarks>
    ///     All extended modules should support this property. It provides the information,<br />
    ///     that is needed to set the report features and many other relevant options of the report.
    /// </remarks>
    public ReportParameterSet? ReportParameterSet { get; set; }

    #endregion

    /// <summary>
    ///     Handles the BeforePrint event of the PatientDemographicsCondensedPrintSubReport control.
    /// </summary>
    private void OnBeforePrint(
        object? sender,
        System.ComponentModel.CancelEventArgs e)
    {
        // Fails before any label text, paper format or data source is changed.
        var resourceManager = FieldLabelResources.ResourceManager ?? throw new InvalidOperationException("ResourceManager is undefined.");

        // The label text is the translated field name followed by the translated suffix, both
        // looked up in the same resource manager.
        _labelPatientName.ApplyText(_reportSetupService!.GetSystemLanguageTranslation(resourceManager, nameof(FieldLabelResources.PatientField_FullPatientName)) + _reportSetupService.GetSystemLanguageTranslation(resourceManager, nameof(FieldLabelResources.PatientField_Suffix))); // Name of the patient
        _labelPatientId.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, nameof(FieldLabelResources.PatientField_PatientRecordNumber)) + _reportSetupService.GetSystemLanguageTranslation(resourceManager, nameof(FieldLabelResources.PatientField_Suffix))); // Patient-ID#

        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        // Must run before ShowBlankFormFields and PatientData are read below.
        _viewModel!.Initialize(ReportParameterSet);

        if (_viewModel.ShowBlankFormFields)
        {
            // In blank mode DataSource keeps its designer value, and the two value labels get
            // blank form fields instead of patient data.
            _xrLabelPatientPatientRecordNumber?.ApplyBlankFormField(300);
            _xrLabelPatientContactFullName?.ApplyBlankFormField(300);
        }
        else
        {
            // Only the filled-in mode replaces the designer data source with the patient data.
            DataSource = _viewModel.PatientData;
        }
    }
}
