/*
 * Builds a printable patient demographics sub-report: name, record number, date of birth, gender,
 * address lines, an additional contact and a logo. The public constructor takes a setup service
 * and a view model and then runs the private one, which builds the layout and hooks BeforePrint.
 * ReportParameterSet has to be assigned before printing. At print time the handler initializes the
 * view model from it, applies the logo, and then either blanks the value labels or points the
 * binding source at the view model's demographics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Patients;

public class PatientDemographicsSubReportA4 : XtraReport, IAcceptReportParameterSet
{
  private readonly ISetupReportService _reportSetupService;            //used for standard - common parameters e.g. Logo

  private readonly PatientDemographicsSubReportViewModel _viewModel;

  private bool _isDisposed;

  private IContainer components;

  private TopMarginBand TopMargin;

  private BottomMarginBand BottomMargin;

  private DetailBand Detail;

  private XRLabel _xrLabelPrimaryAddressLine1;

  private XRLabel _xrLabelPrimaryAddressLine2;

  private XRLabel _xrLabelAdditionalContactName;

  private XRPictureBox _xrPictureBoxReportLogo;

  private XRLabel _xrLabelGender;

  private XRLabel _xrLabelPatientContactGender;

  private XRLabel _xrLabelPatientDOB;

  private XRLabel _xrLabelPatientContactDateOfBirth;

  private XRLabel _xrLabelPatientName;

  private XRLabel _xrLabelPatientContactFullName;

  private XRLabel _xrLabelPatientID;

  private XRLabel _xrLabelPatientPatientRecordNumber;

  private BindingSource _reportBindingSource;

  /// <summary>
  /// OnBeforePrint passes this to the view model's Initialize, so it has to be set before the
  /// report prints.
  /// </summary>
  public ReportParameterSet ReportParameterSet { get; set; }

  private PatientDemographicsSubReportA4()
  {
    InitializeComponent();
    BeforePrint += OnBeforePrint;
  }

  public PatientDemographicsSubReportA4(ISetupReportService reportSetupService, PatientDemographicsSubReportViewModel viewModel)
    : this()
  {
    _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
  }

  protected override void Dispose(bool disposing)
  {
    // The flag is set only when disposing is true, so the unhook and component disposal run at
    // most once.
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
    // This runs first because ShowBlankFormFields and PatientDemographics are read after it.
    _viewModel.Initialize(ReportParameterSet);

    // logo
    if (_xrPictureBoxReportLogo != null)
    {
      _reportSetupService.ApplyReportLogo(this, _xrPictureBoxReportLogo);
    }

    // bind for all other fields            
    if (_viewModel.ShowBlankFormFields)
    {
      // In blank mode the four value labels are formatted as empty form fields. The data source is
      // cleared, so their expression bindings have no data to show.
      _xrLabelPatientPatientRecordNumber?.ApplyBlankFormField(300);
      _xrLabelPatientContactFullName?.ApplyBlankFormField(300);
      _xrLabelPatientContactDateOfBirth?.ApplyBlankFormField(300);
      _xrLabelPatientContactGender?.ApplyBlankFormField(300);
        
      if (_reportBindingSource != null)
      {
        _reportBindingSource.DataSource = null;
      }
    }
    else
    {
      if (_reportBindingSource != null)
      {
        // Bracketed names such as [FullName] and [DoB] in the labels' expression bindings are
        // resolved against this object.
        _reportBindingSource.DataSource = _viewModel.PatientDemographics;
      }
    }
  }
  /// <summary>
  /// The binding source starts as the PatientDemographicsUiData type. The address and
  /// additional-contact labels suppress and shrink on null values, so an empty line takes no space.
  /// </summary>
  private void InitializeComponent()
  {
    components = new Container();
    ComponentResourceManager resources = new ComponentResourceManager(typeof(PatientDemographicsSubReportA4));
    TopMargin = new TopMarginBand();
    BottomMargin = new BottomMarginBand();
    Detail = new DetailBand();
    _xrLabelPrimaryAddressLine1 = new XRLabel();
    _xrLabelPrimaryAddressLine2 = new XRLabel();
    _xrLabelAdditionalContactName = new XRLabel();
    _xrPictureBoxReportLogo = new XRPictureBox();
    _xrLabelGender = new XRLabel();
    _xrLabelPatientContactGender = new XRLabel();
    _xrLabelPatientDOB = new XRLabel();
    _xrLabelPatientContactDateOfBirth = new XRLabel();
    _xrLabelPatientName = new XRLabel();
    _xrLabelPatientContactFullName = new XRLabel();
    _xrLabelPatientID = new XRLabel();
    _xrLabelPatientPatientRecordNumber = new XRLabel();
    _reportBindingSource = new BindingSource(components);
    ((ISupportInitialize)(_reportBindingSource)).BeginInit();
    ((ISupportInitialize)(this)).BeginInit();
    resources.ApplyResources(TopMargin, "TopMargin");
    ((XRControl)(TopMargin)).Name = "TopMargin";
    resources.ApplyResources(BottomMargin, "BottomMargin");
    ((XRControl)(BottomMargin)).Name = "BottomMargin";
    ((XRControl)(Detail)).Controls.AddRange(new XRControl[] {
            _xrLabelPrimaryAddressLine1,
            _xrLabelPrimaryAddressLine2,
            _xrLabelAdditionalContactName,
            _xrPictureBoxReportLogo,
            _xrLabelGender,
            _xrLabelPatientContactGender,
            _xrLabelPatientDOB,
            _xrLabelPatientContactDateOfBirth,
            _xrLabelPatientName,
            _xrLabelPatientContactFullName,
            _xrLabelPatientID,
            _xrLabelPatientPatientRecordNumber});
    resources.ApplyResources(Detail, "Detail");
    ((XRControl)(Detail)).Name = "Detail";
    ((XRControl)(_xrLabelPrimaryAddressLine1)).CanShrink = true;
    ((XRControl)(_xrLabelPrimaryAddressLine1)).ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[AddressLine1]")});
    resources.ApplyResources(_xrLabelPrimaryAddressLine1, "_xrLabelPrimaryAddressLine1");
    ((XRControl)(_xrLabelPrimaryAddressLine1)).Name = "_xrLabelPrimaryAddressLine1";
    ((XRControl)(_xrLabelPrimaryAddressLine1)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelPrimaryAddressLine1)).ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
    ((XRControl)(_xrLabelPrimaryAddressLine1)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelPrimaryAddressLine1)).StylePriority.UseTextAlignment = false;
    ((XRControl)(_xrLabelPrimaryAddressLine2)).CanShrink = true;
    ((XRControl)(_xrLabelPrimaryAddressLine2)).ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[AddressLine2]")});
    resources.ApplyResources(_xrLabelPrimaryAddressLine2, "_xrLabelPrimaryAddressLine2");
    ((XRControl)(_xrLabelPrimaryAddressLine2)).Name = "_xrLabelPrimaryAddressLine2";
    ((XRControl)(_xrLabelPrimaryAddressLine2)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelPrimaryAddressLine2)).ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
    ((XRControl)(_xrLabelPrimaryAddressLine2)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelPrimaryAddressLine2)).StylePriority.UseTextAlignment = false;
    ((XRControl)(_xrLabelAdditionalContactName)).CanShrink = true;
    ((XRControl)(_xrLabelAdditionalContactName)).ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[AdditionalContact]")});
    resources.ApplyResources(_xrLabelAdditionalContactName, "_xrLabelAdditionalContactName");
    ((XRControl)(_xrLabelAdditionalContactName)).Name = "_xrLabelAdditionalContactName";
    ((XRControl)(_xrLabelAdditionalContactName)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelAdditionalContactName)).ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
    ((XRControl)(_xrLabelAdditionalContactName)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelAdditionalContactName)).StylePriority.UseTextAlignment = false;
    resources.ApplyResources(_xrPictureBoxReportLogo, "_xrPictureBoxReportLogo");
    ((XRControl)(_xrPictureBoxReportLogo)).Borders = DevExpress.XtraPrinting.BorderSide.None;
    ((XRControl)(_xrPictureBoxReportLogo)).Name = "_xrPictureBoxReportLogo";
    ((XRControl)(_xrPictureBoxReportLogo)).StylePriority.UseBorderColor = false;
    ((XRControl)(_xrPictureBoxReportLogo)).StylePriority.UseBorders = false;
    resources.ApplyResources(_xrLabelGender, "_xrLabelGender");
    ((XRControl)(_xrLabelGender)).Name = "_xrLabelGender";
    ((XRControl)(_xrLabelGender)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelGender)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelGender)).StylePriority.UseTextAlignment = false;
    ((XRControl)(_xrLabelPatientContactGender)).ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[Gender]")});
    resources.ApplyResources(_xrLabelPatientContactGender, "_xrLabelPatientContactGender");
    ((XRControl)(_xrLabelPatientContactGender)).Name = "_xrLabelPatientContactGender";
    ((XRControl)(_xrLabelPatientContactGender)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelPatientContactGender)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelPatientContactGender)).StylePriority.UseTextAlignment = false;
    resources.ApplyResources(_xrLabelPatientDOB, "_xrLabelPatientDOB");
    ((XRControl)(_xrLabelPatientDOB)).Name = "_xrLabelPatientDOB";
    ((XRControl)(_xrLabelPatientDOB)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelPatientDOB)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelPatientDOB)).StylePriority.UseTextAlignment = false;
    ((XRControl)(_xrLabelPatientContactDateOfBirth)).ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[DoB]")});
    resources.ApplyResources(_xrLabelPatientContactDateOfBirth, "_xrLabelPatientContactDateOfBirth");
    ((XRControl)(_xrLabelPatientContactDateOfBirth)).Name = "_xrLabelPatientContactDateOfBirth";
    ((XRControl)(_xrLabelPatientContactDateOfBirth)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelPatientContactDateOfBirth)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelPatientContactDateOfBirth)).StylePriority.UseTextAlignment = false;
    resources.ApplyResources(_xrLabelPatientName, "_xrLabelPatientName");
    ((XRControl)(_xrLabelPatientName)).Name = "_xrLabelPatientName";
    ((XRControl)(_xrLabelPatientName)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelPatientName)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelPatientName)).StylePriority.UseTextAlignment = false;
    ((XRControl)(_xrLabelPatientContactFullName)).ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[FullName]")});
    resources.ApplyResources(_xrLabelPatientContactFullName, "_xrLabelPatientContactFullName");
    ((XRControl)(_xrLabelPatientContactFullName)).Name = "_xrLabelPatientContactFullName";
    ((XRControl)(_xrLabelPatientContactFullName)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelPatientContactFullName)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelPatientContactFullName)).StylePriority.UseTextAlignment = false;
    resources.ApplyResources(_xrLabelPatientID, "_xrLabelPatientID");
    ((XRControl)(_xrLabelPatientID)).Name = "_xrLabelPatientID";
    ((XRControl)(_xrLabelPatientID)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelPatientID)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelPatientID)).StylePriority.UseTextAlignment = false;
    ((XRControl)(_xrLabelPatientPatientRecordNumber)).ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[MedicalRecordNumber]")});
    resources.ApplyResources(_xrLabelPatientPatientRecordNumber, "_xrLabelPatientPatientRecordNumber");
    ((XRControl)(_xrLabelPatientPatientRecordNumber)).Name = "_xrLabelPatientPatientRecordNumber";
    ((XRControl)(_xrLabelPatientPatientRecordNumber)).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    ((XRControl)(_xrLabelPatientPatientRecordNumber)).StylePriority.UseFont = false;
    ((XRControl)(_xrLabelPatientPatientRecordNumber)).StylePriority.UseTextAlignment = false;
    _reportBindingSource.DataSource = typeof(PatientDemographicsUiData);
    Bands.AddRange(new Band[] {
            TopMargin,
            BottomMargin,
            Detail});
    ComponentStorage.AddRange(new IComponent[] { _reportBindingSource});
    DataSource = _reportBindingSource;
    resources.ApplyResources(this, "$this");
    Version = "19.1";
    ((ISupportInitialize)(_reportBindingSource)).EndInit();
    ((ISupportInitialize)(this)).EndInit();
  }
}
