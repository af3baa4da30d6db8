/*
 * Lays out screening test results as side-by-side rows for printing, with the left-ear report in
 * the right-hand column and the right-ear report in the left-hand column, each with a coloured,
 * rotated name label. On each BeforePrint the report removes the sub-bands it added earlier, sets
 * the header ear images, paper format and font, then reads the audiology test list parameter.
 * Tests are paired into left/right rows, first those with sequence information and then the rest
 * grouped by test type signature. Each batch of rows becomes a container report of stacked row
 * reports, embedded in a new sub-band of the detail band and followed by a page-break sub-band.
 * Each side is a ScreeningResultTestDetailReportSubReport scaled down, and the labels take the
 * row's rendered height from CalculateSubReportHeight.
 */
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ScreeningReports.Extensions;
using QuareVel.ScreeningReports.SubReports.ScreeningResultTestDetail;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultSideBySide
{
    public partial class SinglePatientScreeningResultSideBySidePrintSubReport : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Set as CustomScale on each side's detail report, and also used as the share of the right
        /// edge reserved for the left-ear column; e.g. at an edge of 707 that column takes 707 ×
        /// 0.455 ≈ 321.7 units.
        /// </summary>
        private const float SideBySideScale = 0.455f;
        /// <summary>
        /// Gap added below each row when AddLeftRightSubreports computes the vertical position of
        /// the next row.
        /// </summary>
        private const float SubReportVerticalSpacing = 7.5f;
        /// <summary>
        /// Width of each rotated name label; the right-ear column starts after this width plus
        /// SubReportNameLabelSpacing, at x = 27.
        /// </summary>
        private const float SubReportNameLabelWidth = 25.0f;
        private const float SubReportNameLabelSpacing = 2.0f;
        private const float SubReportNameLabelFontSize = 11.0f;
        /// <summary>
        /// Replaces the report's RightF as the right edge when PaperKind is A5, both for placing
        /// the left-ear column and for placing its label.
        /// </summary>
        private const float A4ToA5PaperRightMargin = 707.0f;

        private readonly ISetupReportService _reportSetupService;
        private readonly ITypeResolverService _typeResolverService;
        /// <summary>
        /// Resolved per tracking configuration in the constructor; it turns a numeric test type and
        /// a culture into the prefix of a row label.
        /// </summary>
        private readonly IProvideTestTypeName _testTypeNameProviderService;
        private readonly ICreateReportParameterService _reportParameterCreationService;
        /// <summary>
        /// Read once at construction; AddLeftRightSubreports builds a CultureInfo from it for each
        /// row's label lookup.
        /// </summary>
        private readonly string _systemLanguage;

        /// <summary>Number of sub-bands defined by the layout, before any are added at print time.</summary>
        private readonly int _initialSubBandCount;

        /// <summary>
        /// Builds the designed bands and records how many sub-bands they hold, so OnBeforePrint can
        /// strip later additions. It also ties the BeforePrint handler to the report's lifetime by
        /// detaching it on Disposed.
        /// </summary>
        private SinglePatientScreeningResultSideBySidePrintSubReport()
        {
            InitializeComponent();
            _initialSubBandCount = detailBand1.SubBands.Count;

            this.BeforePrint += OnBeforePrint;

            this.Disposed += (s, e) =>
            {
                this.BeforePrint -= OnBeforePrint;
            };
        }

        /// <summary>
        /// Both configuration loaders are read right away and are not kept; the other services are
        /// stored for use at print time. Any null argument throws ArgumentNullException.
        /// </summary>
        public SinglePatientScreeningResultSideBySidePrintSubReport(
            ISetupReportService reportSetupService,
            ITypeResolverService typeResolverService,
            ICreateReportParameterService reportParameterCreationService,
            ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
            : this()
        {
            if (loadCommonSystemConfigurationService == null) throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
            if (loadTrackingSystemConfigurationService == null) throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));

            this._reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
            this._typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            this._reportParameterCreationService = reportParameterCreationService ?? throw new ArgumentNullException(nameof(reportParameterCreationService));

            this._systemLanguage = loadCommonSystemConfigurationService.Load().SystemLanguage;

            // When the tracking configuration has no ID, the factory default signature selects the
            // name provider instead.
            Guid trackingSystemConfigurationId = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings;
            _testTypeNameProviderService = typeResolverService.ResolveOrFactoryDefault<IProvideTestTypeName>(trackingSystemConfigurationId);
        }

        /// <summary>
        /// Must be set before printing. When it is null or lacks the audiology test information
        /// list, OnBeforePrint stops after the header images, paper format and font are applied,
        /// and no rows are added.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        /// Rebuilds all dynamic content of detailBand1 each time the report is about to print, so
        /// printing the same instance twice yields the same layout.
        /// </summary>
        private void OnBeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Sub-bands added by an earlier print are removed, so each document is composed once.
            while (detailBand1.SubBands.Count > _initialSubBandCount)
                detailBand1.SubBands.RemoveAt(detailBand1.SubBands.Count - 1);

            // set ear images
            _tcImageLeftEarColumn.ApplyImage(ScreeningReports.Resources.ReportResources.Ear_Left);
            _tcImageRightEarColumn.ApplyImage(ScreeningReports.Resources.ReportResources.Ear_Right);

            // set paper format
            _reportSetupService.ApplyPaperFormat(this);

            // set system language font
            _reportSetupService.ApplySystemLanguageFont(this);

            // get report parameter
            if (ReportParameterSet?.TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformationList, out Dictionary<AudiologyTestInformation[], (IEnumerable<FreeTextComment>, IEnumerable<PredefinedCommentAssociation>)> reportParameterAudiologyTestInformationList) != true)
                return;
            // A parameter that is present but holds null also leaves the report with only its
            // header.
            if (reportParameterAudiologyTestInformationList == null)
                return;

            // addLeftRightSubreportsData collects the rows of the sequence pass; testData is the
            // batch handed to AddLeftRightSubreports, and it is emptied after each flush.
            List<AddLeftRightSubreportsData> addLeftRightSubreportsData = [];
            List<AddLeftRightSubreportsData> testData = [];

            // process all tests with sequence information
            List<IGrouping<Guid, SubreportTestData>> sequenceGroups = reportParameterAudiologyTestInformationList
                .Where(data => data.Key.All(ati => ati.SequenceGroupId != null))
                .Select(data => new SubreportTestData { AudiologyTestInformation = data.Key.First(), Comments = data.Value })
                .OrderByDescending(data => data.AudiologyTestInformation.TestDate)
                .GroupBy(data => data.AudiologyTestInformation.SequenceGroupId!.Value)
                .ToList();

            // process all tests with sequence information: iterate via sequence groups
            foreach (IGrouping<Guid, SubreportTestData> sequenceGroup in sequenceGroups)
            {
                // Groups come from entries in which every test has a sequence group ID, each
                // reduced to the first test of its array. The list was sorted newest-first before
                // GroupBy, which keeps source order, so groups appear newest-first and so do the
                // items within each group.
                Guid sequenceGroupId = sequenceGroup.Key;

                // all test steps belonging to a single sequence group have the same patient and test information, differing only in their test object and step order.;
                // therefore, we can grab the tests for a specific (sequence group id, test object) using key / value pairs here and iterate.;
                // note that we omit test information which have no matching pair here (because they belong to 'none combined' tests such as IEC405 External, IEC405 External Cal, IEC406 External).;
                List<SubreportTestData> sequenceGroupRightEarTestData = sequenceGroup.Where(data => data.AudiologyTestInformation.SequenceGroupId == sequenceGroupId && data.AudiologyTestInformation.ETestObject == TestObject.RightEar)
                    .ToList();
                List<SubreportTestData> sequenceGroupLeftEarTestData = sequenceGroup.Where(data => data.AudiologyTestInformation.SequenceGroupId == sequenceGroupId && data.AudiologyTestInformation.ETestObject == TestObject.LeftEar)
                    .ToList();

                // FirstOrDefault therefore takes the newest Dpgram and the newest Oaereport test
                // for each ear; further tests of those types, and tests of other types in the
                // group, produce no row.
                SubreportTestData? rightEarDpoaeTestData = sequenceGroupRightEarTestData.FirstOrDefault(data => data.AudiologyTestInformation.ETestType == TestType.Dpgram);
                SubreportTestData? leftEarDpoaeTestData = sequenceGroupLeftEarTestData.FirstOrDefault(data => data.AudiologyTestInformation.ETestType == TestType.Dpgram);
                SubreportTestData? rightEarSoaeTestData = sequenceGroupRightEarTestData.FirstOrDefault(data => data.AudiologyTestInformation.ETestType == TestType.Oaereport);
                SubreportTestData? leftEarSoaeTestData = sequenceGroupLeftEarTestData.FirstOrDefault(data => data.AudiologyTestInformation.ETestType == TestType.Oaereport);

                // A row is added when at least one ear has data, and the missing side stays null;
                // the Dpgram row of a group comes before its Oaereport row.
                if (leftEarDpoaeTestData != null || rightEarDpoaeTestData != null)
                    addLeftRightSubreportsData.Add(new AddLeftRightSubreportsData
                    {
                        LeftTestData = leftEarDpoaeTestData,
                        RightTestData = rightEarDpoaeTestData
                    });

                if (leftEarSoaeTestData != null || rightEarSoaeTestData != null)
                    addLeftRightSubreportsData.Add(new AddLeftRightSubreportsData
                    {
                        LeftTestData = leftEarSoaeTestData,
                        RightTestData = rightEarSoaeTestData
                    });
            }

            // sequence tests: add collected and processed entries to main subreport list, then make space for next set
            testData.AddRange(addLeftRightSubreportsData);
            addLeftRightSubreportsData.Clear();

            // all collected test have now been added, flush them to the detail band
            if (testData.Any())
            {
                // All sequence rows go into one container sub-band, and the following page-break
                // sub-band makes the non-sequence output start on a new page.
                AddLeftRightSubreports(testData);

                detailBand1.SubBands.Add(new SubBand { Controls = { new XRPageBreak() } });
            }
            // Emptied so that the first test type group below starts with an empty batch.
            testData.Clear();


            // ... and now the same procedure again, this time for tests without sequence information
            IEnumerable<IGrouping<Guid, KeyValuePair<AudiologyTestInformation[], (IEnumerable<FreeTextComment>, IEnumerable<PredefinedCommentAssociation>)>>>
                testTypeNameGroups = reportParameterAudiologyTestInformationList
                .Where(data => data.Key.All(ati => ati.SequenceGroupId == null) && data.Key.FirstOrDefault()?.TestTypeSignature != null)
                .GroupBy(data => data.Key.First().TestTypeSignature)
                .ToList();

            // Entries with no sequence group ID on any test and a type signature on their first
            // test are grouped by that signature. An entry that mixes tests with and without
            // sequence IDs falls into neither pass. Each signature group is paired and flushed on
            // its own.
            foreach (IGrouping<Guid, KeyValuePair<AudiologyTestInformation[], (IEnumerable<FreeTextComment>, IEnumerable<PredefinedCommentAssociation>)>> testTypeNameGroup in testTypeNameGroups)
            {
                // transitional: clear Binaural Test Detail ID from all these tests in order to reliably catch erroneous values from older firmware versions
                List<AudiologyTestInformation>? tests = testTypeNameGroup?.SelectMany(kvp => kvp.Key).Where(kvp => kvp?.BinauralTestDetailId != null).GroupBy(kvp => kvp.BinauralTestDetailId).Where(g => g.Count() < 2).SelectMany(g => g).ToList();
                foreach (AudiologyTestInformation test in tests ?? [])
                    if (test != null)
                        test.BinauralTestDetailId = null;

                // extract tests with Binaural Test Detail ID
                List<IGrouping<Guid, SubreportTestData>> binauralGroups = testTypeNameGroup?
                    .Select(data => new SubreportTestData { AudiologyTestInformation = data.Key.First(), Comments = data.Value })
                    .Where(data => data.AudiologyTestInformation.BinauralTestDetailId != null)
                    .OrderByDescending(data => data.AudiologyTestInformation.TestDate)
                    .GroupBy(data => data.AudiologyTestInformation.BinauralTestDetailId!.Value)
                    .ToList() ?? [];

                // Groups keep the newest-first order, so each row takes the newest left and the
                // newest right test with that ID. A group with one ear only gives a row whose
                // other side is null, and tests beyond the first per ear are not shown.
                foreach (IGrouping<Guid, SubreportTestData> binauralGroup in binauralGroups)
                {
                    Guid binauralTestDetailId = binauralGroup.Key;
                    SubreportTestData? leftTestData = binauralGroup.FirstOrDefault(data => data.AudiologyTestInformation.BinauralTestDetailId == binauralTestDetailId && data.AudiologyTestInformation.ETestObject == TestObject.LeftEar);
                    SubreportTestData? rightTestData = binauralGroup.FirstOrDefault(data => data.AudiologyTestInformation.BinauralTestDetailId == binauralTestDetailId && data.AudiologyTestInformation.ETestObject == TestObject.RightEar);
                    testData.Add(new AddLeftRightSubreportsData
                    {
                        LeftTestData = leftTestData,
                        RightTestData = rightTestData
                    });
                }

                // extract other tests
                List<SubreportTestData> unidentifiedTestData = testTypeNameGroup?
                    .Select(data => new SubreportTestData { AudiologyTestInformation = data.Key.First(), Comments = data.Value })
                    .Where(data => data.AudiologyTestInformation.BinauralTestDetailId == null)
                    .OrderByDescending(data => data.AudiologyTestInformation.TestDate)
                    .ToList() ?? [];
                // Pairs the remaining tests by position: each pass takes the newest left test and
                // the newest right test still in the list. E.g. left tests L1, L2, L3 and right
                // test R1, newest first, give the rows (L1, R1), (L2, null) and (L3, null).
                while (unidentifiedTestData.Any())
                {
                    SubreportTestData? leftTestData = unidentifiedTestData.FirstOrDefault(data => data.AudiologyTestInformation.ETestObject == TestObject.LeftEar);
                    // When no left test remains, removing null finds nothing, and the list is left
                    // as it was.
                    unidentifiedTestData.Remove(leftTestData!);

                    SubreportTestData? rightTestData = unidentifiedTestData.FirstOrDefault(data => data.AudiologyTestInformation.ETestObject == TestObject.RightEar);
                    unidentifiedTestData.Remove(rightTestData!);
                    // Ends the loop once neither ear is found, even if tests with some other test
                    // object remain, since those are never removed.
                    if (leftTestData == null && rightTestData == null)
                        break;

                    testData.Add(new AddLeftRightSubreportsData
                    {
                        LeftTestData = leftTestData,
                        RightTestData = rightTestData
                    });
                }

                // non-sequence tests: add collected and processed entries to main subreport list, then make space for next set
                if (testData.Any())
                {
                    // Each test type signature group gets its own container sub-band and its own
                    // trailing page break.
                    AddLeftRightSubreports(testData);

                    detailBand1.SubBands.Add(new SubBand { Controls = { new XRPageBreak() } });
                }
                testData.Clear();
            }
        }

        /// <summary>
        /// Builds one container report whose detail band stacks one row report per entry, then
        /// embeds the container in a new sub-band of detailBand1. Each row holds the side reports
        /// from AddLeftRightSubreportTestDataToDetailBand plus their name labels.
        /// </summary>
        private void AddLeftRightSubreports(List<AddLeftRightSubreportsData> subreportData)
        {
            // the container report for the sub reports to be added
            XtraReport container = new XtraReport();
            DetailBand containerBand = new DetailBand();
            container.Bands.Add(containerBand);

            // add the sub-reports
            float verticalLocation = 0;

            // verticalLocation adds up row heights plus spacing; e.g. rows of 200 and 150 put the
            // second row at 207.5 and the third at 365.
            foreach (AddLeftRightSubreportsData addSubreportData in subreportData)
            {
                // prepare the container sub report
                XtraReport subReport = new XtraReport();
                // KeepTogether asks the printing engine to keep a row's band on one page instead
                // of splitting it.
                DetailBand detailbBand = new DetailBand { KeepTogether = true };
                subReport.Bands.Add(detailbBand);

                // add test data to detail band of the container report
                (float leftHeight, float rightHeight) = AddLeftRightSubreportTestDataToDetailBand(addSubreportData.LeftTestData, addSubreportData.RightTestData, detailbBand);
                // Row stacking uses the larger of the two XRSubreport control heights, not the
                // height of the rendered content.
                float height = Math.Max(leftHeight, rightHeight);

                // calculate the container report dimensions
                float mergedHeight = CalculateSubReportHeight(subReport);

                // add labels for left hand headline and right hand headline
                string? leftText = addSubreportData.LeftTestData?.AudiologyTestInformation.TestName;
                string? rightText = addSubreportData.RightTestData?.AudiologyTestInformation.TestName;

                // The culture chooses the language of the test type name that prefixes each label.
                CultureInfo ci = new CultureInfo(_systemLanguage);

                // With a type name "A" and a test name "B" the label reads "A - B"; an empty test
                // name leaves just "A", and an empty type name keeps the test name alone.
                if (addSubreportData.LeftTestData?.AudiologyTestInformation?.TestType != null)
                {
                    string? left = _testTypeNameProviderService.Get((int)addSubreportData.LeftTestData!.AudiologyTestInformation.TestType, ci);
                    if (!string.IsNullOrEmpty(left))
                        leftText = left + (string.IsNullOrEmpty(leftText) ? "" : " - ") + leftText;
                }

                if (addSubreportData.RightTestData?.AudiologyTestInformation?.TestType != null)
                {
                    string? right = _testTypeNameProviderService.Get((int)addSubreportData.RightTestData!.AudiologyTestInformation.TestType, ci);
                    if (!string.IsNullOrEmpty(right))
                        rightText = right + (string.IsNullOrEmpty(rightText) ? "" : " - ") + rightText;
                }

                // add the labels to the report
                (XRLabel leftLabel, XRLabel rightLabel) = CreateLeftRightLabel(leftText, rightText, mergedHeight);

                // The labels are built after CalculateSubReportHeight rendered the row, so their
                // height equals the rendered extent of the side reports alone. A label is added
                // only for a side that has data.
                if (addSubreportData.LeftTestData != null)
                    detailbBand.Controls.Add(leftLabel);
                if (addSubreportData.RightTestData != null)
                    detailbBand.Controls.Add(rightLabel);

                // add the sub report to the container report
                containerBand.Controls.Add(new XRSubreport { ReportSource = subReport, LocationF = new PointF(0, verticalLocation) });

                // adjust the vertical location for the next sub report
                verticalLocation += height + SubReportVerticalSpacing;
            }

            // determine the vertical location of the last object on the detail band
            float verticalLocationBelowLastObject = 0;
            // The offset is read from detailBand1's own controls, not from its sub-bands; the
            // designed layout puts no controls there, so it stays at 0.
            int lastDetailBandControlIndex = detailBand1.Controls.Count - 1;
            if (lastDetailBandControlIndex >= 0)
                verticalLocationBelowLastObject = detailBand1.Controls[lastDetailBandControlIndex]!.LocationF.Y + detailBand1.Controls[lastDetailBandControlIndex]!.HeightF;

            // create a sub band to embed the container report in
            SubBand subBand = new SubBand();
            // Each call adds a separate sub-band, so the batches print in the order OnBeforePrint
            // flushes them.
            subBand.Controls.Add(new XRSubreport { ReportSource = container, LocationF = new PointF(0, verticalLocationBelowLastObject) });

            // add the sub band to the detail band
            detailBand1.SubBands.Add(subBand);
        }

        /// <summary>
        /// Creates up to two ScreeningResultTestDetailReportSubReport instances. Each gets a
        /// parameter set holding a one-test array, its free text and predefined comments when these
        /// are non-empty, and the side-by-side flag, and is scaled by SideBySideScale. Returns the
        /// design heights of the XRSubreport controls, with 0 for an absent side.
        /// </summary>
        private (float leftHeight, float rightHeight) AddLeftRightSubreportTestDataToDetailBand(SubreportTestData? leftTestData, SubreportTestData? rightTestData, DetailBand detailBand)
        {
            float leftHeight = 0;
            float rightHeight = 0;

            // add LH report
            if (leftTestData != null)
            {
                ReportParameterSet leftReportParameterSet = new ReportParameterSet();
                leftReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterAudiologyTestInformationList, new AudiologyTestInformation[] { leftTestData.AudiologyTestInformation }));
                // Both names refer to the same set, so the comment and flag parameters added below
                // go into the set that was just created.
                ReportParameterSet leftReportSubReportParameterSet = leftReportParameterSet;

                // filter available free text comments
                if (leftTestData.Comments.Item1.Any())
                    leftReportSubReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestFreeTextComments, leftTestData.Comments.Item1));

                // filter available predefined comments
                if (leftTestData.Comments.Item2.Any())
                    leftReportSubReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestPredefinedComments, leftTestData.Comments.Item2));

                leftReportSubReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.SideBySideReportParameterFlag, true));

                ScreeningResultTestDetailReportSubReport leftReportSubReport = _typeResolverService.Resolve<ScreeningResultTestDetailReportSubReport>(null!);
                leftReportSubReport.CustomScale = SideBySideScale;
                leftReportSubReport.ReportParameterSet = leftReportSubReportParameterSet;

                XRSubreport leftSubreport = new XRSubreport();
                float rightMargin = this.PaperKind == DXPaperKind.A5 ? A4ToA5PaperRightMargin : this.RightF;
                // Places the left-ear column so that rightMargin × 0.455 + 27 units remain to its
                // right, room for the column, the 2-unit gap and the 25-unit label at rightMargin
                // − 25. On A5 this gives 707 − 321.685 − 25 − 2 ≈ 358.3.
                float leftSubreportXCoordinate = rightMargin - rightMargin * SideBySideScale - SubReportNameLabelWidth - SubReportNameLabelSpacing;
                leftSubreport.LocationF = new PointF(leftSubreportXCoordinate, 0);
                leftSubreport.ReportSource = leftReportSubReport;
                detailBand.Controls.Add(leftSubreport);

                // evaluate the dimensions of the sub report
                leftHeight = leftSubreport.HeightF;
            }

            // add RH report
            if (rightTestData != null)
            {
                ReportParameterSet rightReportParameterSet = new ReportParameterSet();
                rightReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterAudiologyTestInformationList, new AudiologyTestInformation[] { rightTestData.AudiologyTestInformation }));
                ReportParameterSet rightReportSubReportParameterSet = rightReportParameterSet;

                // filter available free text comments
                if (rightTestData.Comments.Item1.Any())
                    rightReportSubReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestFreeTextComments, rightTestData.Comments.Item1));

                // filter available predefined comments
                if (rightTestData.Comments.Item2.Any())
                    rightReportSubReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestPredefinedComments, rightTestData.Comments.Item2));

                rightReportSubReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.SideBySideReportParameterFlag, true));

                ScreeningResultTestDetailReportSubReport rightReportSubReport = _typeResolverService.Resolve<ScreeningResultTestDetailReportSubReport>(null!);
                rightReportSubReport.CustomScale = SideBySideScale;
                rightReportSubReport.ReportParameterSet = rightReportSubReportParameterSet;

                XRSubreport rightSubreport = new XRSubreport();
                // The right-ear column starts after the label width and the gap: 25 + 2 = 27.
                rightSubreport.LocationF = new PointF(SubReportNameLabelWidth + SubReportNameLabelSpacing, 0);
                rightSubreport.ReportSource = rightReportSubReport;
                detailBand.Controls.Add(rightSubreport);

                // evaluate the dimensions of the sub report
                rightHeight = rightSubreport.HeightF;
            }

            return (leftHeight, rightHeight);
        }

        /// <summary>
        /// Builds the two vertical name labels of a row, both 25 units wide and as tall as the
        /// given height. The left-ear label is blue, rotated −90° and placed at the right edge
        /// minus its width. The right-ear label is red, rotated 90° and not positioned here.
        /// </summary>
        private (XRLabel leftLabel, XRLabel rightLabel) CreateLeftRightLabel(string? leftText, string? rightText, float height)
        {
            float rightMargin = this.PaperKind == DXPaperKind.A5 ? A4ToA5PaperRightMargin : this.RightF;
            XRLabel leftLabel = new XRLabel
            {
                Angle = -90,
                AnchorVertical = VerticalAnchorStyles.Both,
                BackColor = Color.DodgerBlue,
                ForeColor = Color.White,
                HeightF = height,
                WidthF = SubReportNameLabelWidth,
                LocationF = new PointF(rightMargin - SubReportNameLabelWidth, 0),
                TextAlignment = TextAlignment.MiddleCenter,
                Text = leftText
            };
            // Keeps the label's font family but forces bold at SubReportNameLabelFontSize.
            leftLabel.Font = new System.Drawing.Font(leftLabel.Font.Name, SubReportNameLabelFontSize, System.Drawing.FontStyle.Bold);
            XRLabel rightLabel = new XRLabel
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
            rightLabel.Font = new System.Drawing.Font(rightLabel.Font.Name, SubReportNameLabelFontSize, System.Drawing.FontStyle.Bold);
            return (leftLabel, rightLabel);
        }

        /// <summary>
        /// Renders the report with CreateDocument and returns the lowest brick bottom found on any
        /// page, converted to the report's unit. Bottoms are compared across pages, not added
        /// together. A brick that is not a VisualBrick gives a null sum, which compares as false
        /// and is skipped.
        /// </summary>
        private float CalculateSubReportHeight(XtraReport report)
        {
            float height = 0;
            report.CreateDocument();
            foreach (Page page in report.Pages)
            {
                NestedBrickIterator iterator = new NestedBrickIterator(page.InnerBricks);
                while (iterator.MoveNext())
                {
                    VisualBrick? visualBrick = iterator.CurrentBrick as VisualBrick;
                    float? brickY = visualBrick?.Location.Y;
                    float? brickHeight = visualBrick?.Size.Height;
                    float? brickYbBrickHeight = brickY + brickHeight;
                    if (brickYbBrickHeight > height)
                        height = brickY!.Value + brickHeight!.Value;
                }
            }
            // The conversion treats brick coordinates as document units of 1/300 inch; e.g. a
            // bottom at 300 becomes 1 inch, reported as 100 hundredths. Any other report unit
            // returns the value as found.
            switch (report.ReportUnit)
            {
                case ReportUnit.HundredthsOfAnInch: height = GraphicsUnitConverter.Convert(height, GraphicsUnit.Document, GraphicsUnit.Inch) * 100f; break;
                case ReportUnit.TenthsOfAMillimeter: height = GraphicsUnitConverter.Convert(height, GraphicsUnit.Document, GraphicsUnit.Millimeter) * 10f; break;
            }
            return height;
        }

        /// <summary>
        /// One test entry reduced to the first test of its array, with that entry's free text and
        /// predefined comments.
        /// </summary>
        private class SubreportTestData
        {
            public required AudiologyTestInformation AudiologyTestInformation { get; set; }

            public required (IEnumerable<FreeTextComment>, IEnumerable<PredefinedCommentAssociation>) Comments { get; set; }
        }

        /// <summary>
        /// One printed row; either side may be null, and AddLeftRightSubreports then leaves out
        /// that side's report and label.
        /// </summary>
        private class AddLeftRightSubreportsData
        {
            public SubreportTestData? LeftTestData;
            public SubreportTestData? RightTestData;
        }
    }
}
