/*
 * Fills the detail band's labels when printing starts, using values taken from
 * `ReportParameterSet`. The constructor builds the layout and hooks `OnBeforePrint`. That handler
 * checks that the parameter set holds a `Guid` test detail id, an `AudiologyTestInformation` and
 * an `ITestInformation`. It then passes a `SunTestInformation` to `FillFields`, which writes the
 * level, noise, score, language, character set and result text. `ReportParameterSet` has to be
 * assigned before printing; if it is not, the labels keep the text applied from resources.
 */
using System;
using System.Linq;
using DevExpress.XtraReports.UI;
using QuareVel;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions.Sun;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Sun;
using QuareVel.TestViewer.Sun.WindowsForms.Resources;

namespace QuareVel.TestViewer.Sun.WindowsForms.Reports
{
    /// <summary>
    ///     Sun diagnostics patient report.
    /// </summary>
    public partial class SunDetailReportA4 : XtraReport, IAcceptReportParameterSet
    {
        #region Constructors

        /// <summary>
        ///     Default constructor.
        /// </summary>
        public SunDetailReportA4()
            : base()
        {
            InitializeComponent();
            // The handler is attached after `InitializeComponent` so the labels it writes already
            // exist, and `Dispose` detaches it again.
            BeforePrint += OnBeforePrint;
        }

        #endregion Constructors

        #region XtraReport overrides

        protected override void Dispose(bool disposing)
        {
            // Makes repeated `Dispose` calls return early. The flag is only set on the `disposing`
            // path, so a call with `disposing` false does not mark the report as disposed.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                BeforePrint -= OnBeforePrint;

                components?.Dispose();
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion XtraReport overrides

        #region Public properties

        /// <summary>
        ///     Gets the SUN test information instance.
        /// </summary>
        /// <value>
        ///     The SUN test information instance.
        /// </value>
        public SunTestInformation SunTestInformation { get; private set; }

        #endregion Public properties

        #region Event handler

        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // The first two checks return quietly and leave the labels as they are. The third
            // throws instead. All three reuse `parameter`, so after the third check it holds the
            // test detail information rather than the id.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var parameter) ||
                (parameter is Guid) == false)
            {
                return;
            }

            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation,
                    out parameter) || (parameter is QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation)
                == false)
            {
                return;
            }

            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation,
                    out parameter) || (parameter is ITestInformation) == false)
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            // Test details of some other `ITestInformation` type are skipped without filling
            // anything.
            if (!(parameter is SunTestInformation info))
            {
                return;
            }

            FillFields(info);
        }

        private void FillFields(SunTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return;
            }

            var isAdaptiveTestMode = false;

            // A null `LevelMode`, or any mode other than adaptive, shows the fixed `TestLevel` in
            // dB HL.
            if (testInformation.LevelMode != null)
            {
                if (testInformation.LevelMode == SunLevelMode.Adaptive)
                {
                    isAdaptiveTestMode = true;

                    // The colon is added only when the resource text lacks one, so the label ends
                    // in exactly one colon either way.
                    var adaptiveModeLabel = AppResources.SunDetailSubReport_AdaptiveModeLabelText;
                    if (!adaptiveModeLabel.EndsWith(":"))
                    {
                        adaptiveModeLabel += ":";
                    }
                    levelLabel.Text = adaptiveModeLabel;

                    if (testInformation.SignalNoiseRatiosList?.Any() == true)
                    {
                        float totalResult = 0;
                        // The adaptive SRT is the mean of the list entries from index 6 through
                        // `TotalNr` + `TrainingItems`, inclusive, divided by that upper bound
                        // minus 5, then rounded to one decimal. For example, `TotalNr` 20 and
                        // `TrainingItems` 5 sum indices 6..25, which is 20 entries, and divide by
                        // 25 - 5 = 20. The list must hold at least upper bound + 1 entries, or the
                        // indexer throws.
                        var numberOfElements = testInformation.TotalNr + testInformation.TrainingItems;
                        for (var index = 6; index <= numberOfElements; ++index)
                        {
                            totalResult += testInformation.SignalNoiseRatiosList[index];
                        }
                        var adaptiveSrt = System.Math.Round(totalResult / (numberOfElements.Value - 5d), 1);

                        levelValue.Text = $"{Convert.ToString(adaptiveSrt)} dB SNR";
                    }
                    else
                    {
                        levelValue.Text = $"-- dB SNR";
                    }
                }
                else
                {
                    levelValue.Text = $"{Convert.ToString(testInformation.TestLevel)} dB HL";
                }
            }
            else
            {
                levelValue.Text = $"{Convert.ToString(testInformation.TestLevel)} dB HL";
            }

            if (testInformation.UseOldBroadBandNoise != null)
            {
                // A value of 0 selects low-pass noise and any other value selects broadband noise.
                // A null value also shows broadband noise.
                noiseValue.Text = testInformation.UseOldBroadBandNoise == 0 ? ModelExtensionResources.SunTestViewer_NoiseType_LowPassNoise : ModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise;
            }
            else
            {
                noiseValue.Text = ModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise;
            }

            string scoreConcatenationString;

            // Adaptive mode has no fixed item count to score against, so it shows "--".
            // Fixed-level mode shows hits over total, for example Score 17 and `TotalNr` 20 give
            // "17 / 20".
            if (isAdaptiveTestMode)
            {
                scoreConcatenationString = "--";
            }
            else
            {
                scoreConcatenationString = $"{testInformation.Score} / {testInformation.TotalNr}";
            }

            scoreValue.Text = scoreConcatenationString;

            LanguageValue.Text = testInformation.GetLanguageName();
            charactersValue.Text = testInformation.GetCharacterSetName();

            // `testResult` starts as `default(SunTestResult)`, the enum's zero value. It keeps
            // that value when `TestResult` is null or when the cast throws `InvalidCastException`,
            // which is swallowed.
            var testResult = default(SunTestResult);
            try
            {
                if (testInformation.TestResult != null)
                {
                    testResult = (SunTestResult)testInformation.TestResult;
                }
            }
            catch (InvalidCastException)
            {
            }

            // A colour word is appended to the localized text. Any value other than the two listed
            // cases, including the zero default, shows the unknown response with yellow.
            switch (testResult)
            {
                case SunTestResult.ValidResponse:
                    resultValue.Text =
                        ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticValidResponse + " - green";
                    break;
                case SunTestResult.InvalidResponse:
                    resultValue.Text =
                        ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticInvalidResponse + " - red";
                    break;
                default:
                    resultValue.Text =
                        ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticUnknownResponse + " - yellow";
                    break;
            }
        }


        #endregion Even handler

        #region IAcceptReportParameterSet implementation

        /// <summary>
        ///     Gets or sets the report parameter set.
        /// </summary>
        /// <value>
        ///     The report parameter set.
        /// </value>
        public ReportParameterSet ReportParameterSet { get; set; }
        #endregion IAcceptReportParameterSet implementation

        #region Fields

        /// <summary>
        ///     The sub report information.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4,
            SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(SunDetailReportA4),
            SunTestInformation.TestTypeSignature);

        /// <summary>
        /// Set once the managed resources have been released, so a later `Dispose` does not unhook
        /// the event or dispose `components` a second time.
        /// </summary>
        private bool _isDisposed;

        #endregion Fields
    }
}
