/*
 * Builds a report that prints each patient's screening test results with the left and right ear
 * side by side. When the report is about to print, it reads a dictionary of test arrays and their
 * comments from ReportParameterSet and pairs left-ear and right-ear tests into rows.
 * Sequence-group tests are paired first, then tests grouped per test type signature. Each batch of
 * rows is built by AddLeftRightSubreports into a nested report, appended to detailBand1 as a
 * sub-band and followed by a page-break sub-band. Every row holds two scaled
 * ScreeningResultTestDetailReportSubReport instances and rotated ear labels sized by rendering the
 * row with CalculateSubReportHeight. Sub-bands added at print time are removed again at the start
 * of every print, down to the count captured in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.ScreeningReports.Extensions;
using QuareVel.ScreeningReports.Resources;
using QuareVel.ScreeningReports.SubReports.ScreeningResultTestDetail;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.ScreeningReports;
using QuareVel.CommentManagement.Model;

namespace QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultSideBySide
{
    /// <summary>
    /// Sub report that shows the screening test results of the left and the right ear side by side.
    /// </summary>
    public class SinglePatientScreeningResultSideBySideSubReport : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// CustomScale for each inner detail report; it also positions the left-ear subreport: with
        /// a RightF of 650 it starts at 650 − 650 × 0.455 − 25 − 2 = 327.25.
        /// </summary>
        private const float SideBySideScale = 0.455f;

        /// <summary>
        /// Vertical spacing (in device units) inserted between stacked side-by-side subreports.
        /// </summary>
        private const float SubReportVerticalSpacing = 7.5f;

        /// <summary>Width of the ear label column (in device units).</summary>
        private const float SubReportNameLabelWidth = 25f;

        /// <summary>Spacing between the subreport edge and the ear label column (in device units).</summary>
        private const float SubReportNameLabelSpacing = 2f;

        /// <summary>Font size of the ear label (in report units).</summary>
        private const float SubReportNameLabelFontSize = 11f;

        /// <summary>
        /// The bands and picture boxes are looked up by control name from the embedded layout in
        /// InitializeComponent; none of them is assigned anywhere else.
        /// </summary>
        private TopMarginBand topMarginBand1;
        private DetailBand detailBand1;
        private BottomMarginBand bottomMarginBand1;
        private PageHeaderBand PageHeader;
        /// <summary>
        /// Both ear column images are reapplied on every print in OnBeforePrint.
        /// </summary>
        private XRPictureBox _tcImageLeftEarColumn;
        private XRPictureBox _tcImageRightEarColumn;

        /// <summary>
        /// Loads the layout, records the layout's sub-band count and only then hooks BeforePrint;
        /// the public constructor chains here, so every instance has these steps done before
        /// dependencies are stored.
        /// </summary>
        private SinglePatientScreeningResultSideBySideSubReport()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because detailBand1 is assigned there; this count
            // is the baseline that OnBeforePrint trims back to before composing.
            _initialSubBandCount = detailBand1.SubBands.Count;
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// Groups a consecutive set of side-by-side subreports with their report parameters to be merged into a single subreport.
        /// The left and right test data can be null if that ear has no test for the group.
        /// </summary>
        private class AddLeftRightSubreportsData
        {
            /// <summary>
            /// A null side gets no subreport and no label, and contributes a height of 0 to the
            /// row.
            /// </summary>
            public SubreportTestData LeftTestData;
            public SubreportTestData RightTestData;
        }

        /// <summary>
        /// Holds the test data for a single side-by-side subreport: the AudiologyTestInformation and the associated comments.
        /// </summary>
        private class SubreportTestData
        {
            /// <summary>
            /// Only the first element of the dictionary key array ends up here; any further tests
            /// in that array are not shown.
            /// </summary>
            public AudiologyTestInformation AudiologyTestInformation { get; set; }
            /// <summary>
            /// AddLeftRightSubreportTestDataToDetailBand calls Any() on both sequences, so both
            /// must be non-null for any test that is printed.
            /// </summary>
            public (IEnumerable<FreeTextComment> FreeTextComments, IEnumerable<PredefinedCommentAssociation> PredefinedCommentAssociations) Comments { get; set; }
        }

        /// <summary>
        /// Checks all five dependencies for null, then reads configuration once per instance. The
        /// system language is kept for the culture used in test type names. The tracking
        /// configuration id chooses which IProvideTestTypeName implementation is resolved.
        /// </summary>
        public SinglePatientScreeningResultSideBySideSubReport(
            ISetupReportService reportSetupService,
            ITypeResolverService typeResolverService,
            ICreateReportParameterService reportParameterCreationService,
            ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService) : this()
        {
            if (reportSetupService == null)
                throw new ArgumentNullException(nameof(reportSetupService));
            if (typeResolverService == null)
                throw new ArgumentNullException(nameof(typeResolverService));
            if (reportParameterCreationService == null)
                throw new ArgumentNullException(nameof(reportParameterCreationService));
            if (loadCommonSystemConfigurationService == null)
                throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
            if (loadTrackingSystemConfigurationService == null)
                throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));

            _reportSetupService = reportSetupService;
            _typeResolverService = typeResolverService;
            _reportParameterCreationService = reportParameterCreationService;
            // The language is captured here, and every row later builds a CultureInfo from it, so
            // a language change is only seen by a new instance.
            _systemLanguage = loadCommonSystemConfigurationService.Load().SystemLanguage;

            var trackingConfiguration = loadTrackingSystemConfigurationService.Load();
            // A null tracking configuration id falls back to Signatures.FactoryDefaultSettings
            // before resolving the name provider.
            var trackingProviderGuid = trackingConfiguration.TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings;
            _testTypeNameProviderService = typeResolverService.ResolveOrFactoryDefault<IProvideTestTypeName>(trackingProviderGuid);
        }

        /// <summary>
        /// Read in OnBeforePrint; when it is null or lacks the test list parameter, only the
        /// layout's own bands are printed.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        private readonly ISetupReportService _reportSetupService;
        private readonly ITypeResolverService _typeResolverService;
        private readonly IProvideTestTypeName _testTypeNameProviderService;
        private readonly ICreateReportParameterService _reportParameterCreationService;
        private readonly string _systemLanguage;

        /// <summary>
        /// Set only on an explicit Dispose; a finalizer-path call skips the unhook and still
        /// reaches base.Dispose.
        /// </summary>
        private bool _isDisposed;

        /// <summary>Number of sub-bands defined by the layout, before any are added at print time.</summary>
        private readonly int _initialSubBandCount;

        /// <summary>
        /// Unhooks OnBeforePrint on explicit disposal; the flag makes any repeated call return
        /// before touching the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing)
            {
                BeforePrint -= OnBeforePrint;
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Composes the printed content in two passes over the test dictionary. The first pass
        /// handles sequence-group rows; the second builds one batch per test type signature. Each
        /// non-empty batch becomes one nested-report sub-band plus a page-break sub-band.
        /// </summary>
        void OnBeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Sub-bands added by an earlier print are removed, so each document is composed once.
            while (detailBand1.SubBands.Count > _initialSubBandCount)
                detailBand1.SubBands.RemoveAt(detailBand1.SubBands.Count - 1);

            // Images are applied on every print, before paper format and font setup and before the
            // rows are built.
            var leftImage = ReportResources.Ear_Left;
            _tcImageLeftEarColumn.ApplyImage(leftImage);

            var rightImage = ReportResources.Ear_Right;
            _tcImageRightEarColumn.ApplyImage(rightImage);

            // Paper format and system-language font are applied to this report only; the inner
            // detail reports get their own parameter sets later.
            _reportSetupService.ApplyPaperFormat(this);
            _reportSetupService.ApplySystemLanguageFont(this);

            // Check for the audiology test information parameter (tests with their comments)
            if (ReportParameterSet?.TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformationList, out Dictionary<AudiologyTestInformation[], (IEnumerable<FreeTextComment> FreeTextComments, IEnumerable<PredefinedCommentAssociation> PredefinedCommentAssociations)> audiologicalScreeningTests) == true && audiologicalScreeningTests != null)
            {
                // The output will be side by side subreports for each ear: first all sequential groups, then per test type
                // all binaural test groups followed by the remaining tests without a binaural test.

                List<AddLeftRightSubreportsData> subreportData = new List<AddLeftRightSubreportsData>();
                // Scratch list for one sequence group, cleared after copying. The grouping below
                // takes entries whose tests all have a SequenceGroupId, sorts them newest first
                // and groups them. GroupBy keeps source order, so rows within a group stay newest
                // first.
                List<AddLeftRightSubreportsData> mergedData = new List<AddLeftRightSubreportsData>();
                // The items in audiologicalScreeningTests will be grouped by SequenceGroupId
                var groupedBySequenceGroupId = audiologicalScreeningTests
                    .Where(data => data.Key.All(ati => ati.SequenceGroupId.HasValue))
                    .Select(data => new SubreportTestData
                    {
                        AudiologyTestInformation = data.Key.First(),
                        Comments = data.Value
                    })
                    .OrderByDescending(data => data.AudiologyTestInformation.TestDate)
                    .GroupBy(data => data.AudiologyTestInformation.SequenceGroupId!.Value)
                    .ToList();
                // Go through all ear pairs for each group and merge them.
                foreach (var subreportTestData in groupedBySequenceGroupId)
                {
                    // The group key is reused to filter, though every member already shares it; in
                    // effect only the ear filter narrows the list.
                    var sequenceGroupId = subreportTestData.Key;
                    // Only LeftEar and RightEar entries are kept; entries for any other TestObject
                    // are not printed in this pass.
                    var left = subreportTestData.Where(data => data.AudiologyTestInformation.SequenceGroupId == sequenceGroupId && data.AudiologyTestInformation.ETestObject == TestObject.LeftEar).ToList();
                    var right = subreportTestData.Where(data => data.AudiologyTestInformation.SequenceGroupId == sequenceGroupId && data.AudiologyTestInformation.ETestObject == TestObject.RightEar).ToList();
                    // always single left/right 
                    var leftUpDownData = left.FirstOrDefault(data => data.AudiologyTestInformation.ETestType == TestType.UpDownSubThreshold);
                    // Because the list is sorted newest first, FirstOrDefault picks the newest
                    // test per ear and type. Other test types in a sequence group are not shown.
                    // Example: left up/down, right up/down and only a right boundary test give two
                    // rows, (L up/down, R up/down) and (null, R boundary).
                    var rightUpDownData = right.FirstOrDefault(data => data.AudiologyTestInformation.ETestType == TestType.UpDownSubThreshold);
                    var leftBoundaryData = left.FirstOrDefault(data => data.AudiologyTestInformation.ETestType == TestType.UpDownSubThresholdBoundary);
                    var rightBoundaryData = right.FirstOrDefault(data => data.AudiologyTestInformation.ETestType == TestType.UpDownSubThresholdBoundary);
                    // A row is added only when at least one ear has that test type; the up/down
                    // row always precedes the boundary row of the same group.
                    if (leftUpDownData != null || rightUpDownData != null)
                    {
                        mergedData.Add(new AddLeftRightSubreportsData { LeftTestData = leftUpDownData, RightTestData = rightUpDownData });
                    }
                    if (leftBoundaryData != null || rightBoundaryData != null)
                    {
                        mergedData.Add(new AddLeftRightSubreportsData { LeftTestData = leftBoundaryData, RightTestData = rightBoundaryData });
                    }
                    // Add up to two merged sub reports: Up/Down Result + Boundary Crossing
                    subreportData.AddRange(mergedData);
                    // Cleared so the next group starts from an empty list instead of re-adding
                    // this group's rows.
                    mergedData.Clear();
                }
                // The page break is added only when at least one sequence-group row exists,
                // separating these rows from the per-type batches.
                if (subreportData.Any())
                {
                    // Add merged sub reports insted of the sequential groups
                    AddLeftRightSubreports(subreportData);
                    // add page break
                    DevExpress.XtraReports.UI.SubBand subBand1 = new DevExpress.XtraReports.UI.SubBand();
                    subBand1.Controls?.Add(new XRPageBreak());
                    this.detailBand1.SubBands.Add(subBand1);
                }
                // The list is reused by the second pass. Entries whose tests mix set and unset
                // sequence group ids match neither pass's filter and are not printed.
                subreportData.Clear();

                // The items in audiologicalScreeningTests without SequenceGroupId and with a TestTypeSignature will be grouped by TestTypeSignature
                var groupedByTestTypeSignature = audiologicalScreeningTests
                    .Where(data => data.Key.All(ati => !ati.SequenceGroupId.HasValue) && (data.Key.FirstOrDefault() is { } first && first.TestTypeSignature != Guid.Empty))
                    .GroupBy(data => data.Key.First().TestTypeSignature).ToList();

                // Each group holds entries without a sequence group id, keyed by the first test's
                // TestTypeSignature. Each signature yields its own nested report followed by a
                // page break.
                foreach (var subreportTestData in groupedByTestTypeSignature)
                {
                    // Go through all ear pairs for each group and merge them.
                    var allSubreportData = subreportTestData
                        .Select(data => new SubreportTestData
                        {
                            AudiologyTestInformation = data.Key.First(),
                            Comments = data.Value
                        })
                        .Where(data => data.AudiologyTestInformation.BinauralTestDetailId != null)
                        .OrderByDescending(data => data.AudiologyTestInformation.TestDate)
                        .GroupBy(data => data.AudiologyTestInformation.BinauralTestDetailId!.Value)
                        .ToList();

                    // Each BinauralTestDetailId becomes one row with the newest left and newest
                    // right test in that binaural group; older tests of the same ear in the group
                    // are not shown.
                    foreach (var group in allSubreportData)
                    {
                        var binauralTestDetailId = group.Key;

                        // Either ear may be missing, which leaves that side of the row empty.
                        var left = group.FirstOrDefault(data => data.AudiologyTestInformation.BinauralTestDetailId == binauralTestDetailId && data.AudiologyTestInformation.ETestObject == TestObject.LeftEar);
                        var right = group.FirstOrDefault(data => data.AudiologyTestInformation.BinauralTestDetailId == binauralTestDetailId && data.AudiologyTestInformation.ETestObject == TestObject.RightEar);
                        subreportData.Add(new AddLeftRightSubreportsData { LeftTestData = left, RightTestData = right });
                    }

                    // this handles tests without a BinauralTestDetailId, if any
                    var dataList = subreportTestData
                        .Select(data => new SubreportTestData
                        {
                            AudiologyTestInformation = data.Key.First(),
                            Comments = data.Value
                        })
                        .Where(data => data.AudiologyTestInformation.BinauralTestDetailId == null)
                        .OrderByDescending(data => data.AudiologyTestInformation.TestDate)
                        .ToList();

                    // Pairs the remaining tests greedily: each round removes the newest remaining
                    // left and the newest remaining right. Remove with null changes nothing.
                    // Example: remaining R1, L1, R2 (newest first) give rows (L1, R1) and then
                    // (null, R2).
                    while (dataList.Any())
                    {
                        SubreportTestData left = dataList.FirstOrDefault(data => data.AudiologyTestInformation.ETestObject == TestObject.LeftEar);
                        dataList.Remove(left);
                        SubreportTestData right = dataList.FirstOrDefault(data => data.AudiologyTestInformation.ETestObject == TestObject.RightEar);
                        dataList.Remove(right);
                        // Without this break, entries for other test objects would keep dataList
                        // non-empty and the loop would never end.
                        if (left == null && right == null)
                            break;
                        subreportData.Add(new AddLeftRightSubreportsData { LeftTestData = left, RightTestData = right });
                    }

                    // Binaural rows come before unpaired rows in the same nested report for this
                    // signature.
                    if (subreportData.Any())
                    {
                        AddLeftRightSubreports(subreportData);
                        // add page break
                        DevExpress.XtraReports.UI.SubBand subBand1 = new DevExpress.XtraReports.UI.SubBand();
                        subBand1.Controls?.Add(new XRPageBreak());
                        this.detailBand1.SubBands.Add(subBand1);
                    }
                    subreportData.Clear();
                }
            }
        }

        /// <summary>
        /// Adds two side-by-side subreports (left ear and right ear), one for each element in the provided data, stacked vertically on a nested subreport.
        ///
        ///                                column 1                 |               column 2
        /// +--------------------------------------------------------+------------------------------------------+  ---
        /// |                                               | TextDataRight 1 | TextDataLeft 1 |                |   ^ 
        /// |                                      Right Ear|      Left Ear   |                | TL - TR        |   |
        /// |                                            | | |                |                |                |  data[0].Height
        /// +--------------------------------------------------------+------------------------------------------+  [0].top + data[0].Height
        /// |                                               | TextDataRight 2 | TextDataLeft 2 |                |   ^ 
        /// |                                            | | |                |                |                |   |
        /// |                                            | | |                |                |                |  data[1].Height
        /// +--------------------------------------------------------+------------------------------------------+  [1].top
        /// |                                            | | |                |                |                |   ^ 
        /// |                                            | | |                |                |                |   |
        /// |                                            | | |                |                |                |  data[2].Height
        /// |                                            | | |                |                |                |   |
        /// +--------------------------------------------------------+------------------------------------------+  [2].top
        ///
        /// Each report will be added into a summary report in a row that is exactly the height of the maximum height of the left and right report.
        /// </summary>
        /// <param name="subreportData">List of subreports with the left and right parameter.</param>
        private void AddLeftRightSubreports(List<AddLeftRightSubreportsData> subreportData)
        {
            // Collect all side by side subreports in a container report (for each sequence group)
            var nestedReport = new XtraReport();
            // The nested report has a single detail band; every row is a subreport control placed
            // at an explicit Y offset inside it.
            var container = new DetailBand();
            nestedReport.Bands.Add(container);
            // reference point for adding sub reports of exact height into the current summary sub report (to avoid overlapping)
            float currentHeight = 0;
            // One row per element, in list order, each rendered as its own side-by-side report.
            foreach (var subreportLeftRightParameterList in subreportData)
            {
                var sideBySideReport = new XtraReport();
                // KeepTogether asks the printing engine not to split a row's band across pages.
                var sideBySideReportDetailBand = new DetailBand() { KeepTogether = true };
                sideBySideReport.Bands.Add(sideBySideReportDetailBand);
                // These are the HeightF values of the two XRSubreport controls, read right after
                // adding; they set the vertical offset of the next row.
                var (leftSubReportHeight, rightSubReportHeight) = AddLeftRightSubreportTestDataToDetailBand(subreportLeftRightParameterList.LeftTestData, subreportLeftRightParameterList.RightTestData, sideBySideReportDetailBand);
                var maxSubReportHeight = Math.Max(leftSubReportHeight, rightSubReportHeight);
                // Renders the row before the labels are added, so the measured height covers only
                // the detail subreports; it is used solely as the label height.
                var finalSubReportHeight = CalculateSubReportHeight(sideBySideReport);

                // Starts from each test's TestName, which may be null.
                var leftText = subreportLeftRightParameterList.LeftTestData?.AudiologyTestInformation.TestName;
                var rightText = subreportLeftRightParameterList.RightTestData?.AudiologyTestInformation.TestName;
                // Built per row from the configured language; an unknown culture name makes the
                // CultureInfo constructor throw.
                var cultureInfo = new CultureInfo(_systemLanguage);
                // When the provider returns a name, it is prefixed. Example: type name "A" with
                // TestName "B" gives "A - B"; with an empty TestName the result is just "A".
                if (subreportLeftRightParameterList.LeftTestData?.AudiologyTestInformation?.TestType != null)
                {
                    string? testName = _testTypeNameProviderService.Get((int)subreportLeftRightParameterList.LeftTestData.AudiologyTestInformation.TestType, cultureInfo);
                    if (!string.IsNullOrEmpty(testName))
                    {
                        leftText = testName + (string.IsNullOrEmpty(leftText) ? "" : " - ") + leftText;
                    }
                }
                if (subreportLeftRightParameterList.RightTestData?.AudiologyTestInformation?.TestType != null)
                {
                    string? testName = _testTypeNameProviderService.Get((int)subreportLeftRightParameterList.RightTestData.AudiologyTestInformation.TestType, cultureInfo);
                    if (!string.IsNullOrEmpty(testName))
                    {
                        rightText = testName + (string.IsNullOrEmpty(rightText) ? "" : " - ") + rightText;
                    }
                }
                // Both labels are always created, but each is added only when that ear has test
                // data.
                var (leftLabel, rightLabel) = CreateLeftRightLabel(leftText, rightText, finalSubReportHeight);
                if (subreportLeftRightParameterList.LeftTestData != null)
                    sideBySideReportDetailBand.Controls.Add(leftLabel);
                if (subreportLeftRightParameterList.RightTestData != null)
                    sideBySideReportDetailBand.Controls.Add(rightLabel);

                // Add this side by side report as a single plot into the summary report
                container.Controls.Add(new XRSubreport
                {
                    ReportSource = sideBySideReport,
                    LocationF = new PointF(0, currentHeight),
                });
                // The next row starts below the taller subreport plus spacing. Example: heights
                // 300 and 280 put the next row at currentHeight + 307.5.
                currentHeight += maxSubReportHeight + SubReportVerticalSpacing;
            }

            // reference height for new report band to avoid overlapping
            float referenceHeight = 0f;
            // Uses the bottom edge of the last control directly in detailBand1 (not in its
            // sub-bands) as the Y position of the nested subreport; with no controls it is 0.
            int count = this.detailBand1.Controls.Count - 1;
            if (count >= 0)
            {
                var report = this.detailBand1.Controls[count];
                referenceHeight = report.LocationF.Y + report.HeightF;
            }

            // Each call appends a new sub-band, so batches stack in call order after earlier
            // batches and their page breaks.
            var nestedSubBand = new SubBand();
            nestedSubBand.Controls.Add(new XRSubreport
            {
                ReportSource = nestedReport,
                LocationF = new PointF(0, referenceHeight)
            });
            this.detailBand1.SubBands.Add(nestedSubBand);
        }

        /// <summary>
        /// Builds one parameter set per present ear: a single-test array, comment parameters only
        /// when non-empty, and the side-by-side flag. Each set goes to a resolved, scaled detail
        /// subreport. The right ear goes to the left side after the label column, the left ear to
        /// the right side before its label. Returns the control heights, 0 for a missing ear.
        /// </summary>
        private (float LeftSubReportHeight, float RightSubReportHeight) AddLeftRightSubreportTestDataToDetailBand(SubreportTestData? leftTestData, SubreportTestData? rightTestData, DetailBand detailBand)
        {
            float leftSubReportHeight = 0;
            float rightSubReportHeight = 0;

            if (leftTestData != null)
            {
                var leftReportParameterSet = new ReportParameterSet();
                leftReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterAudiologyTestInformationList, new AudiologyTestInformation[] { leftTestData.AudiologyTestInformation }));
                // Comment parameters are omitted rather than passed empty; both sequences must be
                // non-null for Any() to work.
                if (leftTestData.Comments.FreeTextComments.Any())
                    leftReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestFreeTextComments, leftTestData.Comments.FreeTextComments));
                if (leftTestData.Comments.PredefinedCommentAssociations.Any())
                    leftReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestPredefinedComments, leftTestData.Comments.PredefinedCommentAssociations));
                leftReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.SideBySideReportParameterFlag, true));

                var innerReportLeft = _typeResolverService.Resolve<ScreeningResultTestDetailReportSubReport>();
                innerReportLeft.CustomScale = SideBySideScale;
                innerReportLeft.ReportParameterSet = leftReportParameterSet;

                var leftSubreport = new XRSubreport();
                // Offsets by RightF × scale plus the label column and spacing, so a subreport
                // RightF × scale wide ends 2 units before the left label at RightF − 25.
                leftSubreport.LocationF = new PointF(this.RightF - (this.RightF * SideBySideScale) - SubReportNameLabelWidth - SubReportNameLabelSpacing, 0);
                leftSubreport.ReportSource = innerReportLeft;
                detailBand.Controls.Add(leftSubreport);
                // Read before any document is created, so this is the control's layout height, not
                // the rendered content height.
                leftSubReportHeight = leftSubreport.HeightF;
            }

            if (rightTestData != null)
            {
                var rightReportParameterSet = new ReportParameterSet();
                rightReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterAudiologyTestInformationList, new AudiologyTestInformation[] { rightTestData.AudiologyTestInformation }));
                if (rightTestData.Comments.FreeTextComments.Any())
                    rightReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestFreeTextComments, rightTestData.Comments.FreeTextComments));
                if (rightTestData.Comments.PredefinedCommentAssociations.Any())
                    rightReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestPredefinedComments, rightTestData.Comments.PredefinedCommentAssociations));
                rightReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.SideBySideReportParameterFlag, true));

                var innerReportRight = _typeResolverService.Resolve<ScreeningResultTestDetailReportSubReport>();
                innerReportRight.CustomScale = SideBySideScale;
                innerReportRight.ReportParameterSet = rightReportParameterSet;

                var rightSubreport = new XRSubreport();
                // X = 25 + 2 = 27: right of the right-ear label column, which spans 0 to 25.
                rightSubreport.LocationF = new PointF(SubReportNameLabelWidth + SubReportNameLabelSpacing, 0);
                rightSubreport.ReportSource = innerReportRight;
                detailBand.Controls.Add(rightSubreport);
                rightSubReportHeight = rightSubreport.HeightF;
            }

            return (leftSubReportHeight, rightSubReportHeight);
        }

        /// <summary>
        /// Creates the ear labels (left and right) that will be placed to the left/right of the corresponding nested subreport.
        /// The labels are anchored to the top and bottom (AnchorVertical) and rotated 90/-90 so that the writing direction points towards
        /// the adjacent subreport.
        /// </summary>
        private (XRLabel Left, XRLabel Right) CreateLeftRightLabel(
            string? leftText,
            string? rightText,
            float height)
        {
            // Placed in the last 25 units before RightF, next to the left-ear subreport; the
            // height is the rendered row height passed in by AddLeftRightSubreports.
            var leftLabel = new XRLabel
            {
                Angle = -90,
                AnchorVertical = VerticalAnchorStyles.Both,
                BackColor = Color.DodgerBlue,
                ForeColor = Color.White,
                HeightF = height,
                WidthF = SubReportNameLabelWidth,
                LocationF = new PointF(this.RightF - SubReportNameLabelWidth, 0),
                TextAlignment = TextAlignment.MiddleCenter,
                Text = leftText
            };
            // The font is replaced after construction so that it keeps the label's default font
            // name but uses 11 pt bold.
            leftLabel.Font = new Font(leftLabel.Font.Name, SubReportNameLabelFontSize, FontStyle.Bold);

            // No LocationF is set, so this label keeps the default position, in the column that
            // rightSubreport leaves free at X 0 to 25.
            var rightLabel = new XRLabel
            {
                Angle = 90,
                AnchorVertical = VerticalAnchorStyles.Both,
                BackColor = Color.Red,
                ForeColor = Color.White,
                HeightF = height,
                WidthF = SubReportNameLabelWidth,
                TextAlignment = TextAlignment.MiddleCenter,
                Text = rightText
            };
            rightLabel.Font = new Font(rightLabel.Font.Name, SubReportNameLabelFontSize, FontStyle.Bold);

            return (leftLabel, rightLabel);
        }

        /// <summary>
        /// Takes the report and calculates the height if it by iterating through the bricks and checking their y-coordinate and their height.
        /// The maximum of those two is taken to be the height of the report.
        /// </summary>
        private float CalculateSubReportHeight(XtraReport report)
        {
            // Stays 0 when no visual brick is found, which would give zero-height labels.
            float finalSubReportHeight = 0;
            // Create a document to see the report
            report.CreateDocument();
            // Iterate through all bricks and get the height from there.
            foreach (Page page in report.Pages)
            {
                // Walks bricks nested inside containers, not just top-level ones, so inner
                // subreport content is measured too.
                var bricks = new DevExpress.XtraPrinting.Native.NestedBrickIterator(page.InnerBricks);
                while (bricks.MoveNext())
                {
                    // Non-visual bricks give null values; a comparison with null is false, so they
                    // are skipped.
                    var visualBrick = bricks.CurrentBrick as VisualBrick;
                    float? currentHeight = visualBrick?.Location.Y;
                    float? currentHeightSize = visualBrick?.Size.Height;
                    // Bottom edge of the brick; the maximum bottom over all bricks of all pages is
                    // kept, not a sum of page heights.
                    float? calculosity = currentHeight + currentHeightSize;

                    float defaultReportSize = finalSubReportHeight;
                    if (calculosity > defaultReportSize)
                    {
                        finalSubReportHeight = currentHeight.Value + currentHeightSize.Value;
                    }
                }
            }

            // output should be in same format as the report
            switch (ReportUnit)
            {
                case ReportUnit.HundredthsOfAnInch:
                    finalSubReportHeight = GraphicsUnitConverter.Convert(finalSubReportHeight, GraphicsUnit.Document, GraphicsUnit.Inch) * 100;
                    break;

                case ReportUnit.TenthsOfAMillimeter:
                    finalSubReportHeight = GraphicsUnitConverter.Convert(finalSubReportHeight, GraphicsUnit.Document, GraphicsUnit.Millimeter) * 10;
                    break;

                default:
                    break;
            }

            return finalSubReportHeight;
        }

        /// <summary>
        /// Loads the embedded .repx layout by resource name and binds each field by its control
        /// name; the names must match the layout for the fields to be assigned.
        /// </summary>
        private void InitializeComponent()
        {
            var reportInitializer = new ReportInitializer(this, "QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultSideBySide.SinglePatientScreeningResultSideBySideSubReport.repx");
            topMarginBand1 = reportInitializer.GetControl<TopMarginBand>("topMarginBand1");
            detailBand1 = reportInitializer.GetControl<DetailBand>("detailBand1");
            bottomMarginBand1 = reportInitializer.GetControl<BottomMarginBand>("bottomMarginBand1");
            PageHeader = reportInitializer.GetControl<PageHeaderBand>("PageHeader");
            _tcImageLeftEarColumn = reportInitializer.GetControl<XRPictureBox>("_tcImageLeftEarColumn");
            _tcImageRightEarColumn = reportInitializer.GetControl<XRPictureBox>("_tcImageRightEarColumn");
        }
    }
}
