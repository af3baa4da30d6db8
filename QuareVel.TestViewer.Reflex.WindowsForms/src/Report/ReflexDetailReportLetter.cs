/*
 * Renders one reflex test detail as a half-page Letter subreport holding a pressure label and two
 * charts, chartIpsi and chartContra. Construction builds the layout, attaches the BeforePrint
 * handler and applies the paper format; the caller must then set ReportParameterSet, since the
 * handler reads the test detail id, the audiology test information and the test detail information
 * from it when printing starts. Only when all three are present and the detail is a
 * ReflexTestInformation does FillFields write the pressure text and draw both charts through
 * ReflexViewerHelper with the injected flash-to-PC value converter. The static
 * SubReportInformation registers this type for Letter paper and the reflex test type signature.
 */
using DevExpress.XtraPrinting;

namespace QuareVel.TestViewer.Reflex.WindowsForms.Report
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
    using QuareVel.JALROVEX.Model.AudiologyTestInformation;
    using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;
    using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Reflex;
    using QuareVel.UserInterface.Contracts.Reports;
    using QuareVel.UserInterface.Model.Reports;
    using QuareVel.UserInterface.Model.Reports.SubReports;
    using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
    using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
    using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
    using DevExpress.XtraReports.UI;

    /// <summary>
    /// This report shows the test data. It is intended for non-socket-based reporting.
    /// </summary>
    public partial class ReflexDetailReportLetter : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Set only by the public constructor and handed to both chart drawing calls in FillFields;
        /// the private constructor alone would leave it null.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _convertFlashToPcDataValueService;
        /// <summary>
        /// Becomes true only on a disposing call, so any later Dispose returns before touching the
        /// handler, the components or the base again.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Private so every instance also passes the public constructor's argument checks; it still
        /// runs first through the this() chain.
        /// </summary>
        private ReflexDetailReportLetter()
        {
            // Builds the bands, labels and chart containers before the handler is attached, so
            // FillFields always finds labelPressure and both charts.
            this.InitializeComponent();

            // Subscribe to the event; necessary to load the required 
            // result detail from a background thread first
            this.BeforePrint += this.OnBeforePrint;
        }

        public ReflexDetailReportLetter(
            ISetupReportService setupReportService,
            IConvertFlashToPcDataValueService convertFlashToPcDataValueService) : this()
        {
            // Both checks run after the chained constructor has already built the layout and
            // subscribed to BeforePrint.
            if (setupReportService == null)
            {
                throw new System.ArgumentNullException(nameof(setupReportService));
            }

            if (convertFlashToPcDataValueService == null)
            {
                throw new System.ArgumentNullException(nameof(convertFlashToPcDataValueService));
            }

            this._convertFlashToPcDataValueService = convertFlashToPcDataValueService;

            // Setup the paper format of the report
            setupReportService.ApplyPaperFormat(this);
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // A second Dispose after a disposing call stops here.
            if (this._isDisposed)
            {
                return;
            }

            // With disposing false the flag stays unset and only base.Dispose runs.
            if (disposing)
            {
                // Detaches the handler attached in the private constructor.
                this.BeforePrint -= this.OnBeforePrint;
                this.components?.Dispose();
                this._isDisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Before the report is printed (preview or paper).
        /// Then the detail data is loaded.
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        private void OnBeforePrint(
            object sender,
            CancelEventArgs e)
        {
            // The required test detail identifier
            if ((this.ReportParameterSet == null)
                || (!this.ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out object detailId))
                || (!(detailId is System.Guid)))
            {
                // A missing id, or one that is not a Guid, leaves the report unfilled without an
                // error; the id value is not read further.
                return;
            }

            // Test information is NOT NULL
            if ((this.ReportParameterSet == null)
                || (!this.ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out object testInformation))
                || (!(testInformation is AudiologyTestManagement.Model.AudiologyTestInformation)))
            {
                // Same silent exit when the audiology test information is missing or of another
                // type.
                return;
            }

            // Test Detail Information is NOT NULL
            if ((this.ReportParameterSet == null)
                || (!this.ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out object value))
                || (!(value is AudiologyTestManagement.Contracts.Model.ITestInformation)))
            {
                // Unlike the two checks above, a missing detail information throws, and so does
                // one that is present but does not implement ITestInformation.
                throw new System.ArgumentNullException("TestDetailInformation");
            }

            // An ITestInformation of another test type passes the check above but yields null
            // here.
            var reflexTestInformation = value as ReflexTestInformation;
            if (reflexTestInformation == null)
            {
                // Silent exit, so the labels and charts stay unfilled.
                return;
            }


            #region Disable DrawMethod while Image Creation
            // 'Fix' for the Problems with the Image
            // Disable all the WinControlContainer Draw Methodes
            foreach (var control in this.Detail.Controls)
            {
                // Per the designer, the Detail band holds two such containers,
                // winControlContainer1 around chartContra and winControlContainer41 around
                // chartIpsi; the four labels are skipped.
                if (control is WinControlContainer)
                {
                    //Set the DrawMethod to WinControlDrawMethod.Manual
                    var control_WinControlContainer = control as WinControlContainer;
                    // Done before FillFields, so both containers are already Manual when their
                    // charts receive content.
                    control_WinControlContainer.DrawMethod = WinControlDrawMethod.Manual;
                }
            }
            #endregion // Disable DrawMethod while Image Creation

            //fill the rest of the fields
            this.FillFields(testInformation: reflexTestInformation);
        }

        private void FillFields(
            ReflexTestInformation testInformation)
        {
            // OnBeforePrint never passes null here, so this only guards other callers.
            if (testInformation == null)
            {
                return;
            }

            // Only labelPressure receives text; the other three labels keep what the designer
            // resources give them.
            this.labelPressure.Text = testInformation.GetPressureText();

            // Both charts get their images before any subplot is drawn, since both
            // DrawChartsSubplots calls follow these two calls.
            ReflexViewerHelper.AddImagesToChart(
                chart: this.chartContra);

            ReflexViewerHelper.AddImagesToChart(
                chart: this.chartIpsi);

            // Draws into chartIpsi with wantContralateral false; autosize is false for both charts
            // alike.
            ReflexViewerHelper.DrawChartsSubplots(
                testInformation: testInformation,
                chart: this.chartIpsi,
                wantContralateral: false,
                convertFlashToPcDataValueService: this._convertFlashToPcDataValueService,
                autosize: false);

            // Same call for chartContra with wantContralateral true, using the same test
            // information and converter.
            ReflexViewerHelper.DrawChartsSubplots(
                testInformation: testInformation,
                chart: this.chartContra,
                wantContralateral: true,
                convertFlashToPcDataValueService: this._convertFlashToPcDataValueService,
                autosize: false);

        }

        /// <inheritdoc />
        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        /// Keine Marginalien und kein Anzeigen des Kopf-/Fußbereiches in der Vorschau und beim Ausdruck.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
            paperFormat: ReportPaperFormat.Letter,
            pageConsumption: SubReportPageConsumption.HalfPage,
            contentType: SubReportContentType.TestDetail,
            subReportType: typeof(ReflexDetailReportLetter),
            detailReportSignature: ReflexTestInformation.TestTypeSignature
        );
    }
}
