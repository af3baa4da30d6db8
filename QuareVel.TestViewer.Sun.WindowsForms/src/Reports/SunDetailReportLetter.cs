/*
 * Fills a half-page, Letter-format detail sub-report for one SUN test just before it prints. The
 * constructor builds the layout and hooks OnBeforePrint. That handler reads the caller-assigned
 * ReportParameterSet and, if it holds a Guid test detail id, an AudiologyTestInformation and a
 * SunTestInformation, passes the last to FillFields. FillFields writes level, noise type, score,
 * language, character set and result text into the labels. ReportParameterSet must be set before
 * printing; without it the labels stay as InitializeComponent left them.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraReports.UI;

using QuareVel.AudiologyTestManagement.Extensions.Sun;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Sun;
using QuareVel;
using QuareVel.TestViewer.Sun.WindowsForms.Resources;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Sun.WindowsForms.Reports {
	/// <summary>Summary description for SunDetailReportLetter.</summary>
	public partial class SunDetailReportLetter : XtraReport, IAcceptReportParameterSet {
        /// <summary>
        /// Set only on a disposing call, so a repeated Dispose(true) returns early instead of
        /// unsubscribing and disposing components twice.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Static descriptor pairing this report type with Letter paper, half-page consumption,
        /// test-detail content and the SUN test type signature.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.Letter, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(SunDetailReportLetter), SunTestInformation.TestTypeSignature);


        public SunDetailReportLetter() {
			InitializeComponent();

            // Label values are filled at print time, not here, because the parameter set is
            // assigned after construction.
            BeforePrint += OnBeforePrint;
		}


        protected override void Dispose(bool disposing) {
            if (_isDisposed) {
                return;
            }

            if (disposing) {
                BeforePrint -= OnBeforePrint;
                components?.Dispose();
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }


        /// <summary>Gets the SUN test inforation.</summary>
        /// <value>The SUN test inforation.</value>
        public SunTestInformation SunTestInformation { get; private set; }


        /// <summary>Handles the BeforePrint event to the report.</summary>
        /// <remarks>Here the path parameters are checked and then the wished inforation are taken out from the patameter set. 
		/// A testdetail id must be always found, if not the operation will be canceled. If any information to fill out the layout could not be found,
		/// the operation will be canceled silently.</remarks>
		private void OnBeforePrint(object sender, PrintEventArgs e) {
            // A missing or non-Guid test detail id ends the handler silently and leaves the layout
            // unfilled.
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterTestDetailId, out var reportParameterTestDetailId) || !(reportParameterTestDetailId is Guid)) {
                return;
            }

            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterAudiologyTestInformation, out var reportParameterAudiologyTestInformation) || !(reportParameterAudiologyTestInformation is AudiologyTestInformation)) {
                return;
            }

            // Unlike the two checks above, a missing or wrongly typed detail information entry
            // throws rather than returning.
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterTestDetailInformation, out var reportParameterSunTestInformation) || !(reportParameterSunTestInformation is QuareVel.AudiologyTestManagement.Contracts.Model.ITestInformation)) {
                throw new ArgumentNullException("TestDetailInformation");
            }

            // An ITestInformation of another test type passes the check above but fails this cast,
            // so the report is left unfilled.
            var sunTestInformation = reportParameterSunTestInformation as SunTestInformation;
            if (sunTestInformation == null) {
                return;
            }

            // hand over as field for quick processing
            this.FillFields(sunTestInformation);
		}


        private void FillFields(SunTestInformation testInformation) {
            if (testInformation == null) {
                return;
            }

            bool isAdaptiveTestMode = false;
            if (testInformation.LevelMode.HasValue && testInformation.LevelMode.Value == SunLevelMode.Adaptive) {
                isAdaptiveTestMode = true;

                // A colon is appended only when the localized text lacks one, so "Adaptive mode:"
                // is not doubled.
                var levelLabelText = AppResources.SunDetailSubReport_AdaptiveModeLabelText;
                if (!levelLabelText.EndsWith(":")) {
                    levelLabelText += ":";
                }

                this.levelLabel.Text = levelLabelText;

                if (testInformation.SignalNoiseRatiosList != null && testInformation.SignalNoiseRatiosList.Any()) {

                    float sum = 0f;

                    // the first five items are not taken in a account
                    int? testItemsCount = testInformation.TotalNr + testInformation.TrainingItems;
                    // The first six indices are skipped and the rest summed up to the item count.
                    // For example, TotalNr 20 and TrainingItems 5 give a count of 25, so indices 6
                    // to 25 add 20 values.
                    for (int i = 5 + 1; i <= testItemsCount; ++i) {
                        sum += testInformation.SignalNoiseRatiosList[i];
                    }

                    // Divides by count minus five, which matches the summed values: 25 - 5 = 20. A
                    // sum of -130 gives -6.5, shown as "-6.5 dB SNR".
                    double result = Math.Round(sum / (testItemsCount.Value - 5.0), 1);

                    this.levelValue.Text = string.Format("{0} dB SNR", Convert.ToString(result));
                }
                else {
                    this.levelValue.Text = string.Format("{0} dB SNR", "--");
                }
            }
            else {
                // Fixed-level mode shows the presentation level instead, e.g. TestLevel 65 gives
                // "65 dB HL".
                this.levelValue.Text = string.Format("{0} dB HL", Convert.ToString(testInformation.TestLevel));
            }

            if (testInformation.UseOldBroadBandNoise != null) {
                // A value of 0 selects low-pass noise, and any other value selects broadband
                // noise. Broadband noise is also used when the value is null.
                this.noiseValue.Text = testInformation.UseOldBroadBandNoise == 0 ? ModelExtensionResources.SunTestViewer_NoiseType_LowPassNoise : ModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise;
            }
            else {
                this.noiseValue.Text = ModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise;
            }

            string test_score;
            if (isAdaptiveTestMode) {
                // Adaptive runs show no score, because their outcome is the averaged SNR above.
                test_score = "--";
            } else {
                int notUnterstood = testInformation.NotUnderstood ?? 0;
                // Shows score over total items, e.g. Score 18 and TotalNr 20 give "18 / 20".
                test_score = string.Format("{0} / {2}", testInformation.Score, notUnterstood, testInformation.TotalNr);
            }

            this.scoreValue.Text = test_score;

            this.LanguageValue.Text = testInformation.GetLanguageName();
            this.charactersValue.Text = testInformation.GetCharacterSetName();

            // Stays None when no result is stored, which the switch below shows as the unknown,
            // yellow result.
            SunTestResult sunTestResult = SunTestResult.None;
            try {
                if(testInformation.TestResult.HasValue) {
                    sunTestResult = (SunTestResult)testInformation.TestResult.Value;
                }
            }
            catch(InvalidCastException) { }

            // Valid results get a "green" suffix and invalid ones "red". Every other value,
            // including None, gets "yellow".
            switch ( sunTestResult ) {
                case SunTestResult.ValidResponse:
                    this.resultValue.Text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticValidResponse + " - green";
                    break;
                case SunTestResult.InvalidResponse:
                    this.resultValue.Text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticInvalidResponse + " - red";
                    break;
                default:
                    this.resultValue.Text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticUnknownResponse + " - yellow";
                    break;
            }
        }


        /// <summary>
        /// Gets or sets the ReportParameterSet.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }
    } // SunDetailReportLetter
} // namespace QuareVel.TestViewer.Sun.WindowsForms.Reports
