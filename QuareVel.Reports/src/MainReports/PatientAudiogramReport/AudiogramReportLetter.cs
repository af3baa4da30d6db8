/*
 * Builds a Letter-size audiogram print report on DevExpress XtraReports, with chart slots for the
 * right ear, the left ear and both ears combined. The constructor stores the required sub-reports,
 * services and view model, then subscribes to BeforePrint and to the view model's PropertyChanged.
 * When printing starts, OnBeforePrint applies the watermark and appends the sub-reports if a
 * ReportParameterSet is present. It then passes the three charts to PtaViewerHelper and
 * initializes the view model last. The view model's change notifications come back through
 * OnViewModelPropertyChanged, which picks the per-ear or combined layout and hands on the loaded
 * test data. Get publishes two catalogue entries, both backed by this type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.Reports.Services;
using QuareVel.TestViewer.Pta.WindowsForms;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;
using QuareVel.UserInterface.SubReports.WithDevExpress.Patients;

namespace QuareVel.Reports.MainReports.PatientAudiogramReport
{
    public partial class AudiogramReportLetter : XtraReport, IProvideReportService, IAcceptReportParameterSet
    {
        private readonly ISetupReportService _reportSetupService;
        private readonly IProvideStaticResourcesService _staticResourceService;
        private readonly XtraSideBySidePatientTestsReportCreationService _xtraSideBySideReportCreationService;
        private readonly PatientDemographicsSubReportLetter _patientDemographicsSubReport;
        private readonly PatientDemographicsCondensedSubReportLetter _patientDemographicsCondensedSubReport;
        private readonly PrintPreviewCommentReportLetter _printPreviewCommentReport;
        private readonly CommonPageFooterLetter _commonPageFooterReport;
        private readonly AudiogramReportViewModel _viewModel;
        private bool _isDisposed;
        /// <summary>
        /// Lazy runs CreateReportInformation once per report instance on the first Get call; every
        /// later call returns that same array.
        /// </summary>
        private readonly Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList = new Lazy<IEnumerable<ReportInformation>>(CreateReportInformation);

        /// <summary>
        /// Parameterless path used by the public constructor through this(); turning off
        /// RequestParameters stops DevExpress from prompting for report parameters before the
        /// preview.
        /// </summary>
        private AudiogramReportLetter()
        {
            InitializeComponent();

            RequestParameters = false;
        }


        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException before any
        /// event is hooked, so a half-built report is never subscribed to the view model.
        /// </summary>
        public AudiogramReportLetter(ISetupReportService reportSetupService,
            PatientDemographicsSubReportLetter patientDemographicsSubReport,
            PatientDemographicsCondensedSubReportLetter patientDemographicsCondensedSubReport,
            PrintPreviewCommentReportLetter printPreviewCommentReport,
            CommonPageFooterLetter commonPageFooterReport,
            AudiogramReportViewModel viewModel,
            IProvideStaticResourcesService staticResourceService,
            XtraSideBySidePatientTestsReportCreationService xtraSideBySideReportCreationService)
            : this()
        {
            _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
            _patientDemographicsSubReport = patientDemographicsSubReport ??
                                            throw new ArgumentNullException(nameof(patientDemographicsSubReport));
            _patientDemographicsCondensedSubReport = patientDemographicsCondensedSubReport ??
                                                     throw new ArgumentNullException(nameof(patientDemographicsCondensedSubReport));
            _printPreviewCommentReport = printPreviewCommentReport ??
                                         throw new ArgumentNullException(nameof(printPreviewCommentReport));
            _commonPageFooterReport = commonPageFooterReport ??
                                      throw new ArgumentNullException(nameof(commonPageFooterReport));
            _staticResourceService = staticResourceService ?? throw new ArgumentNullException(nameof(staticResourceService));
            _xtraSideBySideReportCreationService = xtraSideBySideReportCreationService ?? throw new ArgumentNullException(nameof(xtraSideBySideReportCreationService));
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

            // Both handlers are detached again in Dispose; the view model's subscription list
            // would otherwise keep this report reachable for as long as the view model lives.
            BeforePrint += OnBeforePrint;
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        protected override void Dispose(bool disposing)
        {
            // The flag is set only on the disposing path, so a finalizer-style call with disposing
            // false can still be followed by a full dispose.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                BeforePrint -= OnBeforePrint;
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;

                components?.Dispose();

                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Order matters: the view model is initialized last, and its notifications fire
        /// synchronously from there. That means layout changes and data updates run after the
        /// sub-reports and chart images are in place, within this same BeforePrint call.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            _reportSetupService.ApplyWatermark(this);

            // Without a parameter set, no sub-reports are appended, but the charts are still
            // prepared and the view model is still initialized with the null set.
            if (ReportParameterSet != null)
            {
                this.AppendSubReport(_patientDemographicsSubReport, ReportParameterSet, ReportContentPosition.Newspaper);
                this.AppendSubReport(_printPreviewCommentReport, ReportParameterSet, ReportContentPosition.Newspaper);
                this.AppendSubReport(_patientDemographicsCondensedSubReport, ReportParameterSet, ReportContentPosition.TestDetails);
                this.AppendSubReport(_commonPageFooterReport, ReportParameterSet, ReportContentPosition.PageFooter);
            }

            PtaViewerHelper.AddAudiogramImagesToChart(chartLeftEar, true);
            PtaViewerHelper.AddAudiogramImagesToChart(chartRightEar, true);
            PtaViewerHelper.AddAudiogramImagesToChart(chartCombined, true);

            _viewModel.Initialize(ReportParameterSet);
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are compared against nameof, which matches the CallerMemberName value
            // the view model's setters send. A null event argument matches neither branch and is
            // ignored.
            if (nameof(_viewModel.IsCombinedAudioReport).Equals(e?.PropertyName))
            {
                AdjustVisibleReportControl(_viewModel.IsCombinedAudioReport);
            }
            else if (nameof(_viewModel.AudiogramReportUiData).Equals(e?.PropertyName))
            {
                // The current combined flag is passed along with the data; during a first
                // Initialize the data notification fires before the flag leaves null.
                UpdateReportData(_viewModel.AudiogramReportUiData, _viewModel.IsCombinedAudioReport);
            }
        }

        /// <summary>
        /// A null flag takes the same branch as false, so the per-ear layout is the default.
        /// </summary>
        private void AdjustVisibleReportControl(bool? isCombinedAudioReport)
        {
            // The combined layout drops both per-ear chart containers from the Detail band and
            // blanks the two outer header cells, leaving only the title between them.
            if (isCombinedAudioReport == true)
            {
                // Report -> Detail -> WinControlContainers
                Detail.RemoveControlFromBand(winControlContainer1);
                Detail.RemoveControlFromBand(winControlContainer2);

                AssignTextToLabel(xrCellAudiogramRightEarTestTimeStamp, null);
                AssignTextToLabel(xrCellAudiogramLeftEarTestTimeStamp, null);
            }
            else
            {
                // The per-ear layout drops the combined chart container and labels the outer
                // header cells with the resource-provided ear names, right on the left and left on
                // the right.
                Detail.RemoveControlFromBand(wccCombined);

                // Right ear
                _staticResourceService.TryGet(TestObject.Right, out string rightEarName);
                // Left ear
                _staticResourceService.TryGet(TestObject.Left, out string leftEarName);

                AssignTextToLabel(xrCellAudiogramRightEarTestTimeStamp, rightEarName);
                AssignTextToLabel(xrCellAudiogramLeftEarTestTimeStamp, leftEarName);

                // With the combined chart gone, both tables are moved 250 report units up. This
                // runs each time this branch executes.
                if (xrTable1 != null)
                {
                    xrTable1.TopF -= 250;
                }

                if (xrTable2 != null)
                {
                    xrTable2.TopF -= 250;
                }
            }
        }

        /// <summary>
        /// Rebuilds a table as an optional caption row, a light-gray frequency header, then four
        /// rows per PTA test: AC, AC Mask, BC and BC Mask. Existing rows are always cleared first,
        /// so a null or empty test list leaves the table with no rows at all, not even the header.
        /// </summary>
        private void FillTable(XRTable table, ITestInformation[] tests, string captionText = null)
        {
            if (table?.Rows == null)
            {
                return;
            }

            table.Rows.Clear();

            if (tests == null || !tests.Any())
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(captionText))
            {
                var captionRow = new XRTableRow();

                captionRow.Cells?.Add(new XRTableCell { Text = captionText, TextAlignment = TextAlignment.MiddleLeft });

                table.Rows?.Add(captionRow);
            }

            // Fixed column set in Hz. Each test's own frequency list is matched against it, so
            // frequencies outside this list are never shown.
            var frequencies = new[] { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

            var headerRow = MakeOneAudioTableRow(null, string.Empty, frequencies, null, null, null);

            headerRow.BackColor = Color.LightGray;

            table.Rows?.Add(headerRow);

            var backColor = Color.White;

            // Entries that are not PtaTestInformation are skipped without toggling the row color,
            // so shading alternates per PTA test. For example, the first test's four rows are
            // white and the second test's are light gray.
            foreach (var test in tests)
            {
                if (test is QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta.PtaTestInformation ptaTest)
                {
                    var row = MakeOneAudioTableRow(ptaTest.TestTimeStamp, "AC", frequencies, ptaTest.AudiogramFrequencyList, ptaTest.AudiogramThresholdList, ptaTest.AudiogramThresholdResultList);

                    row.BackColor = backColor;

                    table.Rows?.Add(row);

                    row = MakeOneAudioTableRow(ptaTest.TestTimeStamp, "AC Mask", frequencies, ptaTest.AudiogramFrequencyList, ptaTest.MaskingAirList, null);

                    row.BackColor = backColor;

                    table.Rows?.Add(row);

                    row = MakeOneAudioTableRow(ptaTest.TestTimeStamp, "BC", frequencies, ptaTest.AudiogramFrequencyList, ptaTest.ThresholdsBoneList, ptaTest.SymbolsBoneList);

                    row.BackColor = backColor;

                    table.Rows?.Add(row);

                    row = MakeOneAudioTableRow(ptaTest.TestTimeStamp, "BC Mask", frequencies, ptaTest.AudiogramFrequencyList, ptaTest.MaskingBoneList, null);

                    row.BackColor = backColor;

                    table.Rows?.Add(row);

                    backColor = backColor == Color.White ? Color.LightGray : Color.White;
                }
            }
        }

        /// <summary>
        /// Passing null for frequencies makes a header row; otherwise the row holds one measured
        /// series. The date cell's width is tripled and the type cell's width is multiplied by 1.5,
        /// so both are wider than each frequency column.
        /// </summary>
        private static XRTableRow MakeOneAudioTableRow(DateTime?     timestamp,
                                                       string        type,
                                                       int[]         masterFrequencies,
                                                       int[]         frequencies,
                                                       int[]         levels,
                                                       int[]         symbol)
        {
            var row = new XRTableRow();
            var font = new Font("Arial", 9f);
            var isHeaderRow = frequencies == null;

            row.Cells?.Add(new XRTableCell
            {
                Text = isHeaderRow ? "Date" : timestamp.ToString(),
                TextAlignment = TextAlignment.MiddleLeft,
                Font = font
            });

            if (row.Cells?[0] != null)
            {
                row.Cells[0].WidthF *= 3;
            }

            row.Cells?.Add(new XRTableCell
            {
                Text = isHeaderRow ? "Type" : type,
                TextAlignment = TextAlignment.MiddleLeft,
                Font = font
            });

            if (row.Cells?[1] != null)
            {
                row.Cells[1].WidthF *= 1.5f;
            }

            var formatProvider = CultureInfo.InvariantCulture;

            // Header cells show kHz with invariant culture: 125 gives "0.125", 1500 gives "1.5"
            // and 8000 gives "8".
            foreach (var frequency in masterFrequencies ?? Array.Empty<int>())
            {
                var cell = new XRTableCell
                {
                    Text = isHeaderRow ? (frequency / 1000.0).ToString(formatProvider) : string.Empty,
                    Font = font,
                    TextAlignment = TextAlignment.MiddleLeft
                };

                if (!isHeaderRow)
                {
                    // Values are looked up by position: a master frequency is found in the test's
                    // frequency list, and that index is read from levels and symbol. For example,
                    // with frequencies [500, 1000] and levels [20, 35], the 1000 column reads 35.
                    // A frequency the test lacks leaves the cell empty.
                    var index = frequencies.ToList().IndexOf(frequency);

                    if (index != -1)
                    {
                        var level = levels?[index];
                        // With no symbol list, the result code falls back to 99 before it is
                        // passed to GetResultText.
                        var result = symbol?[index] ?? 99;


                        // Only levels above -99 are written. A level of -99 or lower, or a null
                        // level when levels is null, leaves the cell empty.
                        if (level > -99)
                        {
                            cell.Text = $"{level} {PtaViewerHelper.GetResultText(result)}";
                        }
                    }
                }

                row.Cells.Add(cell);
            }

            return row;
        }

        /// <summary>
        /// Supplied from outside through IAcceptReportParameterSet before printing; OnBeforePrint
        /// reads it both for the sub-reports and for view model initialization.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        /// Accepts table cells too, since XRTableCell derives from XRLabel; a null text clears the
        /// cell.
        /// </summary>
        private void AssignTextToLabel(XRLabel xrLabel, string text)
        {
            if (xrLabel == null)
            {
                return;
            }

            xrLabel.Text = text;
        }

        /// <summary>
        /// Fixed identifiers for the two catalogue entries created below. The properties build a
        /// new Guid on each access, but the value is always the same.
        /// </summary>
        public static Guid AudiogramReportLetterId => new Guid("E345DBA5-89A6-403B-8580-5E83A177991F");

        public static Guid AudiogramReportCombinedLetterId => new Guid("AB3B0F46-88C1-430B-B078-DBE079AE02B6");

        public IEnumerable<QuareVel.UserInterface.Model.Reports.ReportInformation> Get()
        {
            return _lazyReportInformationList.Value;
        }

        /// <summary>
        /// Both entries point at this same type and Letter paper and differ only in identifier and
        /// display name.
        /// </summary>
        private static IEnumerable<ReportInformation> CreateReportInformation()
        {
            return new[]
            {
                new ReportInformation(AudiogramReportLetterId,
                    () => "Audio Report SbS",
                    typeof(AudiogramReportLetter),
                    ReportPaperFormat.Letter),
                new ReportInformation(AudiogramReportCombinedLetterId,
                    () => "Audiogram Report Combined",
                    typeof(AudiogramReportLetter),
                    ReportPaperFormat.Letter)
            };
        }
    }
}
