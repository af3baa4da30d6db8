/*
 * Produces the same pass letter as PassLetterToParentsPrintSubReport, but loads its layout from an
 * embedded .repx resource through ReportInitializer instead of building it in code. The private
 * constructor loads the four controls and hooks BeforePrint, and the public constructor chains to
 * it and stores the ISetupReportService the handler calls. At print time the handler applies paper
 * format and language font and sets an 11-point label font in the report's font family. It then
 * writes five translated lines, separated by blank lines, into the label.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports;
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
    public class PassLetterToParentsSubReport : XtraReport, IAcceptReportParameterSet
    {
        private readonly ISetupReportService _reportSetupService;
        private TopMarginBand topMarginBand1;
        private DetailBand detailBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRLabel xrLetterToParentsLabel;
        
        private PassLetterToParentsSubReport()
        {
            InitializeComponent();

            BeforePrint += OnBeforePrint;
        }

        public PassLetterToParentsSubReport(ISetupReportService reportSetupService) : this()
        {
            _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        }

        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        /// ResourceManager is checked first, so a missing resource manager fails the print before
        /// paper format or font are applied.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            var reportResources = ReportResources.ResourceManager ?? throw new InvalidOperationException("ResourceManager is undefined.");

            _reportSetupService.ApplyPaperFormat(this);
            _reportSetupService.ApplySystemLanguageFont(this);

            // Font is read after ApplySystemLanguageFont so the label inherits the language font's
            // family; a null font name passes null to ApplyFont.
            var reportFont = Font?.Name == null ? null : new Font(Font.Name, 11);

            xrLetterToParentsLabel.ApplyFont(reportFont);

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

        private void InitializeComponent()
        {
            var reportInitializer = new ReportInitializer(this, "QuareVel.ScreeningReports.SubReports.PassLetterToParents.PassLetterToParentsSubReport.repx");

            topMarginBand1 = reportInitializer.GetControl<TopMarginBand>("topMarginBand1");
            detailBand1 = reportInitializer.GetControl<DetailBand>("detailBand1");
            bottomMarginBand1 = reportInitializer.GetControl<BottomMarginBand>("bottomMarginBand1");
            xrLetterToParentsLabel = reportInitializer.GetControl<XRLabel>("xrLetterToParentsLabel");
        }
    }
}
