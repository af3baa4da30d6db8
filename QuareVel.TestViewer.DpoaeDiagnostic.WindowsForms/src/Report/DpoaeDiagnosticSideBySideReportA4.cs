/*
 * Builds an A4, full-page, side-by-side test-detail report for a DPOAE diagnostic test, registered
 * through the static SubReportInformation. The constructors check their dependencies, build the
 * designer layout and create two chart viewers that draw into the designer's chart1. All content
 * is filled in OnBeforePrint from ReportParameterSet, which must be set before printing. That
 * handler fills the header label through the layout service and draws either a DP bar chart or a
 * DP-gram. It then shows a result grid below the chart, or hides the grid and makes the chart
 * taller.
 */
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.Helpers;
using QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Helpers;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Contracts.Gui.Services.Images;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Report;

/// <summary>
/// This class is the source code for the DevExpress side-by-side report component. (A4)
/// </summary>
// ReSharper disable once UnusedMember.Global
public partial class DpoaeDiagnosticSideBySideReportA4 : XtraReport, IAcceptReportParameterSet
{
    // are needed in subsequent methods
    private readonly global::QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram.DpGramViewer _dpGramViewer;
    /// <summary>
    /// Draws a bar chart over the fixed diagnostic frequencies; used only when the diagnostic mode
    /// is 4.
    /// </summary>
    private readonly DpChartViewer _dpBarChartViewer;
    /// <summary>
    /// Set only by the public constructor; OnBeforePrint calls it without a null check.
    /// </summary>
    private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;

    /// <summary>
    /// Provides generated information about the sub-report.
    /// </summary>
    public static readonly SubReportInformation SubReportInformation = new(
        ReportPaperFormat.A4,
        SubReportPageConsumption.FullPage,
       SubReportContentType.TestDetail,
       typeof(DpoaeDiagnosticSideBySideReportA4),
        DpoaeDiagnosticTestInformation.TestTypeSignature
        );

    /// <summary>
    /// Does the setup shared by the public constructor, which calls it first, so these two
    /// arguments are checked before the layout service.
    /// </summary>
    private DpoaeDiagnosticSideBySideReportA4(IDevExpressLayoutHelper devExpressLayoutHelper, IProvideImageService<Image> imageProviderService)
    {
        if (devExpressLayoutHelper == null)
        {
            throw new ArgumentNullException(nameof(devExpressLayoutHelper));
        }
        if (imageProviderService == null)
        {
            throw new ArgumentNullException(nameof(imageProviderService));
        }
        // Creates chart1, the grid table and the header label that OnBeforePrint later fills and
        // resizes.
        InitializeComponent();
        var imageList = new ImageCollection();
        imageList.AddImage(imageProviderService.Get(TestViewerResources.Audiology_TestResult_Pass));
        imageList.AddImage(imageProviderService.Get(TestViewerResources.Audiology_TestResult_Refer));
        imageList.AddImage(imageProviderService.Get(TestViewerResources.Audiology_TestResult_Diagnosis));

        var tmpViewerModel = new DpGramViewerViewModel();
        // Built with null as its first argument and a fresh view model. This report uses it only
        // to draw into chart1 through UpdateDpGram.
        _dpGramViewer = new DpGramViewer(null, tmpViewerModel, devExpressLayoutHelper) { Dock = DockStyle.Fill };
        _dpBarChartViewer = new DpChartViewer(
            DpoaeHelper.DpDiagFixedFrequencies,
            devExpressLayoutHelper) { Dock = DockStyle.Fill };

        // Lets the report shrink when content is hidden, such as the grid that OnBeforePrint hides
        // when there are many frequencies.
        CanShrink = true;

        // Create event handler that is called before print rendering
        BeforePrint += OnBeforePrint;
    }

    /// <summary>
    /// The only public constructor; it is the one that sets the layout service.
    /// </summary>
    public DpoaeDiagnosticSideBySideReportA4(IDevExpressLayoutHelper devExpressLayoutHelper, IProvideImageService<Image> imageProviderService,
        IProvideSideBySideReportLayoutService sideBySideReportLayoutService) : this(devExpressLayoutHelper, imageProviderService)
    {
        if (sideBySideReportLayoutService == null)
        {
            throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
        }
        _sideBySideReportLayoutService = sideBySideReportLayoutService;
    }

    private bool _isDisposed;

    protected override void Dispose(bool disposing)
    {
        // Stops a second call from unsubscribing or disposing components again. The flag is set
        // only when disposing is true.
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

    #region Implementation of IAcceptReportParameterSet

    /// <summary>
    /// Each guard below returns without changing anything, so a report with missing or mismatched
    /// parameters prints the designer layout unchanged.
    /// </summary>
    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        // Check for the expected ReportParameterSet.
        if (ReportParameterSet == null ||
            !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out object tmpValue) || !(tmpValue is Guid))
        {
            // The test-detail id must be present and must be a Guid, although its value is not
            // used afterwards.
            return;
        }

        // Check for the expected AudiologyTestInformation
        if (ReportParameterSet == null ||
            !ReportParameterSet.TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformation, out AudiologyTestManagement.Model.AudiologyTestInformation tmpAudiologyTestInformation) || tmpAudiologyTestInformation == null)
        {
            return;
        }

        // Check for test-specific data
        if (ReportParameterSet == null ||
            !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out object tmpDetailValue))
        {
            return;
        }

        // The detail entry must be a DpoaeDiagnosticTestInformation; other test types leave the
        // report unfilled.
        if (!(tmpDetailValue is DpoaeDiagnosticTestInformation tmpTestInformation))
        {
            return;
        }

        _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrResultGraphLabel, tmpAudiologyTestInformation, tmpTestInformation);

        // Pre-compute data for the grid (so we can size the chart limit appropriately)
        var tmpSingleLevelResults = tmpTestInformation.GetSingleLevelResults();
        var tmpTestedFrequencies = tmpTestInformation.GetTestedFrequencies(tmpSingleLevelResults);
        var tmpSingleLevelCount = tmpSingleLevelResults.Count;
        // Default chart height when there are no single-level results.
        var tmpMinChartSize = 300;
        var tmpMaxChartSize = 340;
        if (tmpSingleLevelCount != 0)
        {
            // Grows by 50 per single-level result, capped at 340. For example, 3 results give
            // min(250, 340) = 250, and 5 results give min(350, 340) = 340.
            tmpMinChartSize = Math.Min(100 + 50 * tmpSingleLevelCount, tmpMaxChartSize);
        }

        // Fill the DP chart
        Dictionary<int, DpGramViewer.DpGramStimulusUiData> tmpStimulusesData;
        // Mode 4 draws a bar chart and produces no stimulus data, so the grid below receives null.
        // Any other mode draws a DP-gram and passes its stimulus data on to the grid.
        if (tmpTestInformation.DpDiagnosticMode == 4)
        {
            _dpBarChartViewer.UpdateDpBarChart(tmpTestInformation.Ear,
                tmpTestInformation.Frequency2Elements,
                tmpTestInformation.Frequency2NominalLevelElements,
                tmpTestInformation.DpoaeElements,
                tmpTestInformation.NoiseElements,
                tmpTestInformation.SingleResultElements,
                chart1, true, 0);
            tmpStimulusesData = null;
        }
        else // usual DPOAE diagnostic test
        {
            tmpStimulusesData = _dpGramViewer.UpdateDpGram(tmpTestInformation, chart1, false);
        }

        // Fill the grid
        var tmpSingleLevelsToDisplay = tmpSingleLevelResults.Count;
        var tmpTestedFrequenciesCount = tmpTestedFrequencies.Length;
        // At most 13 tested frequencies keep the grid. The frequency count is passed as the column
        // count and the single-level result count as the row count.
        if (tmpTestedFrequenciesCount <= 13) // Frequencies are rows...
        {
            // Legends are turned off whenever the grid is shown.
            MsChartHelper.DisableAllLegends(chart1);
            DpoaeDiagnosticUiHelper.PopulateResultGridTable(_xrTableOaeData,
                tmpTestInformation.Ear,
                tmpSingleLevelResults,
                tmpTestedFrequencies,
                chart1,
                tmpStimulusesData,
                totalNumberOfColumns: tmpTestedFrequenciesCount,
                totalNumberOfRows: tmpSingleLevelsToDisplay);

            // Adapt the size of the UiControls
            chart1.Size = new Size(chart1.Size.Width, tmpMinChartSize);
            // Places the table 20 units below the bottom of the chart container, using the
            // container's layout size rather than chart1's new height.
            _xrTableOaeData.LocationF = new PointF(winControlContainer3.Location.X, winControlContainer3.Location.Y + winControlContainer3.Size.Height + 20);
        }
        else // don't show the grid, as too much rows would be required
        {
            _xrTableOaeData.Visible = false;
            // Gives the chart the space the hidden grid would have used. For example, 3 results
            // give 250 + 50 = 300, and the capped 340 gives 390.
            tmpMinChartSize += 50;
            chart1.Size = new Size(chart1.Size.Width, tmpMinChartSize);
        }
    }



    /// <summary>
    /// Must be set before printing; while it is null, OnBeforePrint returns at the first guard.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; }

    #endregion
}
