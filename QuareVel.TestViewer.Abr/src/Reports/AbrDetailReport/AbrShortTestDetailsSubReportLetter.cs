/*
 * A DevExpress sub-report that prints a table with one row per level for a quick ABR or ECochG
 * test. The caller must set ReportParameterSet before printing. At print time OnBeforePrint reads
 * a test detail id, the test information and a trace dictionary from that set. It asks
 * AbrDetailDataProviderService for rows and puts them into _reportBindingSource, which is the
 * report's DataSource. The Detail labels bind to fields of those rows, and the group header
 * repeats the column headings on every page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.TestViewer.Abr.Reports.AbrDetailReport
{
    /// <summary>
    /// This report prints a table with the per-level details of a quick ABR or ECochG test.
    /// </summary>
    public class AbrShortTestDetailsSubReportLetter : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Builds only the layout and hooks up printing; the public constructor chains to this one
        /// and then stores the service.
        /// </summary>
        private AbrShortTestDetailsSubReportLetter()
        {
            // Creates the bands and labels and makes _reportBindingSource the report's DataSource,
            // which OnBeforePrint later refills.
            InitializeComponent();

            // The handler runs on each print of this instance, so every print reads
            // ReportParameterSet again.
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// A null service throws here, so OnBeforePrint can use it without a check.
        /// </summary>
        public AbrShortTestDetailsSubReportLetter(
            [NotNull] AbrDetailDataProviderService abrDetailDataProviderService
        ) : this()
        {
            _uiAbrDetailDataProviderService =
                abrDetailDataProviderService ?? throw new ArgumentNullException(nameof(abrDetailDataProviderService));
        }

        /// <summary>
        /// Must be set before printing, because OnBeforePrint reads every value from it.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        //--------------------------------------------------------------------------------------------

        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // Without a Guid test detail id, nothing is bound and the binding source keeps its
            // designer DataSource.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var testDetailId) ||
                !(testDetailId is Guid))
            {
                return;
            }

            // Once a test detail id is present, the test information is required: a missing or
            // non-ITestInformation value stops printing with an exception instead of returning
            // silently.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var testDetailInformation) ||
                !(testDetailInformation is ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            // Other kinds of ITestInformation are not listed by this sub-report.
            if (!(testDetailInformation is AbrQuickTestInformation quickTestInformation))
            {
                return;
            }

            // The traces must be present as a dictionary keyed by int, or no rows are bound.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetComplexValue<Dictionary<int, UiAbrTrace>>(LocalSignatures.UiAbrTracesReportParameter,
                out var uiAbrTraceDictionary))
            {
                return;
            }

            // Only quick ABR and ECochG tests get rows; any other quick test leaves the table
            // unbound.
            if (!quickTestInformation.IsQuickAbr() && !quickTestInformation.IsECochG())
            {
                return;
            }

            //Set formating:
            xrLevelRate.TextFormatString = null;

            // The label's TextFormatString is cleared just above, so DbValue prints without a
            // format string; the service then builds the rows from the quick test information and
            // the traces.
            var reportBindingSource = _uiAbrDetailDataProviderService.Get(quickTestInformation,
                 uiAbrTraceDictionary,
                true,
                false);
            // The report's DataSource is this binding source, so replacing its DataSource here
            // swaps in the rows before the Detail band prints, one row per level.
            _reportBindingSource.DataSource = reportBindingSource;
        }

        //--------------------------------------------------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            // components holds _reportBindingSource, because the binding source was created with
            // that container, so disposing it also releases the binding source.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // This runs whether or not disposing is true, so the base report's own cleanup always
            // happens.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(AbrShortTestDetailsSubReportLetter));
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            xrLevelRate = new DevExpress.XtraReports.UI.XRLabel();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            xrHeaderLevelRate = new DevExpress.XtraReports.UI.XRLabel();
            _reportBindingSource = new System.Windows.Forms.BindingSource(components);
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
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabel26,
            xrLabel25,
            xrLabel24,
            xrLabel23,
            xrLabel22,
            xrLevelRate});
            resources.ApplyResources(Detail, "Detail");
            Detail.KeepTogether = true;
            Detail.Name = "Detail";
            Detail.StylePriority.UseFont = false;
            Detail.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel26
            // 
            resources.ApplyResources(xrLabel26, "xrLabel26");
            xrLabel26.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel26.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Criterion]")});
            xrLabel26.Multiline = true;
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel26.StylePriority.UseBorderColor = false;
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel25
            // 
            resources.ApplyResources(xrLabel25, "xrLabel25");
            xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel25.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ResidualNoise]")});
            xrLabel25.Multiline = true;
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel25.StylePriority.UseBorderColor = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel24
            // 
            resources.ApplyResources(xrLabel24, "xrLabel24");
            xrLabel24.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel24.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Averages]")});
            xrLabel24.Multiline = true;
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel24.StylePriority.UseBorderColor = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel23
            // 
            resources.ApplyResources(xrLabel23, "xrLabel23");
            xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel23.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Electrode2Impedance]")});
            xrLabel23.Multiline = true;
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel23.StylePriority.UseBorderColor = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel22
            // 
            resources.ApplyResources(xrLabel22, "xrLabel22");
            xrLabel22.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel22.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Electrode1Impedance]")});
            xrLabel22.Multiline = true;
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel22.StylePriority.UseBorderColor = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            // 
            // xrLevelRate
            // 
            resources.ApplyResources(xrLevelRate, "xrLevelRate");
            xrLevelRate.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLevelRate.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DbValue]")});
            xrLevelRate.Multiline = true;
            xrLevelRate.Name = "xrLevelRate";
            xrLevelRate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLevelRate.StylePriority.UseBorderColor = false;
            xrLevelRate.StylePriority.UseBorders = false;
            xrLevelRate.StylePriority.UseFont = false;
            xrLevelRate.StylePriority.UseTextAlignment = false;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabel9,
            xrLabel8,
            xrLabel1,
            xrLabel21,
            xrLabel20,
            xrLabel19,
            xrHeaderLevelRate});
            resources.ApplyResources(GroupHeader1, "GroupHeader1");
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.RepeatEveryPage = true;
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel9
            // 
            resources.ApplyResources(xrLabel9, "xrLabel9");
            xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel9.Multiline = true;
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel9.StylePriority.UseBackColor = false;
            xrLabel9.StylePriority.UseBorderColor = false;
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel8
            // 
            resources.ApplyResources(xrLabel8, "xrLabel8");
            xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel8.Multiline = true;
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel8.StylePriority.UseBackColor = false;
            xrLabel8.StylePriority.UseBorderColor = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel1
            // 
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel1.Multiline = true;
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorderColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel21
            // 
            resources.ApplyResources(xrLabel21, "xrLabel21");
            xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel21.Multiline = true;
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel21.StylePriority.UseBackColor = false;
            xrLabel21.StylePriority.UseBorderColor = false;
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel20
            // 
            resources.ApplyResources(xrLabel20, "xrLabel20");
            xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel20.Multiline = true;
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel20.StylePriority.UseBackColor = false;
            xrLabel20.StylePriority.UseBorderColor = false;
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel19
            // 
            resources.ApplyResources(xrLabel19, "xrLabel19");
            xrLabel19.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel19.Multiline = true;
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel19.StylePriority.UseBackColor = false;
            xrLabel19.StylePriority.UseBorderColor = false;
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            // 
            // xrHeaderLevelRate
            // 
            resources.ApplyResources(xrHeaderLevelRate, "xrHeaderLevelRate");
            xrHeaderLevelRate.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrHeaderLevelRate.Multiline = true;
            xrHeaderLevelRate.Name = "xrHeaderLevelRate";
            xrHeaderLevelRate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrHeaderLevelRate.StylePriority.UseBackColor = false;
            xrHeaderLevelRate.StylePriority.UseBorderColor = false;
            xrHeaderLevelRate.StylePriority.UseBorders = false;
            xrHeaderLevelRate.StylePriority.UseFont = false;
            xrHeaderLevelRate.StylePriority.UseTextAlignment = false;
            // 
            // _reportBindingSource
            // 
            _reportBindingSource.DataSource = typeof(AbrDetailsUiData);
            // 
            // AbrShortTestDetailsSubReportLetter
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            TopMargin,
            BottomMargin,
            Detail,
            GroupHeader1});
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            _reportBindingSource});
            DataSource = _reportBindingSource;
            resources.ApplyResources(this, "$this");
            Version = "19.1";
            ((ISupportInitialize)(_reportBindingSource)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }

        #endregion

        /// <summary>
        /// Set only by the public constructor and read only in OnBeforePrint.
        /// </summary>
        private AbrDetailDataProviderService _uiAbrDetailDataProviderService;
        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        /// <summary>
        /// The Detail cell bound to [DbValue]; it is the only label whose settings OnBeforePrint
        /// changes.
        /// </summary>
        private XRLabel xrLevelRate;
        /// <summary>
        /// RepeatEveryPage reprints the headings whenever the table continues onto a new page.
        /// </summary>
        private GroupHeaderBand GroupHeader1;
        /// <summary>
        /// A heading cell with no binding; its text and placement come from the resource file.
        /// </summary>
        private XRLabel xrHeaderLevelRate;
        /// <summary>
        /// Starts with the type AbrDetailsUiData as its DataSource until OnBeforePrint assigns the
        /// service's result.
        /// </summary>
        private System.Windows.Forms.BindingSource _reportBindingSource;
        /// <summary>
        /// The Detail cells bound to Criterion, ResidualNoise, Averages and the two electrode
        /// impedances; only xrLabel26 has a right border, so it closes each row.
        /// </summary>
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        /// <summary>
        /// These header labels have no bindings; their text and layout come entirely from
        /// resources.
        /// </summary>
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel1;
    }
}
