/*
 * Builds an A4 header sub-report in code, with a logo picture box on the left and a multiline,
 * right-aligned address label beside it, and fills both at print time. The public constructor
 * takes a report setup service and a report configuration loader. Each BeforePrint applies paper
 * format, logo and system language font, then loads the configuration and writes the trimmed
 * address. Disposal unhooks the handler and releases the component container.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;
using QuareVel.ScreeningReports.Extensions;

namespace QuareVel.ScreeningReports.SubReports.LogoWithAddress
{
    /// <summary>
    /// Header with the clinic logo on the left and the configured address right-aligned, laid out
    /// in code on A4.
    /// </summary>
    public class LogoWithAddressPrintSubReport : XtraReport
    {
        private readonly ISetupReportService _reportSetupService;
        private readonly ILoadConfigurationService<ReportConfiguration> _reportConfigurationLoadingService;
        private IContainer components;
        private TopMarginBand topMarginBand1;
        private DetailBand detailBand1;
        private XRLabel _xrReportAddress;
        private XRPictureBox _xrLogo;
        private BottomMarginBand bottomMarginBand1;

        private LogoWithAddressPrintSubReport()
        {
            InitializeComponent();

            BeforePrint += OnBeforePrint;
            
            // Removing the handler on dispose stops further prints of a disposed report from
            // running setup.
            Disposed += (s, e) =>
            {
                BeforePrint -= OnBeforePrint;
            };
        }

        /// <summary>
        /// Chaining to the private constructor builds the layout and subscribes BeforePrint first;
        /// a null service throws here rather than later inside the print handler.
        /// </summary>
        public LogoWithAddressPrintSubReport(ISetupReportService reportSetupService, ILoadConfigurationService<ReportConfiguration> reportConfigurationLoadingService) : this()
        {
            _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
            _reportConfigurationLoadingService = reportConfigurationLoadingService ?? throw new ArgumentNullException(nameof(reportConfigurationLoadingService)); ;
        }

        /// <summary>
        /// Logo and address are read at print time, so changes to the report configuration show on
        /// the next print.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {       
            _reportSetupService.ApplyPaperFormat(this);

            // The null check tolerates a layout without a logo control; the address label has no
            // such check.
            if (_xrLogo != null)
            {
                _reportSetupService.ApplyReportLogo(this, _xrLogo);
            }
            
            _reportSetupService.ApplySystemLanguageFont(this);
            
            var reportConfiguration = _reportConfigurationLoadingService.Load();

            // Trimming drops blank lines and spaces around the configured address; a null address
            // is passed on as null.
            _xrReportAddress.ApplyText(reportConfiguration.ReportAddress?.Trim());
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only on managed disposal, while base disposal runs in both
            // cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The logo spans x 0 to 307.2917 and the address starts there with width 399.7083, so
        /// together they cover 707 units, the page width 827 minus the 60 left and 60 right
        /// margins. Both are 77.08334 high, inside the 79.16667 detail band.
        /// </summary>
        private void InitializeComponent()
        {
            topMarginBand1 = new TopMarginBand();
            detailBand1 = new DetailBand();
            bottomMarginBand1 = new BottomMarginBand();
            _xrReportAddress = new XRLabel();
            _xrLogo = new XRPictureBox();
            ((ISupportInitialize)this).BeginInit();
            // 
            // topMarginBand1
            // 
            topMarginBand1.HeightF = 40F;
            topMarginBand1.Name = "topMarginBand1";
            // 
            // detailBand1
            // 
            detailBand1.Controls.AddRange(new XRControl[] { _xrReportAddress, _xrLogo });
            detailBand1.HeightF = 79.16667F;
            detailBand1.Name = "detailBand1";
            // 
            // bottomMarginBand1
            // 
            bottomMarginBand1.HeightF = 40F;
            bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // _xrReportAddress
            // 
            _xrReportAddress.AutoWidth = true;
            _xrReportAddress.CanShrink = true;
            _xrReportAddress.LocationFloat = new PointFloat(307.2917F, 0F);
            _xrReportAddress.Multiline = true;
            _xrReportAddress.Name = "_xrReportAddress";
            _xrReportAddress.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            _xrReportAddress.SizeF = new SizeF(399.7083F, 77.08334F);
            _xrReportAddress.TextAlignment = TextAlignment.TopRight;
            // 
            // _xrLogo
            // 
            _xrLogo.AnchorHorizontal = HorizontalAnchorStyles.Left;
            _xrLogo.AnchorVertical = VerticalAnchorStyles.Top;
            _xrLogo.LocationFloat = new PointFloat(0F, 0F);
            _xrLogo.Name = "_xrLogo";
            _xrLogo.SizeF = new SizeF(307.2917F, 77.08334F);
            // 
            // LogoWithAddressPrintSubReport
            // 
            Bands.AddRange(new Band[] { topMarginBand1, detailBand1, bottomMarginBand1 });
            Font = new DXFont("Arial", 9.75F, DXFontStyle.Regular, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            Margins = new DXMargins(60F, 60F, 40F, 40F);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = DXPaperKind.A4;
            Version = "24.2";
            ((ISupportInitialize)this).EndInit();
        }
    }
}
