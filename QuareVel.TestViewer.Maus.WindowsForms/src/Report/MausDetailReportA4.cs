/*
 * Fills a DevExpress A4 report with a Maus test's six result scores, their rating shading and an
 * age reference caption. The constructor builds the designer labels and hooks OnBeforePrint. A
 * caller then sets ReportParameterSet. When printing starts, OnBeforePrint checks the set for a
 * test detail id, audiology test information and test detail information, and passes a
 * MausTestInformation to FillFields. FillFields gets the scores from MausTestViewer and writes
 * text and colours into fixed labels, while Dispose unhooks the handler and releases the container
 * once.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Maus;
using static QuareVel.Signatures;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Maus.WindowsForms.Report
{
    /// <summary>
    /// Full-page A4 test detail report for a Maus test, filled from the ReportParameterSet when
    /// printing starts.
    /// </summary>
    public class MausDetailReportA4 : DevExpress.XtraReports.UI.XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Describes this report to sub-report lookup as A4, half-page, test-detail content, keyed
        /// by the Maus test type signature.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(MausDetailReportA4), MausTestInformation.TestTypeSignature);
        /// <summary>
        /// Set only on the disposing path, so calls with disposing false never set it.
        /// </summary>
        private bool _isDisposed = false;

        private System.ComponentModel.IContainer components;

        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// label_resultN shows tScores[N] and label_ageN shows Constants.ResultColors[N];
        /// label_ageref gets the age caption, and the remaining labels keep the text from designer
        /// resources.
        /// </summary>
        private XRLabel resultLabel;
        private XRLabel label_result0;
        private XRLabel scoreLabel;
        private XRLabel label_result1;
        private DetailBand Detail;
        private XRLabel xrLabel8;
        private XRLabel label_result5;
        private XRLabel xrLabel6;
        private XRLabel label_result4;
        private XRLabel xrLabel4;
        private XRLabel label_result3;
        private XRLabel xrLabel2;
        private XRLabel label_result2;
        private XRLabel label_ageref;
        private XRLabel label_age4;
        private XRLabel label_age3;
        private XRLabel label_age2;
        private XRLabel label_age1;
        private XRLabel label_age0;
        private XRLabel xrLabel3;
        private XRLabel tValuesLabel;
        private XRLabel rawValueLabel;

        public MausDetailReportA4()
        {
            // The labels FillFields writes to stay null until this runs.
            InitializeComponent();

            // Filling happens just before printing so that ReportParameterSet, assigned after
            // construction, is available.
            BeforePrint += OnBeforePrint;
        }

        protected override void Dispose(bool disposing)
        {
            // Guards against a second Dispose call unhooking the handler and disposing components
            // twice.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // After this, a later print pass no longer reaches FillFields.
                this.BeforePrint -= OnBeforePrint;

                // The null-conditional call allows a container that was never created.
                components?.Dispose();

                _isDisposed = true;
            }

            // Reached on every call with disposing false, because the flag stays unset on that
            // path.
            base.Dispose(disposing);
        }

        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Only presence and Guid type of the id are checked; the value itself is not used
            // afterwards.
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(ReportParameterTestDetailId, out var testDetailId) || !(testDetailId is Guid))
            {
                return;
            }

            // The audiology test information is checked the same way and is likewise not passed
            // on.
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(ReportParameterAudiologyTestInformation, out var audiologyTestInformation) || !(audiologyTestInformation is AudiologyTestInformation))
            {
                return;
            }

            // A missing or wrongly typed test detail information throws, while a missing detail id
            // or audiology test information above only skips filling; a test of another type also
            // returns quietly.
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(ReportParameterTestDetailInformation, out var value) || !(value is ITestInformation testInformation))
                throw new ArgumentNullException("TestDetailInformation");

            if (!(testInformation is MausTestInformation mausTestInformation))
                return;

            // The pattern match rejects null, so FillFields always receives an instance from here.
            FillFields(mausTestInformation);
        }

        /// <summary>
        /// Writes the six scores, their rating colours, the age reference caption and the colour
        /// legend into the designer labels.
        /// </summary>
        private void FillFields(MausTestInformation testInformation)
        {
            // Only a direct caller can reach this guard, since OnBeforePrint never passes null.
            if (testInformation == null)
            {
                return;
            }

            // Six scores are read by index, so the result must hold at least six entries or the
            // lookups throw.
            var tScores = MausTestViewer.CalculateResultScores(testInformation);

            // Each score is written through string interpolation, so the score type's own ToString
            // decides the printed text.
            label_result0.Text = $"{tScores[0]}";
            label_result1.Text = $"{tScores[1]}";
            label_result2.Text = $"{tScores[2]}";
            label_result3.Text = $"{tScores[3]}";
            label_result4.Text = $"{tScores[4]}";
            label_result5.Text = $"{tScores[5]}";
            // Each rating colour depends on the score, the age reference group and the score's
            // position, so the index passed must match the tScores index. Without an age
            // reference the scores are printed without shading.
            if (testInformation.AgeRef != null)
            {
                // AgeRef is cast to int for the group; for example, AgeRef 1 with tScores[0] and
                // position 0 picks the colour for the first score in group 1.
                label_result0.BackColor = MausTestViewer.GetResultColor(tScores[0], (int)testInformation.AgeRef, 0);
                // The text colour is derived from the background just set, so it must be assigned
                // after BackColor or the text could be unreadable against the shading.
                label_result0.ForeColor = MausTestViewer.GetForeColorFor(label_result0.BackColor);
                label_result1.BackColor = MausTestViewer.GetResultColor(tScores[1], (int)testInformation.AgeRef, 1);
                label_result1.ForeColor = MausTestViewer.GetForeColorFor(label_result1.BackColor);
                label_result2.BackColor = MausTestViewer.GetResultColor(tScores[2], (int)testInformation.AgeRef, 2);
                label_result2.ForeColor = MausTestViewer.GetForeColorFor(label_result2.BackColor);
                label_result3.BackColor = MausTestViewer.GetResultColor(tScores[3], (int)testInformation.AgeRef, 3);
                label_result3.ForeColor = MausTestViewer.GetForeColorFor(label_result3.BackColor);
                label_result4.BackColor = MausTestViewer.GetResultColor(tScores[4], (int)testInformation.AgeRef, 4);
                label_result4.ForeColor = MausTestViewer.GetForeColorFor(label_result4.BackColor);
                label_result5.BackColor = MausTestViewer.GetResultColor(tScores[5], (int)testInformation.AgeRef, 5);
                label_result5.ForeColor = MausTestViewer.GetForeColorFor(label_result5.BackColor);
            }

            // Only groups 0 to 2 have a caption; any other value leaves label_ageref with its
            // designer text.
            if (testInformation.AgeRef != null)
            {
                // This uses the same int cast as the shading, so the caption and the colours
                // always refer to one group.
                switch ((int)testInformation.AgeRef)
                {
                    case 0:
                        // The captions are numbered from one while the groups are numbered from
                        // zero, so group 0 shows Maus_AgeReference_1.
                        label_ageref.Text = Resources.AppResources.Maus_AgeReference_1;
                        break;
                    case 1:
                        label_ageref.Text = Resources.AppResources.Maus_AgeReference_2;
                        break;
                    case 2:
                        label_ageref.Text = Resources.AppResources.Maus_AgeReference_3;
                        break;
                }
            }

            // The legend shows the five rating bands in the same order as Constants.ResultColors,
            // one label per band; the score labels above are shaded from the same set of bands.
            label_age0.BackColor = Constants.ResultColors[0];
            label_age0.ForeColor = MausTestViewer.GetForeColorFor(label_age0.BackColor);
            label_age1.BackColor = Constants.ResultColors[1];
            label_age1.ForeColor = MausTestViewer.GetForeColorFor(label_age1.BackColor);
            label_age2.BackColor = Constants.ResultColors[2];
            label_age2.ForeColor = MausTestViewer.GetForeColorFor(label_age2.BackColor);
            label_age3.BackColor = Constants.ResultColors[3];
            label_age3.ForeColor = MausTestViewer.GetForeColorFor(label_age3.BackColor);
            // Constants.ResultColors needs at least five entries or this index throws.
            label_age4.BackColor = Constants.ResultColors[4];
            label_age4.ForeColor = MausTestViewer.GetForeColorFor(label_age4.BackColor);
        }

        /// <summary>
        /// Gets or sets the report parameter set.
        /// </summary>
        /// <value>The report parameter set.</value>
        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        /// Designer layout. Each label gets its bounds, text and font from the resx through
        /// ApplyResources under its own name. It then gets 2,2,2,0 padding at 100 dpi. UsePadding
        /// and UseTextAlignment are turned off, so report styles do not override these local
        /// settings. Only the Detail band holds controls, while the margin bands get nothing but
        /// their resources. BeginInit and EndInit bracket the setup so the report applies the
        /// settings as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MausDetailReportA4));
            this.label_result0 = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.label_result1 = new DevExpress.XtraReports.UI.XRLabel();
            this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.tValuesLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.rawValueLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.label_age4 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_age3 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_age2 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_age1 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_age0 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_ageref = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_result5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_result4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_result3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_result2 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // label_result0
            // 
            resources.ApplyResources(this.label_result0, "label_result0");
            this.label_result0.Name = "label_result0";
            this.label_result0.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result0.StylePriority.UsePadding = false;
            this.label_result0.StylePriority.UseTextAlignment = false;
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            this.scoreLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreLabel.StylePriority.UsePadding = false;
            this.scoreLabel.StylePriority.UseTextAlignment = false;
            // 
            // label_result1
            // 
            resources.ApplyResources(this.label_result1, "label_result1");
            this.label_result1.Name = "label_result1";
            this.label_result1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result1.StylePriority.UsePadding = false;
            this.label_result1.StylePriority.UseTextAlignment = false;
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.resultLabel.StylePriority.UsePadding = false;
            this.resultLabel.StylePriority.UseTextAlignment = false;
            // 
            // TopMargin
            // 
            resources.ApplyResources(this.TopMargin, "TopMargin");
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            resources.ApplyResources(this.BottomMargin, "BottomMargin");
            this.BottomMargin.Name = "BottomMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3,
            this.tValuesLabel,
            this.rawValueLabel,
            this.label_age4,
            this.label_age3,
            this.label_age2,
            this.label_age1,
            this.label_age0,
            this.label_ageref,
            this.xrLabel8,
            this.label_result5,
            this.xrLabel6,
            this.label_result4,
            this.xrLabel4,
            this.label_result3,
            this.xrLabel2,
            this.label_result2,
            this.label_result1,
            this.resultLabel,
            this.label_result0,
            this.scoreLabel});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseFont = false;
            // 
            // xrLabel3
            // 
            resources.ApplyResources(this.xrLabel3, "xrLabel3");
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel3.StylePriority.UsePadding = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            // 
            // tValuesLabel
            // 
            resources.ApplyResources(this.tValuesLabel, "tValuesLabel");
            this.tValuesLabel.Name = "tValuesLabel";
            this.tValuesLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.tValuesLabel.StylePriority.UsePadding = false;
            this.tValuesLabel.StylePriority.UseTextAlignment = false;
            // 
            // rawValueLabel
            // 
            resources.ApplyResources(this.rawValueLabel, "rawValueLabel");
            this.rawValueLabel.Name = "rawValueLabel";
            this.rawValueLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.rawValueLabel.StylePriority.UsePadding = false;
            this.rawValueLabel.StylePriority.UseTextAlignment = false;
            // 
            // label_age4
            // 
            resources.ApplyResources(this.label_age4, "label_age4");
            this.label_age4.Name = "label_age4";
            this.label_age4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age4.StylePriority.UsePadding = false;
            this.label_age4.StylePriority.UseTextAlignment = false;
            // 
            // label_age3
            // 
            resources.ApplyResources(this.label_age3, "label_age3");
            this.label_age3.Name = "label_age3";
            this.label_age3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age3.StylePriority.UsePadding = false;
            this.label_age3.StylePriority.UseTextAlignment = false;
            // 
            // label_age2
            // 
            resources.ApplyResources(this.label_age2, "label_age2");
            this.label_age2.Name = "label_age2";
            this.label_age2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age2.StylePriority.UsePadding = false;
            this.label_age2.StylePriority.UseTextAlignment = false;
            // 
            // label_age1
            // 
            resources.ApplyResources(this.label_age1, "label_age1");
            this.label_age1.Name = "label_age1";
            this.label_age1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age1.StylePriority.UsePadding = false;
            this.label_age1.StylePriority.UseTextAlignment = false;
            // 
            // label_age0
            // 
            resources.ApplyResources(this.label_age0, "label_age0");
            this.label_age0.Name = "label_age0";
            this.label_age0.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age0.StylePriority.UsePadding = false;
            this.label_age0.StylePriority.UseTextAlignment = false;
            // 
            // label_ageref
            // 
            resources.ApplyResources(this.label_ageref, "label_ageref");
            this.label_ageref.Name = "label_ageref";
            this.label_ageref.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_ageref.StylePriority.UsePadding = false;
            this.label_ageref.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel8
            // 
            resources.ApplyResources(this.xrLabel8, "xrLabel8");
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel8.StylePriority.UsePadding = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            // 
            // label_result5
            // 
            resources.ApplyResources(this.label_result5, "label_result5");
            this.label_result5.Name = "label_result5";
            this.label_result5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result5.StylePriority.UsePadding = false;
            this.label_result5.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel6
            // 
            resources.ApplyResources(this.xrLabel6, "xrLabel6");
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            // 
            // label_result4
            // 
            resources.ApplyResources(this.label_result4, "label_result4");
            this.label_result4.Name = "label_result4";
            this.label_result4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result4.StylePriority.UsePadding = false;
            this.label_result4.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel4
            // 
            resources.ApplyResources(this.xrLabel4, "xrLabel4");
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel4.StylePriority.UsePadding = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            // 
            // label_result3
            // 
            resources.ApplyResources(this.label_result3, "label_result3");
            this.label_result3.Name = "label_result3";
            this.label_result3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result3.StylePriority.UsePadding = false;
            this.label_result3.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // label_result2
            // 
            resources.ApplyResources(this.label_result2, "label_result2");
            this.label_result2.Name = "label_result2";
            this.label_result2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result2.StylePriority.UsePadding = false;
            this.label_result2.StylePriority.UseTextAlignment = false;
            // 
            // Bands
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});

            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

    }
}
