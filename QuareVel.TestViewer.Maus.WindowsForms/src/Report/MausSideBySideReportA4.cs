/*
 * Fills a full-page A4 report with results of a single MAUS test. The static SubReportInformation
 * describes the report to the layout engine. Work begins in OnBeforePrint, which reads the test
 * data from ReportParameterSet, so that property must be set before printing. It then hands off to
 * FillFields, which sets header layout, score labels with shading, the age-group text and a colour
 * legend.
 */
using System;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Maus;
using QuareVel;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Maus.WindowsForms.Resources;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.TestViewer.Maus.WindowsForms.Report
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public partial class MausSideBySideReportA4
        : XtraReport
            , IAcceptReportParameterSet
    {
        /// <summary>
        /// Meta-information for report layout engine
        /// </summary>
        public static readonly SubReportInformation SubReportInformation
            = new SubReportInformation(
                ReportPaperFormat.A4,
                SubReportPageConsumption.FullPage,
                SubReportContentType.TestDetail,
                typeof(MausSideBySideReportA4),
                MausTestInformation.TestTypeSignature);

        /// <summary>
        /// Set only by the public constructor; FillFields dereferences it without a null check.
        /// </summary>
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;

        /// <summary>
        /// Makes repeated Dispose calls return early instead of unsubscribing and disposing
        /// components again.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Builds the designer controls and hooks printing. Public construction chains through here
        /// so the handler is attached exactly once.
        /// </summary>
        private MausSideBySideReportA4()
        {
            InitializeComponent();
            base.BeforePrint += OnBeforePrint;
        }

        public MausSideBySideReportA4(
            [NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService
        )
            : this()
        {
            // Rejects a null service at construction, so FillFields never meets it as null.
            if (sideBySideReportLayoutService == null)
                throw new ArgumentNullException(nameof(sideBySideReportLayoutService));

            _sideBySideReportLayoutService = sideBySideReportLayoutService;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Once a disposing call has completed, later calls skip everything, including the base
            // Dispose.
            if (_isDisposed)
                return;

            if (disposing)
            {
                this.BeforePrint -= OnBeforePrint;
                components?.Dispose();
                // The flag is set only on the disposing path, so a finalizer-style call with false
                // can still run again.
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns without filling anything when the test id is missing or not a Guid.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            if (ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var testId)
                || !(testId is Guid))
                return;

            // Also returns quietly when the audiology test information is missing or has the wrong
            // type.
            if (ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out var source)
                || !(source is AudiologyTestInformation))
                return;

            // Unlike the two checks above, a missing or wrongly typed test detail throws and stops
            // printing.
            if (ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var myTestInformation)
                || !(myTestInformation is ITestInformation))
                throw new ArgumentNullException("TestDetailInformation");

            // A valid ITestInformation of another test type is skipped without filling the report.
            if (!(myTestInformation is MausTestInformation testInformation))
                return;
            
            FillFields((AudiologyTestInformation)source, testInformation);
        }

        private void FillFields(AudiologyTestInformation audiologyTestInformation, MausTestInformation testInformation)
        {
            // Guard for direct calls; OnBeforePrint already passes only a non-null
            // MausTestInformation.
            if (testInformation == null)
                return;

            // apply layout
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrLabel2, audiologyTestInformation, testInformation);
            
            // Scores are indexed by position, so this must hold at least six values: scores[i]
            // fills label_result{i}.
            var scores = MausTestViewer.CalculateResultScores(testInformation);
            var ageRef = testInformation.AgeRef;

            var result_controls = new[]
            {
                label_result0, label_result1, label_result2,
                label_result3, label_result4, label_result5,
            };

            for (var idx = 0; idx < result_controls.Length; ++idx)
            {
                var control = (XRControl)result_controls[idx];
                var val     = scores[idx];
                
                // result
                control.Text      = $"{val}";
                // Without an age reference the score is printed without shading.
                if (ageRef == null)
                    continue;
                // Shading depends on the score, the age reference and the column index. For
                // example, column 3 uses scores[3] and idx 3.
                control.BackColor = MausTestViewer.GetResultColor(val, ageRef.Value, idx);
                // The text colour is derived from the shading just set, so it must be computed
                // after BackColor.
                control.ForeColor = MausTestViewer.GetForeColorFor(control.BackColor);
            }

            // age group
            switch (ageRef)
            {
                // Age reference 0 maps to AgeGroup1, 1 to AgeGroup2 and 2 to AgeGroup3. A null or
                // any other value leaves the label text as it was.
                case 0: label_ageref.Text = AppResources.Maus_AgeGroup1; break;
                case 1: label_ageref.Text = AppResources.Maus_AgeGroup2; break;
                case 2: label_ageref.Text = AppResources.Maus_AgeGroup3; break;
            }


            // Legend: label_ageN takes Constants.ResultColors[N] for N from 0 to 4, so that array
            // needs at least five entries. Each label's text colour is derived from its
            // background.
            label_age0.BackColor = Constants.ResultColors[0];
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

        #region IAcceptReportParameterSet

        // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Global
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion
    }
}
