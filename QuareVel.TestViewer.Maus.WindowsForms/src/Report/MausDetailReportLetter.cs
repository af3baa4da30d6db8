/*
 * Fills a half-page Letter sub report with the scores of a Maus test when it is printed. The
 * constructor builds every label from resources through InitializeComponent and hooks
 * OnBeforePrint. On each print, OnBeforePrint checks three entries of ReportParameterSet and
 * passes a MausTestInformation on to FillFields. FillFields writes six scores into label_result0
 * to label_result5, colours them by age reference, sets the age-reference title and colours five
 * legend labels. ReportParameterSet is shared state and must be assigned before printing; the
 * static SubReportInformation registers the report as Letter, half-page test detail for the Maus
 * test type.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Maus;
using QuareVel.TestViewer.Maus.WindowsForms;
using QuareVel.TestViewer.Maus.WindowsForms.Resources;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;

namespace QuareVel.TestViewer.Maus.WindowsForms.Report
{
    /// <summary>
    /// Half-page letter-format sub report that shows Maus subtest scores, their colouring and the
    /// age-group legend.
    /// </summary>
    public class MausDetailReportLetter :
        XtraReport,
        IAcceptReportParameterSet
    {
        #region Fields

        /// <summary>
        /// Describes this report as a sub report.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
            ReportPaperFormat.Letter,
            SubReportPageConsumption.HalfPage,
            SubReportContentType.TestDetail,
            typeof(MausDetailReportLetter),
            MausTestInformation.TestTypeSignature);

        //Has Dispose been called? 
        private bool _isDisposed;

        /// <summary>
        /// Disposed through a null-conditional call in Dispose, so a null value here is tolerated.
        /// </summary>
        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel resultLabel;
        /// <summary>
        /// label_result0 to label_result5 hold the six scores by index, and FillFields writes and
        /// colours them without null checks.
        /// </summary>
        private XRLabel label_result0;
        private XRLabel scoreLabel;
        private XRLabel label_result1;
        private DetailBand Detail;
        /// <summary>
        /// Labels that FillFields never touches keep the text and layout applied from resources in
        /// InitializeComponent.
        /// </summary>
        private XRLabel xrLabel8;
        private XRLabel label_result5;
        private XRLabel xrLabel6;
        private XRLabel label_result4;
        private XRLabel xrLabel4;
        private XRLabel label_result3;
        private XRLabel xrLabel2;
        private XRLabel label_result2;
        /// <summary>
        /// Receives an age-reference title only when AgeRef is 0, 1 or 2.
        /// </summary>
        private XRLabel label_ageref;
        /// <summary>
        /// label_age0 to label_age4 form the colour legend, one entry of Constants.ResultColors
        /// each.
        /// </summary>
        private XRLabel label_age4;
        private XRLabel label_age3;
        private XRLabel label_age2;
        private XRLabel label_age1;
        private XRLabel label_age0;
        private XRLabel xrLabel3;
        private XRLabel tValuesLabel;
        private XRLabel rawValueLabel;

        #endregion Fields

        #region Ctor

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        public MausDetailReportLetter()
        {
            // Creates every label field, and FillFields dereferences them directly, so this must
            // run before any print.
            InitializeComponent();

            // Filling happens at print time, so ReportParameterSet can be assigned any time before
            // the report is printed.
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// See base class.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Guards against disposing components twice when Dispose is called more than once.
            if (_isDisposed)
            {
                // A repeated call also skips base.Dispose, so the base class is disposed at most
                // once through this path.
                return; //Call Dispose() just once
            }

            // With disposing false, only base.Dispose runs and managed components are left alone.
            if (disposing)
            {
                // Detaching the handler first keeps a disposed report from reacting to a later
                // print.
                BeforePrint -= OnBeforePrint;

                components?.Dispose();
                // The flag is set only on the disposing path, so a finalizer-style call with false
                // can still be followed by a full Dispose.
                _isDisposed = true;
            }

            // Runs on each first call whatever the disposing flag is, after this class has
            // released its own parts.
            base.Dispose(disposing);
        }

        #endregion Ctor|Dispose

        #region Properties

        /// <summary>
        /// The parameters the report is filled from.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The checks run in a fixed order: test detail id, then audiology test information, then
        /// detail information. The first two fail quietly, and only the third can throw.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // Without a Guid test detail id the page prints with designer defaults and no scores
            // filled in.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterTestDetailId, out object testDetailID) ||
                !(testDetailID is Guid))
            {
                return;
            }

            // A missing entry, or one that is not an AudiologyTestInformation, ends the print
            // handler without filling anything.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterAudiologyTestInformation, out object audiologyTestInformation) ||
                !(audiologyTestInformation is AudiologyTestInformation))
            {
                return;
            }

            // The type test fails for a key that is present but holds null, so a null entry also
            // throws here.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterTestDetailInformation, out object detailInformation) ||
                !(detailInformation is ITestInformation))
            {
                // Unlike the two checks above, a missing or wrongly typed detail entry throws
                // instead of leaving the page blank.
                throw new ArgumentNullException("TestDetailInformation");
            }

            // Any other ITestInformation type is skipped silently, so this report only fills for
            // Maus tests.
            MausTestInformation testInformation = detailInformation as MausTestInformation;
            if (testInformation == null)
            {
                return;
            }

            // Runs on every BeforePrint, so a second print re-fills the labels. If that print
            // returns early instead, the labels keep the text and colours of the earlier fill.
            FillFields(testInformation);
        }
        private void FillFields(MausTestInformation testInformation)
        {
            // Guards direct calls; OnBeforePrint already passes only a non-null instance.
            if (testInformation == null)
            {
                return;
            }

            // Needs at least six entries; a shorter array throws IndexOutOfRangeException at the
            // label assignments below.
            int[] scores = MausTestViewer.CalculateResultScores(testInformation);

            // Score index i always goes to label_resulti, and the same index is passed to
            // GetResultColor below, so reordering these lines would mismatch text and colour.
            label_result0.Text = string.Format("{0}", scores[0]);
            label_result1.Text = string.Format("{0}", scores[1]);
            label_result2.Text = string.Format("{0}", scores[2]);
            label_result3.Text = string.Format("{0}", scores[3]);
            label_result4.Text = string.Format("{0}", scores[4]);
            label_result5.Text = string.Format("{0}", scores[5]);

            //Colors depending on age and result values

            if (testInformation.AgeRef != null)
            {
                // GetResultColor takes the score, the age reference and the subtest index; for
                // example, scores[3] with AgeRef 1 becomes GetResultColor(scores[3], 1, 3).
                // Without AgeRef, both colours stay at their resource values.
                label_result0.BackColor = MausTestViewer.GetResultColor(scores[0], testInformation.AgeRef.Value, 0);
                // Foreground is derived from the back colour just set, so it must follow that
                // assignment.
                label_result0.ForeColor = MausTestViewer.GetForeColorFor(label_result0.BackColor);

                label_result1.BackColor = MausTestViewer.GetResultColor(scores[1], testInformation.AgeRef.Value, 1);
                label_result1.ForeColor = MausTestViewer.GetForeColorFor(label_result1.BackColor);

                label_result2.BackColor = MausTestViewer.GetResultColor(scores[2], testInformation.AgeRef.Value, 2);
                label_result2.ForeColor = MausTestViewer.GetForeColorFor(label_result2.BackColor);

                label_result3.BackColor = MausTestViewer.GetResultColor(scores[3], testInformation.AgeRef.Value, 3);
                label_result3.ForeColor = MausTestViewer.GetForeColorFor(label_result3.BackColor);

                label_result4.BackColor = MausTestViewer.GetResultColor(scores[4], testInformation.AgeRef.Value, 4);
                label_result4.ForeColor = MausTestViewer.GetForeColorFor(label_result4.BackColor);

                label_result5.BackColor = MausTestViewer.GetResultColor(scores[5], testInformation.AgeRef.Value, 5);
                label_result5.ForeColor = MausTestViewer.GetForeColorFor(label_result5.BackColor);
            }

            // Only 0, 1 and 2 map to titles; any other value leaves label_ageref with its designer
            // text while the scores are still coloured. Without a value neither is changed.
            switch (testInformation.AgeRef)
            {
                // The resource suffix is one more than the AgeRef value: 0 maps to
                // Maus_AgeReference_1, 1 to _2 and 2 to _3.
                case 0:
                    label_ageref.Text = AppResources.Maus_AgeReference_1;

                    break;

                case 1:
                    label_ageref.Text = AppResources.Maus_AgeReference_2;

                    break;

                case 2:
                    label_ageref.Text = AppResources.Maus_AgeReference_3;

                    break;

            }

            // Legend colours come straight from Constants.ResultColors by index, so the array
            // needs at least five entries.
            label_age0.BackColor = Constants.ResultColors[0];
            // The legend is coloured on every fill, whether or not AgeRef has a value, so it shows
            // even when the scores stay uncoloured.
            label_age0.ForeColor = MausTestViewer.GetForeColorFor(label_age0.BackColor);
            label_age1.BackColor = Constants.ResultColors[1];
            label_age1.ForeColor = MausTestViewer.GetForeColorFor(label_age1.BackColor);
            label_age2.BackColor = Constants.ResultColors[2];
            label_age2.ForeColor = MausTestViewer.GetForeColorFor(label_age2.BackColor);
            label_age3.BackColor = Constants.ResultColors[3];
            label_age3.ForeColor = MausTestViewer.GetForeColorFor(label_age3.BackColor);
            label_age4.BackColor = Constants.ResultColors[4];
            label_age4.ForeColor = MausTestViewer.GetForeColorFor(label_age4.BackColor);
        }

        #endregion Methods

        #region Designer

        /// <summary>
        /// ComponentResourceManager applies text, bounds and fonts per control from the resources
        /// under each control's name. The Detail band holds all labels, and the BeginInit/EndInit
        /// pair brackets the whole setup so the report is configured as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MausDetailReportLetter));
            this.label_result0 = new XRLabel();
            this.scoreLabel = new XRLabel();
            this.label_result1 = new XRLabel();
            this.resultLabel = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.Detail = new DetailBand();
            this.xrLabel3 = new XRLabel();
            this.tValuesLabel = new XRLabel();
            this.rawValueLabel = new XRLabel();
            this.label_age4 = new XRLabel();
            this.label_age3 = new XRLabel();
            this.label_age2 = new XRLabel();
            this.label_age1 = new XRLabel();
            this.label_age0 = new XRLabel();
            this.label_ageref = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.label_result5 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.label_result4 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.label_result3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.label_result2 = new XRLabel();
            ((ISupportInitialize)this).BeginInit();
            // 
            // label_result0
            // 
            resources.ApplyResources(this.label_result0, "label_result0");
            this.label_result0.Name = "label_result0";
            this.label_result0.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result0.StylePriority.UsePadding = false;
            this.label_result0.StylePriority.UseTextAlignment = false;
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            this.scoreLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreLabel.StylePriority.UsePadding = false;
            this.scoreLabel.StylePriority.UseTextAlignment = false;
            // 
            // label_result1
            // 
            resources.ApplyResources(this.label_result1, "label_result1");
            this.label_result1.Name = "label_result1";
            this.label_result1.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result1.StylePriority.UsePadding = false;
            this.label_result1.StylePriority.UseTextAlignment = false;
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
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
            this.Detail.Controls.AddRange(new XRControl[] {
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
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel3.StylePriority.UsePadding = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            // 
            // tValuesLabel
            // 
            resources.ApplyResources(this.tValuesLabel, "tValuesLabel");
            this.tValuesLabel.Name = "tValuesLabel";
            this.tValuesLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.tValuesLabel.StylePriority.UsePadding = false;
            this.tValuesLabel.StylePriority.UseTextAlignment = false;
            // 
            // rawValueLabel
            // 
            resources.ApplyResources(this.rawValueLabel, "rawValueLabel");
            this.rawValueLabel.Name = "rawValueLabel";
            this.rawValueLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.rawValueLabel.StylePriority.UsePadding = false;
            this.rawValueLabel.StylePriority.UseTextAlignment = false;
            // 
            // label_age4
            // 
            resources.ApplyResources(this.label_age4, "label_age4");
            this.label_age4.Name = "label_age4";
            this.label_age4.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age4.StylePriority.UsePadding = false;
            this.label_age4.StylePriority.UseTextAlignment = false;
            // 
            // label_age3
            // 
            resources.ApplyResources(this.label_age3, "label_age3");
            this.label_age3.Name = "label_age3";
            this.label_age3.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age3.StylePriority.UsePadding = false;
            this.label_age3.StylePriority.UseTextAlignment = false;
            // 
            // label_age2
            // 
            resources.ApplyResources(this.label_age2, "label_age2");
            this.label_age2.Name = "label_age2";
            this.label_age2.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age2.StylePriority.UsePadding = false;
            this.label_age2.StylePriority.UseTextAlignment = false;
            // 
            // label_age1
            // 
            resources.ApplyResources(this.label_age1, "label_age1");
            this.label_age1.Name = "label_age1";
            this.label_age1.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age1.StylePriority.UsePadding = false;
            this.label_age1.StylePriority.UseTextAlignment = false;
            // 
            // label_age0
            // 
            resources.ApplyResources(this.label_age0, "label_age0");
            this.label_age0.Name = "label_age0";
            this.label_age0.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age0.StylePriority.UsePadding = false;
            this.label_age0.StylePriority.UseTextAlignment = false;
            // 
            // label_ageref
            // 
            resources.ApplyResources(this.label_ageref, "label_ageref");
            this.label_ageref.Name = "label_ageref";
            this.label_ageref.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_ageref.StylePriority.UsePadding = false;
            this.label_ageref.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel8
            // 
            resources.ApplyResources(this.xrLabel8, "xrLabel8");
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel8.StylePriority.UsePadding = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            // 
            // label_result5
            // 
            resources.ApplyResources(this.label_result5, "label_result5");
            this.label_result5.Name = "label_result5";
            this.label_result5.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result5.StylePriority.UsePadding = false;
            this.label_result5.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel6
            // 
            resources.ApplyResources(this.xrLabel6, "xrLabel6");
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            // 
            // label_result4
            // 
            resources.ApplyResources(this.label_result4, "label_result4");
            this.label_result4.Name = "label_result4";
            this.label_result4.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result4.StylePriority.UsePadding = false;
            this.label_result4.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel4
            // 
            resources.ApplyResources(this.xrLabel4, "xrLabel4");
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel4.StylePriority.UsePadding = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            // 
            // label_result3
            // 
            resources.ApplyResources(this.label_result3, "label_result3");
            this.label_result3.Name = "label_result3";
            this.label_result3.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result3.StylePriority.UsePadding = false;
            this.label_result3.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // label_result2
            // 
            resources.ApplyResources(this.label_result2, "label_result2");
            this.label_result2.Name = "label_result2";
            this.label_result2.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result2.StylePriority.UsePadding = false;
            this.label_result2.StylePriority.UseTextAlignment = false;
            // 
            // MausDetailReportLetter
            // 
            this.Bands.AddRange(new Band[] {
                this.Detail,
                this.TopMargin,
                this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((ISupportInitialize)this).EndInit();
        }

        #endregion Designer
    }
}
