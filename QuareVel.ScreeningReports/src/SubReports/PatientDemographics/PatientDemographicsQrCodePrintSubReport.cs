/*
 * Prints one QR code whose text comes from the view model, laying the report out in code instead
 * of loading it from a resource. Before each print, OnBeforePrint applies paper format and
 * language font through the setup service, hands ReportParameterSet to the view model, and copies
 * the resulting QrCodeText into the barcode. ReportParameterSet must be assigned before printing,
 * because the view model ignores anything that is not a parameter set.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics
{
    public class PatientDemographicsQrCodePrintSubReport : XtraReport, IAcceptReportParameterSet
    {
        private readonly ISetupReportService _reportSetupService;
        private readonly PatientDemographicsQrCodeSubReportViewModel _viewModel;
        private System.ComponentModel.IContainer components;
        private TopMarginBand TopMargin;
        private DetailBand Detail;
        private XRBarCode _qrCode;
        private BottomMarginBand BottomMargin;

        /// <summary>
        /// Assigned by the owning report in its own OnBeforePrint, then passed unchanged to the
        /// view model.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        private PatientDemographicsQrCodePrintSubReport()
        {
            this.InitializeComponent();
            BeforePrint += OnBeforePrint;

            // Handle Disposed to remove OnBeforePrint from BeforePrint event
            Disposed += (s, e) =>
            {
                BeforePrint -= OnBeforePrint;
            };
        }

        public PatientDemographicsQrCodePrintSubReport(ISetupReportService reportSetupService, PatientDemographicsQrCodeSubReportViewModel viewModel)
            : this()
        {
            _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            _reportSetupService.ApplyPaperFormat(this);
            _reportSetupService.ApplySystemLanguageFont(this);

            // If the view model returns early, QrCodeText keeps its previous value, which is null
            // on a fresh view model.
            _viewModel?.Initialize(ReportParameterSet);

            _qrCode.Text = _viewModel?.QrCodeText;

            // Both null and "" hide the control, so no empty QR symbol is drawn.
            if (string.IsNullOrEmpty(_qrCode.Text))
            {
                _qrCode.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The band is 92 units tall and holds a single 92x92 QR code at its origin. AutoModule
        /// fits the module size to that square, ShowText false suppresses the caption, and Byte
        /// compaction encodes the text as raw bytes.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator2 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this._qrCode = new DevExpress.XtraReports.UI.XRBarCode();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.Name = "TopMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._qrCode});
            this.Detail.HeightF = 92F;
            this.Detail.Name = "Detail";
            // 
            // BottomMargin
            // 
            this.BottomMargin.Name = "BottomMargin";
            // 
            // _qrCode
            // 
            this._qrCode.Alignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this._qrCode.AutoModule = true;
            this._qrCode.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this._qrCode.Name = "_qrCode";
            this._qrCode.ShowText = false;
            this._qrCode.SizeF = new System.Drawing.SizeF(92F, 92F);
            this._qrCode.StylePriority.UsePadding = false;
            this._qrCode.StylePriority.UseTextAlignment = false;
            qrCodeGenerator2.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            this._qrCode.Symbology = qrCodeGenerator2;
            // 
            // PatientDemographicsQrCodePrintSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.Detail,
            this.BottomMargin});
            this.Version = "24.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
