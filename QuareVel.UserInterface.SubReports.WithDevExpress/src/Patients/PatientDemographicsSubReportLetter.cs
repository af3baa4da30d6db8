/*
 * Prints the patient demographics block of a letter, taking its data from the view model at print
 * time. The designer partial builds the labels and binds them by expression to
 * PatientDemographicsUiData fields. OnBeforePrint lets the view model read ReportParameterSet. It
 * then either marks the four value labels as blank form fields and unbinds the data, or hands the
 * view model's record to the binding source.
 */
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Patients;

public partial class PatientDemographicsSubReportLetter : XtraReport, IAcceptReportParameterSet
{
    private readonly ISetupReportService _reportSetupService;
    private readonly PatientDemographicsSubReportViewModel _viewModel;
    private bool _isDisposed;

    public ReportParameterSet ReportParameterSet { get; set; } = null!;

    private PatientDemographicsSubReportLetter()
    {
        InitializeComponent();

        BeforePrint += OnBeforePrint;
    }

    public PatientDemographicsSubReportLetter(ISetupReportService reportSetupService, PatientDemographicsSubReportViewModel viewModel)
        : this()
    {
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
    }

    /// <summary>
    /// A second call does nothing because of _isDisposed. The flag is set only on the disposing
    /// path, which also detaches the print handler and frees the designer's component container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            BeforePrint -= OnBeforePrint;

            components?.Dispose();

            _isDisposed = true;
        }

        base.Dispose(disposing);
    }

    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        // This must come first, because ShowBlankFormFields and PatientDemographics are only
        // current after this call.
        _viewModel.Initialize(ReportParameterSet);

        if (_xrPictureBoxReportLogo is not null)
        {
            _reportSetupService.ApplyReportLogo(this, _xrPictureBoxReportLogo);
        }

        if (_viewModel.ShowBlankFormFields)
        {
            _xrLabelPatientPatientRecordNumber?.ApplyBlankFormField();
            _xrLabelPatientContactFullName?.ApplyBlankFormField();
            _xrLabelPatientContactDateOfBirth?.ApplyBlankFormField();
            _xrLabelPatientContactGender?.ApplyBlankFormField();

            if (_reportBindingSource is not null)
            {
                // Clearing the source leaves the bound expressions with no record to read.
                _reportBindingSource.DataSource = null;
            }
        }
        else
        {
            if (_reportBindingSource is not null)
            {
                _reportBindingSource.DataSource = _viewModel.PatientDemographics;
            }
        }
    }
}
