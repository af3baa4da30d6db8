/*
 * Fills a DevExpress report page, just before it prints, with the details of one Sun test shown
 * side by side. OnBeforePrint reads three entries from ReportParameterSet and, only when they have
 * the expected types, passes them to FillFields. FillFields has the injected layout service style
 * the header box and writes level, noise type, score, language, character set and result text into
 * the designer's labels. ReportParameterSet must be assigned before printing starts; otherwise the
 * labels keep their designer text. Dispose, in the designer half of the class, unhooks the
 * BeforePrint handler attached here.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions.Sun;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Sun;
using QuareVel;
using QuareVel.Infrastructure.Annotations;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using Signatures = QuareVel.Signatures;

namespace QuareVel.TestViewer.Sun.WindowsForms.Reports
{
    public partial class SunSideBySideReportA4: XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Describes the report as a full-page A4 test-detail subreport tied to the Sun test type
        /// signature.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4, SubReportPageConsumption.FullPage, SubReportContentType.TestDetail, typeof(SunSideBySideReportA4), SunTestInformation.TestTypeSignature);
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;
        private bool _isDisposed;

        /// <summary>
        /// Builds the designer layout and hooks BeforePrint; it can only be reached by chaining
        /// from the public constructor.
        /// </summary>
        private SunSideBySideReportA4()
        {
            InitializeComponent();
            BeforePrint += OnBeforePrint;
        }

        public SunSideBySideReportA4([NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService):this()
        {
            // This check runs after this(), so the layout is built and the handler hooked before a
            // null service throws.
            if (sideBySideReportLayoutService == null)
            {
                throw new ArgumentNullException("sideBySideReportLayoutService");
            }
            _sideBySideReportLayoutService = sideBySideReportLayoutService;
        }

        void OnBeforePrint(object sender, PrintEventArgs e)
        {
            object testDetailId;
            // A missing or non-Guid test detail id silently skips filling; the id's value is not
            // used further.
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out testDetailId) || !(testDetailId is Guid)) return;

            object audiologyTestInformation;
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out audiologyTestInformation) || !(audiologyTestInformation is AudiologyTestInformation)) return;

            object testDetailInformation;
            // Unlike the two checks above, a missing or wrongly typed test detail entry throws,
            // while a valid ITestInformation that is not SunTestInformation returns quietly below.
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out testDetailInformation) || !(testDetailInformation is ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }
            var sunTestInformation = testDetailInformation as SunTestInformation;
            if (sunTestInformation == null) return;

            FillFields((AudiologyTestInformation)audiologyTestInformation, sunTestInformation);
        }

        private void FillFields(AudiologyTestInformation audiologyTestInformation, SunTestInformation testInformation)
        {
            if (testInformation == null) return;

            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrLabel2, audiologyTestInformation, testInformation);
            var isAdaptive = false;
            // Adaptive mode relabels the level row and later shows "--" for the score.
            if (testInformation.LevelMode.HasValue && testInformation.LevelMode == SunLevelMode.Adaptive)
            {
                isAdaptive = true;
                string itemText = Resources.AppResources.SunDetailSubReport_AdaptiveModeLabelText;
                // A trailing colon is added only when the resource text lacks one, so it never
                // appears twice.
                if (!itemText.EndsWith(":"))
                {
                    itemText += ":";
                }

                levelLabel.Text = itemText;

                if (testInformation.SignalNoiseRatiosList != null && testInformation.SignalNoiseRatiosList.Any())
                {
                    float sumSnr = 0;
                    // The list is indexed directly, so it needs at least itemCount + 1 entries or
                    // the loop throws.
                    int? itemCount = (testInformation.TotalNr + testInformation.TrainingItems);
                    // Indices 6 through itemCount inclusive give itemCount - 5 values, matching
                    // the divisor below. Example: TotalNr 20 plus TrainingItems 5 gives 25, so
                    // indices 6..25 are summed and divided by 20.
                    for (var i = 6; i <= itemCount; i++)
                    {
                        sumSnr += testInformation.SignalNoiseRatiosList[i];
                    }

                    // The mean is rounded to one decimal; Convert.ToString formats it with the
                    // current culture.
                    var value = Math.Round(sumSnr / ((double)itemCount - 5), 1);
                    levelText.Text = string.Format("{0} dB SNR", Convert.ToString(value));
                }
                else
                {
                    levelText.Text = string.Format("-- dB SNR");
                }
            }
            else
            {
                levelText.Text = string.Format("{0} dB HL", Convert.ToString(testInformation.TestLevel));
            }

            // A stored 0 means low-pass noise; any other value, or no value at all, shows
            // broadband noise.
            if (testInformation.UseOldBroadBandNoise != null)
            {
                noiseValue.Text = (testInformation.UseOldBroadBandNoise == 0 ? ModelExtensionResources.SunTestViewer_NoiseType_LowPassNoise : ModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise);
            }
            else
            {
                noiseValue.Text = ModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise;
            }
            


            string scoreText;
            if (isAdaptive)
            {
                scoreText = "--";
            }
            else
            {
                var misunderstood = testInformation.NotUnderstood.GetValueOrDefault();
                // Only Score and TotalNr appear, as in "18 / 20"; the format skips argument 1.
                scoreText = string.Format("{0} / {2}", testInformation.Score, misunderstood, testInformation.TotalNr);
            }

            scoreValue.Text = scoreText;
            xrLanguageValue.Text = testInformation.GetLanguageName();
            charactersValue.Text = testInformation.GetCharacterSetName();

            var testResult = SunTestResult.None;

            // An InvalidCastException from the conversion is swallowed and leaves the result at
            // None.
            try
            {
                if (testInformation.TestResult.HasValue)
                {
                    testResult = (SunTestResult)testInformation.TestResult.Value;
                }
            }
            catch (InvalidCastException)
            {
            }

            // Valid and invalid responses get green and red suffixes; None and every other value
            // fall to the unknown text with yellow.
            switch (testResult)
            {
                case SunTestResult.ValidResponse:
                    resultValue.Text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticValidResponse
                        + " - green";
                    break;
                case SunTestResult.InvalidResponse:
                    resultValue.Text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticInvalidResponse
                         + " - red";
                    break;
                default:
                    resultValue.Text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticUnknownResponse
                        + " - yellow";
                    break;
            }
        }

        /// <summary>
        /// Must be set by the caller before printing; OnBeforePrint reads it and does nothing while
        /// it is null.
        /// </summary>
        public ReportParameterSet ReportParameterSet{get;set;}
    }
}
