/*
 * Shows one QR code whose text is built by the view model, with the layout loaded from an embedded
 * .repx resource and the controls looked up by name. Before each print, OnBeforePrint applies
 * paper format and language font, initializes the view model with ReportParameterSet, writes
 * QrCodeText into the barcode and hides it when the text is empty. Dispose detaches the print
 * handler once, and later calls return immediately.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics
{
    public class PatientDemographicsQrCodeSubReport : XtraReport, IAcceptReportParameterSet
    {
        public ReportParameterSet ReportParameterSet { get; set; }

        private readonly ISetupReportService _reportSetupService;
        private readonly PatientDemographicsQrCodeSubReportViewModel _viewModel;
        /// <summary>
        /// Set only on the disposing path, so repeated Dispose(true) calls skip both the
        /// unsubscribe and the base call.
        /// </summary>
        private bool _isDisposed;
        private TopMarginBand TopMargin;
        private DetailBand Detail;
        private BottomMarginBand BottomMargin;
        private XRBarCode _qrCode;

        public PatientDemographicsQrCodeSubReport()
        {
            InitializeComponent();
            BeforePrint += OnBeforePrint;
        }

        public PatientDemographicsQrCodeSubReport(ISetupReportService reportSetupService, PatientDemographicsQrCodeSubReportViewModel viewModel)
            : this()
        {
            _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Detaches the print handler so a disposed report no longer reacts to BeforePrint.
                BeforePrint -= OnBeforePrint;
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            _reportSetupService.ApplyPaperFormat(this);
            _reportSetupService.ApplySystemLanguageFont(this);

            _viewModel?.Initialize(ReportParameterSet);

            _qrCode.Text = _viewModel?.QrCodeText;

            // A null or empty result hides the barcode instead of printing an empty symbol.
            if (string.IsNullOrEmpty(_qrCode.Text))
            {
                _qrCode.Visible = false;
            }
        }

        /// <summary>
        /// Each string passed to GetControl must match a control name in the embedded layout
        /// resource.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, "QuareVel.ScreeningReports.SubReports.PatientDemographics.PatientDemographicsQrCodeSubReport.repx");
            this.TopMargin = reportInitializer.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.Detail = reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.BottomMargin = reportInitializer.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this._qrCode = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRBarCode>("_qrCode");
        }
    }
}
