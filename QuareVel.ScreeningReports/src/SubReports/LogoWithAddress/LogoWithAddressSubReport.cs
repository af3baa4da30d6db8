/*
 * Logo-and-address sub-report whose layout is loaded from an embedded .repx resource and whose
 * content is filled in just before printing. The private constructor loads the controls and hooks
 * BeforePrint, and the public constructor chains to it, then stores the setup and configuration
 * services the handler uses. Each print applies paper format, logo and language font through
 * ISetupReportService. It then reloads ReportConfiguration, so the printed address follows the
 * configuration current at print time.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports;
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
    public class LogoWithAddressSubReport : XtraReport
    {
        private readonly ISetupReportService _reportSetupService;
        private readonly ILoadConfigurationService<ReportConfiguration> _reportConfigurationLoadingService;
        private bool _isDisposed;
        private TopMarginBand topMarginBand1;
        private DetailBand detailBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRLabel _xrReportAddress;
        private XRPictureBox _xrLogo;

        private LogoWithAddressSubReport()
        {
            InitializeComponent();
            BeforePrint += OnBeforePrint;
        }

        public LogoWithAddressSubReport(ISetupReportService reportSetupService, ILoadConfigurationService<ReportConfiguration> reportConfigurationLoadingService) : this()
        {
            _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
            _reportConfigurationLoadingService = reportConfigurationLoadingService ?? throw new ArgumentNullException(nameof(reportConfigurationLoadingService)); ;
        }
        
        /// <summary>
        /// _isDisposed makes a repeated Dispose(true) return early, so the handler is unhooked and
        /// base disposal runs only once for managed disposal.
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
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }
        
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {       
            _reportSetupService.ApplyPaperFormat(this);

            // A null _xrLogo skips only the logo step; paper format and language font are still
            // applied.
            if (_xrLogo != null)
            {
                _reportSetupService.ApplyReportLogo(this, _xrLogo);
            }
            
            _reportSetupService.ApplySystemLanguageFont(this);
            
            var reportConfiguration = _reportConfigurationLoadingService.Load();

            // The address is trimmed of surrounding whitespace, and a null ReportAddress passes
            // null through to ApplyText.
            _xrReportAddress.ApplyText(reportConfiguration.ReportAddress?.Trim());
        }

        private void InitializeComponent()
        {
            var reportInitializer = new ReportInitializer(this, "QuareVel.ScreeningReports.SubReports.LogoWithAddress.LogoWithAddressSubReport.repx");

            topMarginBand1 = reportInitializer.GetControl<TopMarginBand>("topMarginBand1");
            detailBand1 = reportInitializer.GetControl<DetailBand>("detailBand1");
            bottomMarginBand1 = reportInitializer.GetControl<BottomMarginBand>("bottomMarginBand1");
            _xrReportAddress = reportInitializer.GetControl<XRLabel>("_xrReportAddress");
            _xrLogo = reportInitializer.GetControl<XRPictureBox>("_xrLogo");
        }
    }
}
