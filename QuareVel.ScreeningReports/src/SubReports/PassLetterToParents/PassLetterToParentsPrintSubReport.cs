/*
 * Builds the pass letter to parents as a sub-report whose layout is created in code, then fills
 * the letter from translated resources at print time. The private constructor builds the bands and
 * hooks BeforePrint, and it unhooks the handler again when the report raises Disposed. The public
 * constructor adds the ISetupReportService that the handler needs. On each print the handler
 * applies paper format and language font, sizes the label font from the resulting report font, and
 * joins five translated lines into one multiline label.
 */
using System;
using System.ComponentModel;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.ScreeningReports.Resources;
using QuareVel.ScreeningReports.Extensions;
using System.Drawing;
using System.Text;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.ScreeningReports.SubReports.PassLetterToParents
{
    public class PassLetterToParentsPrintSubReport : XtraReport, IAcceptReportParameterSet
    {
        private readonly ISetupReportService _reportSetupService;
        private IContainer components;
        private TopMarginBand topMarginBand1;
        private DetailBand detailBand1;
        private XRLabel xrLetterToParentsLabel;
        private BottomMarginBand bottomMarginBand1;
        
        private PassLetterToParentsPrintSubReport()
        {
            InitializeComponent();

            BeforePrint += OnBeforePrint;

            Disposed += (s, e) =>
            {
                BeforePrint -= OnBeforePrint;
            };
        }

        public PassLetterToParentsPrintSubReport(ISetupReportService reportSetupService) : this()
        {
            _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        }

        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        /// Throws InvalidOperationException when ReportResources has no ResourceManager, before any
        /// setup is applied to the report.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            var reportResources = ReportResources.ResourceManager ?? throw new InvalidOperationException("ResourceManager is undefined.");

            _reportSetupService.ApplyPaperFormat(this);
            _reportSetupService.ApplySystemLanguageFont(this);

            // This is read after ApplySystemLanguageFont, so the label keeps the language font's
            // family at size 11, which System.Drawing.Font takes in points. With no font name, the
            // label gets null.
            var reportFont = Font?.Name == null ? null : new Font(Font.Name, 11);

            xrLetterToParentsLabel.ApplyFont(reportFont);

            // Each bare AppendLine() leaves one blank line between translated paragraphs, and the
            // fifth line also ends with a newline.
            var text = new StringBuilder();

            text.AppendLine(_reportSetupService.GetSystemLanguageTranslation(reportResources, "HearingScreeningReportPass_Line1"));
            text.AppendLine();
            text.AppendLine(_reportSetupService.GetSystemLanguageTranslation(reportResources, "HearingScreeningReportPass_Line2"));
            text.AppendLine();
            text.AppendLine(_reportSetupService.GetSystemLanguageTranslation(reportResources, "HearingScreeningReportPass_Line3"));
            text.AppendLine();
            text.AppendLine(_reportSetupService.GetSystemLanguageTranslation(reportResources, "HearingScreeningReportPass_Line4"));
            text.AppendLine();
            text.AppendLine(_reportSetupService.GetSystemLanguageTranslation(reportResources, "HearingScreeningReportPass_Line5"));

            xrLetterToParentsLabel.ApplyText(text.ToString());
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
        /// The label is 707 wide because the A4 page is 827 wide and the left and right margins are
        /// 60 each (827 - 60 - 60 = 707). Its height of 442.7084 fills the detail band exactly.
        /// </summary>
        private void InitializeComponent()
        {
            topMarginBand1 = new TopMarginBand();
            detailBand1 = new DetailBand();
            bottomMarginBand1 = new BottomMarginBand();
            xrLetterToParentsLabel = new XRLabel();
            ((ISupportInitialize)this).BeginInit();
            // 
            // topMarginBand1
            // 
            topMarginBand1.HeightF = 40F;
            topMarginBand1.Name = "topMarginBand1";
            // 
            // detailBand1
            // 
            detailBand1.Controls.AddRange(new XRControl[] { xrLetterToParentsLabel });
            detailBand1.HeightF = 442.7084F;
            detailBand1.Name = "detailBand1";
            // 
            // bottomMarginBand1
            // 
            bottomMarginBand1.HeightF = 40F;
            bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // xrLetterToParentsLabel
            // 
            xrLetterToParentsLabel.EditOptions.Enabled = true;
            xrLetterToParentsLabel.LocationFloat = new PointFloat(0F, 0F);
            xrLetterToParentsLabel.Multiline = true;
            xrLetterToParentsLabel.Name = "xrLetterToParentsLabel";
            xrLetterToParentsLabel.Padding = new PaddingInfo(0, 0, 15, 5, 100F);
            xrLetterToParentsLabel.SizeF = new SizeF(707.0001F, 442.7084F);
            xrLetterToParentsLabel.StylePriority.UseFont = false;
            xrLetterToParentsLabel.StylePriority.UsePadding = false;
            xrLetterToParentsLabel.StylePriority.UseTextAlignment = false;
            xrLetterToParentsLabel.Text = "aaaa";
            xrLetterToParentsLabel.TextAlignment = TextAlignment.TopJustify;
            // 
            // PassLetterToParentsPrintSubReport
            // 
            Bands.AddRange(new Band[] { topMarginBand1, detailBand1, bottomMarginBand1 });
            Font = new DXFont("Arial", 9.75F);
            Margins = new DXMargins(60F, 60F, 40F, 40F);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = DXPaperKind.A4;
            Version = "24.2";
            ((ISupportInitialize)this).EndInit();
        }
    }
}
