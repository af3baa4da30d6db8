/*
 * Fills an A4 page with the results of one BASD test. The private constructor builds the designer
 * layout, fixes the header box width and hooks BeforePrint, and the public constructor adds the
 * layout service that the handler needs later. At print time, OnBeforePrint reads the stored test
 * and its details from ReportParameterSet, which must be assigned before printing, and passes them
 * to FillFields. FillFields has the service lay out the header box, then formats the BASD result
 * into the value labels.
 */
using QuareVel.AudiologyTestManagement.Extensions.Basd;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Basd;
using QuareVel;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Basd.WindowsForms.Report
{
    public partial class BasdSideBySideReportA4 : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Registers this report for sub-report selection: A4 paper, a whole page, test-detail
        /// content, keyed to the BASD test type signature.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4, SubReportPageConsumption.FullPage, SubReportContentType.TestDetail, typeof(BasdSideBySideReportA4), BasdTestInformation.TestTypeSignature);

        private const float SideBySideReportWidth = 340.0f;

        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;

        private bool _isDisposed;

        #region Constructors

        private BasdSideBySideReportA4()
        {
            InitializeComponent();

            // Must come after InitializeComponent, because ApplyResources there sets the label's
            // size and would overwrite an earlier width.
            xrSideBySideReportHeaderLabel.WidthF = SideBySideReportWidth;

            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// Chains to the private constructor first, so the layout is built and BeforePrint is
        /// hooked before the null check can throw.
        /// </summary>
        public BasdSideBySideReportA4(IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
            :this()
        {
            if (sideBySideReportLayoutService == null)
            {
                throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
            }

            _sideBySideReportLayoutService = sideBySideReportLayoutService;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // The flag is set only on a disposing call, so a second explicit Dispose skips both
            // the unhook and base.Dispose.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                BeforePrint -= OnBeforePrint;
                components?.Dispose();

                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads the test details from the report parameters and fills the fields before printing.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // If the test detail id is missing or not a Guid, the handler returns quietly. The
            // same happens if the stored test is not an AudiologyTestInformation. In both cases
            // the value labels keep their designer text.
            if ((ReportParameterSet == null) || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out object testDetailObject) || !(testDetailObject is Guid))
            {
                return;
            }

            if ((ReportParameterSet == null) || !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out object audiologyTestInformationObject) || !(audiologyTestInformationObject is AudiologyTestInformation))
            {
                return;
            }

            // Unlike the two checks above, missing or wrongly typed test detail information throws
            // instead of returning.
            if ((ReportParameterSet == null) || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out object testDetailInformationObject) || !(testDetailInformationObject is AudiologyTestManagement.Contracts.Model.ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            // Details from another test type are skipped silently, so the page prints with
            // unfilled values.
            if (!(testDetailInformationObject is BasdTestInformation testInformation))
            {
                return;
            }

            FillFields((AudiologyTestInformation)audiologyTestInformationObject, testInformation);
        }

        /// <summary>
        /// Fills the fields with the tested details.
        /// </summary>
        /// <param name="audiologyTestInformation">The stored test the header box is laid out for.</param>
        /// <param name="testInformation">The test information.</param>
        private void FillFields(AudiologyTestInformation audiologyTestInformation, BasdTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return;
            }

            // The header box is laid out first, from the stored test and the BASD details, before
            // any value label is written.
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrSideBySideReportHeaderLabel, audiologyTestInformation, testInformation);

            // PrepareResult turns the test into display strings and uses
            // GlobalTestHelper.FormatUnit for units.
            var basdResult = testInformation.PrepareResult(GlobalTestHelper.FormatUnit);

            // The first four rows pass null as the caption. Frequency, trials and reversals also
            // pass their caption label, so the BasdDetailReportA4 helper receives it along with
            // the value label.
            BasdDetailReportA4.SetTextOrHide(testModeValue, basdResult.TestMode, null);
            BasdDetailReportA4.SetTextOrHide(presentationValue, basdResult.Presentation, null);
            BasdDetailReportA4.SetTextOrHide(levelValue, basdResult.Level, null);
            BasdDetailReportA4.SetTextOrHide(resultValue, basdResult.Result, null);
            BasdDetailReportA4.SetTextOrHide(frequencyValue, basdResult.Frequency, frequencyLabel);
            BasdDetailReportA4.SetTextOrHide(trialsValue, basdResult.Trials, trialsLabel);
            BasdDetailReportA4.SetTextOrHide(reversalsValue, basdResult.Reversals, reversalsLabel);
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion
    }
}
