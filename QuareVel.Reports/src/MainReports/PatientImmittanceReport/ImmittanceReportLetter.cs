/*
 * Builds a letter-format printed report of immittance results. For each ear it shows tympanometry
 * charts and values, and it also shows an acoustic reflex table and distortion-product emission
 * charts with optional result tables. When the report is about to print, OnBeforePrint applies the
 * watermark, appends the demographics, comment and footer subreports, and then asks the view model
 * to initialize from ReportParameterSet. The view model announces new data through
 * PropertyChanged. OnViewModelPropertyChanged passes that snapshot to UpdateReportData, which
 * draws into the designer-created charts and tables, hides or removes emission parts that have no
 * data, and appends any other tests at the end. Get exposes one cached ReportInformation entry
 * that describes this report type.
 */
#nullable enable

#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.Reports.Services;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram;
using QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Helpers;
using QuareVel.TestViewer.Reflex.WindowsForms;
using QuareVel.TestViewer.Tymp.WindowsForms;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;
using QuareVel.UserInterface.SubReports.WithDevExpress.Patients;

#endregion

namespace QuareVel.Reports.MainReports.PatientImmittanceReport
{
    /// <summary>
    /// Provides report functionality for immittance measurement results.
    /// </summary>
    public sealed class ImmittanceReportLetter : XtraReport, IProvideReportService, IAcceptReportParameterSet
    {
        #region Fields

        #region Services & Providers & Factories

        /// <summary>
        /// Used in OnBeforePrint, and only to apply the watermark to this report before the
        /// subreports are appended.
        /// </summary>
        private readonly ISetupReportService _reportSetupService;
        /// <summary>
        /// Handed on to ReflexViewerHelper.CreateThresholdTable, which receives it with both ears'
        /// reflex data each time the report data is updated.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _flashDataValueConverterService;
        /// <summary>
        /// Supplies the ear titles for the two emission header cells through TryGet. The returned
        /// title can be null, and the report writes it into the cells either way.
        /// </summary>
        private readonly IProvideStaticResourcesService _staticResourceService;
        /// <summary>
        /// Appends the snapshot's other tests to this report in Letter format, after the immittance
        /// content and any page break that UpdateReportData adds.
        /// </summary>
        private readonly XtraSideBySidePatientTestsReportCreationService _xtraSideBySideReportCreationService;

        #endregion

        #region Members

        /// <summary>
        /// These four subreports are appended in OnBeforePrint with the same ReportParameterSet.
        /// The two demographics subreports go to the page header and the Detail band, the comment
        /// subreport goes to the page header, and the footer goes to the page footer.
        /// </summary>
        private readonly PatientDemographicsSubReportLetter _patientDemographicsSubReport;
        private readonly PatientDemographicsCondensedSubReportLetter _patientDemographicsCondensedSubReport;
        private readonly PrintPreviewCommentReportLetter _printPreviewCommentReport;
        private readonly CommonPageFooterLetter _commonPageFooterReport;
        /// <summary>
        /// Given to every DpGramViewer that UpdateReportData creates, so the emission charts are
        /// laid out through the same helper.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        /// <summary>
        /// Source of the report data. The report subscribes to its PropertyChanged in the
        /// constructor, calls Initialize in OnBeforePrint, and unsubscribes in Dispose.
        /// </summary>
        private readonly ImmittanceReportViewModel _viewModel;

        #endregion

        #region Constants

        /// <summary>
        /// This is the upper limit on tested frequencies for printing an emission result table. An
        /// ear with more frequencies than this gets only its chart, with no table.
        /// </summary>
        private const int MaxFrequenciesForDpResultTable = 13;

        #endregion

        #region Flags

        /// <summary>
        /// Set in Dispose only when disposing is true, so a second managed Dispose call returns
        /// before anything is detached or disposed again.
        /// </summary>
        private bool _isDisposed;

        #endregion

        #region Designer Controls

        /// <summary>
        /// Disposed in Dispose when it is set. The null-conditional call there means a null
        /// container is simply skipped.
        /// </summary>
        private IContainer? components = null;
        /// <summary>
        /// Holds every chart, table and container of the report. UpdateReportData adds a page break
        /// to it or removes the emission controls and shrinks its height.
        /// </summary>
        private DetailBand Detail;
        private WinControlContainer winControlContainer1;
        /// <summary>
        /// A Windows Forms chart cannot be placed in the report directly, so winControlContainer1
        /// wraps it. DrawTympChart draws into it when the right ear has tympanometry data.
        /// </summary>
        private Chart _tympChartRightEar;
        private WinControlContainer winControlContainer2;
        private Chart _tympChartLeftEar;
        /// <summary>
        /// Rebuilt by ReflexViewerHelper.CreateThresholdTable from both ears' reflex data on each
        /// update. Its single designed row is only the starting layout.
        /// </summary>
        private XRTable _xrTableReflexData;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        /// <summary>
        /// The title cells of xrTable2 sit beside the right ear's value cells (Ecv, Peak,
        /// ProbeTone, Tw), which UpdateReportData fills from the right-ear tympanometry data.
        /// </summary>
        private XRTableCell xrCellLeftEcvTitle;
        private XRTableCell xrCellRightEcv;
        private XRTableCell xrCellLeftPeakTitle;
        private XRTableCell xrCellRightPeak;
        private XRTableRow xrTableRow3;
        private XRTableCell xrCellLeftProbeToneTitle;
        private XRTableCell xrCellRightProbeTone;
        private WinControlContainer winControlContainer4;
        /// <summary>
        /// Wrapped by winControlContainer4. It is hidden when the left ear has no emission test,
        /// and its container is removed when neither ear has one.
        /// </summary>
        private Chart _leftOaeChart;
        private WinControlContainer winControlContainer3;
        private Chart _rightOaeChart;
        /// <summary>
        /// Single header row: the right ear cell, the section title and the left ear cell. It is
        /// removed from Detail when neither ear has emission data.
        /// </summary>
        private XRTable xrTableOaeReportHeader;
        private XRTableRow xrTableRow7;
        private XRTableCell xrCellOaeRightEarTestTimeStamp;
        private XRTableCell xrCellOaeTestTitle;
        private XRTableCell xrCellOaeLeftEarTestTimeStamp;
        /// <summary>
        /// Header of the immittance section. UpdateReportData never sets its cells, so they always
        /// print the text they were designed with.
        /// </summary>
        private XRTable xrCellImmiittanceHeaderTable;
        private XRTableRow xrTableRow6;
        private XRTableCell xrCellImmiittanceRightEarTestTimeStamp;
        private XRTableCell xrCellImmiittanceReportTitle;
        private XRTableCell xrCellImmiittanceLeftEarTestTimeStamp;
        /// <summary>
        /// Filled by DpoaeDiagnosticUiHelper.PopulateResultGridTable when a table is allowed.
        /// Otherwise it is hidden, or removed when no ear has emission data.
        /// </summary>
        private XRTable _xrTableRightOaeData;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell2;
        private XRTable _xrTableLeftOaeData;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell3;
        private XRTableCell xrCellRightTw;
        private XRTableCell xrTableCell6;
        /// <summary>
        /// Holds the left ear's four value cells (Ecv, Peak, ProbeTone, Tw), arranged in two rows
        /// with title cells between them.
        /// </summary>
        private XRTable xrTable1;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell4;
        private XRTableCell xrCellLeftEcv;
        private XRTableCell xrTableCell8;
        private XRTableCell xrCellLeftPeak;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell10;
        private XRTableCell xrCellLeftProbeTone;
        private XRTableCell xrTableCell12;
        private XRTableCell xrCellLeftTw;
        /// <summary>
        /// Both margin bands are added to Bands next to Detail and take their sizes from the
        /// resource file.
        /// </summary>
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Must be set before printing. It is passed unchanged, null included, to every appended
        /// subreport and to the view model's Initialize.
        /// </summary>
        public ReportParameterSet? ReportParameterSet { get; set; }

        #endregion

        #region Construction & Initialization

        /// <summary>
        /// Used by the public constructor and by the designer. With RequestParameters off, the
        /// preview does not ask the user for parameters.
        /// </summary>
        private ImmittanceReportLetter()
        {
            // Runs first, because every designer field used later, including Detail and the
            // charts, is created here.
            InitializeComponent();
            RequestParameters = false;
        }

        /// <summary>
        /// Creates the report with all of its services and subreports. Any null argument throws
        /// ArgumentNullException. The print and view-model handlers are attached here and detached
        /// in Dispose.
        /// </summary>
        public ImmittanceReportLetter(ISetupReportService reportSetupService,
                                PatientDemographicsSubReportLetter patientDemographicsSubReport,
                                PatientDemographicsCondensedSubReportLetter patientDemographicsCondensedSubReport,
                                PrintPreviewCommentReportLetter printPreviewCommentReport,
                                CommonPageFooterLetter commonPageFooterReport,
                                ImmittanceReportViewModel viewModel,
                                IDevExpressLayoutHelper devExpressLayoutHelper,
                                IConvertFlashToPcDataValueService flashDataValueConverterService,
                                IProvideStaticResourcesService staticResourceService,
                                XtraSideBySidePatientTestsReportCreationService xtraSideBySideReportCreationService)
            : this()
        {
            // The checks run in parameter order, so when several arguments are null the exception
            // names the first one.
            if (reportSetupService == null)
            {
                throw new ArgumentNullException("reportSetupService");
            }
            if (patientDemographicsSubReport == null)
            {
                throw new ArgumentNullException("patientDemographicsSubReport");
            }
            if (patientDemographicsCondensedSubReport == null)
            {
                throw new ArgumentNullException("patientDemographicsCondensedSubReport");
            }
            if (printPreviewCommentReport == null)
            {
                throw new ArgumentNullException("printPreviewCommentReport");
            }
            if (commonPageFooterReport == null)
            {
                throw new ArgumentNullException("commonPageFooterReport");
            }
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel");
            }
            if (devExpressLayoutHelper == null)
            {
                throw new ArgumentNullException("devExpressLayoutHelper");
            }
            if (flashDataValueConverterService == null)
            {
                throw new ArgumentNullException("flashDataValueConverterService");
            }
            if (staticResourceService == null)
            {
                throw new ArgumentNullException("staticResourceService");
            }
            if (xtraSideBySideReportCreationService == null)
            {
                throw new ArgumentNullException("xtraSideBySideReportCreationService");
            }

            _reportSetupService = reportSetupService;
            _patientDemographicsSubReport = patientDemographicsSubReport;
            _patientDemographicsCondensedSubReport = patientDemographicsCondensedSubReport;
            _printPreviewCommentReport = printPreviewCommentReport;
            _commonPageFooterReport = commonPageFooterReport;
            _viewModel = viewModel;
            _devExpressLayoutHelper = devExpressLayoutHelper;
            _flashDataValueConverterService = flashDataValueConverterService;
            _staticResourceService = staticResourceService;
            _xtraSideBySideReportCreationService = xtraSideBySideReportCreationService;

            // Add event handlers
            BeforePrint += OnBeforePrint;
            // From here on the view model holds a reference to this report through the handler
            // until Dispose removes it.
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Repeated calls return at once. The flag is set only on the managed path, so a call with
        /// disposing false leaves later cleanup possible.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A disposed report skips the whole method, including base.Dispose, on any later call.
            if (_isDisposed)
            {
                return;
            }

            // Handlers and components are released only on the managed path. A call with disposing
            // false goes straight to base.Dispose.
            if (disposing)
            {
                // Remove event handlers
                BeforePrint -= OnBeforePrint;
                // This check guards against a partly built object, for example one made through
                // the private constructor, where _viewModel was never assigned.
                if (_viewModel != null)
                {
                    _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                }

                // Dispose of contained instances
                components?.Dispose();

                // Mark flag as disposed
                _isDisposed = true;
            }

            // Reached on every call that did not return early, whether disposing is true or false.
            base.Dispose(disposing);
        }

        #endregion

        #region Additional Functionality

        #region Event Handling

        /// <summary>
        /// The steps run in this order: watermark first, then the subreports are appended, then the
        /// view model is initialized. The report data arrives through OnViewModelPropertyChanged,
        /// so it is filled in after the subreports are already in place.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            // Apply the watermark before printing it
            _reportSetupService.ApplyWatermark(this);

            // Append subreports before either changing their data sets or getting the result page count!
            this.AppendSubReport(_patientDemographicsSubReport, ReportParameterSet, ReportContentPosition.PageHeader);
            this.AppendSubReport(_printPreviewCommentReport, ReportParameterSet, ReportContentPosition.PageHeader);
            // Unlike the two page-header subreports, the condensed demographics subreport is
            // placed in the Detail band together with the report's own content.
            this.AppendSubReport(_patientDemographicsCondensedSubReport, ReportParameterSet, ReportContentPosition.Detail);
            this.AppendSubReport(_commonPageFooterReport, ReportParameterSet, ReportContentPosition.PageFooter);

            // Initialize the report with data
            _viewModel.Initialize(ReportParameterSet);
        }

        /// <summary>
        /// Runs on whatever thread raises PropertyChanged. It may run more than once for one
        /// report, and each run goes through UpdateReportData again.
        /// </summary>
        private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only a change of the report data triggers a redraw. A null argument or any other
            // property name is ignored.
            if (nameof(_viewModel.ImmittanceReportUiData).Equals(e?.PropertyName))
            {
                // The data is read from the view model property, not from sender, so it is the
                // value current at the time of the call.
                UpdateReportData(_viewModel.ImmittanceReportUiData);
            }
        }

        #endregion

        /// <summary>
        /// Fills every chart and table from one data snapshot. If the data or one ear's part is
        /// null, that ear's tympanometry cells keep their designed text. The reflex table is still
        /// built, with null inputs, and the emission parts are hidden. This method adds controls
        /// and changes the band height, so each call changes the layout again.
        /// </summary>
        private void UpdateReportData(ImmittanceReportUiData? viewModelImmittanceReportUiData)
        {
            // TYMP CHART RIGHT EAR
            TympTestInformation? tympTestInformationRightEar = viewModelImmittanceReportUiData?.RightEarTympTestInformation;
            // The chart and the four value cells are set only when this ear has a tympanometry
            // test.
            if (tympTestInformationRightEar != null)
            {
                // The chart is drawn in place into the report's own control before the value cells
                // are set, and the cells take their text from the same test object.
                TympViewerHelper.DrawTympChart(this._tympChartRightEar, tympTestInformationRightEar);

                this.xrCellRightEcv.Text = TympViewerHelper.GetEcvText(tympTestInformationRightEar);
                this.xrCellRightPeak.Text = TympViewerHelper.GetPeakText(tympTestInformationRightEar);
                this.xrCellRightProbeTone.Text = TympViewerHelper.GetProbetoneText(tympTestInformationRightEar);
                this.xrCellRightTw.Text = TympViewerHelper.GetTympTw(tympTestInformationRightEar);
            }

            // TYMP LEFT EAR
            TympTestInformation? tympTestInformationLeftEar = viewModelImmittanceReportUiData?.LeftEarTympTestInformation;
            if (tympTestInformationLeftEar != null)
            {
                // Each ear is handled on its own, so one ear can show its values while the other
                // keeps its designed text.
                TympViewerHelper.DrawTympChart(this._tympChartLeftEar, tympTestInformationLeftEar);

                this.xrCellLeftEcv.Text = TympViewerHelper.GetEcvText(tympTestInformationLeftEar);
                this.xrCellLeftPeak.Text = TympViewerHelper.GetPeakText(tympTestInformationLeftEar);
                this.xrCellLeftProbeTone.Text = TympViewerHelper.GetProbetoneText(tympTestInformationLeftEar);
                this.xrCellLeftTw.Text = TympViewerHelper.GetTympTw(tympTestInformationLeftEar);
            }

            // REFLEX TABLE
            ReflexTestInformation? reflexTestInformationRightEar = viewModelImmittanceReportUiData?.RightEarReflexTestInformation;
            // Both reflex values are read before the call, because the helper builds one table
            // that covers both ears.
            ReflexTestInformation? reflexTestInformationLeftEar = viewModelImmittanceReportUiData?.LeftEarReflexTestInformation;
            // The table is rebuilt for both ears in one call. Either ear, or both, may be null.
            ReflexViewerHelper.CreateThresholdTable(_xrTableReflexData, reflexTestInformationRightEar, reflexTestInformationLeftEar, _flashDataValueConverterService);

            // OAE
            DpoaeThresholdTestInformation? rightEarOaeInformation = viewModelImmittanceReportUiData?.RightEarDpoaeDiagnosticTestDetail;
            DpoaeThresholdTestInformation? leftEarOaeInformation = viewModelImmittanceReportUiData?.LeftEarDpoaeDiagnosticTestDetail;

            // Both ears share one frequency count and one level count, the larger of the two, so
            // the two result tables are built with the same size. For example, right 10
            // frequencies and 3 levels with left 12 frequencies and 2 levels gives 12 and 3 for
            // both tables.
            int numberOfTestedFrequencies = 0;

            // Stays 0 when neither ear has emission data. It is then unused, because the emission
            // controls are hidden or removed.
            int numberOfRecordedLevels = 0;
            // These stay null for an ear without emission data. The later branches check the ear's
            // test object, not these locals, before using them.
            Dictionary<int, List<DpSingleTestResult>>? rightEarSingleLevelResults = null;
            Dictionary<int, List<DpSingleTestResult>>? leftEarSingleLevelResults = null;
            int[]? rightEarTestedFrequencies = null;
            int[]? leftEarTestedFrequencies = null;

            if (rightEarOaeInformation is not null)
            {
                // The right ear is read first, so its counts are assigned directly. The left ear
                // only raises them through Math.Max.
                rightEarSingleLevelResults = rightEarOaeInformation.GetSingleLevelResults();
                // The level count is the number of entries in the dictionary, which is one per key
                // of the single-level results.
                numberOfRecordedLevels = rightEarSingleLevelResults.Count;
                // The tested frequencies are kept as well, because both the 13-frequency limit
                // check and the table builder need them.
                rightEarTestedFrequencies = rightEarOaeInformation.GetTestedFrequencies();
                numberOfTestedFrequencies = rightEarTestedFrequencies.Length;
            }

            if (leftEarOaeInformation is not null)
            {
                leftEarSingleLevelResults = leftEarOaeInformation.GetSingleLevelResults();
                leftEarTestedFrequencies = leftEarOaeInformation.GetTestedFrequencies();
                // Example: with right at 10 and left at 12 frequencies, the shared count goes from
                // 10 to 12.
                numberOfTestedFrequencies = Math.Max(numberOfTestedFrequencies, leftEarTestedFrequencies.Length);
                // If only one ear has an emission test, its own counts become the shared counts.
                // If neither has one, both stay 0.
                numberOfRecordedLevels = Math.Max(numberOfRecordedLevels, leftEarSingleLevelResults.Count);
            }

            // OAE RIGHT EAR
            _staticResourceService.TryGet(TestObject.RightEar, out string? righEarTestTitle);
            // The lookup result is not checked. A failed lookup leaves the title null, and both
            // branches still use it.
            if (rightEarOaeInformation is not null)
            {
                // The viewer is created only to draw into the report's own chart. It is docked but
                // never added to any form.
                DpGramViewer rightDpGramViewer = new DpGramViewer(null, new DpGramViewerViewModel(), _devExpressLayoutHelper)
                {
                    Dock = DockStyle.Fill
                };
                // UpdateDpGram draws this ear's DP-gram into _rightOaeChart and returns the
                // formatted stimulus text. A null result means no result table is built and only
                // the chart remains.
                var formattedRightEarStimulus = rightDpGramViewer.UpdateDpGram(rightEarOaeInformation, this._rightOaeChart, false);
                // The g format gives the short date and short time of the current culture. A null
                // title becomes empty text, so the cell then starts with a space.
                xrCellOaeRightEarTestTimeStamp.Text = $"{righEarTestTitle} {rightEarOaeInformation.TestTimeStamp:g}";

                // XR TABLE RIGHT EAR
                if (formattedRightEarStimulus is not null && rightEarTestedFrequencies!.Length <= MaxFrequenciesForDpResultTable)
                {
                    // When the result table is shown, the chart legend is turned off.
                    MsChartHelper.DisableAllLegends(this._rightOaeChart);
                    // Reached only when stimulus text exists and this ear tested at most 13
                    // frequencies. With 13 frequencies the table is built, and with 14 the else
                    // branch hides it.
                    DpoaeDiagnosticUiHelper.PopulateResultGridTable(this._xrTableRightOaeData,
                                                                   rightEarOaeInformation.Ear,
                                                                   rightEarSingleLevelResults,
                                                                   rightEarTestedFrequencies,
                                                                   this._rightOaeChart,
                                                                   formattedRightEarStimulus,
                                                                   numberOfRecordedLevels,
                                                                   numberOfTestedFrequencies);
                }
                else
                {
                    // Only the table is hidden here. The chart stays visible, and its legend is
                    // not turned off on this path.
                    this._xrTableRightOaeData.Visible = false;
                }
            }
            else
            {
                // With no emission test for this ear, the header cell shows just the ear title
                // from the resources, and the chart, its legend and its table are hidden. The
                // title can be null if the resource lookup fails.
                xrCellOaeRightEarTestTimeStamp.Text = righEarTestTitle;
                // The chart is hidden but its container stays in Detail unless the other ear has
                // no emission data either.
                this._rightOaeChart.Visible = false;
                MsChartHelper.DisableAllLegends(this._rightOaeChart);
                this._xrTableRightOaeData.Visible = false;
            }

            // OAE LEFT EAR
            _staticResourceService.TryGet(TestObject.LeftEar, out string? leftEarTestTitle);
            // The left ear follows the same steps as the right ear, with its own chart, table and
            // header cell.
            if (leftEarOaeInformation is not null)
            {
                // A new viewer and view model are created on each update. The viewer is used only
                // to draw into _leftOaeChart.
                DpGramViewer leftDpGramViewer = new DpGramViewer(null, new DpGramViewerViewModel(), _devExpressLayoutHelper)
                {
                    Dock = DockStyle.Fill
                };

                var formattedLeftEarStimulus = leftDpGramViewer.UpdateDpGram(leftEarOaeInformation, this._leftOaeChart, false);
                // In the left header the time stamp comes before the title, and a null title is
                // replaced by empty text.
                xrCellOaeLeftEarTestTimeStamp.Text = $"{leftEarOaeInformation.TestTimeStamp:g} {leftEarTestTitle ?? string.Empty}";

                // XR TABLE LEFT EAR
                if (formattedLeftEarStimulus is not null && leftEarTestedFrequencies!.Length <= MaxFrequenciesForDpResultTable)
                {
                    MsChartHelper.DisableAllLegends(this._leftOaeChart);
                    // The shared counts are passed here too, so the left table has the same size
                    // as the right one.
                    DpoaeDiagnosticUiHelper.PopulateResultGridTable(this._xrTableLeftOaeData,
                                                                   leftEarOaeInformation.Ear,
                                                                   leftEarSingleLevelResults,
                                                                   leftEarTestedFrequencies,
                                                                   this._leftOaeChart,
                                                                   formattedLeftEarStimulus,
                                                                   numberOfRecordedLevels,
                                                                   numberOfTestedFrequencies);
                }
                else
                {
                    // As on the right, only the table is hidden and the chart with its legend
                    // stays.
                    this._xrTableLeftOaeData.Visible = false;
                }
            }
            else
            {
                // With no test, the cell holds only the looked-up title, which is null when the
                // lookup failed.
                xrCellOaeLeftEarTestTimeStamp.Text = leftEarTestTitle;
                this._leftOaeChart.Visible = false;
                MsChartHelper.DisableAllLegends(this._leftOaeChart);
                this._xrTableLeftOaeData.Visible = false;
            }

            // HANDLE UNAVAILABLE OAE TEST RESULTS
            if ((rightEarOaeInformation == null) && (leftEarOaeInformation == null))
            {
                // REMOVE OAE CONTROLS FROM DETAIL PRIOR TO CALCULATIONS
                Detail.RemoveControlFromBand(this.xrTableOaeReportHeader);
                Detail.RemoveControlFromBand(this.xrTableOaeReportHeader);
                // Along with the header, both result tables and both chart containers leave the
                // band, so the emission section takes no space on the page.
                Detail.RemoveControlFromBand(this._xrTableRightOaeData);
                Detail.RemoveControlFromBand(this._xrTableLeftOaeData);
                Detail.RemoveControlFromBand(this.winControlContainer3);
                Detail.RemoveControlFromBand(this.winControlContainer4);
                Detail.HeightF -= 250f; // hack to remove unecessary space from table
            }
            else
            {
                // The page break is placed at the current bottom of the Detail band, so anything
                // appended after it starts on a new page.
                this.Detail.AddControlToBand(new XRPageBreak() {Location = new Point(0, this.Detail.Height)});
            }

            // OTHER TESTS
            if (viewModelImmittanceReportUiData?.OtherTests?.Any() == true)
            {
                // Reached only when OtherTests is not null and has at least one item. A null
                // snapshot, a null list or an empty list appends nothing.
                this._xtraSideBySideReportCreationService.Append(this, viewModelImmittanceReportUiData.OtherTests, ReportPaperFormat.Letter);
            }
        }

        #endregion

        /// <summary>
        /// Returns the same cached sequence on every call to this instance.
        /// </summary>
        public IEnumerable<ReportInformation> Get()
        {
            return _lazyReportInformationList.Value;
        }

        /// <summary>
        /// The report list is built the first time Get is called and is then reused by this
        /// instance.
        /// </summary>
        private readonly System.Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList = new System.Lazy<IEnumerable<ReportInformation>>(CreateReportInformation);

        /// <summary>
        /// The GUID identifies this report type. Changing it breaks anything stored under the old
        /// identifier.
        /// </summary>
        private static IEnumerable<ReportInformation> CreateReportInformation()
        {
            // One entry: a fixed identifier, a display name given through a delegate, this report
            // type and the Letter paper format.
            return new[]
            {
                new ReportInformation(new Guid("694B7197-D2BD-4DD3-8EB9-9B45D66B2964"), () => "Immittance", typeof(ImmittanceReportLetter), ReportPaperFormat.Letter)
            };
        }

        #region Designer Initialization

        /// <summary>
        /// Builds the designer layout. The sizes and positions come from the resource file through
        /// ApplyResources, so a layout change belongs there. Each control's BeginInit is matched by
        /// an EndInit at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImmittanceReportLetter));
            ChartArea leftOaeChartArea = new ChartArea();
            Legend leftOaeLegend = new Legend();
            Series leftOaeSeries = new Series();
            ChartArea rightOaeChartArea = new ChartArea();
            Legend rightOaeLegend = new Legend();
            Series rightOaeSeries = new Series();
            this.Detail = new DetailBand();
            this._xrTableLeftOaeData = new XRTable();
            this.xrTableRow9 = new XRTableRow();
            this.xrTableCell3 = new XRTableCell();
            this._xrTableRightOaeData = new XRTable();
            this.xrTableRow8 = new XRTableRow();
            this.xrTableCell2 = new XRTableCell();
            this.winControlContainer4 = new WinControlContainer();
            this._leftOaeChart = new Chart();
            this.winControlContainer3 = new WinControlContainer();
            this._rightOaeChart = new Chart();
            this.xrTableOaeReportHeader = new XRTable();
            this.xrTableRow7 = new XRTableRow();
            this.xrCellOaeRightEarTestTimeStamp = new XRTableCell();
            this.xrCellOaeTestTitle = new XRTableCell();
            this.xrCellOaeLeftEarTestTimeStamp = new XRTableCell();
            this._xrTableReflexData = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.xrTable1 = new XRTable();
            this.xrTableRow4 = new XRTableRow();
            this.xrTableCell4 = new XRTableCell();
            this.xrCellLeftEcv = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrCellLeftPeak = new XRTableCell();
            this.xrTableRow5 = new XRTableRow();
            this.xrTableCell10 = new XRTableCell();
            this.xrCellLeftProbeTone = new XRTableCell();
            this.xrTableCell12 = new XRTableCell();
            this.xrCellLeftTw = new XRTableCell();
            this.xrTable2 = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrCellLeftEcvTitle = new XRTableCell();
            this.xrCellRightEcv = new XRTableCell();
            this.xrCellLeftPeakTitle = new XRTableCell();
            this.xrCellRightPeak = new XRTableCell();
            this.xrTableRow3 = new XRTableRow();
            this.xrCellLeftProbeToneTitle = new XRTableCell();
            this.xrCellRightProbeTone = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
            this.xrCellRightTw = new XRTableCell();
            this.winControlContainer2 = new WinControlContainer();
            this._tympChartLeftEar = new Chart();
            this.winControlContainer1 = new WinControlContainer();
            this._tympChartRightEar = new Chart();
            this.xrCellImmiittanceHeaderTable = new XRTable();
            this.xrTableRow6 = new XRTableRow();
            this.xrCellImmiittanceRightEarTestTimeStamp = new XRTableCell();
            this.xrCellImmiittanceReportTitle = new XRTableCell();
            this.xrCellImmiittanceLeftEarTestTimeStamp = new XRTableCell();
            this.topMarginBand1 = new TopMarginBand();
            this.bottomMarginBand1 = new BottomMarginBand();
            ((ISupportInitialize)this._xrTableLeftOaeData).BeginInit();
            ((ISupportInitialize)this._xrTableRightOaeData).BeginInit();
            ((ISupportInitialize)this._leftOaeChart).BeginInit();
            ((ISupportInitialize)this._rightOaeChart).BeginInit();
            ((ISupportInitialize)this.xrTableOaeReportHeader).BeginInit();
            ((ISupportInitialize)this._xrTableReflexData).BeginInit();
            ((ISupportInitialize)this.xrTable1).BeginInit();
            ((ISupportInitialize)this.xrTable2).BeginInit();
            ((ISupportInitialize)this._tympChartLeftEar).BeginInit();
            ((ISupportInitialize)this._tympChartRightEar).BeginInit();
            ((ISupportInitialize)this.xrCellImmiittanceHeaderTable).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            // Detail
            this.Detail.Controls.AddRange(new XRControl[]
            {
                this._xrTableLeftOaeData,
                this._xrTableRightOaeData,
                this.winControlContainer4,
                this.winControlContainer3,
                this.xrTableOaeReportHeader,
                this._xrTableReflexData,
                this.xrTable1,
                this.xrTable2,
                this.winControlContainer2,
                this.winControlContainer1,
                this.xrCellImmiittanceHeaderTable
            });
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";

            // _xrTableLeftOaeData
            resources.ApplyResources(this._xrTableLeftOaeData, "_xrTableLeftOaeData");
            this._xrTableLeftOaeData.Name = "_xrTableLeftOaeData";
            this._xrTableLeftOaeData.Rows.AddRange(new XRTableRow[] { this.xrTableRow9 });

            // xrTableRow9
            this.xrTableRow9.Cells.AddRange(new XRTableCell[] { this.xrTableCell3 });
            this.xrTableRow9.Name = "xrTableRow9";
            resources.ApplyResources(this.xrTableRow9, "xrTableRow9");

            // xrTableCell3
            this.xrTableCell3.Name = "xrTableCell3";
            resources.ApplyResources(this.xrTableCell3, "xrTableCell3");

            // _xrTableRightOaeData
            resources.ApplyResources(this._xrTableRightOaeData, "_xrTableRightOaeData");
            this._xrTableRightOaeData.Name = "_xrTableRightOaeData";
            this._xrTableRightOaeData.Rows.AddRange(new XRTableRow[] { this.xrTableRow8 });

            // xrTableRow8
            this.xrTableRow8.Cells.AddRange(new XRTableCell[] { this.xrTableCell2 });
            this.xrTableRow8.Name = "xrTableRow8";
            resources.ApplyResources(this.xrTableRow8, "xrTableRow8");

            // xrTableCell2
            this.xrTableCell2.Name = "xrTableCell2";
            resources.ApplyResources(this.xrTableCell2, "xrTableCell2");

            // winControlContainer4
            resources.ApplyResources(this.winControlContainer4, "winControlContainer4");
            this.winControlContainer4.Name = "winControlContainer4";
            this.winControlContainer4.WinControl = this._leftOaeChart;

            // _leftOaeChart
            leftOaeChartArea.Name = "ChartArea1";
            this._leftOaeChart.ChartAreas.Add(leftOaeChartArea);
            leftOaeLegend.Name = "Legend1";
            this._leftOaeChart.Legends.Add(leftOaeLegend);
            resources.ApplyResources(this._leftOaeChart, "_leftOaeChart");
            this._leftOaeChart.Name = "_leftOaeChart";
            leftOaeSeries.ChartArea = "ChartArea1";
            leftOaeSeries.Legend = "Legend1";
            leftOaeSeries.Name = "Series1";
            this._leftOaeChart.Series.Add(leftOaeSeries);

            // winControlContainer3
            resources.ApplyResources(this.winControlContainer3, "winControlContainer3");
            this.winControlContainer3.Name = "winControlContainer3";
            this.winControlContainer3.WinControl = this._rightOaeChart;

            // _rightOaeChart
            rightOaeChartArea.Name = "ChartArea1";
            this._rightOaeChart.ChartAreas.Add(rightOaeChartArea);
            rightOaeLegend.Name = "Legend1";
            this._rightOaeChart.Legends.Add(rightOaeLegend);
            resources.ApplyResources(this._rightOaeChart, "_rightOaeChart");
            this._rightOaeChart.Name = "_rightOaeChart";
            rightOaeSeries.ChartArea = "ChartArea1";
            rightOaeSeries.Legend = "Legend1";
            rightOaeSeries.Name = "Series1";
            this._rightOaeChart.Series.Add(rightOaeSeries);

            // xrTableOaeReportHeader
            resources.ApplyResources(this.xrTableOaeReportHeader, "xrTableOaeReportHeader");
            this.xrTableOaeReportHeader.Name = "xrTableOaeReportHeader";
            this.xrTableOaeReportHeader.Rows.AddRange(new XRTableRow[] { this.xrTableRow7 });
            this.xrTableOaeReportHeader.StylePriority.UseBackColor = false;

            // xrTableRow7
            this.xrTableRow7.Cells.AddRange(new XRTableCell[]
            {
                this.xrCellOaeRightEarTestTimeStamp,
                this.xrCellOaeTestTitle,
                this.xrCellOaeLeftEarTestTimeStamp
            });
            this.xrTableRow7.Name = "xrTableRow7";
            resources.ApplyResources(this.xrTableRow7, "xrTableRow7");

            // xrCellOaeRightEarTestTimeStamp
            this.xrCellOaeRightEarTestTimeStamp.Name = "xrCellOaeRightEarTestTimeStamp";
            this.xrCellOaeRightEarTestTimeStamp.Padding = new PaddingInfo(5, 0, 0, 0, 100f);
            this.xrCellOaeRightEarTestTimeStamp.StylePriority.UsePadding = false;
            this.xrCellOaeRightEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellOaeRightEarTestTimeStamp, "xrCellOaeRightEarTestTimeStamp");

            // xrCellOaeTestTitle
            resources.ApplyResources(this.xrCellOaeTestTitle, "xrCellOaeTestTitle");
            this.xrCellOaeTestTitle.Name = "xrCellOaeTestTitle";
            this.xrCellOaeTestTitle.StylePriority.UseFont = false;
            this.xrCellOaeTestTitle.StylePriority.UseTextAlignment = false;

            // xrCellOaeLeftEarTestTimeStamp
            this.xrCellOaeLeftEarTestTimeStamp.Name = "xrCellOaeLeftEarTestTimeStamp";
            this.xrCellOaeLeftEarTestTimeStamp.Padding = new PaddingInfo(0, 5, 0, 0, 100f);
            this.xrCellOaeLeftEarTestTimeStamp.StylePriority.UsePadding = false;
            this.xrCellOaeLeftEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellOaeLeftEarTestTimeStamp, "xrCellOaeLeftEarTestTimeStamp");

            // _xrTableReflexData
            resources.ApplyResources(this._xrTableReflexData, "_xrTableReflexData");
            this._xrTableReflexData.Name = "_xrTableReflexData";
            this._xrTableReflexData.Rows.AddRange(new XRTableRow[] { this.xrTableRow1 });
            this._xrTableReflexData.StylePriority.UseFont = false;

            // xrTableRow1
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] { this.xrTableCell1 });
            this.xrTableRow1.Name = "xrTableRow1";
            resources.ApplyResources(this.xrTableRow1, "xrTableRow1");

            // xrTableCell1
            this.xrTableCell1.Name = "xrTableCell1";
            resources.ApplyResources(this.xrTableCell1, "xrTableCell1");

            // xrTable1
            resources.ApplyResources(this.xrTable1, "xrTable1");
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            this.xrTable1.Rows.AddRange(new XRTableRow[] { this.xrTableRow4, this.xrTableRow5 });
            this.xrTable1.StylePriority.UsePadding = false;

            // xrTableRow4
            this.xrTableRow4.Cells.AddRange(new XRTableCell[]
            {
                this.xrTableCell4,
                this.xrCellLeftEcv,
                this.xrTableCell8,
                this.xrCellLeftPeak
            });
            resources.ApplyResources(this.xrTableRow4, "xrTableRow4");
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.StylePriority.UseFont = false;
            this.xrTableRow4.StylePriority.UseTextAlignment = false;

            // xrTableCell4
            this.xrTableCell4.Name = "xrTableCell4";
            resources.ApplyResources(this.xrTableCell4, "xrTableCell4");

            // xrCellLeftEcv
            resources.ApplyResources(this.xrCellLeftEcv, "xrCellLeftEcv");
            this.xrCellLeftEcv.BorderDashStyle = BorderDashStyle.Dot;
            this.xrCellLeftEcv.Borders = BorderSide.Bottom;
            this.xrCellLeftEcv.Name = "xrCellLeftEcv";
            this.xrCellLeftEcv.StylePriority.UseBorderColor = false;
            this.xrCellLeftEcv.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftEcv.StylePriority.UseBorders = false;
            this.xrCellLeftEcv.StylePriority.UseTextAlignment = false;

            // xrTableCell8
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrTableCell8, "xrTableCell8");

            // xrCellLeftPeak
            resources.ApplyResources(this.xrCellLeftPeak, "xrCellLeftPeak");
            this.xrCellLeftPeak.BorderDashStyle = BorderDashStyle.Dot;
            this.xrCellLeftPeak.Borders = BorderSide.Bottom;
            this.xrCellLeftPeak.Name = "xrCellLeftPeak";
            this.xrCellLeftPeak.StylePriority.UseBorderColor = false;
            this.xrCellLeftPeak.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftPeak.StylePriority.UseBorders = false;
            this.xrCellLeftPeak.StylePriority.UseTextAlignment = false;

            // xrTableRow5
            this.xrTableRow5.Cells.AddRange(new XRTableCell[]
            {
                this.xrTableCell10,
                this.xrCellLeftProbeTone,
                this.xrTableCell12,
                this.xrCellLeftTw
            });
            resources.ApplyResources(this.xrTableRow5, "xrTableRow5");
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.StylePriority.UseFont = false;
            this.xrTableRow5.StylePriority.UseTextAlignment = false;

            // xrTableCell10
            this.xrTableCell10.Name = "xrTableCell10";
            resources.ApplyResources(this.xrTableCell10, "xrTableCell10");

            // xrCellLeftProbeTone
            resources.ApplyResources(this.xrCellLeftProbeTone, "xrCellLeftProbeTone");
            this.xrCellLeftProbeTone.BorderDashStyle = BorderDashStyle.Dot;
            this.xrCellLeftProbeTone.Borders = BorderSide.Bottom;
            this.xrCellLeftProbeTone.Name = "xrCellLeftProbeTone";
            this.xrCellLeftProbeTone.StylePriority.UseBorderColor = false;
            this.xrCellLeftProbeTone.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftProbeTone.StylePriority.UseBorders = false;
            this.xrCellLeftProbeTone.StylePriority.UseTextAlignment = false;

            // xrTableCell12
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrTableCell12, "xrTableCell12");

            // xrCellLeftTw
            resources.ApplyResources(this.xrCellLeftTw, "xrCellLeftTw");
            this.xrCellLeftTw.BorderDashStyle = BorderDashStyle.Dot;
            this.xrCellLeftTw.Borders = BorderSide.Bottom;
            this.xrCellLeftTw.Name = "xrCellLeftTw";
            this.xrCellLeftTw.StylePriority.UseBorderColor = false;
            this.xrCellLeftTw.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftTw.StylePriority.UseBorders = false;
            this.xrCellLeftTw.StylePriority.UseTextAlignment = false;

            // xrTable2
            resources.ApplyResources(this.xrTable2, "xrTable2");
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            this.xrTable2.Rows.AddRange(new XRTableRow[] { this.xrTableRow2, this.xrTableRow3 });
            this.xrTable2.StylePriority.UsePadding = false;

            // xrTableRow2
            this.xrTableRow2.Cells.AddRange(new XRTableCell[]
            {
                this.xrCellLeftEcvTitle,
                this.xrCellRightEcv,
                this.xrCellLeftPeakTitle,
                this.xrCellRightPeak
            });
            resources.ApplyResources(this.xrTableRow2, "xrTableRow2");
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.StylePriority.UseFont = false;
            this.xrTableRow2.StylePriority.UseTextAlignment = false;

            // xrCellLeftEcvTitle
            this.xrCellLeftEcvTitle.Name = "xrCellLeftEcvTitle";
            resources.ApplyResources(this.xrCellLeftEcvTitle, "xrCellLeftEcvTitle");

            // xrCellRightEcv
            resources.ApplyResources(this.xrCellRightEcv, "xrCellRightEcv");
            this.xrCellRightEcv.BorderDashStyle = BorderDashStyle.Dot;
            this.xrCellRightEcv.Borders = BorderSide.Bottom;
            this.xrCellRightEcv.Name = "xrCellRightEcv";
            this.xrCellRightEcv.StylePriority.UseBorderColor = false;
            this.xrCellRightEcv.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightEcv.StylePriority.UseBorders = false;
            this.xrCellRightEcv.StylePriority.UseTextAlignment = false;

            // xrCellLeftPeakTitle
            this.xrCellLeftPeakTitle.Name = "xrCellLeftPeakTitle";
            this.xrCellLeftPeakTitle.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellLeftPeakTitle, "xrCellLeftPeakTitle");

            // xrCellRightPeak
            resources.ApplyResources(this.xrCellRightPeak, "xrCellRightPeak");
            this.xrCellRightPeak.BorderDashStyle = BorderDashStyle.Dot;
            this.xrCellRightPeak.Borders = BorderSide.Bottom;
            this.xrCellRightPeak.Name = "xrCellRightPeak";
            this.xrCellRightPeak.StylePriority.UseBorderColor = false;
            this.xrCellRightPeak.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightPeak.StylePriority.UseBorders = false;
            this.xrCellRightPeak.StylePriority.UseTextAlignment = false;

            // xrTableRow3
            this.xrTableRow3.Cells.AddRange(new XRTableCell[]
            {
                this.xrCellLeftProbeToneTitle,
                this.xrCellRightProbeTone,
                this.xrTableCell6,
                this.xrCellRightTw
            });
            resources.ApplyResources(this.xrTableRow3, "xrTableRow3");
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.StylePriority.UseFont = false;
            this.xrTableRow3.StylePriority.UseTextAlignment = false;

            // xrCellLeftProbeToneTitle
            this.xrCellLeftProbeToneTitle.Name = "xrCellLeftProbeToneTitle";
            resources.ApplyResources(this.xrCellLeftProbeToneTitle, "xrCellLeftProbeToneTitle");

            // xrCellRightProbeTone
            resources.ApplyResources(this.xrCellRightProbeTone, "xrCellRightProbeTone");
            this.xrCellRightProbeTone.BorderDashStyle = BorderDashStyle.Dot;
            this.xrCellRightProbeTone.Borders = BorderSide.Bottom;
            this.xrCellRightProbeTone.Name = "xrCellRightProbeTone";
            this.xrCellRightProbeTone.StylePriority.UseBorderColor = false;
            this.xrCellRightProbeTone.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightProbeTone.StylePriority.UseBorders = false;
            this.xrCellRightProbeTone.StylePriority.UseTextAlignment = false;

            // xrTableCell6
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrTableCell6, "xrTableCell6");

            // xrCellRightTw
            resources.ApplyResources(this.xrCellRightTw, "xrCellRightTw");
            this.xrCellRightTw.BorderDashStyle = BorderDashStyle.Dot;
            this.xrCellRightTw.Borders = BorderSide.Bottom;
            this.xrCellRightTw.Name = "xrCellRightTw";
            this.xrCellRightTw.StylePriority.UseBorderColor = false;
            this.xrCellRightTw.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightTw.StylePriority.UseBorders = false;
            this.xrCellRightTw.StylePriority.UseTextAlignment = false;

            // winControlContainer2
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this._tympChartLeftEar;

            // _tympChartLeftEar
            resources.ApplyResources(this._tympChartLeftEar, "_tympChartLeftEar");
            this._tympChartLeftEar.Name = "_tympChartLeftEar";

            // winControlContainer1
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this._tympChartRightEar;

            // _tympChartRightEar
            resources.ApplyResources(this._tympChartRightEar, "_tympChartRightEar");
            this._tympChartRightEar.Name = "_tympChartRightEar";

            // xrCellImmiittanceHeaderTable
            resources.ApplyResources(this.xrCellImmiittanceHeaderTable, "xrCellImmiittanceHeaderTable");
            this.xrCellImmiittanceHeaderTable.Name = "xrCellImmiittanceHeaderTable";
            this.xrCellImmiittanceHeaderTable.Rows.AddRange(new XRTableRow[] { this.xrTableRow6 });
            this.xrCellImmiittanceHeaderTable.StylePriority.UseBackColor = false;

            // xrTableRow6
            this.xrTableRow6.Cells.AddRange(new XRTableCell[]
            {
                this.xrCellImmiittanceRightEarTestTimeStamp,
                this.xrCellImmiittanceReportTitle,
                this.xrCellImmiittanceLeftEarTestTimeStamp
            });
            this.xrTableRow6.Name = "xrTableRow6";
            resources.ApplyResources(this.xrTableRow6, "xrTableRow6");

            // xrCellImmiittanceRightEarTestTimeStamp
            this.xrCellImmiittanceRightEarTestTimeStamp.Name = "xrCellImmiittanceRightEarTestTimeStamp";
            this.xrCellImmiittanceRightEarTestTimeStamp.Padding = new PaddingInfo(5, 0, 0, 0, 100f);
            this.xrCellImmiittanceRightEarTestTimeStamp.StylePriority.UsePadding = false;
            this.xrCellImmiittanceRightEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellImmiittanceRightEarTestTimeStamp, "xrCellImmiittanceRightEarTestTimeStamp");

            // xrCellImmiittanceReportTitle
            resources.ApplyResources(this.xrCellImmiittanceReportTitle, "xrCellImmiittanceReportTitle");
            this.xrCellImmiittanceReportTitle.Name = "xrCellImmiittanceReportTitle";
            this.xrCellImmiittanceReportTitle.StylePriority.UseFont = false;
            this.xrCellImmiittanceReportTitle.StylePriority.UseTextAlignment = false;

            // xrCellImmiittanceLeftEarTestTimeStamp
            resources.ApplyResources(this.xrCellImmiittanceLeftEarTestTimeStamp, "xrCellImmiittanceLeftEarTestTimeStamp");
            this.xrCellImmiittanceLeftEarTestTimeStamp.Name = "xrCellImmiittanceLeftEarTestTimeStamp";
            this.xrCellImmiittanceLeftEarTestTimeStamp.Padding = new PaddingInfo(0, 5, 0, 0, 100f);
            this.xrCellImmiittanceLeftEarTestTimeStamp.StylePriority.UseBackColor = false;
            this.xrCellImmiittanceLeftEarTestTimeStamp.StylePriority.UsePadding = false;
            this.xrCellImmiittanceLeftEarTestTimeStamp.StylePriority.UseTextAlignment = false;

            // topMarginBand1
            resources.ApplyResources(this.topMarginBand1, "topMarginBand1");
            this.topMarginBand1.Name = "topMarginBand1";

            // bottomMarginBand1
            resources.ApplyResources(this.bottomMarginBand1, "bottomMarginBand1");
            this.bottomMarginBand1.Name = "bottomMarginBand1";

            // ImmittanceReportLetter
            this.Bands.AddRange(new Band[] { this.Detail, this.topMarginBand1, this.bottomMarginBand1 });
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((ISupportInitialize)this._xrTableLeftOaeData).EndInit();
            ((ISupportInitialize)this._xrTableRightOaeData).EndInit();
            ((ISupportInitialize)this._leftOaeChart).EndInit();
            ((ISupportInitialize)this._rightOaeChart).EndInit();
            ((ISupportInitialize)this.xrTableOaeReportHeader).EndInit();
            ((ISupportInitialize)this._xrTableReflexData).EndInit();
            ((ISupportInitialize)this.xrTable1).EndInit();
            ((ISupportInitialize)this.xrTable2).EndInit();
            ((ISupportInitialize)this._tympChartLeftEar).EndInit();
            ((ISupportInitialize)this._tympChartRightEar).EndInit();
            ((ISupportInitialize)this.xrCellImmiittanceHeaderTable).EndInit();
            ((ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
