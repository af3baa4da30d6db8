/*
 * Builds an A4 DevExpress report with tympanometry, acoustic reflex and DPOAE results for both
 * ears, followed by any other tests laid out side by side. The public constructor stores its
 * services and sub-reports, then subscribes to BeforePrint and to the view model's
 * PropertyChanged. When printing starts, OnBeforePrint applies the watermark, appends the
 * demographic, comment and footer sub-reports, and then initializes the view model from
 * ReportParameterSet. The view model's change to ImmittanceReportUiData runs through
 * OnViewModelPropertyChanged into UpdateReportData. That method fills the designer-built charts
 * and tables and then either shrinks the detail band or adds a page break to it. Get exposes the
 * report's registration entries through a lazily built list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.Reports.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Contracts.Viewers;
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
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.Reports.MainReports.PatientImmittanceReport
{
    /// <summary>
    /// Implements IProvideReportService through Get and IAcceptReportParameterSet through
    /// ReportParameterSet. The parameter set should be assigned before printing, because
    /// OnBeforePrint hands it to every sub-report and to the view model.
    /// </summary>
    public sealed class ImmittanceReportA4 : XtraReport, IProvideReportService, IAcceptReportParameterSet
    {
        /// <summary>
        /// Used only in OnBeforePrint, to apply the watermark before any sub-report is appended.
        /// </summary>
        private readonly ISetupReportService _reportSetupService;
        /// <summary>
        /// Not used by this class directly; it is handed to the reflex table helper together with
        /// both ears' reflex data.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _flashDataValueConverterService;
        /// <summary>
        /// Supplies the per-ear labels written into the two DPOAE timestamp cells, looked up by
        /// TestObject.RightEar and TestObject.LeftEar.
        /// </summary>
        private readonly IProvideStaticResourcesService _staticResourceService;
        /// <summary>
        /// Appends the other tests to this report after the DPOAE section, and only when the view
        /// model supplies at least one.
        /// </summary>
        private readonly XtraSideBySidePatientTestsReportCreationService _xtraSideBySideReportCreationService;
        /// <summary>
        /// The four sub-report fields are appended on every OnBeforePrint. Demographics and print
        /// preview comment go to the page header, condensed demographics to the detail band, and
        /// the footer to the page footer.
        /// </summary>
        private readonly PatientDemographicsSubReportA4 _patientDemographicsSubReport;
        private readonly PatientDemographicsCondensedSubReportA4 _patientDemographicsCondensedSubReport;
        private readonly PrintPreviewCommentReportA4 _printPreviewCommentReport;
        private readonly CommonPageFooterA4 _commonPageFooterReport;
        /// <summary>
        /// Passed into each DpGramViewer that UpdateReportData creates while drawing a DPOAE chart.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        /// <summary>
        /// Source of ImmittanceReportUiData. The report subscribes to its PropertyChanged in the
        /// public constructor and unsubscribes in Dispose, so the view model stops holding a
        /// reference to the report.
        /// </summary>
        private readonly ImmittanceReportViewModel _viewModel;
        /// <summary>
        /// The Lazy is per instance and uses its default thread-safe mode, so
        /// CreateReportInformation runs at most once for each report object, on the first call to
        /// Get.
        /// </summary>
        private readonly Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList = new Lazy<IEnumerable<ReportInformation>>(CreateReportInformation);
        /// <summary>
        /// Upper limit on the number of tested frequencies for which a DPOAE result table is still
        /// printed under the chart.
        /// </summary>
        private const int MaxFrequenciesForDpResultTable = 13;
        /// <summary>
        /// Set only on a managed dispose. A call with disposing false leaves it unset and goes
        /// straight to base.Dispose(false).
        /// </summary>
        private bool _isDisposed;


        /// <summary>
        /// Runs its body once. Managed cleanup unsubscribes the BeforePrint and view model handlers
        /// so the view model no longer holds this report, then disposes the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The early return also skips base.Dispose, so the base cleanup runs once for repeated
            // managed calls.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                BeforePrint -= OnBeforePrint;

                if (_viewModel != null)
                {
                    _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                }

                // The null-conditional call makes this step a no-op when the designer container
                // was never created.
                components?.Dispose();

                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Mandatory for deserialization.
        /// </summary>
        private ImmittanceReportA4()
        {
            // Both constructors share this layout, because the dependency constructor chains here
            // through this().
            InitializeComponent();

            RequestParameters = false; // no report parameters shown in preview
        }

        /// <summary>
        /// Every dependency is required and is checked for null before any field is set. The
        /// handlers are hooked last, after all fields are assigned.
        /// </summary>
        public ImmittanceReportA4(
            ISetupReportService reportSetupService,
            PatientDemographicsSubReportA4 patientDemographicsSubReport,
            PatientDemographicsCondensedSubReportA4 patientDemographicsCondensedSubReport,
            PrintPreviewCommentReportA4 printPreviewCommentReport,
            CommonPageFooterA4 commonPageFooterReport,
            ImmittanceReportViewModel viewModel,
            IDevExpressLayoutHelper devExpressLayoutHelper,
            IConvertFlashToPcDataValueService flashDataValueConverterService,
            IProvideStaticResourcesService staticResourceService,
            XtraSideBySidePatientTestsReportCreationService xtraSideBySideReportCreationService)
            : this()
        {
            // The checks run in parameter order, so when several arguments are null, the exception
            // names the first of them in the list.
            if (reportSetupService == null)
            {
                throw new ArgumentNullException(nameof(reportSetupService));
            }

            if (patientDemographicsSubReport == null)
            {
                throw new ArgumentNullException(nameof(patientDemographicsSubReport));
            }

            if (patientDemographicsCondensedSubReport == null)
            {
                throw new ArgumentNullException(nameof(patientDemographicsCondensedSubReport));
            }

            if (printPreviewCommentReport == null)
            {
                throw new ArgumentNullException(nameof(printPreviewCommentReport));
            }

            if (commonPageFooterReport == null)
            {
                throw new ArgumentNullException(nameof(commonPageFooterReport));
            }

            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            if (devExpressLayoutHelper == null)
            {
                throw new ArgumentNullException(nameof(devExpressLayoutHelper));
            }

            if (flashDataValueConverterService == null)
            {
                throw new ArgumentNullException(nameof(flashDataValueConverterService));
            }

            if (staticResourceService == null)
            {
                throw new ArgumentNullException(nameof(staticResourceService));
            }

            if (xtraSideBySideReportCreationService == null)
            {
                throw new ArgumentNullException(nameof(xtraSideBySideReportCreationService));
            }

            // No field is written unless every check above has passed, so a thrown exception
            // leaves no partly wired handlers.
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
            // Subscribing here rather than in the private constructor means an instance built only
            // for deserialization has no handlers, so neither event method ever runs for it.
            BeforePrint += OnBeforePrint;
                    // Hooked after _viewModel is assigned, because the handler reads
                    // _viewModel.ImmittanceReportUiData as soon as it fires.
                    _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        /// <summary>
        /// Read only in OnBeforePrint, where the same instance is passed unchanged to all four
        /// sub-reports and to the view model.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        /// Runs before the report renders. The watermark and the sub-reports are placed first.
        /// Initialize on the view model comes last, because it leads to ImmittanceReportUiData
        /// being set, and that triggers UpdateReportData through OnViewModelPropertyChanged.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            _reportSetupService.ApplyWatermark(this);

            // Each AppendSubReport call receives the same ReportParameterSet that Initialize gets
            // below, so the sub-reports and the main data come from one parameter set.
            this.AppendSubReport(_patientDemographicsSubReport, ReportParameterSet, ReportContentPosition.PageHeader);
            this.AppendSubReport(_printPreviewCommentReport, ReportParameterSet, ReportContentPosition.PageHeader);
            this.AppendSubReport(_patientDemographicsCondensedSubReport, ReportParameterSet, ReportContentPosition.Detail);
            this.AppendSubReport(_commonPageFooterReport, ReportParameterSet, ReportContentPosition.PageFooter);

            _viewModel.Initialize(ReportParameterSet);
        }

        /// <summary>
        /// Only a change of ImmittanceReportUiData redraws the report. All other property names are
        /// ignored, and a null event argument never matches.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof produces the plain property name, so renaming the property keeps this
            // comparison in step. string.Equals returns false for a null PropertyName.
            if (nameof(_viewModel.ImmittanceReportUiData).Equals(e?.PropertyName))
            {
                // The handler reads the property from the field at call time and ignores the
                // sender argument.
                UpdateReportData(_viewModel.ImmittanceReportUiData);
            }
        }

        /// <summary>
        /// Fills every report control from the view model data. Data may be null, and so may any
        /// ear. A missing tympanometry ear leaves that chart and its cells as designed. A missing
        /// DPOAE ear hides that ear's chart and table and shows only its label.
        /// </summary>
        private void UpdateReportData(ImmittanceReportUiData viewModelImmittanceReportUiData)
        {
            // Through the null-conditional, a null data object behaves like data with every ear
            // missing, so every block below takes its no-data branch.
            var rightEarTympTestInformation = viewModelImmittanceReportUiData?.RightEarTympTestInformation;
            if (rightEarTympTestInformation != null)
            {
                // The chart and the four value cells of xrTable2 are filled together. The title
                // cells in the same rows keep their designer text.
                TympViewerHelper.DrawTympChart(_tympChartRightEar, rightEarTympTestInformation);
                xrCellRightEcv.Text = TympViewerHelper.GetEcvText(rightEarTympTestInformation);
                xrCellRightPeak.Text = TympViewerHelper.GetPeakText(rightEarTympTestInformation);
                xrCellRightProbeTone.Text = TympViewerHelper.GetProbetoneText(rightEarTympTestInformation);
                xrCellRightTw.Text = TympViewerHelper.GetTympTw(rightEarTympTestInformation);
            }

            var leftEarTympTestInformation = viewModelImmittanceReportUiData?.LeftEarTympTestInformation;
            if (leftEarTympTestInformation != null)
            {
                // The left ear writes into xrTable1, which has the same two-row, four-cell layout
                // as the right-ear table.
                TympViewerHelper.DrawTympChart(_tympChartLeftEar, leftEarTympTestInformation);
                xrCellLeftEcv.Text = TympViewerHelper.GetEcvText(leftEarTympTestInformation);
                xrCellLeftPeak.Text = TympViewerHelper.GetPeakText(leftEarTympTestInformation);
                xrCellLeftProbeTone.Text = TympViewerHelper.GetProbetoneText(leftEarTympTestInformation);
                xrCellLeftTw.Text = TympViewerHelper.GetTympTw(leftEarTympTestInformation);
            }


            var rightEarReflexTestInformation = viewModelImmittanceReportUiData?.RightEarReflexTestInformation;
            var leftEarReflexTestInformation = viewModelImmittanceReportUiData?.LeftEarReflexTestInformation;
            // The reflex table is always built, even when one or both ears are null. The helper
            // receives both ears at once so it can lay them out in a single table.
            ReflexViewerHelper.CreateThresholdTable(_xrTableReflexData, rightEarReflexTestInformation, leftEarReflexTestInformation, _flashDataValueConverterService);

            var rightEarDpoaeDiagnosticTestDetail = viewModelImmittanceReportUiData?.RightEarDpoaeDiagnosticTestDetail;
            var leftEarDpoaeDiagnosticTestDetail = viewModelImmittanceReportUiData?.LeftEarDpoaeDiagnosticTestDetail;
            // maxFrequencies and maxSteps hold the larger count across both ears and are passed to
            // both result tables. For example, if the right ear tested 8 frequencies at 3 levels
            // and the left ear tested 11 frequencies at 2 levels, both tables receive 11 and 3.
            int maxFrequencies = 0;
            int maxSteps = 0;

            // Right-ear (nr) and left-ear (al) DPOAE results, keyed by level step. They stay null
            // when that ear has no DPOAE detail, and are only read inside the matching non-null
            // branch.
            Dictionary<int, List<DpSingleTestResult>>? nrDpResults = null;
            Dictionary<int, List<DpSingleTestResult>>? alDpResults = null;
            int[]? nrTestingFrequencies = null;
            int[]? alTestingFrequencies = null;

            if (rightEarDpoaeDiagnosticTestDetail != null)
            {
                nrDpResults = rightEarDpoaeDiagnosticTestDetail.GetSingleLevelResults();
                // The step count is the number of level keys in the dictionary. The right ear's
                // counts become the starting maxima, and the left ear then raises them with
                // Math.Max, so the result does not depend on which ear is processed first.
                maxSteps = nrDpResults.Count;
                nrTestingFrequencies = rightEarDpoaeDiagnosticTestDetail.GetTestedFrequencies();
                maxFrequencies = nrTestingFrequencies.Length;
            }
            if (leftEarDpoaeDiagnosticTestDetail != null)
            {
                alDpResults = leftEarDpoaeDiagnosticTestDetail.GetSingleLevelResults();
                alTestingFrequencies = leftEarDpoaeDiagnosticTestDetail.GetTestedFrequencies();
                // With only the left ear present, both maxima start from 0 and simply become the
                // left ear's counts.
                maxFrequencies = Math.Max(maxFrequencies, alTestingFrequencies.Length);
                maxSteps = Math.Max(maxSteps, alDpResults.Count);
            }

            // TryGet leaves testTimeStampRightLabel as whatever the service sets when the lookup
            // fails. With no right-ear DPOAE that value alone becomes the cell text.
            _staticResourceService.TryGet(TestObject.RightEar, out string testTimeStampRightLabel);
            if (rightEarDpoaeDiagnosticTestDetail != null)
            {
                // The "g" format is the general date with short time in the current culture, so
                // the label comes first and the date text follows it.
                xrCellOaeRightEarTestTimeStamp.Text = $"{testTimeStampRightLabel} {rightEarDpoaeDiagnosticTestDetail.TestTimeStamp:g}";

                var viewerViewModel = new DpGramViewerViewModel();
                // The viewer is built only to draw the DP-gram into _rightOaeChart and to return
                // the stimulus data. Its own view model is new and is not kept.
                var dpGramViewer = new DpGramViewer(null, viewerViewModel, _devExpressLayoutHelper)
                {
                    Dock = DockStyle.Fill
                };
                // UpdateDpGram draws into _rightOaeChart and returns the stimulus data that the
                // result table needs. A null return sends control to the hidden-table branch.
                var stimulusUiData = dpGramViewer.UpdateDpGram(rightEarDpoaeDiagnosticTestDetail, _rightOaeChart);
                // The result table is filled only when the DP-gram returned stimulus data and the
                // ear has at most MaxFrequenciesForDpResultTable frequencies. With 14 or more, the
                // table is hidden and only the chart is shown.
                if (stimulusUiData != null && nrTestingFrequencies.Length <= MaxFrequenciesForDpResultTable)
                {
                    // Legends are switched off only on the table path, where the result table is
                    // drawn beside the chart.
                    MsChartHelper.DisableAllLegends(_rightOaeChart);
                    // The shared maxSteps and maxFrequencies give both ear tables the same grid
                    // size, even when this ear tested fewer frequencies or levels than the other.
                    DpoaeDiagnosticUiHelper.PopulateResultGridTable(_xrTableRightOaeData, rightEarDpoaeDiagnosticTestDetail.Ear, nrDpResults, nrTestingFrequencies, _rightOaeChart, stimulusUiData, maxSteps, maxFrequencies);
                }
                else
                {
                    // Only the table is hidden here. The chart stays visible and keeps its
                    // legends, because DisableAllLegends is not called on this path.
                    _xrTableRightOaeData.Visible = false;
                }
            }
            else
            {
                // With no right-ear DPOAE data, the cell shows only the bare label, and the chart
                // is hidden with its legends disabled.
                xrCellOaeRightEarTestTimeStamp.Text = testTimeStampRightLabel;
                _rightOaeChart.Visible = false;
                MsChartHelper.DisableAllLegends(_rightOaeChart);
                _xrTableRightOaeData.Visible = false;
            }

            
            // The left label is looked up the same way, and its missing-data branch mirrors the
            // right ear's.
            _staticResourceService.TryGet(TestObject.LeftEar, out string testTimeStampLeftLabel);
            if (leftEarDpoaeDiagnosticTestDetail != null)
            {
                // In the left cell the label comes after the timestamp, whereas the right cell
                // puts it before. A missing label is written as an empty string here.
                xrCellOaeLeftEarTestTimeStamp.Text = $"{leftEarDpoaeDiagnosticTestDetail.TestTimeStamp:g} {testTimeStampLeftLabel ?? string.Empty}";
                var viewerViewModel = new DpGramViewerViewModel();
                var dpGramViewer = new DpGramViewer(null, viewerViewModel, _devExpressLayoutHelper)
                {
                    Dock = DockStyle.Fill
                };
                var stimulusUiData = dpGramViewer.UpdateDpGram(leftEarDpoaeDiagnosticTestDetail, _leftOaeChart);
                // The same limit of 13 frequencies applies to the left ear, checked against its
                // own frequency count.
                if (stimulusUiData != null && alTestingFrequencies.Length <= MaxFrequenciesForDpResultTable)
                {
                    MsChartHelper.DisableAllLegends(_leftOaeChart);
                    DpoaeDiagnosticUiHelper.PopulateResultGridTable(_xrTableLeftOaeData, leftEarDpoaeDiagnosticTestDetail.Ear, alDpResults, alTestingFrequencies, _leftOaeChart, stimulusUiData, maxSteps, maxFrequencies);
                }
                else
                {
                    _xrTableLeftOaeData.Visible = false;
                }
            }
            else
            {
                // With no left-ear DPOAE data, the label alone is written without the null
                // fallback used above.
                xrCellOaeLeftEarTestTimeStamp.Text = testTimeStampLeftLabel;
                _leftOaeChart.Visible = false;
                MsChartHelper.DisableAllLegends(_leftOaeChart);
                _xrTableLeftOaeData.Visible = false;
            }
            // With no DPOAE data for either ear, the emission header, both result tables and both
            // chart containers are taken out of the band and the detail band shrinks by 250 report
            // units, so the page carries no empty emission area. The header is removed twice; the
            // second call acts on a control that is already gone.
            if (rightEarDpoaeDiagnosticTestDetail == null && leftEarDpoaeDiagnosticTestDetail == null)
            {
                // Remove Oae out if no DPOAE was found.
                Detail.RemoveControlFromBand(xrTableOaeReportHeader);
                Detail.RemoveControlFromBand(xrTableOaeReportHeader);
                Detail.RemoveControlFromBand(_xrTableRightOaeData);
                Detail.RemoveControlFromBand(_xrTableLeftOaeData);
                // These two containers host the right and left OAE charts, so removing them takes
                // the charts off the page as well.
                Detail.RemoveControlFromBand(winControlContainer3);
                Detail.RemoveControlFromBand(winControlContainer4);

                Detail.HeightF -= 250;

            }
            else
            {
                // When at least one ear has DPOAE data, a page break is placed at the current
                // bottom of the detail band, so any side-by-side tests appended after it begin on
                // a new page.
                Detail.AddControlToBand(new XRPageBreak() { Location = new Point(0, Detail.Height)});
            }
        
            // Other tests are appended side by side only when the list contains at least one
            // entry. This runs after the DPOAE page break, so they follow it.
            var xrOtherTests = viewModelImmittanceReportUiData?.OtherTests;
            // Comparing with true makes a null list count as empty, so no side-by-side section is
            // appended.
            if (xrOtherTests?.Any() == true)
            {
                // The null-forgiving operator is sound here, because OtherTests was non-null,
                // which means the data object it came from was non-null too.
                _xtraSideBySideReportCreationService.Append(this, viewModelImmittanceReportUiData!.OtherTests, ReportPaperFormat.A4);
            }

        }

        /// <summary>
        /// The list is built once on first call and then reused.
        /// </summary>
        public IEnumerable<ReportInformation> Get()
        {
            // Repeated calls return the same two entries.
            return _lazyReportInformationList.Value;
        }
        /// <summary>
        /// Registers the same report id, name and type for both A4 and Default, so the report is
        /// offered in both paper formats; Letter has its own report class.
        /// </summary>
        private static IEnumerable<ReportInformation> CreateReportInformation()
        {
            // The two entries share one Guid, display name delegate and type, and differ only in
            // paper format. The name is supplied by a delegate that returns a fixed string.
            var reportInformation =
                new ReportInformation(new Guid("8F42A0EE-78B4-452A-8511-617E8F621265"), () => "Immittance",
                    typeof(ImmittanceReportA4), ReportPaperFormat.A4);

            var portraitReportInformation =
                new ReportInformation(new Guid("8F42A0EE-78B4-452A-8511-617E8F621265"), () => "Immittance",
                    typeof(ImmittanceReportA4), ReportPaperFormat.Default);

            // The array lists A4 first and Default second.
            return new[] { reportInformation, portraitReportInformation };
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds every result table and chart container. UpdateReportData either removes the DPOAE
        /// controls from this band and shrinks it, or appends a page break at its bottom.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        /// <summary>
        /// Hosts _tympChartRightEar. winControlContainer2 hosts _tympChartLeftEar in the same way.
        /// </summary>
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart _tympChartRightEar;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart _tympChartLeftEar;
        /// <summary>
        /// Designed with one row and one cell. ReflexViewerHelper.CreateThresholdTable receives it
        /// together with both ears' reflex data on every update.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable _xrTableReflexData;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        /// <summary>
        /// Right-ear tympanometry values. xrTableRow2 pairs ECV and peak, xrTableRow3 pairs probe
        /// tone and TW, and each value cell follows its title cell.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftEcvTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrCellRightEcv;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftPeakTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrCellRightPeak;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftProbeToneTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrCellRightProbeTone;
        /// <summary>
        /// Hosts _leftOaeChart, and winControlContainer3 hosts _rightOaeChart. Both containers are
        /// removed from Detail when neither ear has DPOAE data.
        /// </summary>
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer4;
        private System.Windows.Forms.DataVisualization.Charting.Chart _leftOaeChart;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer3;
        private System.Windows.Forms.DataVisualization.Charting.Chart _rightOaeChart;
        /// <summary>
        /// Three cells: right timestamp, test title, and left timestamp. The timestamp cells are
        /// written on every update, and the whole table is removed when no DPOAE data exists.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTableOaeReportHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrCellOaeRightEarTestTimeStamp;
        private DevExpress.XtraReports.UI.XRTableCell xrCellOaeTestTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrCellOaeLeftEarTestTimeStamp;
        /// <summary>
        /// Uses the same three-cell layout as the DPOAE header. UpdateReportData never writes to
        /// these cells.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrCellImmiittanceHeaderTable;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrCellImmiittanceRightEarTestTimeStamp;
        private DevExpress.XtraReports.UI.XRTableCell xrCellImmiittanceReportTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrCellImmiittanceLeftEarTestTimeStamp;
        /// <summary>
        /// Starts with one row and one cell. PopulateResultGridTable fills it when a table is
        /// shown; otherwise it is hidden or removed.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable _xrTableRightOaeData;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTable _xrTableLeftOaeData;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrCellRightTw;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        /// <summary>
        /// Left-ear tympanometry values, written to xrCellLeftEcv, xrCellLeftPeak,
        /// xrCellLeftProbeTone and xrCellLeftTw.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftEcv;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftPeak;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftProbeTone;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftTw;
        /// <summary>
        /// Both margin bands take their properties from the resources of this type.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;

        /// <summary>
        /// Creates every control, applies most properties from this type's resources, links tables
        /// to rows and cells, places each chart in a WinControlContainer, and adds the detail and
        /// margin bands. The BeginInit and EndInit pairs bracket the setup so the controls take
        /// their changes as a batch. Each OAE chart gets one chart area, one legend and one series,
        /// while the tympanometry charts get none here and are left for DrawTympChart to fill.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImmittanceReportA4));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this._xrTableLeftOaeData = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow9 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrTableRightOaeData = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow8 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.winControlContainer4 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._leftOaeChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer3 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._rightOaeChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.xrTableOaeReportHeader = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow7 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrCellOaeRightEarTestTimeStamp = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellOaeTestTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellOaeLeftEarTestTimeStamp = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrTableReflexData = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellLeftEcv = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellLeftPeak = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellLeftProbeTone = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellLeftTw = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrCellLeftEcvTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellRightEcv = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellLeftPeakTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellRightPeak = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrCellLeftProbeToneTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellRightProbeTone = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellRightTw = new DevExpress.XtraReports.UI.XRTableCell();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._tympChartLeftEar = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._tympChartRightEar = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.xrCellImmiittanceHeaderTable = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrCellImmiittanceRightEarTestTimeStamp = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellImmiittanceReportTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellImmiittanceLeftEarTestTimeStamp = new DevExpress.XtraReports.UI.XRTableCell();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableLeftOaeData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableRightOaeData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftOaeChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightOaeChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableOaeReportHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableReflexData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tympChartLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tympChartRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrCellImmiittanceHeaderTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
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
            this.xrCellImmiittanceHeaderTable});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            // 
            // _xrTableLeftOaeData
            // 
            resources.ApplyResources(this._xrTableLeftOaeData, "_xrTableLeftOaeData");
            this._xrTableLeftOaeData.Name = "_xrTableLeftOaeData";
            this._xrTableLeftOaeData.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow9});
            // 
            // xrTableRow9
            // 
            this.xrTableRow9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell3});
            this.xrTableRow9.Name = "xrTableRow9";
            resources.ApplyResources(this.xrTableRow9, "xrTableRow9");
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Name = "xrTableCell3";
            resources.ApplyResources(this.xrTableCell3, "xrTableCell3");
            // 
            // _xrTableRightOaeData
            // 
            resources.ApplyResources(this._xrTableRightOaeData, "_xrTableRightOaeData");
            this._xrTableRightOaeData.Name = "_xrTableRightOaeData";
            this._xrTableRightOaeData.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow8});
            // 
            // xrTableRow8
            // 
            this.xrTableRow8.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell2});
            this.xrTableRow8.Name = "xrTableRow8";
            resources.ApplyResources(this.xrTableRow8, "xrTableRow8");
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            resources.ApplyResources(this.xrTableCell2, "xrTableCell2");
            // 
            // winControlContainer4
            // 
            resources.ApplyResources(this.winControlContainer4, "winControlContainer4");
            this.winControlContainer4.Name = "winControlContainer4";
            this.winControlContainer4.WinControl = this._leftOaeChart;
            // 
            // _leftOaeChart
            // 
            chartArea1.Name = "ChartArea1";
            this._leftOaeChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this._leftOaeChart.Legends.Add(legend1);
            resources.ApplyResources(this._leftOaeChart, "_leftOaeChart");
            this._leftOaeChart.Name = "_leftOaeChart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this._leftOaeChart.Series.Add(series1);
            // 
            // winControlContainer3
            // 
            resources.ApplyResources(this.winControlContainer3, "winControlContainer3");
            this.winControlContainer3.Name = "winControlContainer3";
            this.winControlContainer3.WinControl = this._rightOaeChart;
            // 
            // _rightOaeChart
            // 
            chartArea2.Name = "ChartArea1";
            this._rightOaeChart.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            this._rightOaeChart.Legends.Add(legend2);
            resources.ApplyResources(this._rightOaeChart, "_rightOaeChart");
            this._rightOaeChart.Name = "_rightOaeChart";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this._rightOaeChart.Series.Add(series2);
            // 
            // xrTableOaeReportHeader
            // 
            resources.ApplyResources(this.xrTableOaeReportHeader, "xrTableOaeReportHeader");
            this.xrTableOaeReportHeader.Name = "xrTableOaeReportHeader";
            this.xrTableOaeReportHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow7});
            this.xrTableOaeReportHeader.StylePriority.UseBackColor = false;
            // 
            // xrTableRow7
            // 
            this.xrTableRow7.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrCellOaeRightEarTestTimeStamp,
            this.xrCellOaeTestTitle,
            this.xrCellOaeLeftEarTestTimeStamp});
            this.xrTableRow7.Name = "xrTableRow7";
            resources.ApplyResources(this.xrTableRow7, "xrTableRow7");
            // 
            // xrCellOaeRightEarTestTimeStamp
            // 
            this.xrCellOaeRightEarTestTimeStamp.Name = "xrCellOaeRightEarTestTimeStamp";
            this.xrCellOaeRightEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 100F);
            this.xrCellOaeRightEarTestTimeStamp.StylePriority.UsePadding = false;
            this.xrCellOaeRightEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellOaeRightEarTestTimeStamp, "xrCellOaeRightEarTestTimeStamp");
            // 
            // xrCellOaeTestTitle
            // 
            resources.ApplyResources(this.xrCellOaeTestTitle, "xrCellOaeTestTitle");
            this.xrCellOaeTestTitle.Name = "xrCellOaeTestTitle";
            this.xrCellOaeTestTitle.StylePriority.UseFont = false;
            this.xrCellOaeTestTitle.StylePriority.UseTextAlignment = false;
            // 
            // xrCellOaeLeftEarTestTimeStamp
            // 
            this.xrCellOaeLeftEarTestTimeStamp.Name = "xrCellOaeLeftEarTestTimeStamp";
            this.xrCellOaeLeftEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrCellOaeLeftEarTestTimeStamp.StylePriority.UsePadding = false;
            this.xrCellOaeLeftEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellOaeLeftEarTestTimeStamp, "xrCellOaeLeftEarTestTimeStamp");
            // 
            // _xrTableReflexData
            // 
            resources.ApplyResources(this._xrTableReflexData, "_xrTableReflexData");
            this._xrTableReflexData.Name = "_xrTableReflexData";
            this._xrTableReflexData.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this._xrTableReflexData.StylePriority.UseFont = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1});
            this.xrTableRow1.Name = "xrTableRow1";
            resources.ApplyResources(this.xrTableRow1, "xrTableRow1");
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Name = "xrTableCell1";
            resources.ApplyResources(this.xrTableCell1, "xrTableCell1");
            // 
            // xrTable1
            // 
            resources.ApplyResources(this.xrTable1, "xrTable1");
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4,
            this.xrTableRow5});
            this.xrTable1.StylePriority.UsePadding = false;
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell4,
            this.xrCellLeftEcv,
            this.xrTableCell8,
            this.xrCellLeftPeak});
            resources.ApplyResources(this.xrTableRow4, "xrTableRow4");
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.StylePriority.UseFont = false;
            this.xrTableRow4.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Name = "xrTableCell4";
            resources.ApplyResources(this.xrTableCell4, "xrTableCell4");
            // 
            // xrCellLeftEcv
            // 
            resources.ApplyResources(this.xrCellLeftEcv, "xrCellLeftEcv");
            this.xrCellLeftEcv.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellLeftEcv.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellLeftEcv.Name = "xrCellLeftEcv";
            this.xrCellLeftEcv.StylePriority.UseBorderColor = false;
            this.xrCellLeftEcv.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftEcv.StylePriority.UseBorders = false;
            this.xrCellLeftEcv.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrTableCell8, "xrTableCell8");
            // 
            // xrCellLeftPeak
            // 
            resources.ApplyResources(this.xrCellLeftPeak, "xrCellLeftPeak");
            this.xrCellLeftPeak.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellLeftPeak.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellLeftPeak.Name = "xrCellLeftPeak";
            this.xrCellLeftPeak.StylePriority.UseBorderColor = false;
            this.xrCellLeftPeak.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftPeak.StylePriority.UseBorders = false;
            this.xrCellLeftPeak.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell10,
            this.xrCellLeftProbeTone,
            this.xrTableCell12,
            this.xrCellLeftTw});
            resources.ApplyResources(this.xrTableRow5, "xrTableRow5");
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.StylePriority.UseFont = false;
            this.xrTableRow5.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.Name = "xrTableCell10";
            resources.ApplyResources(this.xrTableCell10, "xrTableCell10");
            // 
            // xrCellLeftProbeTone
            // 
            resources.ApplyResources(this.xrCellLeftProbeTone, "xrCellLeftProbeTone");
            this.xrCellLeftProbeTone.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellLeftProbeTone.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellLeftProbeTone.Name = "xrCellLeftProbeTone";
            this.xrCellLeftProbeTone.StylePriority.UseBorderColor = false;
            this.xrCellLeftProbeTone.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftProbeTone.StylePriority.UseBorders = false;
            this.xrCellLeftProbeTone.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrTableCell12, "xrTableCell12");
            // 
            // xrCellLeftTw
            // 
            resources.ApplyResources(this.xrCellLeftTw, "xrCellLeftTw");
            this.xrCellLeftTw.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellLeftTw.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellLeftTw.Name = "xrCellLeftTw";
            this.xrCellLeftTw.StylePriority.UseBorderColor = false;
            this.xrCellLeftTw.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftTw.StylePriority.UseBorders = false;
            this.xrCellLeftTw.StylePriority.UseTextAlignment = false;
            // 
            // xrTable2
            // 
            resources.ApplyResources(this.xrTable2, "xrTable2");
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2,
            this.xrTableRow3});
            this.xrTable2.StylePriority.UsePadding = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrCellLeftEcvTitle,
            this.xrCellRightEcv,
            this.xrCellLeftPeakTitle,
            this.xrCellRightPeak});
            resources.ApplyResources(this.xrTableRow2, "xrTableRow2");
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.StylePriority.UseFont = false;
            this.xrTableRow2.StylePriority.UseTextAlignment = false;
            // 
            // xrCellLeftEcvTitle
            // 
            this.xrCellLeftEcvTitle.Name = "xrCellLeftEcvTitle";
            resources.ApplyResources(this.xrCellLeftEcvTitle, "xrCellLeftEcvTitle");
            // 
            // xrCellRightEcv
            // 
            resources.ApplyResources(this.xrCellRightEcv, "xrCellRightEcv");
            this.xrCellRightEcv.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellRightEcv.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellRightEcv.Name = "xrCellRightEcv";
            this.xrCellRightEcv.StylePriority.UseBorderColor = false;
            this.xrCellRightEcv.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightEcv.StylePriority.UseBorders = false;
            this.xrCellRightEcv.StylePriority.UseTextAlignment = false;
            // 
            // xrCellLeftPeakTitle
            // 
            this.xrCellLeftPeakTitle.Name = "xrCellLeftPeakTitle";
            this.xrCellLeftPeakTitle.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellLeftPeakTitle, "xrCellLeftPeakTitle");
            // 
            // xrCellRightPeak
            // 
            resources.ApplyResources(this.xrCellRightPeak, "xrCellRightPeak");
            this.xrCellRightPeak.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellRightPeak.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellRightPeak.Name = "xrCellRightPeak";
            this.xrCellRightPeak.StylePriority.UseBorderColor = false;
            this.xrCellRightPeak.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightPeak.StylePriority.UseBorders = false;
            this.xrCellRightPeak.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrCellLeftProbeToneTitle,
            this.xrCellRightProbeTone,
            this.xrTableCell6,
            this.xrCellRightTw});
            resources.ApplyResources(this.xrTableRow3, "xrTableRow3");
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.StylePriority.UseFont = false;
            this.xrTableRow3.StylePriority.UseTextAlignment = false;
            // 
            // xrCellLeftProbeToneTitle
            // 
            this.xrCellLeftProbeToneTitle.Name = "xrCellLeftProbeToneTitle";
            resources.ApplyResources(this.xrCellLeftProbeToneTitle, "xrCellLeftProbeToneTitle");
            // 
            // xrCellRightProbeTone
            // 
            resources.ApplyResources(this.xrCellRightProbeTone, "xrCellRightProbeTone");
            this.xrCellRightProbeTone.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellRightProbeTone.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellRightProbeTone.Name = "xrCellRightProbeTone";
            this.xrCellRightProbeTone.StylePriority.UseBorderColor = false;
            this.xrCellRightProbeTone.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightProbeTone.StylePriority.UseBorders = false;
            this.xrCellRightProbeTone.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrTableCell6, "xrTableCell6");
            // 
            // xrCellRightTw
            // 
            resources.ApplyResources(this.xrCellRightTw, "xrCellRightTw");
            this.xrCellRightTw.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellRightTw.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellRightTw.Name = "xrCellRightTw";
            this.xrCellRightTw.StylePriority.UseBorderColor = false;
            this.xrCellRightTw.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightTw.StylePriority.UseBorders = false;
            this.xrCellRightTw.StylePriority.UseTextAlignment = false;
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this._tympChartLeftEar;
            // 
            // _tympChartLeftEar
            // 
            resources.ApplyResources(this._tympChartLeftEar, "_tympChartLeftEar");
            this._tympChartLeftEar.Name = "_tympChartLeftEar";
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this._tympChartRightEar;
            // 
            // _tympChartRightEar
            // 
            resources.ApplyResources(this._tympChartRightEar, "_tympChartRightEar");
            this._tympChartRightEar.Name = "_tympChartRightEar";
            // 
            // xrCellImmiittanceHeaderTable
            // 
            resources.ApplyResources(this.xrCellImmiittanceHeaderTable, "xrCellImmiittanceHeaderTable");
            this.xrCellImmiittanceHeaderTable.Name = "xrCellImmiittanceHeaderTable";
            this.xrCellImmiittanceHeaderTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow6});
            this.xrCellImmiittanceHeaderTable.StylePriority.UseBackColor = false;
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrCellImmiittanceRightEarTestTimeStamp,
            this.xrCellImmiittanceReportTitle,
            this.xrCellImmiittanceLeftEarTestTimeStamp});
            this.xrTableRow6.Name = "xrTableRow6";
            resources.ApplyResources(this.xrTableRow6, "xrTableRow6");
            // 
            // xrCellImmiittanceRightEarTestTimeStamp
            // 
            this.xrCellImmiittanceRightEarTestTimeStamp.Name = "xrCellImmiittanceRightEarTestTimeStamp";
            this.xrCellImmiittanceRightEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 100F);
            this.xrCellImmiittanceRightEarTestTimeStamp.StylePriority.UsePadding = false;
            this.xrCellImmiittanceRightEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellImmiittanceRightEarTestTimeStamp, "xrCellImmiittanceRightEarTestTimeStamp");
            // 
            // xrCellImmiittanceReportTitle
            // 
            resources.ApplyResources(this.xrCellImmiittanceReportTitle, "xrCellImmiittanceReportTitle");
            this.xrCellImmiittanceReportTitle.Name = "xrCellImmiittanceReportTitle";
            this.xrCellImmiittanceReportTitle.StylePriority.UseFont = false;
            this.xrCellImmiittanceReportTitle.StylePriority.UseTextAlignment = false;
            // 
            // xrCellImmiittanceLeftEarTestTimeStamp
            // 
            resources.ApplyResources(this.xrCellImmiittanceLeftEarTestTimeStamp, "xrCellImmiittanceLeftEarTestTimeStamp");
            this.xrCellImmiittanceLeftEarTestTimeStamp.Name = "xrCellImmiittanceLeftEarTestTimeStamp";
            this.xrCellImmiittanceLeftEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrCellImmiittanceLeftEarTestTimeStamp.StylePriority.UseBackColor = false;
            this.xrCellImmiittanceLeftEarTestTimeStamp.StylePriority.UsePadding = false;
            this.xrCellImmiittanceLeftEarTestTimeStamp.StylePriority.UseTextAlignment = false;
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
            // ImmittanceReportA4
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.topMarginBand1,
            this.bottomMarginBand1});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this._xrTableLeftOaeData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableRightOaeData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftOaeChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightOaeChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableOaeReportHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableReflexData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tympChartLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tympChartRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrCellImmiittanceHeaderTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
