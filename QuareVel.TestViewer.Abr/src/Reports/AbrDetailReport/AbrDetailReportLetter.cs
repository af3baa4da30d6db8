/*
 * Prints the details of one brainstem response test as a report block, filling its tables and
 * charts when printing starts. Seven injected services and two subreport instances are stored by
 * the public constructor, which chains through the private constructor to build the layout and
 * attach OnBeforePrint. At print time OnBeforePrint reads the test id and test information from
 * ReportParameterSet and corrects the Jewett data. It then plots the waveform chart, which yields
 * the traces and norm areas that the table texts, the optional latency chart and the subreport all
 * use. ReportParameterSet is shared state: the caller supplies it before printing, this class adds
 * the traces to it, and the same set is passed on to the appended subreport.
 */
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Services.LatencyDiagram;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Abr.Reports.AbrDetailReport
{
    /// <summary>
    /// Report section for one brainstem response test. It fills the stimulus and recording tables,
    /// draws the waveform chart and, for standard tests, the level/latency chart, and then appends
    /// a full or a short test-detail subreport. All of this happens at print time from
    /// ReportParameterSet.
    /// </summary>
    public class AbrDetailReportLetter : DevExpress.XtraReports.UI.XtraReport, IAcceptReportParameterSet
    {
        #region Fields

        /// <summary>
        /// Builds the viewer settings for the waveform plot from the test information, after
        /// FixJewetts has run.
        /// </summary>
        private readonly AbrViewerSettingsProviderService _abrSettingsService;
        /// <summary>
        /// Turns the test information plus the plotted traces into the display texts that
        /// AssignAbrDetailInformation copies into the cells.
        /// </summary>
        private readonly IProvideUiReportAbrDetailDataService _abrUiReportAbrDetailDataProviderService;
        /// <summary>
        /// Draws the waveform chart and is the only source of the traces and the norm area set used
        /// later in OnBeforePrint.
        /// </summary>
        private readonly AbrDiagramPlotService _abrDiagramPlotService;
        private readonly AbrDetailDataProviderService _uiAbrDetailDataProviderService;
        /// <summary>
        /// Used only when the test is none of quick ABR, eABR or ECochG.
        /// </summary>
        private readonly LevelLatencyDiagramPlotService _levelLatencyDiagramPlotService;
        /// <summary>
        /// Appended for every test that is neither quick ABR nor ECochG.
        /// </summary>
        private readonly AbrTestDetailsSubReportLetter _abrTestDetailSubReportLetter;
        /// <summary>
        /// Appended for quick ABR and ECochG tests.
        /// </summary>
        private readonly AbrShortTestDetailsSubReportLetter _abrShortTestDetailSubReportLetter;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        /// <summary>
        /// Label cells keep the captions set in InitializeComponent. Value cells get their text in
        /// AssignAbrDetailInformation.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrLabelStimulusType;
        private DevExpress.XtraReports.UI.XRTableCell xrStimulusTypeValue;
        /// <summary>
        /// Empty spacer cell between the left and right label/value pairs; xrBlank2 plays the same
        /// role in the second row.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrBlank1;
        private DevExpress.XtraReports.UI.XRTableCell xrLabelStimulusPolaraity;
        private DevExpress.XtraReports.UI.XRTableCell xrStimulusPolarityValue;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrLabelStimulusRate;
        private DevExpress.XtraReports.UI.XRTableCell xrStimulusIntervalValue;
        private DevExpress.XtraReports.UI.XRTableCell xrBlank2;
        private DevExpress.XtraReports.UI.XRTableCell xrLabelAverages;
        private DevExpress.XtraReports.UI.XRTableCell xrAveragesValue;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrLabelStimulusOption;
        /// <summary>
        /// Its weight of about 4.3321 equals the sum of the four cells to its right in the rows
        /// above (1.1694 + 0.5064 + 0.9116 + 1.7446), so the options text spans the rest of the
        /// row.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrStimulusOptionsValue;
        /// <summary>
        /// Receives the waveform chart created in OnBeforePrint. Its size decides the chart size.
        /// </summary>
        private DevExpress.XtraReports.UI.PrintableComponentContainer _pccAbrChart;
        /// <summary>
        /// Receives the level/latency chart. When that chart is not drawn, the container stays
        /// empty.
        /// </summary>
        private DevExpress.XtraReports.UI.PrintableComponentContainer _pccLatencyChart;
        private DevExpress.XtraReports.UI.XRTable xrTableRecordOptions;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell xrLabelRecordingOptions;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableCell xrLabelLoCut;
        private DevExpress.XtraReports.UI.XRTableCell xrLoCut;
        private DevExpress.XtraReports.UI.XRTableCell xrLabelHiCut;
        /// <summary>
        /// Holds the design text "2 kHz" until AssignAbrDetailInformation overwrites it with the
        /// data value.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrHiCut;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrLabelAcFilter;
        private DevExpress.XtraReports.UI.XRTableCell xrAcFilter;
        private DevExpress.XtraReports.UI.XRTableCell xrLabelArtefact;
        private DevExpress.XtraReports.UI.XRTableCell xrArtefact;
        /// <summary>
        /// Multiline label below both charts that receives the additional test data text, if there
        /// is any.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrAddtionalInformation;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Both constructors pass through here, so the BeforePrint handler is always attached
        /// exactly once per instance.
        /// </summary>
        private AbrDetailReportLetter()
        {
            // Creates the bands and cells that OnBeforePrint and AssignAbrDetailInformation later
            // write to, so it must run before any printing.
            InitializeComponent();
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// Takes all seven dependencies as required. Each check throws before any field is
        /// assigned, so a partly wired instance is never returned.
        /// </summary>
        public AbrDetailReportLetter(
            [NotNull] AbrViewerSettingsProviderService abrViewerSettingsProviderService,
            [NotNull] IProvideUiReportAbrDetailDataService abrUiReportAbrDetailDataProviderService,
            [NotNull] AbrDiagramPlotService abrDiagramPlotService,
            [NotNull] LevelLatencyDiagramPlotService abrLevelLatencyDiagramPlotService,
            [NotNull] AbrDetailDataProviderService abrDetailDataProviderService,
            [NotNull] AbrTestDetailsSubReportLetter abrTestDetailSubReportLetter,
            [NotNull] AbrShortTestDetailsSubReportLetter abrShortTestDetailSubReportLetter)
            : this()
        {
            if (abrViewerSettingsProviderService == null)
            {
                throw new ArgumentNullException(nameof(abrViewerSettingsProviderService));
            }

            if (abrUiReportAbrDetailDataProviderService == null)
            {
                throw new ArgumentNullException(nameof(abrUiReportAbrDetailDataProviderService));
            }

            if (abrDiagramPlotService == null)
            {
                throw new ArgumentNullException(nameof(abrDiagramPlotService));
            }

            if (abrLevelLatencyDiagramPlotService == null)
            {
                throw new ArgumentNullException(nameof(abrLevelLatencyDiagramPlotService));
            }

            if (abrDetailDataProviderService == null)
            {
                throw new ArgumentNullException(nameof(abrDetailDataProviderService));
            }

            if (abrTestDetailSubReportLetter == null)
            {
                throw new ArgumentNullException(nameof(abrTestDetailSubReportLetter));
            }

            if (abrShortTestDetailSubReportLetter == null)
            {
                throw new ArgumentNullException(nameof(abrShortTestDetailSubReportLetter));
            }

            // Reached only after every check has passed.
            _abrSettingsService = abrViewerSettingsProviderService;
            _abrUiReportAbrDetailDataProviderService = abrUiReportAbrDetailDataProviderService;
            _abrDiagramPlotService = abrDiagramPlotService;
            _uiAbrDetailDataProviderService = abrDetailDataProviderService;
            _levelLatencyDiagramPlotService = abrLevelLatencyDiagramPlotService;
            _abrTestDetailSubReportLetter = abrTestDetailSubReportLetter;
            _abrShortTestDetailSubReportLetter = abrShortTestDetailSubReportLetter;
        }

        #endregion

        #region

        /// <summary>
        /// Registers this report as a half-page A4 content block for tests with the quick-test type
        /// signature.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation =
            new SubReportInformation(
                ReportPaperFormat.Letter,
                SubReportPageConsumption.HalfPage,
                SubReportContentType.TestDetail,
                typeof(AbrDetailReportLetter),
                AbrQuickTestInformation.TestTypeSignature);

        #endregion

        #region Methods

        /// <summary>
        /// Releases the component container, if one is set, before the base report disposes its
        /// bands and controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs as printing starts. Each run that gets past the type checks adds a traces parameter
        /// to ReportParameterSet and appends one subreport.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // Nothing is filled in unless a test detail id is present and is a Guid. Without one
            // the report prints only its static layout and attaches no subreport.
            if (ReportParameterSet != null && ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var testInformationIdParameterValue) && testInformationIdParameterValue is Guid)
            {
                #region Get Test Information

                // Once an id is present, a missing or non-ITestInformation detail entry is treated
                // as a hard error rather than silently skipped.
                if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var testInformationParameterValue) || !(testInformationParameterValue is AudiologyTestManagement.Contracts.Model.ITestInformation))
                {
                    // Thrown both when the detail entry is absent and when it holds a value of
                    // another type.
                    throw new ArgumentNullException("TestDetailInformation");
                }

                #endregion

                // Test information of any other type passes the check above but ends here. The
                // charts, tables and subreport are then left unfilled.
                if (!(testInformationParameterValue is AbrQuickTestInformation testInformation))
                {
                    return;
                }

                // The marker is read before FixJewetts runs, so it reflects the test data as it
                // was before that call. Keep this order.
                var jewettMarker = testInformation.GetLatestJewettMarkerOrDefault();
                testInformation.FixJewetts();

                // These three flags decide only whether the latency chart is drawn. The subreport
                // choice further down calls IsQuickAbr and IsECochG again.
                var quickAbr = testInformation.IsQuickAbr();
                var eAbr = testInformation.IsEAbr();
                var eCochG = testInformation.IsECochG();

                // Settings are built only after FixJewetts, so they see the changed test
                // information.
                var abrSettings = _abrSettingsService.CreateSettingsFromTestInformation(testInformation);

                // Set only through the out parameter of Plot. If Plot throws, the exception leaves
                // the method, so the later uses always see an assigned value.
                Dictionary<int, UiAbrTrace> traces;
                // Plot's out parameter overwrites this null, but the value it sets may itself be
                // null.
                NormAreaSet normAreeSet = null;

                // Create and render ABR Diagram
                {
                    // The chart is three units smaller than its container in each direction. For
                    // example, a container 449 wide holds a chart 446 wide.
                    var abrChart = new System.Windows.Forms.DataVisualization.Charting.Chart
                    {
                        Width = _pccAbrChart.Width - 3,
                        Height = _pccAbrChart.Height - 3
                    };

                    try
                    {
                        // Layout stays suspended while the chart is plotted and handed to the
                        // container. The finally block resumes it even if plotting throws.
                        SuspendLayout();
                        // Plot is the only source of traces and normAreeSet. The detail data, the
                        // latency chart and the subreport parameter all depend on it, so it must
                        // run first.
                        _abrDiagramPlotService.Plot(
                            abrChart,
                            testInformation,
                            jewettMarker,
                            abrSettings,
                            out traces,
                            out normAreeSet);

                        // Assigned only after Plot returns, so a failed plot leaves the container
                        // without a chart.
                        _pccAbrChart.PrintableComponent = abrChart;
                    }
                    finally
                    {
                        ResumeLayout();
                    }
                }

                // The table texts are built from the traces that were just plotted, so they match
                // the chart.
                var uiReportData = _abrUiReportAbrDetailDataProviderService.Get(
                    testInformation,
                    traces);

                // Must run after the data service call, and it throws if that call returns null.
                AssignAbrDetailInformation(uiReportData);

                // Create and render ABR Latency Diagram
                if (!(eCochG || quickAbr || eAbr))
                {
                    // Uses the same suspend/resume pattern as the waveform chart. Here the chart
                    // is built inside the try block, so layout is resumed even if building the
                    // chart fails. For example, the 270-wide container gets a chart 267 wide.
                    try
                    {
                        SuspendLayout();
                        var latencyChart = new System.Windows.Forms.DataVisualization.Charting.Chart
                        {
                            Width = _pccLatencyChart.Width - 3,
                            Height = _pccLatencyChart.Height - 3
                        };

                        // The latency chart reuses the norm area set from the waveform plot. That
                        // set may still be null if Plot left it unset.
                        _levelLatencyDiagramPlotService.Plot(traces, testInformation, normAreeSet, latencyChart, true);
                        // As with the waveform chart, the container gets a chart only if Plot
                        // returns normally.
                        _pccLatencyChart.PrintableComponent = latencyChart;
                    }
                    finally
                    {
                        ResumeLayout();
                    }
                }

                // The traces are added to the shared parameter set before a subreport is appended,
                // so the subreport can read them under this key.
                ReportParameterSet.Add(
                    new ReportParameter
                    {
                        Name = LocalSignatures.UiAbrTracesReportParameter,
                        Value = traces
                    });

                // Quick ABR and ECochG get the short details subreport. All other tests, eABR
                // included, get the full one.
                if (testInformation.IsQuickAbr() || testInformation.IsECochG())
                {
                    // Both branches pass the same ReportParameterSet instance, which now includes
                    // the traces entry, and place the subreport in the detail position.
                    this.AppendSubReport(
                        _abrShortTestDetailSubReportLetter,
                        ReportParameterSet,
                        ReportContentPosition.Detail);
                }
                else
                {
                    this.AppendSubReport(
                        _abrTestDetailSubReportLetter,
                        ReportParameterSet,
                        ReportContentPosition.Detail);
                }
            }
        }

        /// <summary>
        /// Copies the prepared texts into the table cells and hides the optional rows when they
        /// have no data.
        /// </summary>
        private void AssignAbrDetailInformation([NotNull] UiReportAbrDetailData uiReportData)
        {
            // Guards against a null result from the data service, since every cell assignment
            // below dereferences it.
            if (uiReportData == null)
            {
                throw new ArgumentNullException(nameof(uiReportData));
            }

            // Texts are copied as the service provides them. No formatting or unit handling
            // happens here.
            xrStimulusTypeValue.Text = uiReportData.StimulusType;
            xrStimulusPolarityValue.Text = uiReportData.StimulusPolarity;
            // The label cell, which is designed as "Stimulus Rate:", is overwritten with the rate
            // type. The next line then fills the value cell with the interval.
            xrLabelStimulusRate.Text = uiReportData.StimulusRateType;
            xrStimulusIntervalValue.Text = uiReportData.StimulusIntervall;

            // When there are no options, both the label and the value are hidden, so no caption is
            // printed without a value.
            if (uiReportData.HasStimulusOptions)
            {
                // The value text is set only in this branch. Otherwise the cell keeps its empty
                // design text and is hidden together with its label.
                xrStimulusOptionsValue.Text = uiReportData.StimulusOptions;
            }
            else
            {
                xrLabelStimulusOption.Visible = false;
                xrStimulusOptionsValue.Visible = false;
            }

            // Same rule for averages: the label and the value are shown or hidden together.
            if (!uiReportData.HasAverages)
            {
                xrLabelAverages.Visible = false;
                xrAveragesValue.Visible = false;
            }
            else
            {
                xrAveragesValue.Text = uiReportData.Averages;
            }

            // The filter texts are written on every print with no visibility rule, so the
            // recording-options table always shows all four of its value cells.
            xrLoCut.Text = uiReportData.LoCut;
            xrHiCut.Text = uiReportData.HiCut;

            // AC filter and artefact follow the same rule as the cut-off values: they are always
            // filled and always visible.
            xrAcFilter.Text = uiReportData.AcFilter;
            xrArtefact.Text = uiReportData.Artefact;

            // Without additional data the label keeps its empty text. Its CanShrink setting lets
            // it take no height in that case.
            if (uiReportData.HasAdditinalTestData)
            {
                xrAddtionalInformation.Text = uiReportData.AdditionalTestData;
            }
        }

        /// <summary>
        /// Lays out a detail band about 425.7 units high and 730 wide. The stimulus table covers y
        /// 0 to 81.25. Below it, the waveform container runs from 81.25 to 401.04 on the left
        /// (81.25 + 319.79). On the right, the recording-options table ends at 136.46 (81.25 +
        /// 55.21) and the latency container fills the space down to 401.04. The right column starts
        /// at x 459.62 and is 270.38 wide, so it ends at 730. The additional-information label
        /// starts at 401.04 and is 23 units high, ending at 424.04 inside the band. The 40-unit
        /// margin bands match the top and bottom margins of 40.
        /// </summary>
        private void InitializeComponent()
        {
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrAddtionalInformation = new DevExpress.XtraReports.UI.XRLabel();
            this._pccAbrChart = new DevExpress.XtraReports.UI.PrintableComponentContainer();
            this._pccLatencyChart = new DevExpress.XtraReports.UI.PrintableComponentContainer();
            this.xrTableRecordOptions = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelRecordingOptions = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelLoCut = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLoCut = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabelHiCut = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrHiCut = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelAcFilter = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrAcFilter = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabelArtefact = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrArtefact = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelStimulusType = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrStimulusTypeValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrBlank1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabelStimulusPolaraity = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrStimulusPolarityValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelStimulusRate = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrStimulusIntervalValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrBlank2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabelAverages = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrAveragesValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelStimulusOption = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrStimulusOptionsValue = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableRecordOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // TopMargin
            //
            this.TopMargin.HeightF = 40F;
            this.TopMargin.Name = "TopMargin";
            //
            // BottomMargin
            //
            this.BottomMargin.HeightF = 40F;
            this.BottomMargin.Name = "BottomMargin";
            //
            // Detail
            //
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrAddtionalInformation,
            this._pccAbrChart,
            this._pccLatencyChart,
            this.xrTableRecordOptions,
            this.xrTable1});
            this.Detail.HeightF = 425.7083F;
            this.Detail.Name = "Detail";
            //
            // xrAddtionalInformation
            //
            this.xrAddtionalInformation.CanShrink = true;
            this.xrAddtionalInformation.LocationFloat = new DevExpress.Utils.PointFloat(0F, 401.0417F);
            this.xrAddtionalInformation.Multiline = true;
            this.xrAddtionalInformation.Name = "xrAddtionalInformation";
            this.xrAddtionalInformation.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrAddtionalInformation.SizeF = new System.Drawing.SizeF(730.0001F, 23F);
            //
            // _pccAbrChart
            //
            this._pccAbrChart.LocationFloat = new DevExpress.Utils.PointFloat(0F, 81.25F);
            this._pccAbrChart.Name = "_pccAbrChart";
            this._pccAbrChart.SizeF = new System.Drawing.SizeF(448.9583F, 319.7917F);
            //
            // _pccLatencyChart
            //
            this._pccLatencyChart.LocationFloat = new DevExpress.Utils.PointFloat(459.6167F, 136.4583F);
            this._pccLatencyChart.Name = "_pccLatencyChart";
            this._pccLatencyChart.SizeF = new System.Drawing.SizeF(270.3832F, 264.5834F);
            //
            // xrTableRecordOptions
            //
            this.xrTableRecordOptions.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrTableRecordOptions.LocationFloat = new DevExpress.Utils.PointFloat(459.6167F, 81.25F);
            this.xrTableRecordOptions.Name = "xrTableRecordOptions";
            this.xrTableRecordOptions.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTableRecordOptions.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4,
            this.xrTableRow5,
            this.xrTableRow6});
            this.xrTableRecordOptions.SizeF = new System.Drawing.SizeF(270.3832F, 55.20834F);
            this.xrTableRecordOptions.StylePriority.UseFont = false;
            this.xrTableRecordOptions.StylePriority.UseTextAlignment = false;
            this.xrTableRecordOptions.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrTableRow4
            //
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelRecordingOptions});
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 1D;
            //
            // xrLabelRecordingOptions
            //
            this.xrLabelRecordingOptions.Multiline = true;
            this.xrLabelRecordingOptions.Name = "xrLabelRecordingOptions";
            this.xrLabelRecordingOptions.Text = "Recording Options:";
            this.xrLabelRecordingOptions.Weight = 4D;
            //
            // xrTableRow5
            //
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelLoCut,
            this.xrLoCut,
            this.xrLabelHiCut,
            this.xrHiCut});
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Weight = 1D;
            //
            // xrLabelLoCut
            //
            this.xrLabelLoCut.Multiline = true;
            this.xrLabelLoCut.Name = "xrLabelLoCut";
            this.xrLabelLoCut.Text = "Lo-Cut:";
            this.xrLabelLoCut.Weight = 1D;
            //
            // xrLoCut
            //
            this.xrLoCut.Multiline = true;
            this.xrLoCut.Name = "xrLoCut";
            this.xrLoCut.Weight = 1D;
            //
            // xrLabelHiCut
            //
            this.xrLabelHiCut.Multiline = true;
            this.xrLabelHiCut.Name = "xrLabelHiCut";
            this.xrLabelHiCut.Text = "Hi-Cut:";
            this.xrLabelHiCut.Weight = 1D;
            //
            // xrHiCut
            //
            this.xrHiCut.Multiline = true;
            this.xrHiCut.Name = "xrHiCut";
            this.xrHiCut.Text = "2 kHz";
            this.xrHiCut.Weight = 1D;
            //
            // xrTableRow6
            //
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelAcFilter,
            this.xrAcFilter,
            this.xrLabelArtefact,
            this.xrArtefact});
            this.xrTableRow6.Name = "xrTableRow6";
            this.xrTableRow6.Weight = 1D;
            //
            // xrLabelAcFilter
            //
            this.xrLabelAcFilter.Multiline = true;
            this.xrLabelAcFilter.Name = "xrLabelAcFilter";
            this.xrLabelAcFilter.Text = "AC Filter:";
            this.xrLabelAcFilter.Weight = 1D;
            //
            // xrAcFilter
            //
            this.xrAcFilter.Multiline = true;
            this.xrAcFilter.Name = "xrAcFilter";
            this.xrAcFilter.Weight = 1D;
            //
            // xrLabelArtefact
            //
            this.xrLabelArtefact.Multiline = true;
            this.xrLabelArtefact.Name = "xrLabelArtefact";
            this.xrLabelArtefact.Text = "Artefact:";
            this.xrLabelArtefact.Weight = 1D;
            //
            // xrArtefact
            //
            this.xrArtefact.Multiline = true;
            this.xrArtefact.Name = "xrArtefact";
            this.xrArtefact.Weight = 1D;
            //
            // xrTable1
            //
            this.xrTable1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1,
            this.xrTableRow2,
            this.xrTableRow3});
            this.xrTable1.SizeF = new System.Drawing.SizeF(729.9999F, 81.25001F);
            this.xrTable1.StylePriority.UseFont = false;
            this.xrTable1.StylePriority.UseTextAlignment = false;
            this.xrTable1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrTableRow1
            //
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelStimulusType,
            this.xrStimulusTypeValue,
            this.xrBlank1,
            this.xrLabelStimulusPolaraity,
            this.xrStimulusPolarityValue});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            //
            // xrLabelStimulusType
            //
            this.xrLabelStimulusType.Multiline = true;
            this.xrLabelStimulusType.Name = "xrLabelStimulusType";
            this.xrLabelStimulusType.Text = "Stimulus Type:";
            this.xrLabelStimulusType.Weight = 0.8305632089292605D;
            //
            // xrStimulusTypeValue
            //
            this.xrStimulusTypeValue.Font = new System.Drawing.Font("Arial", 9F);
            this.xrStimulusTypeValue.Multiline = true;
            this.xrStimulusTypeValue.Name = "xrStimulusTypeValue";
            this.xrStimulusTypeValue.StylePriority.UseFont = false;
            this.xrStimulusTypeValue.Weight = 1.1694367910707395D;
            //
            // xrBlank1
            //
            this.xrBlank1.Multiline = true;
            this.xrBlank1.Name = "xrBlank1";
            this.xrBlank1.Weight = 0.5064234120627448D;
            //
            // xrLabelStimulusPolaraity
            //
            this.xrLabelStimulusPolaraity.Multiline = true;
            this.xrLabelStimulusPolaraity.Name = "xrLabelStimulusPolaraity";
            this.xrLabelStimulusPolaraity.Text = "Stimulus Poloariry:";
            this.xrLabelStimulusPolaraity.Weight = 0.9115983749865917D;
            //
            // xrStimulusPolarityValue
            //
            this.xrStimulusPolarityValue.Font = new System.Drawing.Font("Arial", 9F);
            this.xrStimulusPolarityValue.Multiline = true;
            this.xrStimulusPolarityValue.Name = "xrStimulusPolarityValue";
            this.xrStimulusPolarityValue.StylePriority.UseFont = false;
            this.xrStimulusPolarityValue.Weight = 1.7446360129746632D;
            //
            // xrTableRow2
            //
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelStimulusRate,
            this.xrStimulusIntervalValue,
            this.xrBlank2,
            this.xrLabelAverages,
            this.xrAveragesValue});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            //
            // xrLabelStimulusRate
            //
            this.xrLabelStimulusRate.Multiline = true;
            this.xrLabelStimulusRate.Name = "xrLabelStimulusRate";
            this.xrLabelStimulusRate.Text = "Stimulus Rate:";
            this.xrLabelStimulusRate.Weight = 0.8305632089292605D;
            //
            // xrStimulusIntervalValue
            //
            this.xrStimulusIntervalValue.Font = new System.Drawing.Font("Arial", 9F);
            this.xrStimulusIntervalValue.Multiline = true;
            this.xrStimulusIntervalValue.Name = "xrStimulusIntervalValue";
            this.xrStimulusIntervalValue.StylePriority.UseFont = false;
            this.xrStimulusIntervalValue.Weight = 1.1694367910707395D;
            //
            // xrBlank2
            //
            this.xrBlank2.Multiline = true;
            this.xrBlank2.Name = "xrBlank2";
            this.xrBlank2.Weight = 0.506423843711619D;
            //
            // xrLabelAverages
            //
            this.xrLabelAverages.Multiline = true;
            this.xrLabelAverages.Name = "xrLabelAverages";
            this.xrLabelAverages.Text = "Averages:";
            this.xrLabelAverages.Weight = 0.9115984289427009D;
            //
            // xrAveragesValue
            //
            this.xrAveragesValue.Font = new System.Drawing.Font("Arial", 9F);
            this.xrAveragesValue.Multiline = true;
            this.xrAveragesValue.Name = "xrAveragesValue";
            this.xrAveragesValue.StylePriority.UseFont = false;
            this.xrAveragesValue.Weight = 1.7446355273696799D;
            //
            // xrTableRow3
            //
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelStimulusOption,
            this.xrStimulusOptionsValue});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            //
            // xrLabelStimulusOption
            //
            this.xrLabelStimulusOption.Multiline = true;
            this.xrLabelStimulusOption.Name = "xrLabelStimulusOption";
            this.xrLabelStimulusOption.Text = "Stimulus Options:";
            this.xrLabelStimulusOption.Weight = 0.8305632089292605D;
            //
            // xrStimulusOptionsValue
            //
            this.xrStimulusOptionsValue.Font = new System.Drawing.Font("Arial", 9F);
            this.xrStimulusOptionsValue.Multiline = true;
            this.xrStimulusOptionsValue.Name = "xrStimulusOptionsValue";
            this.xrStimulusOptionsValue.StylePriority.UseFont = false;
            this.xrStimulusOptionsValue.Weight = 4.332094591094739D;
            //
            // AbrDetailReportLetter
            //
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail});
            this.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Margins = new System.Drawing.Printing.Margins(60, 60, 40, 40);
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this.xrTableRecordOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        #region Properties

        /// <summary>
        /// This must be set before printing. When it is null, OnBeforePrint does nothing.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion
    }
}
