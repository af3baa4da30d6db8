/*
 * Prints the results of one DPOAE diagnostic test: a chart and a result table sit in one detail
 * band under a header label. Construction goes through the public constructor, which first runs
 * the private one to check two services, build the designer controls and create the DP-gram and
 * bar chart viewers, and then stores the layout service. Nothing is bound until the BeforePrint
 * handler runs. That handler reads the test detail id, the audiology test information and the
 * diagnostic test information from ReportParameterSet, and it returns early, leaving the designed
 * layout untouched, if any of them is missing or has the wrong type. It then applies the header
 * layout, draws either a bar chart or a DP-gram into the hosted WinForms chart, and either fills
 * the result table or hides it and makes the chart taller.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Contracts.Gui.Services.Images;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.Helpers;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Helpers;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

#endregion

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Report;

#region Class

/// <summary>
///     <para>
///         A XtraReport suited for printing DP Diagnostic test data.
///     </para>
/// </summary>
public class DpoaeDiagnosticSideBySideReportLetter : XtraReport, IAcceptReportParameterSet
{
    #region Constructors and Destructor

    /// <summary>
    ///     <para>
    ///         Creates a new instance of type DpoaeDiagnosticSideBySideReportLetter
    ///     </para>
    /// </summary>
    private DpoaeDiagnosticSideBySideReportLetter(IDevExpressLayoutHelper devExpressLayoutHelper,
        IProvideImageService<Image> imageProviderService)
    {
        // Both services are checked before InitializeComponent runs, so a null argument throws
        // before any control is created.
        if (devExpressLayoutHelper is null)
        {
            throw new ArgumentNullException(nameof(devExpressLayoutHelper));
        }

        if (imageProviderService is null)
        {
            throw new ArgumentNullException(nameof(imageProviderService));
        }

        // Creates the bands, label, chart container, chart and table fields that OnBeforePrint
        // relies on; it must run before the viewers are created or any handler is attached.
        InitializeComponent();

        //
        // Initialize the GramViewer image collection.  This collection uses a DevExpress control
        // ImageCollection instead of the general .Net ImageCollection by default
        //
        var imageCollection = new ImageCollection();

        imageCollection.AddImage(imageProviderService.Get(TestViewerResources.Audiology_TestResult_Pass));
        imageCollection.AddImage(imageProviderService.Get(TestViewerResources.Audiology_TestResult_Refer));

        imageCollection.AddImage(imageProviderService.Get(TestViewerResources
            .Audiology_TestResult_Diagnosis));

        // The DP-gram viewer gets a fresh view model and no first argument; it draws into whatever
        // chart OnBeforePrint passes it.
        var viewModel = new DpGramViewerViewModel();

        _dpGramViewer = new DpGramViewer(null, viewModel, devExpressLayoutHelper)
        {
            Dock = DockStyle.Fill
        };

        // The bar chart viewer is tied to the fixed diagnostic frequency set, unlike the DP-gram,
        // which works from the tested data.
        _dpBarChartViewer = new DpChartViewer(DpoaeHelper.DpDiagFixedFrequencies, devExpressLayoutHelper)
        {
            Dock = DockStyle.Fill
        };

        CanShrink = true;

        // Data binding happens on every print rather than in the constructor, so
        // ReportParameterSet can be assigned after construction; Dispose removes this
        // subscription.
        BeforePrint += OnBeforePrint;
    }

    /// <summary>
    ///     <para>
    ///         Creates a new instance of type DpoaeDiagnosticSideBySideReportLetter
    ///     </para>
    /// </summary>
    public DpoaeDiagnosticSideBySideReportLetter(IDevExpressLayoutHelper devExpressLayoutHelper,
        IProvideImageService<Image> imageProviderService,
        IProvideSideBySideReportLayoutService sideBySideReportLayoutService) : this(
        devExpressLayoutHelper, imageProviderService)
    {
        // This runs after the private constructor's body, so a null layout service is only
        // rejected after the controls and viewers already exist.
        if (sideBySideReportLayoutService is null)
        {
            throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
        }

        // Only the public constructor assigns this field, and OnBeforePrint calls it without a
        // null check.
        _sideBySideReportLayoutService = sideBySideReportLayoutService;
    }

    protected override void Dispose(bool disposing)
    {
        // Repeated disposal returns here, but the flag is only set when disposing is true, so a
        // call with disposing false still reaches base.Dispose.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            BeforePrint -= OnBeforePrint;

            // The null-conditional guards the case where the designer container was never created.
            components?.Dispose();

            _isDisposed = true;
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Event Handling

    /// <summary>
    ///     <para>
    ///         Invoked on <see cref="XtraReport.BeforePrint">BeforePrint</see> event.
    ///     </para>
    /// </summary>
    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        // The test detail id is only checked for presence and for being a Guid; its value is not
        // used further.
        if (ReportParameterSet is null ||
            !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var idValue) ||
            idValue is not Guid)
        {
            return;
        }

        if (ReportParameterSet is null ||
            !ReportParameterSet.TryGetComplexValue<AudiologyTestInformation>(
                Signatures.ReportParameterAudiologyTestInformation,
                out var audiologyTestInformation) || audiologyTestInformation is null)
        {
            return;
        }

        if (ReportParameterSet is null ||
            !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation,
                out var informationObject))
        {
            return;
        }

        // Detail information of any other test type ends the handler silently, with no chart or
        // table data bound.
        if (informationObject is not DpoaeDiagnosticTestInformation information)
        {
            return;
        }

        // Header box layout handling
        _sideBySideReportLayoutService.ApplyHeaderBoxLayout(_xrResultGraphLabel, audiologyTestInformation,
            information);

        //
        // XY Chart Handling
        //
        var singleResults = information.GetSingleLevelResults();
        // Frequencies are derived from the single-level results, so the number of table rows
        // follows the levels that were actually tested.
        var frequencies = information.GetTestedFrequencies(singleResults);

        var populatedLevelCount = singleResults.Count;

        // Calculate the chart height.
        var chartHeight = DefaultChartHeight;
        // With 3 populated levels the height is 100 + 50 × 3 = 250; with 5 levels it would be 350
        // and is capped at 340; with no levels it stays at the default of 300.
        const int MaxChartHeight = 340;

        if (populatedLevelCount > 0)
        {
            chartHeight = Math.Min(BaseChartHeight + SubChartHeightDelta * populatedLevelCount, MaxChartHeight);
        }

        // This dictionary stays null unless the DP-gram branch below fills it.
        Dictionary<int, DpGramViewer.DpGramStimulusUiData> dpGramStimulusUiData = null;
        
        // Mode 4 draws the bar chart over the fixed diagnostic frequencies; every other mode,
        // a missing one included, draws the DP-gram.
        var isDpBarChartMode = information.DpDiagnosticMode.GetValueOrDefault() == 4;
        
        if (isDpBarChartMode)
        {
            // Handle the DP bar chart generation and display.
            _dpBarChartViewer.UpdateDpBarChart(
                information.Ear, information.Frequency2Elements, information.Frequency2NominalLevelElements,
                information.DpoaeElements, information.NoiseElements,
                information.SingleResultElements,
                _imagedchart, true, 0
            );
        }
        else
        {
            // Only this branch fills the stimulus UI data; in bar chart mode it stays null when
            // passed to the table helper.
            dpGramStimulusUiData = _dpGramViewer.UpdateDpGram(information, _imagedchart, false);
        }

        //
        // Table Handling
        //
        var stimulusLevelCount = singleResults.Count; // columns
        // The table keeps one column per stimulus level and one row per tested frequency; more
        // than MaxTestFrequencyCount rows sends the code to the hidden-table branch.
        var testedFrequencyCountCalc = frequencies.Length; // rows

        // ChartHeight is dynamic, so if there are too many rows then hide the table and dynamically adjust the chart height.
        if (testedFrequencyCountCalc <= MaxTestFrequencyCount)
        {
            // Always hide the legends
            MsChartHelper.DisableAllLegends(_imagedchart);

            // Populate the result grid
            DpoaeDiagnosticUiHelper.PopulateResultGridTable(_xrTableOaeData, information.Ear,
                singleResults, frequencies, _imagedchart, dpGramStimulusUiData,
                testedFrequencyCountCalc, stimulusLevelCount
            );

            // The height from the level count is applied only after the table has been filled from
            // the chart.
            _imagedchart.Size = new Size(_imagedchart.Size.Width, chartHeight);

            // The table is placed TableStimulusLevelSpacer units below the bottom of the chart
            // container, at container Y plus container height plus 20.
            _xrTableOaeData.LocationF = new PointF(_winControlContainer.Location.X,
                _winControlContainer.Location.Y + _winControlContainer.Size.Height + TableStimulusLevelSpacer);
        }
        else
        {
            // Don't display Stimulus Level results, chart will not be displayed agreeably
            _xrTableOaeData.Visible = false;

            // With 14 or more frequencies and 3 levels, the chart grows from 250 to 300 to use the
            // space the hidden table leaves; the legends are not disabled in this branch.
            chartHeight += ChartHeightWhenTableIsHidden;

            _imagedchart.Size = new Size(_imagedchart.Size.Width, chartHeight);
        }
    }

    #endregion

    #region Instance Methods

    /// <summary>
    ///     <para>
    ///         Required method for Designer support - do not modify the contents of this method with the code editor.
    ///     </para>
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(DpoaeDiagnosticSideBySideReportLetter));
        EmptyDetails = new DetailBand();
        topMarginBand1 = new TopMarginBand();
        bottomMarginBand1 = new BottomMarginBand();
        xrControlStyle1 = new XRControlStyle();
        _winControlContainer = new WinControlContainer();
        _imagedchart = new Chart();
        _xrResultGraphLabel = new XRLabel();
        _xrTableOaeData = new XRTable();
        _xrTableRow = new XRTableRow();
        _xrTableCell = new XRTableCell();
        DetailBand = new DetailBand();
        TopMargin = new TopMarginBand();
        BottomMargin = new BottomMarginBand();
        ((ISupportInitialize)_imagedchart).BeginInit();
        ((ISupportInitialize)_xrTableOaeData).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        // 
        // EmptyDetails
        // 
        resources.ApplyResources(EmptyDetails, "EmptyDetails");
        EmptyDetails.Name = "EmptyDetails";
        EmptyDetails.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
        EmptyDetails.StylePriority.UseFont = false;
        // 
        // topMarginBand1
        // 
        resources.ApplyResources(topMarginBand1, "topMarginBand1");
        topMarginBand1.Name = "topMarginBand1";
        // 
        // bottomMarginBand1
        // 
        resources.ApplyResources(bottomMarginBand1, "bottomMarginBand1");
        bottomMarginBand1.Name = "bottomMarginBand1";
        // 
        // xrControlStyle1
        // 
        xrControlStyle1.Name = "xrControlStyle1";
        xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
        // 
        // winControlContainer3
        // 
        resources.ApplyResources(_winControlContainer, "winControlContainer3");
        _winControlContainer.Name = "winControlContainer3";
        _winControlContainer.WinControl = _imagedchart;
        // 
        // chart1
        // 
        resources.ApplyResources(_imagedchart, "chart1");
        _imagedchart.Name = "chart1";
        // 
        // xrResultGraphLabel
        // 
        resources.ApplyResources(_xrResultGraphLabel, "xrResultGraphLabel");
        _xrResultGraphLabel.KeepTogether = true;
        _xrResultGraphLabel.Name = "xrResultGraphLabel";
        _xrResultGraphLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrResultGraphLabel.StylePriority.UseBackColor = false;
        _xrResultGraphLabel.StylePriority.UseFont = false;
        _xrResultGraphLabel.StylePriority.UseTextAlignment = false;
        // 
        // _xrTableOaeData
        // 
        _xrTableOaeData.KeepTogether = true;
        resources.ApplyResources(_xrTableOaeData, "_xrTableOaeData");
        _xrTableOaeData.Name = "_xrTableOaeData";
        _xrTableOaeData.Rows.AddRange(new[] { _xrTableRow });
        // 
        // xrTableRow8
        // 
        _xrTableRow.Cells.AddRange(new[] { _xrTableCell });
        _xrTableRow.Name = "xrTableRow8";
        resources.ApplyResources(_xrTableRow, "xrTableRow8");
        // 
        // xrTableCell
        // 
        _xrTableCell.Name = "xrTableCell";
        resources.ApplyResources(_xrTableCell, "xrTableCell");
        // 
        // DetailBand
        // 
        DetailBand.Controls.AddRange(new XRControl[] { _xrResultGraphLabel, _winControlContainer, _xrTableOaeData });
        resources.ApplyResources(DetailBand, "DetailBand");
        DetailBand.KeepTogether = true;
        DetailBand.Name = "DetailBand";
        DetailBand.StylePriority.UseFont = false;
        // 
        // TopMargin
        // 
        resources.ApplyResources(TopMargin, "TopMargin");
        TopMargin.Name = "TopMargin";
        // 
        // BottomMargin
        // 
        resources.ApplyResources(BottomMargin, "BottomMargin");
        BottomMargin.Name = "BottomMargin";
        // 
        // DpoaeDiagnosticSideBySideReportLetter
        // 
        Bands.AddRange(new Band[] { DetailBand, TopMargin, BottomMargin });
        resources.ApplyResources(this, "$this");
        StyleSheet.AddRange(new[] { xrControlStyle1 });
        Version = "19.1";
        ((ISupportInitialize)_imagedchart).EndInit();
        ((ISupportInitialize)_xrTableOaeData).EndInit();
        ((ISupportInitialize)this).EndInit();
    }

    #endregion

    #region Constants and Fields

    /// <summary>
    ///     <para>
    ///         The SubReportInformation for this sub report.
    ///     </para>
    /// </summary>
    public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
        ReportPaperFormat.Letter, SubReportPageConsumption.FullPage, SubReportContentType.TestDetail,
        typeof(DpoaeDiagnosticSideBySideReportLetter), DpoaeDiagnosticTestInformation.TestTypeSignature);

    /// <summary>
    /// Chart height used when no single-level results exist.
    /// </summary>
    private const int DefaultChartHeight = 300;
    /// <summary>
    /// Base and per-level step of the dynamic chart height; the result is capped at MaxChartHeight
    /// in OnBeforePrint.
    /// </summary>
    private const int BaseChartHeight = 100;
    private const int SubChartHeightDelta = 50;
    /// <summary>
    /// Largest number of tested frequencies, that is table rows, for which the result table is
    /// still shown.
    /// </summary>
    private const int MaxTestFrequencyCount = 13;
    /// <summary>
    /// Vertical gap between the bottom of the chart container and the top of the result table.
    /// </summary>
    private const int TableStimulusLevelSpacer = 20;
    /// <summary>
    /// Extra chart height added when the result table is hidden.
    /// </summary>
    private const int ChartHeightWhenTableIsHidden = 50;

    /// <summary>
    /// Exactly one of the two viewers draws into _imagedchart on each print, depending on the
    /// diagnostic mode.
    /// </summary>
    private readonly DpGramViewer _dpGramViewer;
    private readonly DpChartViewer _dpBarChartViewer;
    private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;

    /// <summary>
    ///     <para>
    ///         To detect redundant calls to <c>Dispose(Boolean)</c>.
    ///     </para>
    /// </summary>
    private bool _isDisposed;

    /// <summary>
    /// Designer container released in Dispose.
    /// </summary>
    private IContainer components;
    private DetailBand EmptyDetails;
    private TopMarginBand topMarginBand1;
    private BottomMarginBand bottomMarginBand1;
    private XRControlStyle xrControlStyle1;
    private XRLabel _xrResultGraphLabel;
    private WinControlContainer _winControlContainer;
    /// <summary>
    /// The WinForms chart both viewers draw into, hosted in the report through _winControlContainer
    /// and also handed to the table helper.
    /// </summary>
    private Chart _imagedchart;
    private XRTable _xrTableOaeData;
    private XRTableRow _xrTableRow;
    private XRTableCell _xrTableCell;
    private DetailBand DetailBand;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;

    #endregion

    #region Properties

    /// <summary>
    ///     <para>
    ///         The use dependent report parameter information. Each report implementation knows
    ///         what type of information is required.
    ///     </para>
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; }

    #endregion
}

#endregion
