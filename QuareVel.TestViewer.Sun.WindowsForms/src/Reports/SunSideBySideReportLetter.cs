/*
 * Fills one Letter-format DevExpress report page with the details of a single Sun test, and
 * publishes a static SubReportInformation that describes it as full-page test-detail content.
 * Construction builds the designer bands and labels and hooks BeforePrint; the caller then assigns
 * ReportParameterSet. When printing starts, OnBeforePrint takes the detail id, the audiology test
 * information and the detail information from that set, and passes both information objects to
 * FillFields only when the detail is a SunTestInformation. FillFields has the injected layout
 * service arrange the header box, then writes level, noise, score, language, character set and
 * result text into the labels.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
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
using QuareVel.UserInterface.WindowsForms;
using ModelResources = QuareVel.ModelResources;
// ReSharper disable once RedundantNameQualifier

namespace QuareVel.TestViewer.Sun.WindowsForms.Reports
{
    /// <summary>
    /// Provides the sub report for the "side by side" report used by the e.q.Audiometer application.
    /// </summary>
    public class SunSideBySideReportLetter : XtraReport, IAcceptReportParameterSet
    {

        #region Sub report information

        /// <summary>
        /// The description of this sub report.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
            ReportPaperFormat.Letter,
            SubReportPageConsumption.FullPage,
            SubReportContentType.TestDetail,
            typeof(SunSideBySideReportLetter),
            SunTestInformation.TestTypeSignature);

        #endregion Sub report information

        #region Members

        // ReSharper disable once NotAccessedField.Local
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;

        private bool _isDisposed;

        /// <summary>
        /// Disposed by Dispose when non-null; InitializeComponent never assigns it, so the
        /// null-conditional call there is what keeps Dispose working.
        /// </summary>
        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        /// <summary>
        /// Handed to the layout service as the header box; unlike the other labels its padding has
        /// no top inset.
        /// </summary>
        private XRLabel xrLabel2;
        /// <summary>
        /// Caption labels such as this one and xrLabel1 keep their resource text, because
        /// FillFields never writes to them.
        /// </summary>
        private XRLabel xrLanguage;
        private XRLabel resultValue;
        private XRLabel xrLanguageValue;
        private XRLabel charactersValue;
        private XRLabel xrLabel1;
        /// <summary>
        /// Keeps its designer caption unless the test is adaptive, in which case FillFields
        /// replaces it.
        /// </summary>
        private XRLabel levelLabel;
        private XRLabel scoreLabel;
        private XRLabel scoreValue;
        private XRLabel resultLabel;
        /// <summary>
        /// Receives either an SNR average or a hearing level, depending on the level mode.
        /// </summary>
        private XRLabel levelText;
        private XRLabel noiseLabel;
        private XRLabel noiseValue;

        #endregion Members

        #region Private Construction

        /// <summary>
        /// The private constructor wires BeforePrint so every public construction path gets the
        /// handler.
        /// </summary>
        private SunSideBySideReportLetter()
        {
            // Creates every band and label that FillFields later writes, so it has to run before
            // any print can fire the handler.
            InitializeComponent();
            BeforePrint += OnBeforePrint;
        }

        #endregion Private Construction

        #region Construction

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="sideBySideReportLayoutService">The injected instance of <see cref="IProvideSideBySideReportLayoutService"/>.</param>
        /// <exception cref="ArgumentNullException">if the argument is null.</exception>
        public SunSideBySideReportLetter([NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService) : this()
        {
            // Fails fast because FillFields calls the layout service without a null check.
            if (sideBySideReportLayoutService == null)
            {
                throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
            }
            // FillFields is the only place this service is read.
            _sideBySideReportLayoutService = sideBySideReportLayoutService;
        }

        #endregion Construction

        #region Overrides

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // Guards against a second dispose pass unhooking the handler and disposing components
            // twice.
            if (_isDisposed)
            {
                // A repeated call ends here and does not reach base.Dispose again.
                return;
            }
            if (disposing)
            {
                // Detaches the handler added in the private constructor, pairing its single +=
                // with one -=.
                BeforePrint -= OnBeforePrint;
                components?.Dispose();
                // The flag is set only on the disposing path, so a finalizer-only call still
                // reaches base.Dispose later.
                _isDisposed = true;
            }
            // Runs on the finalizer path and on the first disposing call.
            base.Dispose(disposing);
        }

        #endregion Overrides

        #region Event handlers

        /// <summary>
        /// Reads three entries from the parameter set in a fixed order: the id, then the audiology
        /// information, then the detail information. The id has to be present as a Guid for filling
        /// to go ahead.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // Filling is deferred to BeforePrint because ReportParameterSet is assigned after
            // construction.
            if (ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var idAsObject)
                || !(idAsObject is Guid))
            {
                return;
            }

            if (ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out var informationAsObject)
                || !(informationAsObject is AudiologyTestInformation))
            {
                // Without AudiologyTestInformation the header box cannot be laid out, so nothing
                // is filled.
                return;
            }

            if (ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var detailInformationObject)
                || !(detailInformationObject is ITestInformation))
            {
                // A missing or wrongly typed detail information is the only parameter failure that
                // throws. A missing id or audiology information returns silently and leaves the
                // labels as designed.
                throw new ArgumentNullException("TestDetailInformation");
            }

            // Any other ITestInformation that is not a SunTestInformation leaves the fields
            // unfilled.
            var testDetailInformation = detailInformationObject as SunTestInformation;
            if (testDetailInformation == null)
            { return; }

            // This cast cannot fail, because the earlier type check returns on any other type.
            FillFields((AudiologyTestInformation)informationAsObject, testDetailInformation);

        }

        /// <summary>
        /// The order of the sections matters: the level section sets isAdaptiveTest, and the score
        /// section reads it afterwards.
        /// </summary>
        private void FillFields(AudiologyTestInformation audiologyTestInformation, SunTestInformation testInformation)
        {
            if (testInformation == null)
            { return; }

            // The header box layout is applied before the field values are set.
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrLabel2, audiologyTestInformation, testInformation);

            // Becomes true only in the adaptive branch, and later decides whether the score shows
            // a placeholder.
            var isAdaptiveTest = false;
            ///设置分贝值及Adaptive|

            if (testInformation.LevelMode != null)
            {
                // A non-null mode other than Adaptive falls through to the hearing-level text, as
                // a null mode does.
                if (testInformation.LevelMode == SunLevelMode.Adaptive)
                {
                    isAdaptiveTest = true;

                    // Taken from the viewer's own resources, unlike the result texts, which come
                    // from ModelResources.
                    string strText = QuareVel.TestViewer.Sun.WindowsForms.Resources.AppResources.SunDetailSubReport_AdaptiveModeLabelText;

                    // Appends a colon only when the resource text lacks one, so a label ending in
                    // ":" is never doubled.
                    if (!strText.EndsWith(":"))
                    {
                        strText += ":";
                    }

                    // The fixed-level cases leave the caption as designed.
                    levelLabel.Text = strText;

                    // A null or empty ratio list shows a placeholder instead of an average.
                    if (testInformation.SignalNoiseRatiosList != null && testInformation.SignalNoiseRatiosList.Any())
                    {
                        // Summed as float; the division below is done in double.
                        float total = 0;

                        var upper = testInformation.TotalNr + testInformation.TrainingItems;
                        // Averages the ratios at indices 6 through upper inclusive, which is upper
                        // - 5 values, so the list must hold at least upper + 1 entries. For
                        // example, TotalNr 20 and TrainingItems 5 give upper 25, so indices 6 to
                        // 25 are summed and divided by 20.
                        for (int i = 6; i <= upper; i++)
                        {
                            total += testInformation.SignalNoiseRatiosList[i];
                        }

                        // The divisor matches the number of summed entries only while upper is at
                        // least 6. The average is rounded to one decimal before display.
                        double averageSnr = Math.Round(total / ((double)upper - 5), 1);
                        // Convert.ToString uses the current culture. For example, a total of -250
                        // over 20 entries gives -12.5, which may print as "-12,5 dB SNR" under a
                        // comma-decimal culture.
                        levelText.Text = string.Format("{0} dB SNR", Convert.ToString(averageSnr));
                    }
                    else
                    {
                        levelText.Text = string.Format("-- dB SNR");
                    }
                }
                else
                {
                    // For example, a TestLevel of 65 gives "65 dB HL".
                    levelText.Text = string.Format("{0} dB HL", Convert.ToString(testInformation.TestLevel));
                }
            }
            else
            {
                // A null level mode is shown the same way as a fixed level.
                levelText.Text = string.Format("{0} dB HL", Convert.ToString(testInformation.TestLevel));
            }


            #region 设置噪声
            // Only the value 0 selects low-pass noise. Any other value, and null, show broadband
            // noise.
            if (testInformation.UseOldBroadBandNoise != null)
            {
                noiseValue.Text = (testInformation.UseOldBroadBandNoise == 0 ? ModelExtensionResources.SunTestViewer_NoiseType_LowPassNoise : ModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise);
            }
            else
            {
                noiseValue.Text = ModelExtensionResources.SunTestViewer_NoiseType_BroadBandNoise;
            }

            #endregion
            #region 设置打分值
            // Assigned on both branches below before scoreValue takes it.
            string strCore;
            // Adaptive tests have no fixed item score, so the score field only shows a
            // placeholder.
            if (isAdaptiveTest == true)
            {
                strCore = "--";
            }
            else
            {
                var notUnderstood = testInformation.NotUnderstood ?? 0;

                // Shows the score over the total count, for example "17 / 20". Adaptive tests show
                // "--" instead.
                strCore = string.Format("{0} / {2}", testInformation.Score, notUnderstood, testInformation.TotalNr);
            }
            scoreValue.Text = strCore;
            #endregion

            //客户语言
            xrLanguageValue.Text = testInformation.GetLanguageName();

            //字符类型
            charactersValue.Text = testInformation.GetCharacterSetName();

            #region 测试结果
            // None is the starting value, so a null TestResult reaches the default case.
            SunTestResult sunResult = SunTestResult.None;
            // An unconvertible stored result is treated as Unknown rather than stopping the print.
            try
            {
                // A null TestResult skips the cast entirely and leaves None.
                if (testInformation.TestResult.HasValue)
                {
                    sunResult = (SunTestResult)testInformation.TestResult;
                }

            }
            catch (InvalidCastException) { }
            // Each case adds a colour word to the localized text. For example, ValidResponse
            // prints the valid-response text followed by " - green".
            switch (sunResult)
            {
                case SunTestResult.ValidResponse:
                    // The colour suffix is fixed English text and is not localized.
                    resultValue.Text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticValidResponse + " - green";
                    break;
                case SunTestResult.InvalidResponse:
                    resultValue.Text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticInvalidResponse + " - red";
                    break;
                // Unknown and any value other than Green or Red are shown as the yellow outcome.
                default:
                    resultValue.Text = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__DiagnosticUnknownResponse + " - yellow";
                    break;
            }
            #endregion
        }

        #endregion Event handlers

        #region IAcceptReportParameter implementation

        /// <inheritdoc/>
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion IAcceptReportParameter implementation

        #region Designer

        /// <summary>
        /// Creates each band and label and loads its position, font and text from the resource file
        /// by name. It then adds the labels to the Detail band and the bands to the report, all
        /// between BeginInit and EndInit. KeepTogether keeps the whole detail band on one page.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SunSideBySideReportLetter));
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            Detail = new DetailBand();
            xrLabel2 = new XRLabel();
            scoreLabel = new XRLabel();
            resultValue = new XRLabel();
            resultLabel = new XRLabel();
            scoreValue = new XRLabel();
            levelLabel = new XRLabel();
            levelText = new XRLabel();
            noiseValue = new XRLabel();
            noiseLabel = new XRLabel();
            xrLanguage = new XRLabel();
            xrLanguageValue = new XRLabel();
            charactersValue = new XRLabel();
            xrLabel1 = new XRLabel();
            ((ISupportInitialize)this).BeginInit();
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
            Detail.Controls.AddRange(new XRControl[]
            {
                xrLabel2,
                scoreLabel,
                resultValue,
                resultLabel,
                scoreValue,
                levelLabel,
                levelText,
                noiseValue,
                noiseLabel,
                xrLanguage,
                xrLanguageValue,
                charactersValue,
                xrLabel1
            });
            resources.ApplyResources(Detail, "Detail");
            Detail.KeepTogether = true;
            Detail.Name = "Detail";
            //
            // xrLabel2
            //
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            //
            // scoreLabel
            //
            resources.ApplyResources(scoreLabel, "scoreLabel");
            scoreLabel.Name = "scoreLabel";
            scoreLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            scoreLabel.StylePriority.UsePadding = false;
            scoreLabel.StylePriority.UseTextAlignment = false;
            //
            // resultValue
            //
            resources.ApplyResources(resultValue, "resultValue");
            resultValue.Name = "resultValue";
            resultValue.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            resultValue.StylePriority.UsePadding = false;
            resultValue.StylePriority.UseTextAlignment = false;
            //
            // resultLabel
            //
            resources.ApplyResources(resultLabel, "resultLabel");
            resultLabel.Name = "resultLabel";
            resultLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            resultLabel.StylePriority.UsePadding = false;
            resultLabel.StylePriority.UseTextAlignment = false;
            //
            // scoreValue
            //
            resources.ApplyResources(scoreValue, "scoreValue");
            scoreValue.Name = "scoreValue";
            scoreValue.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            scoreValue.StylePriority.UsePadding = false;
            scoreValue.StylePriority.UseTextAlignment = false;
            //
            // levelLabel
            //
            resources.ApplyResources(levelLabel, "levelLabel");
            levelLabel.Name = "levelLabel";
            levelLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            levelLabel.StylePriority.UsePadding = false;
            levelLabel.StylePriority.UseTextAlignment = false;
            //
            // levelText
            //
            resources.ApplyResources(levelText, "levelText");
            levelText.Name = "levelText";
            levelText.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            levelText.StylePriority.UsePadding = false;
            levelText.StylePriority.UseTextAlignment = false;
            //
            // noiseValue
            //
            resources.ApplyResources(noiseValue, "noiseValue");
            noiseValue.Name = "noiseValue";
            noiseValue.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            noiseValue.StylePriority.UsePadding = false;
            noiseValue.StylePriority.UseTextAlignment = false;
            //
            // noiseLabel
            //
            resources.ApplyResources(noiseLabel, "noiseLabel");
            noiseLabel.Name = "noiseLabel";
            noiseLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            noiseLabel.StylePriority.UsePadding = false;
            noiseLabel.StylePriority.UseTextAlignment = false;
            //
            // xrLanguage
            //
            resources.ApplyResources(xrLanguage, "xrLanguage");
            xrLanguage.Name = "xrLanguage";
            xrLanguage.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            xrLanguage.StylePriority.UsePadding = false;
            xrLanguage.StylePriority.UseTextAlignment = false;
            //
            // xrLanguageValue
            //
            resources.ApplyResources(xrLanguageValue, "xrLanguageValue");
            xrLanguageValue.Name = "xrLanguageValue";
            xrLanguageValue.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            xrLanguageValue.StylePriority.UsePadding = false;
            xrLanguageValue.StylePriority.UseTextAlignment = false;
            //
            // charactersValue
            //
            resources.ApplyResources(charactersValue, "charactersValue");
            charactersValue.Name = "charactersValue";
            charactersValue.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            charactersValue.StylePriority.UsePadding = false;
            charactersValue.StylePriority.UseTextAlignment = false;
            //
            // xrLabel1
            //
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            //
            // SunSideBySideReportLetter
            //
            Bands.AddRange(new Band[]
            {
                Detail,
                TopMargin,
                BottomMargin
            });
            resources.ApplyResources(this, "$this");
            Version = "19.1";
            ((ISupportInitialize)this).EndInit();
        }

        #endregion Designer
    }
}
