/*
 * Builds a Letter-size page of ABR traces for one test. The work happens in a BeforePrint handler
 * that reads test data from ReportParameterSet. It plots a continuous-recording chart into the
 * upper container and, for some test kinds, a level-latency chart into the lower one, then fills
 * the stimulus labels. The traces and norm-area set returned by the first plot feed the latency
 * chart, the label data and a report parameter that the handler adds to the set, so the first plot
 * must stay first. The static SubReportInformation describes the page as a full-page Letter
 * test-detail subreport for the quick ABR test signature.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;

using DevExpress.XtraReports.UI;

using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Services.LatencyDiagram;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Abr.Reports.SideBySideReport {
    public partial class AbrSideBySideReportLetter : XtraReport, IAcceptReportParameterSet {
        /// <summary>
        /// The services are injected through the public constructor, which rejects null for each of
        /// them, so the handler can use them without checks.
        /// </summary>
        private readonly AbrViewerSettingsProviderService                     _abrSettingsService;
        private readonly Contracts.Services.IProvideUiReportAbrDetailDataService   _abrUiReportAbrDetailDataProviderService;
        private readonly AbrDiagramPlotService                                _abrDiagramPlotService;
        private readonly LevelLatencyDiagramPlotService                       _levelLatencyDiagramPlotService;
        private readonly IProvideSideBySideReportLayoutService                _sideBySideReportLayoutService;

        /// <summary>
        /// This must be set before printing. If it is null, or holds no Guid test detail id, the
        /// handler returns and the page prints with only the designer texts.
        /// </summary>
        public  ReportParameterSet ReportParameterSet  { get; set; }

        /// <summary>
        /// Ties this report type to Letter paper, a full page and the quick ABR test signature.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation =
            new SubReportInformation(ReportPaperFormat.Letter,
                                     SubReportPageConsumption.FullPage,
                                     SubReportContentType.TestDetail,
                                     typeof(AbrSideBySideReportLetter),
                                     AbrQuickTestInformation.TestTypeSignature);

        /// <summary>
        /// Builds the designer layout and hooks the print handler. It is private and is reached
        /// through this() from the public constructor, so each instance gets the handler exactly
        /// once.
        /// </summary>
        private AbrSideBySideReportLetter() {
            InitializeComponent();
            BeforePrint += OnBeforePrint;
        }

        public AbrSideBySideReportLetter([NotNull] AbrViewerSettingsProviderService abrViewerSettingsProviderService,
                                         [NotNull] Contracts.Services.IProvideUiReportAbrDetailDataService          abrUiReportAbrDetailDataProviderService,
                                         [NotNull] AbrDiagramPlotService                                       abrDiagramPlotService,
                                         [NotNull] LevelLatencyDiagramPlotService                              abrLevelLatencyDiagramPlotService,
                                         [NotNull] IProvideSideBySideReportLayoutService                       sideBySideReportLayoutService)
            : this() {

            // These checks run after this(), so the layout is already built when one of them
            // throws.
            if(abrViewerSettingsProviderService == null) { throw new ArgumentNullException(nameof(abrViewerSettingsProviderService)); }
            if(abrUiReportAbrDetailDataProviderService == null) { throw new ArgumentNullException(nameof(abrUiReportAbrDetailDataProviderService)); }
            if(abrDiagramPlotService == null)                   { throw new ArgumentNullException(nameof(abrDiagramPlotService)); }
            if(abrLevelLatencyDiagramPlotService == null)       { throw new ArgumentNullException(nameof(abrLevelLatencyDiagramPlotService)); }
            if(sideBySideReportLayoutService == null)           { throw new ArgumentNullException(nameof(sideBySideReportLayoutService)); }

            _abrSettingsService                   = abrViewerSettingsProviderService;
            _abrUiReportAbrDetailDataProviderService = abrUiReportAbrDetailDataProviderService;
            _abrDiagramPlotService                = abrDiagramPlotService;
            _levelLatencyDiagramPlotService       = abrLevelLatencyDiagramPlotService;
            _sideBySideReportLayoutService        = sideBySideReportLayoutService;
        }

        /// <summary>
        /// The handler extracts the parameters and fixes the Jewett data. It then plots the charts,
        /// fills the labels and finally appends the traces to the parameter set.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e) {
            object parameterValue;

            // The test detail id only gates the run; its value is not used further.
            if(ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out parameterValue) ||
               !(parameterValue is Guid)) { return; }

            #region Extract ReportParameters

            // Once an id is present, missing or non-ITestInformation test information throws. Test
            // information of any other ITestInformation type makes the handler return silently at
            // the cast below.
            if(ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out parameterValue) ||
               !(parameterValue is ITestInformation)) {
                throw new ArgumentNullException("TestDetailInformation");
            }

            var abrTestDetailInformation = parameterValue as AbrQuickTestInformation;
            if(abrTestDetailInformation == null) { return; }

            #endregion

            // The marker is read before FixJewetts is called, so it is taken from the test
            // information as it stood before that call.
            AbrQuickJewettMarker              abrQuickJewettMarker = abrTestDetailInformation.GetLatestJewettMarkerOrDefault();

            abrTestDetailInformation.FixJewetts();

            // These three flags only decide whether the latency chart is drawn.
            var isQuickAbr   = abrTestDetailInformation.IsQuickAbr();
            var isEAbr   = abrTestDetailInformation.IsEAbr();
            var isECochG = abrTestDetailInformation.IsECochG();

            var abrViewerSettings = _abrSettingsService.CreateSettingsFromTestInformation(abrTestDetailInformation);

            // The audiology information may be absent or of another type. In both cases the cast
            // hands null to the header layout.
            ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out var audiologyTestInformation);
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrLabel2, audiologyTestInformation as AudiologyTestManagement.Model.AudiologyTestInformation, abrTestDetailInformation);

            #region Create And Assign Diagrams

            // The chart is made slightly smaller than its container. For the designer's 360 by 220
            // container, this gives 353 by 217.
            Chart continuousRecordingDiagram =  new Chart {
                                                                   Width  = printableComponentContainer1.Width  - 7,
                                                                   Height = printableComponentContainer1.Height - 3
                                                               };

            Dictionary<int, UiAbrTrace> abrTraces;
            NormAreaSet normAreaSet;

            // Type.ContinuousRecording
            try {
                // SuspendLayout and ResumeLayout are paired in try/finally, so layout resumes even
                // if plotting throws.
                SuspendLayout();

                // Besides drawing, this call produces abrTraces and normAreaSet. Everything after
                // it depends on these values.
                _abrDiagramPlotService.Plot(continuousRecordingDiagram,
                                            abrTestDetailInformation,
                                            abrQuickJewettMarker,
                                            abrViewerSettings,
                                            out abrTraces,
                                            out normAreaSet);

                printableComponentContainer1.PrintableComponent = continuousRecordingDiagram;
            }
            finally {
                ResumeLayout();
            }

            // Type.Latency
            if(!(isECochG | isQuickAbr | isEAbr)) {
                // The latency chart is drawn only when the test is none of ECochG, quick ABR or
                // eABR. The non-short-circuit | evaluates all three flags. When the chart is
                // skipped, this run leaves the lower container without a chart.
                try {
                    SuspendLayout();

                    // The lower chart is trimmed by 3 in each direction, so it is 357 by 217 for
                    // the designer's 360 by 220 container.
                    Chart abrLatencyDiagram = new Chart {
                                              Width  = printableComponentContainer2.Width - 3,
                                              Height = printableComponentContainer2.Height - 3
                                          };

                    _levelLatencyDiagramPlotService.Plot(abrTraces,
                                                         abrTestDetailInformation,
                                                         normAreaSet,
                                                         abrLatencyDiagram,
                                                         true);

                    printableComponentContainer2.PrintableComponent = abrLatencyDiagram;
                }
                finally {
                    ResumeLayout();
                }
            }

            #endregion

            #region Update UserInterface

            // Label texts are derived from the test information together with the traces from the
            // first plot.
            UiReportAbrDetailData uiReportData = _abrUiReportAbrDetailDataProviderService.Get(abrTestDetailInformation,
                                                                                         abrTraces);

            AssignAbrDetailInformation(uiReportData);

            #endregion

            // Each run of the handler appends one more parameter carrying the traces under the
            // local signature, so later readers of the set can reach them.
            ReportParameterSet.Add(new ReportParameter {
                                                           Name  = LocalSignatures.UiAbrTracesReportParameter,
                                                           Value = abrTraces
                                                       });
        }

        /// <summary>
        /// Copies the prepared strings into the value labels. A null argument throws.
        /// </summary>
        private void AssignAbrDetailInformation([NotNull] UiReportAbrDetailData uiReportData) {
            if(uiReportData == null) { throw new ArgumentNullException(nameof(uiReportData)); }

            labelStimulusTypeValue.Text     = uiReportData.StimulusType;
            labelStimulusPolarityValue.Text = uiReportData.StimulusPolarity;

            // The rate caption is overwritten too, which replaces the designer's "Stim. Rate:"
            // with the rate type from the data.
            labelStimulusRate.Text      = uiReportData.StimulusRateType;
            labelStimulusRateValue.Text = uiReportData.StimulusIntervall;

            // Without averages, only the caption is hidden. The value label keeps its text, which
            // the designer leaves empty.
            if(!uiReportData.HasAverages) {
                labelAverages.Visible = false;
            }
            else {
                labelAveragesValue.Text = uiReportData.Averages;
            }
        }
    }
}
