/*
 * Prints the details of one DPOAE diagnostic test as a Letter-size, half-page DevExpress sub
 * report made of a chart, a result grid and a table of single results. The constructor builds the
 * designer controls and a DP-gram viewer with no parent, then hooks OnBeforePrint. A caller must
 * set ReportParameterSet before printing starts, because OnBeforePrint reads the test detail from
 * it at that moment. OnBeforePrint fills the grid, sorts the single results and binds them to the
 * protocol band, then draws either a bar chart or a DP-gram into the one chart control. The static
 * SubReportInformation links this type to the diagnostic test type signature, and Dispose unhooks
 * the print handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.Helpers;
using QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Helpers;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using SubReport = DevExpress.XtraReports.UI.XRSubreport;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Report
{
    /// <inheritdoc cref="IAcceptReportParameterSet" />
    /// <inheritdoc cref="IDisposable" />
    public class DpoaeDiagnosticDetailReportLetter : DevExpress.XtraReports.UI.XtraReport, IAcceptReportParameterSet
    {

        /// <inheritdoc cref="IDevExpressLayoutHelper" />
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        /// <summary>
        /// Set only by a Dispose call with disposing true.
        /// </summary>
        private bool _isDisposed = false;
        /// <summary>
        /// Handed to Dispose. InitializeComponent never assigns it, so it can be null when Dispose
        /// runs.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand EmptyDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        /// <summary>
        /// Detail report band that prints one table row per single result. OnBeforePrint sets its
        /// DataSource, Visible and Level on every print.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand testProtocol;
        private DevExpress.XtraReports.UI.DetailBand testProtocolDetail;
        /// <summary>
        /// Set to RepeatEveryPage, so the column headings print again on each page the rows run
        /// onto.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand testProtocolHeader;
        /// <summary>
        /// Hosts gridTestResults so the WinForms grid can print inside the report's Detail band.
        /// </summary>
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        /// <summary>
        /// The grid is printed through winControlContainer1 inside the Detail band and is filled by
        /// the result grid helper.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridTestResults;
        private DevExpress.XtraGrid.Views.Grid.GridView testResultGridView;
        /// <summary>
        /// Image combo box editor registered in the grid's repository items.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox testResultImage;
        /// <summary>
        /// Holds the single row of data cells that repeats for each result. OnBeforePrint stretches
        /// it to the page width.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        /// <summary>
        /// Rows print in this column order: level, F2, F1, DP, noise, SNR, result. The header row
        /// uses the same order.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridStimulusL1L2;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellF2;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridNoise;
        /// <summary>
        /// Holds the header row. It is given the same width as xrTable4 so the columns line up.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell levelHeader;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellF2Header;
        private DevExpress.XtraReports.UI.XRTableCell noiseHeader;
        /// <summary>
        /// Zero-padding style, added to the report's style sheet.
        /// </summary>
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        /// <summary>
        /// Main band holding both WinForms containers. It is kept together with the detail reports
        /// that follow it.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Assigned in the constructor rather than in InitializeComponent. It is never shown itself
        /// and only draws into chart1.
        /// </summary>
        private DpGramViewer dpGramViewer;
        /// <summary>
        /// Hosts chart1 in the Detail band, so whatever OnBeforePrint draws into chart1 is what
        /// prints.
        /// </summary>
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        /// <summary>
        /// One chart control serves both the bar chart and the DP-gram, depending on the diagnostic
        /// mode.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellF1;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellDpHeader;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellSnrHeader;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellF1Header;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellDp;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellSnr;
        /// <summary>
        /// Has no text binding; the result column shows only the _xrPictureBox1 image it contains.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellResult;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellResultHeader;
        /// <summary>
        /// Shows the result icon of each row, bound to ResultImage.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox _xrPictureBox1;

        /// <inheritdoc cref="DpoaeDiagnosticDetailReportLetter" />
        public DpoaeDiagnosticDetailReportLetter(IDevExpressLayoutHelper devExpressLayoutHelper)
        {
            // The layout helper is needed for the DP-gram viewer and for the bar chart built at
            // print time, so it is rejected up front.
            if ( devExpressLayoutHelper == null )
            {
                // The exception is thrown before InitializeComponent, so no designer controls are
                // created for a rejected call.
                throw new ArgumentNullException(nameof(devExpressLayoutHelper));
            }

            // Designer controls must exist before the viewer and the print handler are set up.
            InitializeComponent();

            // Stored so OnBeforePrint can build a DpChartViewer with the same helper that the
            // DP-gram viewer uses.
            _devExpressLayoutHelper = devExpressLayoutHelper;

            {
                // The viewer has no parent and fills its container. It is used only to draw the
                // DP-gram into chart1 at print time.
                DpGramViewerViewModel viewModel = new DpGramViewerViewModel();
                // Created here once and reused on every print, unlike the bar chart viewer, which
                // is built again on each print.
                dpGramViewer = new DpGramViewer(null, viewModel, devExpressLayoutHelper)
                {
                    Dock = System.Windows.Forms.DockStyle.Fill,
                };
            }

            // Data is bound in BeforePrint because ReportParameterSet is a settable property and
            // is only read once printing starts.
            this.BeforePrint += OnBeforePrint;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls after a disposing call do nothing.
            if ( _isDisposed )
            {
                // Returning early also skips base.Dispose, so later calls after a disposing call
                // do not reach the base report again.
                return;
            }

            // With disposing false, no managed objects are touched and control goes straight to
            // base.Dispose.
            if ( disposing )
            {
                // Unhooking the handler keeps a disposed report from binding data again.
                this.BeforePrint -= OnBeforePrint;

                // The null-conditional call keeps a null container from throwing.
                components?.Dispose();
                // The flag is set only on the managed path, so a finalizer call with disposing
                // false can still run afterwards.
                _isDisposed = true;
            }

            // Runs after the local cleanup, so the print handler is already detached when the base
            // report releases its resources.
            base.Dispose(disposing);
        }

        /// [/#include_documentation('./ReportSummaries.xml', 'Elements/Event[@Name=BeforePrint]/*')]
        private void OnBeforePrint(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The report cannot print without test details. A missing parameter set, a missing
            // entry, or an entry that is not test information stops printing with an exception
            // named after the parameter.
            if ( ReportParameterSet == null ||
                 !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out Object value) ||
                 !(value is QuareVel.AudiologyTestManagement.Contracts.Model.ITestInformation) )
            {
                // The parameter name is given as a fixed string, not through nameof, and the same
                // name is used for each of the three failing cases.
                throw new ArgumentNullException("TestDetailInformation");
            }

            // Test information of another test type passes the check above but is not rendered, so
            // the report prints with its designer defaults.
            if ( !(value is DpoaeDiagnosticTestInformation testDetail) )
            {
                // The type pattern also binds testDetail, so the code below works with the
                // concrete diagnostic type without a second cast.
                return;
            }

            // Starts at 0 so the protocol band takes the first detail report level.
            Int32 level = 0;

            // In diagnostic mode 3 the result grid is never populated and keeps whatever rows it
            // already held.
            if ( testDetail.DpDiagnosticMode != 3 )
            {
                // The grid and its view come from InitializeComponent, where the view cannot be
                // edited and rows cannot be added or deleted. The helper only fills them.
                BindTestResultGridData(testDetail);
            }

            // Both tables take the printable page width so the header row lines up with every
            // detail row.
            Int32 width = this.GetPageWidth();

            // Both widths are set again on every print, so a changed page setup is picked up the
            // next time the report prints.
            xrTable2.Width = width;
            xrTable4.Width = width;

            // The protocol band is placed as detail report level 0. The counter is then advanced
            // for any band that would follow it.
            testProtocol.Level = level;
            // Nothing reads the counter after this increment.
            level++;

            // Rows are ordered by F2 and, for equal F2, by L2, so all levels of one frequency
            // print together. OrderBy is stable, so rows with equal F2 and L2 keep the order of
            // the list.
            List<DpSingleTestResult> results = testDetail.GetDpSingleTestResultList();
            // Example: results with F2/L2 of 2000/65, 1000/55 and 1000/45 sort to 1000/45,
            // 1000/55, 2000/65. The sequence is lazy and is sorted again on each enumeration.
            IOrderedEnumerable<DpSingleTestResult> sortedResults = results.OrderBy(str => str.Frequency2).
                                                                           ThenBy(str => str.StimulusLevel2);

            // The sorted sequence is passed without materializing it. Any() and every later
            // enumeration by the band run the sort again.
            CreateAllResultsTableBinding(sortedResults);

            Dictionary<Int32, List<DpSingleTestResult>> singleLevelResults = testDetail.GetSingleLevelResults();

            // Mode 4 draws a bar chart over the fixed diagnostic frequencies. Every other mode
            // draws a DP-gram into the same chart control.
            if ( testDetail.DpDiagnosticMode == 4 )
            {
                // A new viewer is built on each mode 4 print and is given the fixed diagnostic
                // frequency set to lay out its bars.
                DpChartViewer dpChartViewer = new DpChartViewer(DpoaeHelper.DpDiagFixedFrequencies,
                                                                _devExpressLayoutHelper);
                // The ear and the per-frequency element collections are passed separately rather
                // than as the whole detail, and the bars are drawn into chart1.
                dpChartViewer.UpdateDpBarChart(testDetail.Ear,
                                               testDetail.Frequency2Elements,
                                               testDetail.Frequency2NominalLevelElements,
                                               testDetail.DpoaeElements,
                                               testDetail.NoiseElements,
                                               testDetail.SingleResultElements,
                                               chart1,
                                               true);
            }
            else
            {
                // Takes the whole test detail and draws into chart1. Each print path draws into
                // chart1 through only one of the two viewers.
                dpGramViewer.UpdateDpGram(testDetail,
                                          chart1,
                                          false);
            }
        }

        /// <summary>
        ///     Bind test result grid data.
        /// </summary>
        /// <param name="testDetail"> The test detail. </param>
        private void BindTestResultGridData(DpoaeDiagnosticTestInformation testDetail)
        {
            // A null detail leaves the result grid as it is.
            if ( testDetail == null )
            {
                // OnBeforePrint passes the variable bound by a type pattern, which is never null,
                // so this guard only matters for other call sites.
                return;
            }

            // Arguments go in this order: the view, the grid that owns it, the detail and the
            // fixed value 65.
            DpoaeDiagnosticUiHelper.PopulateResultGrid(testResultGridView,
                                                       gridTestResults,
                                                       testDetail,
                                                       65);
        }

        /// <summary>
        ///     Bind all results table data.
        /// </summary>
        /// <param name="sortedResults"> The sorted results. </param>
        private void CreateAllResultsTableBinding(IEnumerable<DpSingleTestResult> sortedResults)
        {
            // An empty or missing result list hides the whole protocol band, header included,
            // instead of printing a header with no rows.
            if ( sortedResults == null || !sortedResults.Any() )
            {
                // Visible is set on both branches on each print, so a report that once printed
                // with no rows shows its band again when results come back.
                testProtocol.Visible = false;
            }
            else
            {
                // Any() enumerates the sorted sequence once just for this check, before the band
                // enumerates it again.
                testProtocol.Visible = true;
            }

            // Select is lazy. The projection is re-evaluated each time the band or a binding
            // enumerates it, so result images are fetched again on every enumeration.
            IEnumerable<DpSingleResultUi> results = sortedResults.Select(result => new DpSingleResultUi
                                                                                   {
                                                                                       Dpoae           = result.Dpoae,
                                                                                       Frequency1      = result.Frequency1,
                                                                                       Frequency2      = result.Frequency2,
                                                                                       Noise           = result.Noise,
                                                                                       StimulusLevel1  = result.StimulusLevel1,
                                                                                       StimulusLevel2  = result.StimulusLevel2,
                                                                                       TestResult      = result.TestResult,
                                                                                       ResultImage     = DpoaeHelper
                                                                                                        .GetResultImage(result.TestResult),
                                                                                   });

            // The member is named by a string rather than by nameof, so the compiler does not
            // check it against DpSingleResultUi.
            DevExpress.XtraReports.UI.XRBinding levelBinding = new DevExpress.XtraReports.UI.XRBinding("Text",
                                                                                                        results,
                                                                                                        "StimulusLevelL2L1");
            // No format string is given, so the frequency prints as the default text of its value.
            DevExpress.XtraReports.UI.XRBinding f2Binding = new DevExpress.XtraReports.UI.XRBinding("Text",
                                                                                                    results,
                                                                                                    nameof(DpSingleResultUi.Frequency2));
            DevExpress.XtraReports.UI.XRBinding f1Binding = new DevExpress.XtraReports.UI.XRBinding("Text",
                                                                                                    results,
                                                                                                    nameof(DpSingleResultUi.Frequency1));
            // Measured values print with one decimal, so 12.345 prints as 12.3.
            DevExpress.XtraReports.UI.XRBinding dpBinding = new DevExpress.XtraReports.UI.XRBinding("Text",
                                                                                                    results,
                                                                                                    nameof(DpSingleResultUi.Dpoae),
                                                                                                    "{0:F1}");
            // Example: a noise value of 7.46 prints as 7.5.
            DevExpress.XtraReports.UI.XRBinding noiseBinding = new DevExpress.XtraReports.UI.XRBinding("Text",
                                                                                                       results,
                                                                                                       nameof(DpSingleResultUi.Noise),
                                                                                                       "{0:F1}");
            // Also bound by a string member name, and formatted with one decimal like DP and
            // noise.
            DevExpress.XtraReports.UI.XRBinding snrBinding = new DevExpress.XtraReports.UI.XRBinding("Text",
                                                                                                     results,
                                                                                                     "SignalNoiseRatio",
                                                                                                     "{0:F1}");
            // Binds the picture box's Image property rather than Text. The value is the image that
            // DpoaeHelper.GetResultImage returned for the result.
            DevExpress.XtraReports.UI.XRBinding imageBinding = new DevExpress.XtraReports.UI.XRBinding("Image",
                                                                                                       results,
                                                                                                       nameof(DpSingleResultUi.ResultImage));

            // The band and every binding share one sequence, so each cell of a printed row comes
            // from the same result.
            testProtocol.DataSource = results;
            // Each cell here sits at the same position in xrTableRow5 as its heading does in
            // xrTableRow4, so a binding added to the wrong cell would print under the wrong
            // heading.
            _xrSingleResultGridStimulusL1L2.DataBindings.Add(levelBinding);
            _xrSingleResultGridCellF2.DataBindings.Add(f2Binding);
            _xrSingleResultGridCellF1.DataBindings.Add(f1Binding);
            _xrSingleResultGridCellDp.DataBindings.Add(dpBinding);
            _xrSingleResultGridNoise.DataBindings.Add(noiseBinding);
            _xrSingleResultGridCellSnr.DataBindings.Add(snrBinding);
            // The picture box sits inside the result cell, so the result column prints an image
            // for each row.
            _xrPictureBox1.DataBindings.Add(imageBinding);
        }

        /// <inheritdoc />
        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        ///     Sub report information of this report.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation =
            new SubReportInformation(ReportPaperFormat.Letter,
                                     SubReportPageConsumption.HalfPage,
                                     SubReportContentType.TestDetail,
                                     typeof(DpoaeDiagnosticDetailReportLetter),
                                     DpoaeDiagnosticTestInformation.TestTypeSignature);

        /// <summary>
        /// Sizes, texts and fonts are applied from the embedded resources through ApplyResources.
        /// Values set after an ApplyResources call override the resource values for that control.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DpoaeDiagnosticDetailReportLetter));
            this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.gridTestResults = new DevExpress.XtraGrid.GridControl();
            this.testResultGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.testResultImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.testProtocol = new DevExpress.XtraReports.UI.DetailReportBand();
            this.testProtocolDetail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable4 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this._xrSingleResultGridStimulusL1L2 = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellF2 = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellF1 = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellDp = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridNoise = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellSnr = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellResult = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.testProtocolHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.levelHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellF2Header = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellF1Header = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellDpHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this.noiseHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellSnrHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellResultHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this.gridTestResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // EmptyDetails
            //
            resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
            this.EmptyDetails.Name = "EmptyDetails";
            this.EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;
            //
            // winControlContainer1
            //
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.gridTestResults;
            //
            // gridTestResults
            //
            resources.ApplyResources(this.gridTestResults, "gridTestResults");
            this.gridTestResults.MainView = this.testResultGridView;
            this.gridTestResults.Name = "gridTestResults";
            this.gridTestResults.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.testResultImage});
            this.gridTestResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.testResultGridView});
            //
            // testResultGridView
            //
            this.testResultGridView.GridControl = this.gridTestResults;
            this.testResultGridView.Name = "testResultGridView";
            this.testResultGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.testResultGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.testResultGridView.OptionsBehavior.Editable = false;
            this.testResultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.testResultGridView.OptionsView.ShowGroupPanel = false;
            this.testResultGridView.RowHeight = 30;
            //
            // testResultImage
            //
            this.testResultImage.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("testResultImage.Buttons"))))});
            resources.ApplyResources(this.testResultImage, "testResultImage");
            this.testResultImage.Name = "testResultImage";
            //
            // topMarginBand1
            //
            resources.ApplyResources(this.topMarginBand1, "topMarginBand1");
            this.topMarginBand1.Name = "topMarginBand1";
            //
            // bottomMarginBand1
            //
            resources.ApplyResources(this.bottomMarginBand1, "bottomMarginBand1");
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            //
            // testProtocol
            //
            this.testProtocol.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.testProtocolDetail,
            this.testProtocolHeader});
            this.testProtocol.Level = 0;
            this.testProtocol.Name = "testProtocol";
            resources.ApplyResources(this.testProtocol, "testProtocol");
            //
            // testProtocolDetail
            //
            this.testProtocolDetail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable4});
            resources.ApplyResources(this.testProtocolDetail, "testProtocolDetail");
            this.testProtocolDetail.Name = "testProtocolDetail";
            //
            // xrTable4
            //
            resources.ApplyResources(this.xrTable4, "xrTable4");
            this.xrTable4.Name = "xrTable4";
            this.xrTable4.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow5});
            //
            // xrTableRow5
            //
            this.xrTableRow5.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this._xrSingleResultGridStimulusL1L2,
            this._xrSingleResultGridCellF2,
            this._xrSingleResultGridCellF1,
            this._xrSingleResultGridCellDp,
            this._xrSingleResultGridNoise,
            this._xrSingleResultGridCellSnr,
            this._xrSingleResultGridCellResult});
            resources.ApplyResources(this.xrTableRow5, "xrTableRow5");
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.StylePriority.UseBorders = false;
            this.xrTableRow5.StylePriority.UseFont = false;
            this.xrTableRow5.StylePriority.UseTextAlignment = false;
            //
            // _xrSingleResultGridStimulusL1L2
            //
            resources.ApplyResources(this._xrSingleResultGridStimulusL1L2, "_xrSingleResultGridStimulusL1L2");
            this._xrSingleResultGridStimulusL1L2.Name = "_xrSingleResultGridStimulusL1L2";
            this._xrSingleResultGridStimulusL1L2.StylePriority.UseFont = false;
            this._xrSingleResultGridStimulusL1L2.StylePriority.UseTextAlignment = false;
            //
            // _xrSingleResultGridCellF2
            //
            resources.ApplyResources(this._xrSingleResultGridCellF2, "_xrSingleResultGridCellF2");
            this._xrSingleResultGridCellF2.Name = "_xrSingleResultGridCellF2";
            this._xrSingleResultGridCellF2.StylePriority.UseFont = false;
            this._xrSingleResultGridCellF2.StylePriority.UseTextAlignment = false;
            //
            // _xrSingleResultGridCellF1
            //
            resources.ApplyResources(this._xrSingleResultGridCellF1, "_xrSingleResultGridCellF1");
            this._xrSingleResultGridCellF1.Name = "_xrSingleResultGridCellF1";
            this._xrSingleResultGridCellF1.StylePriority.UseFont = false;
            this._xrSingleResultGridCellF1.StylePriority.UseTextAlignment = false;
            //
            // _xrSingleResultGridCellDp
            //
            this._xrSingleResultGridCellDp.Name = "_xrSingleResultGridCellDp";
            this._xrSingleResultGridCellDp.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this._xrSingleResultGridCellDp.StylePriority.UsePadding = false;
            this._xrSingleResultGridCellDp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this._xrSingleResultGridCellDp, "_xrSingleResultGridCellDp");
            //
            // _xrSingleResultGridNoise
            //
            resources.ApplyResources(this._xrSingleResultGridNoise, "_xrSingleResultGridNoise");
            this._xrSingleResultGridNoise.Name = "_xrSingleResultGridNoise";
            this._xrSingleResultGridNoise.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this._xrSingleResultGridNoise.StylePriority.UseFont = false;
            this._xrSingleResultGridNoise.StylePriority.UsePadding = false;
            this._xrSingleResultGridNoise.StylePriority.UseTextAlignment = false;
            //
            // _xrSingleResultGridCellSnr
            //
            this._xrSingleResultGridCellSnr.Name = "_xrSingleResultGridCellSnr";
            this._xrSingleResultGridCellSnr.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 20, 0, 0, 100F);
            this._xrSingleResultGridCellSnr.StylePriority.UsePadding = false;
            this._xrSingleResultGridCellSnr.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this._xrSingleResultGridCellSnr, "_xrSingleResultGridCellSnr");
            //
            // _xrSingleResultGridCellResult
            //
            this._xrSingleResultGridCellResult.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._xrPictureBox1});
            this._xrSingleResultGridCellResult.Name = "_xrSingleResultGridCellResult";
            this._xrSingleResultGridCellResult.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 100F);
            this._xrSingleResultGridCellResult.StylePriority.UsePadding = false;
            this._xrSingleResultGridCellResult.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this._xrSingleResultGridCellResult, "_xrSingleResultGridCellResult");
            //
            // _xrPictureBox1
            //
            resources.ApplyResources(this._xrPictureBox1, "_xrPictureBox1");
            this._xrPictureBox1.Name = "_xrPictureBox1";
            this._xrPictureBox1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 5, 0, 100F);
            this._xrPictureBox1.StylePriority.UsePadding = false;
            //
            // testProtocolHeader
            //
            this.testProtocolHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable2});
            resources.ApplyResources(this.testProtocolHeader, "testProtocolHeader");
            this.testProtocolHeader.Name = "testProtocolHeader";
            this.testProtocolHeader.RepeatEveryPage = true;
            //
            // xrTable2
            //
            resources.ApplyResources(this.xrTable2, "xrTable2");
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4});
            //
            // xrTableRow4
            //
            this.xrTableRow4.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.levelHeader,
            this._xrSingleResultGridCellF2Header,
            this._xrSingleResultGridCellF1Header,
            this._xrSingleResultGridCellDpHeader,
            this.noiseHeader,
            this._xrSingleResultGridCellSnrHeader,
            this._xrSingleResultGridCellResultHeader});
            resources.ApplyResources(this.xrTableRow4, "xrTableRow4");
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.StylePriority.UseBorders = false;
            this.xrTableRow4.StylePriority.UseFont = false;
            this.xrTableRow4.StylePriority.UseTextAlignment = false;
            //
            // levelHeader
            //
            resources.ApplyResources(this.levelHeader, "levelHeader");
            this.levelHeader.Name = "levelHeader";
            this.levelHeader.StylePriority.UseFont = false;
            this.levelHeader.StylePriority.UseTextAlignment = false;
            //
            // _xrSingleResultGridCellF2Header
            //
            resources.ApplyResources(this._xrSingleResultGridCellF2Header, "_xrSingleResultGridCellF2Header");
            this._xrSingleResultGridCellF2Header.Name = "_xrSingleResultGridCellF2Header";
            this._xrSingleResultGridCellF2Header.StylePriority.UseFont = false;
            this._xrSingleResultGridCellF2Header.StylePriority.UseTextAlignment = false;
            //
            // _xrSingleResultGridCellF1Header
            //
            this._xrSingleResultGridCellF1Header.Name = "_xrSingleResultGridCellF1Header";
            this._xrSingleResultGridCellF1Header.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this._xrSingleResultGridCellF1Header, "_xrSingleResultGridCellF1Header");
            //
            // _xrSingleResultGridCellDpHeader
            //
            resources.ApplyResources(this._xrSingleResultGridCellDpHeader, "_xrSingleResultGridCellDpHeader");
            this._xrSingleResultGridCellDpHeader.Name = "_xrSingleResultGridCellDpHeader";
            this._xrSingleResultGridCellDpHeader.StylePriority.UseFont = false;
            this._xrSingleResultGridCellDpHeader.StylePriority.UseTextAlignment = false;
            //
            // noiseHeader
            //
            resources.ApplyResources(this.noiseHeader, "noiseHeader");
            this.noiseHeader.Name = "noiseHeader";
            this.noiseHeader.StylePriority.UseFont = false;
            this.noiseHeader.StylePriority.UseTextAlignment = false;
            //
            // _xrSingleResultGridCellSnrHeader
            //
            resources.ApplyResources(this._xrSingleResultGridCellSnrHeader, "_xrSingleResultGridCellSnrHeader");
            this._xrSingleResultGridCellSnrHeader.Name = "_xrSingleResultGridCellSnrHeader";
            this._xrSingleResultGridCellSnrHeader.StylePriority.UseFont = false;
            this._xrSingleResultGridCellSnrHeader.StylePriority.UseTextAlignment = false;
            //
            // _xrSingleResultGridCellResultHeader
            //
            this._xrSingleResultGridCellResultHeader.Name = "_xrSingleResultGridCellResultHeader";
            this._xrSingleResultGridCellResultHeader.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this._xrSingleResultGridCellResultHeader, "_xrSingleResultGridCellResultHeader");
            //
            // xrControlStyle1
            //
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            //
            // Detail
            //
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.winControlContainer2,
            this.winControlContainer1});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.KeepTogetherWithDetailReports = true;
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseFont = false;
            //
            // winControlContainer2
            //
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.chart1;
            //
            // chart1
            //
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.Name = "chart1";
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
            // DpoaeDiagnosticDetailReportLetter
            //
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.testProtocol});
            resources.ApplyResources(this, "$this");
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1});
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this.gridTestResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

    }
}
