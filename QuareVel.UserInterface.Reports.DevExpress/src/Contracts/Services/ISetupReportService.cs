/*
 * Declares report setup operations that check or apply the configured paper format, watermark,
 * logo and system-language font on an XtraReport, plus a lookup of translated strings through a
 * resource manager.
 */
using QuareVel.SystemConfigurationManagement.Model;
using DevExpress.XtraReports.UI;


namespace QuareVel.UserInterface.Reports.DevExpress.Contracts.Services
{
    public interface ISetupReportService
    {
        bool IsPaperFormatAsConfigured(XtraReport xtraReport, ReportConfiguration reportConfiguration);
        void ApplyWatermark(XtraReport xtraReport);
        void ApplyPaperFormat(XtraReport xtraReport);
        void ApplyReportLogo(XtraReport xtraReport, XRPictureBox reportLogoPictureBox);
        void ApplySystemLanguageFont(XtraReport xtraReport);
        string GetSystemLanguageTranslation(System.Resources.ResourceManager resourceManager, string name);
    }
}
