/*
 * Builds a patient test report by turning each test in the dictionary into its own half-page
 * detail report and appending that to the root report. Keys are sorted by test type signature,
 * then newest test date first, then test object. For each key a detail report matching the paper
 * format and the value's detail signature is created, given one parameter set, extended with a
 * common-information header and a comments section chosen by paper format, and appended to the
 * root report's detail band. Entries without a signature or value are skipped. So are entries
 * whose detail report cannot be created (this case is logged) and reports that do not accept a
 * parameter set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Reports.Model;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.UserInterface.SubReports.WithDevExpress.AudiologyTests.Common;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.Reports.Services
{
    /// <summary>
    ///     CP(2404211553) Report creation service that attaches all audiometric tests that are avaialble in one dictionary
    ///     a report
    /// </summary>
    public class XtraPatientTestsReportCreationService
    {
        private readonly ILogger _logger;
        private readonly ICreateReportParameterService _reportParameterCreationService;
        private readonly IProvideSubReportCreationService _subReportCreationService;
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        /// Initializes a new instance of the <see cref="XtraPatientTestsReportCreationService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="subReportCreationService">The report collection provider service.</param>
        /// <param name="reportParameterCreationService">CP(2406281459)</param>
        /// <param name="typeResolverService">CP(2406281520)</param>
        /// <exception cref="System.ArgumentNullException">logFactoryService
        /// or
        /// subReportCreationService
        /// or
        /// reportParameterCreationService
        /// or
        /// typeResolverService</exception>
        public XtraPatientTestsReportCreationService(ILogFactoryService logFactoryService, IProvideSubReportCreationService subReportCreationService, ICreateReportParameterService reportParameterCreationService, ITypeResolverService typeResolverService)
        {
            // The log factory is only used to create the logger, so it is checked here instead of
            // with a null-coalescing throw on a field.
            if(logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _subReportCreationService = subReportCreationService ?? throw new ArgumentNullException(nameof(subReportCreationService));
            _reportParameterCreationService = reportParameterCreationService ?? throw new ArgumentNullException(nameof(reportParameterCreationService));
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            // The logger is named by the project-wide logger name constant, so every message from
            // this service goes under that name.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        ///     CP(2404211554) Appends all given tests to the given report
        /// </summary>
        /// <param name="rootReport">The report where the tests will be attached to</param>
        /// <param name="testDictionary">The test dictionary gained from a patient test list provider service.</param>
        /// <param name="paperFormat">The paper format.</param>
        public void Append(XtraReport rootReport, Dictionary<AudiologyTestInformation, ITestInformation> testDictionary,
            ReportPaperFormat paperFormat)
        {
            if(rootReport == null)
            {
                throw new ArgumentNullException(nameof(rootReport));
            }

            if(testDictionary == null)
            {
                throw new ArgumentNullException(nameof(testDictionary));
            }

            // Ordering example: two tests of the same type dated on different days appear newest
            // first, and two tests of the same type on the same date are ordered by TestObject.
            // Null keys are removed before sorting.
            var audiologyTestInformations = testDictionary.Keys
                .Where(at => at != null)
                .OrderBy(at => at.TestTypeSignature)
                .ThenByDescending(at => at.TestDate)
                .ThenBy(at => at.TestObject).ToList();
            var somethingRendered = false;
            foreach(var audiologyTestInformation in audiologyTestInformations)
            {
                // Null keys were already filtered out, so this only skips keys whose
                // TestTypeSignature is null.
                if(audiologyTestInformation?.TestTypeSignature == null)
                {
                    continue;
                }

                // The key comes from the dictionary's own Keys, so the indexer finds it; only a
                // null value has to be guarded.
                var testInformation = testDictionary[audiologyTestInformation];
                if(testInformation == null)
                {
                    continue;
                }

                // The detail report is looked up by the value's DetailTestTypeSignature, not by
                // the key's TestTypeSignature, always as a half-page test-detail report for the
                // given paper format.
                var subReportInformation = new SubReportInformation
                {
                    PaperFormat = paperFormat, PageConsumption = SubReportPageConsumption.HalfPage, ContentType = SubReportContentType.TestDetail,
                    DetailReportSignature = testInformation.DetailTestTypeSignature
                };
                // When no matching detail report exists, the lookup data is logged and the test is
                // left out of the root report.
                if(!_subReportCreationService.TryCreate(subReportInformation, out XtraReport testMainReport))
                {
                    _logger.Error($"Test detail sub report missing ({subReportInformation.DetailReportSignature} / {subReportInformation.PageConsumption} / {subReportInformation.ContentType} / {subReportInformation.PaperFormat})");
                    continue;
                }

                // A detail report that cannot take a parameter set is skipped without logging and
                // is not appended.
                var acceptReportParameterSet = testMainReport as IAcceptReportParameterSet;
                if(acceptReportParameterSet == null)
                {
                    continue;
                }

                // This single parameter set is given to the detail report, to both added sub
                // reports and to the root append, so they all describe the same test.
                ReportParameterSet reportParameterSet = new ReportParameterSet();
                reportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterAudiologyTestInformation, audiologyTestInformation));
                reportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestDetailId, audiologyTestInformation.TestDetailId));
                reportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestDetailInformation, testInformation));
                // The legend flag is true only when the detail signature is the ASSR test
                // signature.
                reportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterPrintLegend, testInformation.DetailTestTypeSignature == Signatures.TestAssr));
                acceptReportParameterSet.ReportParameterSet = reportParameterSet;
                // A4 selects the A4 layout; every other paper format selects the Letter layout.
                var subReport = paperFormat == ReportPaperFormat.A4
                    ? typeof(CommonTestInformationSubReportA4)
                    : typeof(CommonTestInformationSubReportLetter);
                // The common-information report is taken from the container; if the resolved
                // object is not an XtraReport, the header is simply not added.
                if(_typeResolverService.Resolve(subReport) is XtraReport defaultSubReport)
                {
                    // The common information goes into the detail report's header, while the
                    // comments below go into its detail band.
                    testMainReport.AppendSubReport(defaultSubReport, reportParameterSet,
                        ReportContentPosition.ReportHeader);
                }

                var subReportPrintComments = paperFormat == ReportPaperFormat.A4
                    ? typeof(TestCommentSubReportA4)
                    : typeof(TestCommentSubReportLetter);
                // As with the header, the comments section is only added when the resolved object
                // is an XtraReport.
                if(_typeResolverService.Resolve(subReportPrintComments) is XtraReport printComments)
                {
                    testMainReport.AppendSubReport(printComments, reportParameterSet,
                        ReportContentPosition.Detail);
                }

                // Each test that is actually added goes into the root report's detail band.
                rootReport.AppendSubReport(testMainReport, reportParameterSet, ReportContentPosition.Detail);
                somethingRendered = true;
            }
        }
    }
}
