/*
 * Lays all tests from the dictionary out on one blank side-by-side report sized to the paper
 * format, then appends that report to the root report's detail band. Keys are sorted by test type,
 * newest date, then test object. Each key with a type signature gets a full-page test-detail
 * report keyed by that signature, wrapped in an XRSubreport and placed in one shared detail band.
 * Left-ear tests are placed at the right column's x position, right-ear tests at x 0, and
 * both-ears tests in the middle or at full width. Separate vertical cursors for the two columns
 * are aligned whenever the test type changes or a both-ears test is placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.UserInterface.SubReports.WithDevExpress;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.Reports.Services
{
    /// <summary>
    ///     CP(2407041050) Report creation service that attaches all audiometric tests that are avaialble in one dictionary and
    ///     zippy tests together
    ///     a report
    /// </summary>
    public class XtraSideBySidePatientTestsReportCreationService
    {
        private readonly ICreateReportParameterService _reportParameterCreationService;
        private readonly IProvideSubReportCreationService _subReportCreationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="XtraSideBySidePatientTestsReportCreationService"/> class.
        /// </summary>
        /// <param name="subReportCreationService">The report collection provider service.</param>
        /// <param name="reportParameterCreationService">CP(2406281459)</param>
        /// <exception cref="System.ArgumentNullException">
        /// subReportCreationService
        /// or
        /// reportParameterCreationService
        /// </exception>
        public XtraSideBySidePatientTestsReportCreationService(IProvideSubReportCreationService subReportCreationService, ICreateReportParameterService reportParameterCreationService)
        {
            _subReportCreationService = subReportCreationService ?? throw new ArgumentNullException(nameof(subReportCreationService));
            _reportParameterCreationService = reportParameterCreationService ?? throw new ArgumentNullException(nameof(reportParameterCreationService));
        }

        /// <summary>
        ///     CP(2407041048) Appends all given tests to the given report side by side
        /// </summary>
        /// <param name="rootReport">The report where the tests will be attached to</param>
        /// <param name="testDictionary">The test dictionary gained from a patient test list provider service.</param>
        /// <param name="paperFormat">The paper format.</param>
        /// <exception cref="System.ArgumentNullException">
        /// rootReport
        /// or
        /// testDictionary
        /// </exception>
        public void Append(XtraReport rootReport, Dictionary<AudiologyTestInformation, IJalrovexTestInformation> testDictionary, ReportPaperFormat paperFormat)
        {
            // Both arguments are required; no report is built when either is null.
            if(rootReport == null)
            {
                throw new ArgumentNullException(nameof(rootReport));
            }

            if(testDictionary == null)
            {
                throw new ArgumentNullException(nameof(testDictionary));
            }

            // Same ordering as the per-test service, so tests of one type are contiguous and the
            // group logic below depends on that.
            var audiologyTestInformations = testDictionary.Keys
                .Where(at => at != null)
                .OrderBy(at => at.TestTypeSignature)
                .ThenByDescending(at => at.TestDate)
                .ThenBy(at => at.TestObject).ToList();

            XtraReport ret;

            // Initial Y-positions for Left and Right lists for air, bone, assr and speech audiometry. Different reports have different offset [mm]!
            float rootOffsetLeft = -50;
            // nextLeftOffsetX carries over between iterations, so a test object not handled by the
            // switch reuses the previous x position.
            float nextLeftOffsetX = 0;
            float rootOffsetRight = -50;
            float maximumWidth;

            // Letter selects the Letter blank report; any other format falls back to A4.
            if(paperFormat == ReportPaperFormat.Letter)
            {
                ret = new BlankSidebySideReportLetter();
                ret.PaperKind = DXPaperKind.Letter;
                maximumWidth = 360;
            }
            else
            {
                ret = new BlankSidebySideReportA4();
                ret.PaperKind = DXPaperKind.A4;
                maximumWidth = 350;
            }

            // Traced: Letter gives width 360, right column x 367 and middle x 180; A4 gives width
            // 350, right column x 357 and middle x 175.
            float rightColumnOffsetX = maximumWidth + 7;
            float audiometryMiddleOffset = maximumWidth / 2; // Middle offset for two colum home screen reports

            // Each placed test moves its column's cursor down by 50 before use. Starting from -50,
            // the first left-ear test sits at top 0 and the next one at 50.
            int summandLeftX = 50;
            int summandRightX = 50;
            var detailBand = new DetailBand();

            // itemCounter counts tests within the current type group, and countOfTestType is that
            // group's size. thisTestIsAssr turns true on the group's last test.
            int itemCounter = 0;
            // The first group's signature and size are taken up front, so the first iteration does
            // not count as a type change.
            var testTypeSignature = audiologyTestInformations.FirstOrDefault()?.TestTypeSignature;
            int countOfTestType = audiologyTestInformations.Count(t => t?.TestTypeSignature == testTypeSignature);
            bool thisTestIsAssr = false;

            foreach(var audiologyTestInformation in audiologyTestInformations)
            {
                itemCounter++;
                // Once set, the flag stays true until the type changes and it is recomputed below.
                if(itemCounter == countOfTestType)
                {
                    thisTestIsAssr = true;
                }

                var at = audiologyTestInformation;
                // On a type change both cursors move to the lower (larger) one, so the new group
                // starts below every earlier table. Example: left 100 and right 50 become 100 and
                // 100.
                if(at.TestTypeSignature != testTypeSignature)
                {
                    // New size of Band to offset top of tables for different test colums
                    rootOffsetLeft = rootOffsetRight = Math.Max(rootOffsetLeft, rootOffsetRight);
                    testTypeSignature = at.TestTypeSignature;
                    countOfTestType = audiologyTestInformations.Count(t => t?.TestTypeSignature == testTypeSignature);
                    itemCounter = 1;
                    // A group with one test has its flag set immediately, because its first item
                    // is also its last.
                    thisTestIsAssr = itemCounter == countOfTestType;
                }

                // Tests whose type signature is null are not placed and do not move the cursors.
                if(testTypeSignature != null)
                {
                    var subReportInformation = new SubReportInformation
                    {
                        PaperFormat = paperFormat, PageConsumption = SubReportPageConsumption.FullPage, ContentType = SubReportContentType.TestDetail,
                        DetailReportSignature = testTypeSignature.Value
                    };
                    // If no detail report exists for the signature, the test is skipped silently
                    // and the cursors are unchanged.
                    if(_subReportCreationService.TryCreate(subReportInformation, out XtraReport testMainReport))
                    {
                        var acceptReportParameterSet = testMainReport as IAcceptReportParameterSet;
                        if(acceptReportParameterSet != null)
                        {
                            ReportParameterSet reportParameterSet = new ReportParameterSet();
                            reportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterAudiologyTestInformation, at));
                            // The detail id, detail information and legend parameters are added
                            // only when the key has a value in the dictionary.
                            if(testDictionary.TryGetValue(at, out var asagTestInformation))
                            {
                                reportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestDetailId, asagTestInformation.Id));
                                reportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestDetailInformation, asagTestInformation));
                                // The legend is printed only on the last test of the ASSR group.
                                reportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterPrintLegend, testTypeSignature == Signatures.TestAssr && thisTestIsAssr));
                            }

                            acceptReportParameterSet.ReportParameterSet = reportParameterSet;
                        }

                        // Every sub report starts at the column width; only the Stenger case below
                        // widens it.
                        XRSubreport subreport = new XRSubreport() { ReportSource = testMainReport, WidthF = maximumWidth };
                        // For test objects without a case in the switch, the top stays 0.
                        float topOffset = 0;
                        switch(at.ETestObject)
                        {
                            case TestObject.LeftEar:
                                rootOffsetLeft += summandLeftX;
                                topOffset = rootOffsetLeft;
                                nextLeftOffsetX = rightColumnOffsetX;
                                break;
                            case TestObject.RightEar:
                                rootOffsetRight += summandRightX;
                                topOffset = rootOffsetRight;
                                nextLeftOffsetX = 0;
                                break;
                            case TestObject.BothEars:
                                // Both cursors are aligned and advanced together, so the next
                                // tests in either column start below this table. Example: left 50
                                // and right 0 become 50, then both become 100, and the top is 100.
                                rootOffsetLeft = rootOffsetRight = Math.Max(rootOffsetLeft, rootOffsetRight);
                                rootOffsetLeft += summandLeftX;
                                rootOffsetRight += summandRightX;
                                topOffset += Math.Max(rootOffsetLeft, rootOffsetRight);
                                // The test type is compared by its enum member name. Stenger tests
                                // span width 625 from x 0, and other both-ears tests start at the
                                // middle offset.
                                if(Enum.GetName(typeof(TestType), at.ETestType) == "Stenger")
                                {
                                    nextLeftOffsetX = 0;
                                    subreport.WidthF = 625;
                                }
                                else
                                {
                                    nextLeftOffsetX = audiometryMiddleOffset;
                                }

                                break;
                        }

                        // The position comes from the cursor chosen in the switch, and the x
                        // offset is the one set there or kept from an earlier test.
                        subreport.TopF = topOffset;
                        subreport.LeftF = nextLeftOffsetX;
                        detailBand.Controls.Add(subreport);
                    }
                }
            }

            // Add detail band to Bands-Collection of the base report
            DetailReportBand detailReportBand = new DetailReportBand();
            // The single detail band with every placed sub report becomes the content of one
            // detail report band on the blank report.
            detailReportBand.Controls.Add(detailBand);
            ret.Bands.Add(detailReportBand);

            // add sub report to place
            rootReport.AppendSubReport(ret, null, ReportContentPosition.Detail);
        }
    }
}
