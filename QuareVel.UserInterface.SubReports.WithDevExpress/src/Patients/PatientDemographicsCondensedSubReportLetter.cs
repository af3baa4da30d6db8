/*
 * Prints the same condensed patient demographics sub-report as the A4 class, with the same fields
 * and print logic but with its layout taken from this class's own resources. OnBeforePrint runs
 * before each print: it initializes the view model from ReportParameterSet and applies the logo.
 * It then chooses between blank form fields with no data and binding PatientDemographics.
 * ReportParameterSet should be assigned before printing starts.
 */
using System;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Patients
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

    [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Needed for report design.")]
    public class PatientDemographicsCondensedSubReportLetter : XtraReport, IAcceptReportParameterSet
    {
        private readonly ISetupReportService _reportSetupService;

        private readonly PatientDemographicsSubReportViewModel _viewModel;

        private bool _isDisposed;

        private IContainer components;

        private TopMarginBand TopMargin;

        private BottomMarginBand BottomMargin;

        private DetailBand Detail;

        private XRPictureBox _xrPictureBoxReportLogo;

        private BindingSource _reportBindingSource;

        private XRLabel _xrLabelPatientID;

        private XRLabel _xrLabelPatientPatientRecordNumber;

        private XRLabel _xrLabelPatientName;

        private XRLabel _xrLabelPatientContactFullName;

        /// <summary>
        /// Passed unchanged to the view model's Initialize on every BeforePrint, so a null value
        /// reaches it as null.
        /// </summary>
        public ReportParameterSet? ReportParameterSet { get; set; }

        /// <summary>
        /// The public constructor chains here, so controls and the BeforePrint subscription are in
        /// place before the null checks on its arguments run.
        /// </summary>
        private PatientDemographicsCondensedSubReportLetter() : base()
        {
            InitializeComponent();

            BeforePrint += OnBeforePrint;
        }

        public PatientDemographicsCondensedSubReportLetter(ISetupReportService reportSetupService, PatientDemographicsSubReportViewModel viewModel) : this()
        {
            _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));

            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        /// <summary>
        /// Guarded by _isDisposed, which only the disposing branch sets, so repeated managed
        /// disposal returns early while a disposing-false call still goes to the base.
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

        private void OnBeforePrint(object? sender, CancelEventArgs e)
        {
            // Runs on every print pass, so the view model is initialized again each time the
            // report is printed.
            _viewModel.Initialize(ReportParameterSet);

            if (_xrPictureBoxReportLogo is not null)
            {
                _reportSetupService.ApplyReportLogo(this, _xrPictureBoxReportLogo);
            }

            // Blank mode gives the record number and contact name labels ApplyBlankFormField(300)
            // and clears the binding source, leaving their expressions without a row.
            if (_viewModel.ShowBlankFormFields)
            {
                _xrLabelPatientPatientRecordNumber?.ApplyBlankFormField(300);
                _xrLabelPatientContactFullName?.ApplyBlankFormField(300);

                if (_reportBindingSource is not null)
                {
                    _reportBindingSource.DataSource = null;
                }
            }
            else
            {
                if (_reportBindingSource is not null)
                {
                    // Otherwise the expressions on those two labels read fields from this object.
                    _reportBindingSource.DataSource = _viewModel.PatientDemographics;
                }
            }
        }

        /// <summary>
        /// Same construction as the A4 class, except that the logo is added to Detail after the
        /// four labels. The binding source holds the PatientDemographicsUiData type until
        /// OnBeforePrint replaces it with data or null.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PatientDemographicsCondensedSubReportLetter));
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            Detail = new DetailBand();
            _xrPictureBoxReportLogo = new XRPictureBox();
            _reportBindingSource = new BindingSource(components);
            _xrLabelPatientID = new XRLabel();
            _xrLabelPatientPatientRecordNumber = new XRLabel();
            _xrLabelPatientName = new XRLabel();
            _xrLabelPatientContactFullName = new XRLabel();
            ((ISupportInitialize)(_reportBindingSource)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            resources.ApplyResources(TopMargin, "TopMargin");
            TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            resources.ApplyResources(BottomMargin, "BottomMargin");
            BottomMargin.Name = "BottomMargin";
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { _xrLabelPatientID, _xrLabelPatientPatientRecordNumber, _xrLabelPatientName, _xrLabelPatientContactFullName, _xrPictureBoxReportLogo });
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            //
            // _xrPictureBoxReportLogo
            //
            resources.ApplyResources(_xrPictureBoxReportLogo, "_xrPictureBoxReportLogo");
            _xrPictureBoxReportLogo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            _xrPictureBoxReportLogo.Name = "_xrPictureBoxReportLogo";
            _xrPictureBoxReportLogo.StylePriority.UseBorderColor = false;
            _xrPictureBoxReportLogo.StylePriority.UseBorders = false;
            // 
            // _reportBindingSource
            // 
            _reportBindingSource.DataSource = typeof(PatientDemographicsUiData);
            // 
            // _xrLabelPatientID
            // 
            resources.ApplyResources(_xrLabelPatientID, "_xrLabelPatientID");
            _xrLabelPatientID.Name = "_xrLabelPatientID";
            _xrLabelPatientID.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            _xrLabelPatientID.StylePriority.UseFont = false;
            _xrLabelPatientID.StylePriority.UseTextAlignment = false;
            // 
            // _xrLabelPatientPatientRecordNumber
            // 
            _xrLabelPatientPatientRecordNumber.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[MedicalRecordNumber]") });
            resources.ApplyResources(_xrLabelPatientPatientRecordNumber, "_xrLabelPatientPatientRecordNumber");
            _xrLabelPatientPatientRecordNumber.Name = "_xrLabelPatientPatientRecordNumber";
            _xrLabelPatientPatientRecordNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            _xrLabelPatientPatientRecordNumber.StylePriority.UseFont = false;
            _xrLabelPatientPatientRecordNumber.StylePriority.UseTextAlignment = false;
            // 
            // _xrLabelPatientName
            // 
            resources.ApplyResources(_xrLabelPatientName, "_xrLabelPatientName");
            _xrLabelPatientName.Name = "_xrLabelPatientName";
            _xrLabelPatientName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            _xrLabelPatientName.StylePriority.UseFont = false;
            _xrLabelPatientName.StylePriority.UseTextAlignment = false;
            // 
            // _xrLabelPatientContactFullName
            // 
            _xrLabelPatientContactFullName.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[FullName]") });
            resources.ApplyResources(_xrLabelPatientContactFullName, "_xrLabelPatientContactFullName");
            _xrLabelPatientContactFullName.Name = "_xrLabelPatientContactFullName";
            _xrLabelPatientContactFullName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            _xrLabelPatientContactFullName.StylePriority.UseFont = false;
            _xrLabelPatientContactFullName.StylePriority.UseTextAlignment = false;
            // 
            // PatientDemographicsCondensedSubReportLetter
            // 
            Bands.AddRange(new Band[] { TopMargin, BottomMargin, Detail });
            ComponentStorage.AddRange(new IComponent[] { _reportBindingSource });
            DataSource = _reportBindingSource;
            resources.ApplyResources(this, "$this");
            Version = "19.1";
            ((ISupportInitialize)(_reportBindingSource)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
