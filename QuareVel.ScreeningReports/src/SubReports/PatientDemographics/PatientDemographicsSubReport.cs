/*
 * Prints the patient demographics block, which contains translated field labels, values bound to
 * the view model's PatientData, an optional patient ID barcode, a nested QR code subreport and a
 * nested patient comments subreport. Before each print, OnBeforePrint translates the labels and
 * applies paper format and font. It then gives both child subreports the same ReportParameterSet
 * and attaches them, initializes the view model, and adjusts the layout. The layout step handles
 * blank form fields, chooses a barcode symbology from the configured format, and hides the barcode
 * and QR code when they are disabled or unsupported. When the barcode is hidden, the comments move
 * up 48 units and the band shrinks by 48, both measured from values captured at construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PatientComments;
using QuareVel.PatientManagement.Model;
using QuareVel.ScreeningReports.Extensions;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using System.Resources;

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics
{
    public partial class PatientDemographicsSubReport : XtraReport, IAcceptReportParameterSet
    {
        public ReportParameterSet ReportParameterSet { get; set; }

        private readonly ISetupReportService _reportSetupService;
        private readonly PatientDemographicsSubReportViewModel _viewModel;
        private readonly PatientDemographicsQrCodePrintSubReport _demographicsQrCodeSubReport;
        private readonly PatientCommentSubReport _commentSubReport;
        /// <summary>
        /// Read once from the system capabilities; missing capabilities count as false, which hides
        /// both the barcode and the QR code.
        /// </summary>
        private readonly bool _supportsBarQrCode;
        private bool _isDisposed;
        /// <summary>
        /// Together with _detailBandBaseHeight, captured before any print changes the layout, so
        /// the 48-unit shift is computed from the design values and does not build up over repeated
        /// prints. Example: comments at Y=120 in a 200-unit band move to Y=72 in a 152-unit band on
        /// every print.
        /// </summary>
        private readonly int _commentsBaseY;
        private readonly float _detailBandBaseHeight;

        private PatientDemographicsSubReport()
        {
            InitializeComponent();
            // Needs InitializeComponent first, because the controls are only created there.
            _commentsBaseY = _patientCommentsSubReportControl.Location.Y;
            _detailBandBaseHeight = detailBand1.HeightF;
            BeforePrint += OnBeforePrint;
        }

        public PatientDemographicsSubReport(ISetupReportService reportSetupService, PatientDemographicsSubReportViewModel viewModel, PatientDemographicsQrCodePrintSubReport demographicsQrCodeSubReport, PatientCommentSubReport commentSubReport, IApplicationSystemInformationService applicationSystemInformationService)
            : this()
        {
            _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            _demographicsQrCodeSubReport = demographicsQrCodeSubReport ?? throw new ArgumentNullException(nameof(demographicsQrCodeSubReport));
            _commentSubReport = commentSubReport ?? throw new ArgumentNullException(nameof(commentSubReport));

            if (applicationSystemInformationService == null)
            {
                throw new ArgumentNullException(nameof(applicationSystemInformationService));
            }

            // Both a null capabilities object and an unset flag give false.
            _supportsBarQrCode = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.SupportsBarQrCodeSetup ?? false;

            _viewModel.UseCondensed = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls after a disposing call return here without unsubscribing
            // again or calling the base.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                BeforePrint -= OnBeforePrint;
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            // A missing resource manager throws before any label or layout change is made.
            var resourceManager = FieldLabelResources.ResourceManager ??
                                  throw new InvalidOperationException("ResourceManager is undefined");

            // Each label is the translated field name with the translated suffix appended.
            _labelPatientName.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_FullPatientName") +
                                        _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_Suffix"));
            _labelPatientId.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_PatientRecordNumber") +
                                      _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_Suffix"));
            _labelGender.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_Gender") +
                                   _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_Suffix"));
            _labelDateOfBirth.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_DateOfBirth") +
                                        _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PatientField_Suffix"));

            _reportSetupService.ApplyPaperFormat(this);
            _reportSetupService.ApplySystemLanguageFont(this);

            // Each child gets the parameter set before it is attached, so it is available when the
            // child runs its own OnBeforePrint.
            _demographicsQrCodeSubReport.ReportParameterSet = ReportParameterSet;
            _demographicsQrCodeSubReportControl.ReportSource = _demographicsQrCodeSubReport;

            _commentSubReport.ReportParameterSet = ReportParameterSet;
            _patientCommentsSubReportControl.ReportSource = _commentSubReport;

            // ShowBlankFormFields, BarCodeEnable, BarCodeFormat, QrCodeEnable and PatientData are
            // all read after this call, so it must come before the layout decisions.
            _viewModel.Initialize(ReportParameterSet);

            if (_viewModel.ShowBlankFormFields)
            {
                // Each value label gets the blank form treatment; the null-conditional calls skip
                // any control that is absent.
                _xrLabelPatientPatientRecordNumber?.ApplyBlankFormField(300);
                _xrLabelPatientContactFullName?.ApplyBlankFormField(300);
                _xrLabelPatientContactDateOfBirth?.ApplyBlankFormField(300);
                _xrLabelPatientContactGender?.ApplyBlankFormField(300);
            }

            // If the Hospital server version doesn't support it, then
            // we can't even allow the BarQr Code to be visible
            if ((_supportsBarQrCode) && (!_viewModel.ShowBlankFormFields))
            {
                if (_viewModel.BarCodeEnable)
                {
                    // Any format not listed falls back to Code128, the same as the explicit
                    // Code128 case.
                    switch (_viewModel.BarCodeFormat)
                    {
                        case BarCodeFormat.Code39:
                            _xrBarCodePatientId.Symbology = new Code39Generator();
                            break;
                        case BarCodeFormat.Code39NoChecksum:
                            // This format and Interleaved2of5 turn off the checksum the generator would
                            // compute.
                            _xrBarCodePatientId.Symbology = new Code39Generator { CalcCheckSum = false };
                            break;
                        case BarCodeFormat.Code93:
                            _xrBarCodePatientId.Symbology = new Code93Generator();
                            break;
                        case BarCodeFormat.Code128:
                            _xrBarCodePatientId.Symbology = new Code128Generator();
                            break;
                        case BarCodeFormat.Interleaved2of5:
                            _xrBarCodePatientId.Symbology = new Interleaved2of5Generator { CalcCheckSum = false };
                            break;
                        default:
                            _xrBarCodePatientId.Symbology = new Code128Generator();
                            break;
                    }
                }
                else
                {
                    // The hidden barcode is collapsed to zero height, and the comments and the
                    // band give up the 48 units it occupied.
                    _xrBarCodePatientId.Visible = false;
                    _xrBarCodePatientId.HeightF = 0;
                    _patientCommentsSubReportControl.Location = new Point(_patientCommentsSubReportControl.Location.X, _commentsBaseY - 48);
                    detailBand1.HeightF = _detailBandBaseHeight - 48;
                }

                // QR-Code
                if (!_viewModel.QrCodeEnable)
                {
                    _demographicsQrCodeSubReportControl.Visible = false;
                    _demographicsQrCodeSubReportControl.HeightF = 0;
                }
            }
            else
            {
                // Configure BarQrCode not shown
                _xrBarCodePatientId.Visible = false;
                _demographicsQrCodeSubReportControl.Visible = false;
                _xrBarCodePatientId.HeightF = 0;
                _demographicsQrCodeSubReportControl.HeightF = 0;

                _patientCommentsSubReportControl.Location = new Point(_patientCommentsSubReportControl.Location.X, _commentsBaseY - 48);
                detailBand1.HeightF = _detailBandBaseHeight - 48;
            }

            // Bound last, after Initialize has filled PatientData for the bound value labels.
            DataSource = _viewModel.PatientData;
        }
    }
}
