using System.Globalization;

namespace QuareVel.UserInterface.Reports.DevExpress.Services
{
    using Gui.Extensions;
    using global::DevExpress.Drawing;
    using global::DevExpress.Drawing.Printing;
    using global::DevExpress.XtraPrinting;
    using global::DevExpress.XtraPrinting.Drawing;
    using global::DevExpress.XtraReports.UI;
    using System;
    using System.Drawing;
    using System.Resources;
    using ApplicationManagement.Contracts.Services;
    using ApplicationManagement.Model;
    using Contracts.Services;
    using UserInterface.Contracts.Gui.Services;
    using QuareVel.Configuration.Contracts.Services;
    using QuareVel.SystemConfigurationManagement.Model;
    using PaperFormat = QuareVel.UserInterface.Model.Reports.ReportPaperFormat;

    #region Usings

    #endregion

    /// <summary>
    /// Applies the configured paper format, watermark, logo and system-language font to report
    /// instances.
    /// </summary>
    internal class ReportSetupService : ISetupReportService
    {
        private readonly IApplicationSystemInformationService _applicationSystemInformationService;

        private readonly IProvideLanguageSpecificFont _languageSpecificFonts;

        private readonly ILoadConfigurationService<ReportConfiguration> _loadReportConfiguration;

        private readonly Lazy<ReportConfiguration> _lazyReportConfiguration;

        private readonly Lazy<CommonSystemConfiguration> _lazyCommonSystemConfiguration;

        public ReportSetupService(
            IApplicationSystemInformationService applicationSystemInformationService,
            IProvideLanguageSpecificFont languageSpecificFonts,
            ILoadConfigurationService<ReportConfiguration> loadReportConfiguration,
            ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfiguration)
        {
            _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
            _languageSpecificFonts = languageSpecificFonts ?? throw new ArgumentNullException(nameof(languageSpecificFonts));
            _loadReportConfiguration = loadReportConfiguration ?? throw new ArgumentNullException(nameof(loadReportConfiguration));
            if (loadCommonSystemConfiguration == null)
            {
                throw new ArgumentNullException(nameof(loadCommonSystemConfiguration));
            }

            _lazyReportConfiguration = new Lazy<ReportConfiguration>(loadReportConfiguration.Load);
            _lazyCommonSystemConfiguration = new Lazy<CommonSystemConfiguration>(loadCommonSystemConfiguration.Load);
        }

        /// <summary>
        /// Determines whether the paper format of the report is the same as the configured one.
        /// </summary>
        /// <param name="xtraReport">The instance of the desired report.</param>
        /// <returns>
        /// [true] if the desired paper format is the same as the paper format associated with the report; otherwise [false].
        /// </returns>
        public bool IsPaperFormatAsConfigured(XtraReport xtraReport, ReportConfiguration reportConfiguration = null)
        {
            if (xtraReport == null)
            {
                throw new ArgumentNullException(nameof(xtraReport));
            }

            if (reportConfiguration == null)
            {
                reportConfiguration = _loadReportConfiguration.Load();
            }

            // Thermal roll output is represented by the A5 paper kind, so an A5 report counts as
            // matching the thermal roll setting. Any other paper kind never matches.
            switch (xtraReport.PaperKind)
            {
                case DXPaperKind.A4:
                    if (reportConfiguration.PaperFormat == (int)PaperFormat.A4)
                    {
                        return true;
                    }
                    break;
                case DXPaperKind.Letter:
                    if (reportConfiguration.PaperFormat == (int)PaperFormat.Letter)
                    {
                        return true;
                    }
                    break;
                case DXPaperKind.A5:
                    if (reportConfiguration.PaperFormat == (int)PaperFormat.A5)
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Applies the configured paper format from the settings to the report.
        /// </summary>
        /// <param name="xtraReport">The report you want to apply the paper format.</param>
        public void ApplyPaperFormat(XtraReport xtraReport)
        {
            if (xtraReport == null)
            {
                throw new ArgumentNullException(nameof(xtraReport));
            }

            // Do NOT apply the setting if the report is of the correct paper format
            if (IsPaperFormatAsConfigured(xtraReport, _lazyReportConfiguration.Value))
            {
                return;
            }

            // A missing configuration or an unset format leaves the report unchanged.
            var paperFormat = _lazyReportConfiguration.Value?.PaperFormat;
            if (paperFormat == null)
            {
                return;
            }

            // A format value outside the three known cases falls through without changing the
            // report.
            switch ((PaperFormat)paperFormat)
            {
                case PaperFormat.A4:
                    xtraReport.PaperKind = DXPaperKind.A4;
                    if (xtraReport.Margins != null)
                    {
                        // The margins are in the report's measurement units. The left margin is
                        // kept wider than the right in every format.
                        xtraReport.Margins.Left = 80;
                        xtraReport.Margins.Right = 47;
                    }

                    break;

                case PaperFormat.Letter:
                    xtraReport.PaperKind = DXPaperKind.Letter;
                    if (xtraReport.Margins != null)
                    {
                        xtraReport.Margins.Left = 90;
                        xtraReport.Margins.Right = 52;
                    }

                    break;

                case PaperFormat.A5:
                    // Thermal roll output is laid out on A5. The designs are made for A4, so the
                    // document is scaled to 0.735 of its size, and the margins are roughly half of
                    // the A4 values, 40 and 23 against 80 and 47.
                    xtraReport.PaperKind = DXPaperKind.A5;

                    if (xtraReport.PrintingSystem?.Document != null)
                    {
                        // Setting AutoFitToPagesWidth to 0 turns off fit-to-width, so the fixed
                        // ScaleFactor takes effect instead.
                        xtraReport.PrintingSystem.Document.AutoFitToPagesWidth = 0;
                        xtraReport.PrintingSystem.Document.ScaleFactor = 0.735f;
                    }

                    if (xtraReport.Margins != null)
                    {
                        xtraReport.Margins.Left = 40;
                        xtraReport.Margins.Right = 23;
                    }

                    break;
            }
        }

        /// <summary>
        /// Applies the watermark to the report.
        /// Applies the evaluation watermark unless the software release is a release or an evaluation version for thermal paper output.
        /// </summary>
        /// <param name="xtraReport">The report you want to apply the logo.</param>
        public void ApplyWatermark(XtraReport xtraReport)
        {
            if (xtraReport == null)
            {
                throw new ArgumentNullException(nameof(xtraReport));
            }

            var applicationInformation = _applicationSystemInformationService.Get();

            // Release builds and the thermal paper evaluation build print no watermark. Every
            // other release type gets the evaluation text.
            if (applicationInformation.SoftwareRelease == SoftwareRelease.EvaluationVersionThermalPaperOut ||
                applicationInformation.SoftwareRelease == SoftwareRelease.Release)
            {
                return;
            }

            var watermark = new Watermark
            {
                TextDirection = DirectionMode.ForwardDiagonal,
                ForeColor = Color.LightGray,
                TextTransparency = 100,
                ShowBehind = false,
                Text = AppResources.ReportSetupService_ApplyWatermark_Evaluation,
            };

            // The watermark takes the report's font family at size 50 when one is named. Otherwise
            // it keeps the default watermark font.
            if (!string.IsNullOrWhiteSpace(xtraReport.Font?.Name))
            {
                watermark.Font = new DXFont(xtraReport.Font.Name, 50);
            }

            ((Watermark)xtraReport.Watermark)?.CopyFrom(watermark);
        }

        /// <summary>
        /// Applies the selected logo to the report.
        /// </summary>
        /// <param name="xtraReport">The report you want to apply the logo.</param>
        /// <param name="reportLogoPictureBox">The image box of the report.</param>
        public void ApplyReportLogo(XtraReport xtraReport, XRPictureBox reportLogoPictureBox)
        {
            if (xtraReport == null)
            {
                throw new ArgumentNullException(nameof(xtraReport));
            }
            if (reportLogoPictureBox == null)
            {
                throw new ArgumentNullException(nameof(reportLogoPictureBox));
            }

            var reportConfiguration = _loadReportConfiguration.Load();
            var imageByteArray = reportConfiguration.ReportLogo;
            // A logo that is missing or cannot be converted clears the picture box, so a logo left
            // over from the design does not print.
            var image = imageByteArray.ConvertToBitmap();

            if (image == null)
            {
                reportLogoPictureBox.Image = null;
                return;
            }

            reportLogoPictureBox.Image = image;
            reportLogoPictureBox.Sizing = ImageSizeMode.ZoomImage;
            // The alignment is set just before printing, so it reflects the control's final
            // anchoring.
            reportLogoPictureBox.BeforePrint += OnResizeReportLogo;
        }

        /// <summary>
        /// The report designed in the designer is designed to fit the A4 format visually well.
        /// This is why the logo is resized accordingly to be proportionally fit on the header
        /// when the thermal paper roll format is selected.
        /// </summary>
        /// <param name="sender">The report logo picture box.</param>
        /// <param name="args">Arguments.</param>
        private static void OnResizeReportLogo(object sender, object args)
        {
            var xrPictureBox = sender as XRPictureBox;

            if (xrPictureBox == null)
            {
                return;
            }

            // The handler detaches itself, so it runs only once per picture box, even across
            // repeated prints.
            xrPictureBox.BeforePrint -= OnResizeReportLogo;

            if (xrPictureBox.Image == null)
            {
                return;
            }

            // I'm using an anchoring style as an indicator whether the report was designed
            // to use the right or left margin for the report logo.
            if (xrPictureBox.AnchorHorizontal == HorizontalAnchorStyles.Right)
            {
                xrPictureBox.ImageAlignment = ImageAlignment.TopRight;
            }
            else
            {
                xrPictureBox.ImageAlignment = ImageAlignment.TopLeft;
            }
        }

        /// <summary>
        /// Applies the best matching font for the current system language.
        /// </summary>
        /// <param name="xtraReport">The report you want to apply.</param>
        public void ApplySystemLanguageFont(XtraReport xtraReport)
        {
            // The system language must be a valid culture name, otherwise the CultureInfo
            // constructor throws.
            var systemLanguage = _lazyCommonSystemConfiguration.Value.SystemLanguage;
            var matchingFont = _languageSpecificFonts.GetFontName(new CultureInfo(systemLanguage));

            // The size and style of the font are kept and only the family is replaced. An empty
            // font name or a report without a font leaves the report unchanged.
            if (!string.IsNullOrEmpty(matchingFont) && xtraReport.Font != null)
            {
                xtraReport.Font = new DXFont(matchingFont, xtraReport.Font.Size, xtraReport.Font.Style);
            }
        }

        /// <summary>
        /// Provides a translation for the UI for the system language.
        /// </summary>
        /// <param name="resourceManager">The resource manager which provides the translations.</param>
        /// <param name="name">The name of the translation</param>
        /// <returns>The translation for the system language.</returns>
        public string GetSystemLanguageTranslation(ResourceManager resourceManager, string name)
        {
            var systemLanguage = _lazyCommonSystemConfiguration.Value.SystemLanguage;
            return resourceManager.GetString(name, new CultureInfo(systemLanguage));
        }
    }
}
