/*
 * Builds a DevExpress audiogram report from three WinForms charts (right ear, left ear, combined),
 * two tables, a header row and four sub-reports. Nothing is laid out until BeforePrint fires: the
 * handler applies the watermark, attaches the sub-reports, adds images to the charts and then
 * hands ReportParameterSet to the view model. From then on, the view model's PropertyChanged
 * notifications choose the layout (combined chart or one chart per ear) and push the data in.
 * FillTable and MakeOneAudioTableRow turn PTA test results into rows with one column per fixed
 * frequency. Get lists this class under four report ids, covering the A4 and A5 paper formats.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.Drawing;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TestViewer.Pta.WindowsForms;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.Reports.Services;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;
using QuareVel.UserInterface.SubReports.WithDevExpress.Patients;

#endregion

namespace QuareVel.Reports.MainReports.PatientAudiogramReport;

public partial class AudiogramReportA4 : DevExpress.XtraReports.UI.XtraReport, 
    IProvideReportService,
    IAcceptReportParameterSet
{
    #region Constructors

    private readonly ISetupReportService _reportSetupService;
    private readonly IProvideStaticResourcesService _staticResourceService;
    private readonly XtraSideBySidePatientTestsReportCreationService _xtraSideBySideReportCreationService;

    private readonly PatientDemographicsSubReportA4 _patientDemographicsSubReport;
    private readonly PatientDemographicsCondensedSubReportA4 _patientDemographicsCondensedSubReport;
    private readonly PrintPreviewCommentReportA4 _printPreviewCommentReport;
    private readonly CommonPageFooterA4 _commonPageFooterReport;
    private readonly AudiogramReportViewModel _viewModel;
    /// <summary>
    /// Set only by a disposing call to Dispose, so any later call returns at once and the handlers
    /// are not removed twice.
    /// </summary>
    private bool _isDisposed;


    /// <summary>
    /// Used by the public constructor through this(), so the designer controls exist before any
    /// handler is attached. RequestParameters = false keeps the preview from asking for parameter
    /// values.
    /// </summary>
    private AudiogramReportA4()
    {
        InitializeComponent();
            
        RequestParameters = false;
    }

    public AudiogramReportA4(
        ISetupReportService reportSetupService,
        PatientDemographicsSubReportA4 patientDemographicsSubReport,
        PatientDemographicsCondensedSubReportA4 patientDemographicsCondensedSubReport,
        PrintPreviewCommentReportA4 printPreviewCommentReport,
        CommonPageFooterA4 commonPageFooterReport,
        AudiogramReportViewModel viewModel,
        IProvideStaticResourcesService staticResourceService,
        XtraSideBySidePatientTestsReportCreationService xtraSideBySideReportCreationService) : this()
    {
            
        // Each dependency is checked before any field is assigned, so a failed construction never
        // leaves a partly wired instance with live subscriptions.
        if (reportSetupService == null) throw new ArgumentNullException(nameof(reportSetupService));
        if (patientDemographicsSubReport == null) throw new ArgumentNullException(nameof(patientDemographicsSubReport));
        if (patientDemographicsCondensedSubReport == null) throw new ArgumentNullException(nameof(patientDemographicsCondensedSubReport));
        if (printPreviewCommentReport == null) throw new ArgumentNullException(nameof(printPreviewCommentReport));
        if (commonPageFooterReport == null) throw new ArgumentNullException(nameof(commonPageFooterReport));
        if (viewModel == null) throw new ArgumentNullException(nameof(viewModel));
        if (staticResourceService == null) throw new ArgumentNullException(nameof(staticResourceService));
        if (xtraSideBySideReportCreationService == null) throw new ArgumentNullException(nameof(xtraSideBySideReportCreationService));

        _reportSetupService = reportSetupService;
        _patientDemographicsSubReport = patientDemographicsSubReport;
        _patientDemographicsCondensedSubReport = patientDemographicsCondensedSubReport;
        _printPreviewCommentReport = printPreviewCommentReport;
        _commonPageFooterReport = commonPageFooterReport;
        _staticResourceService = staticResourceService;
        _xtraSideBySideReportCreationService = xtraSideBySideReportCreationService;
        _viewModel = viewModel;

        // Both subscriptions are undone in Dispose; the view model subscription matters most,
        // because the view model holds a reference back to this report through it.
        BeforePrint += OnBeforePrint;
        _viewModel.PropertyChanged += OnViewModelPropertyChanged;
    }

    /// <summary>
    /// base.Dispose runs on every call that passes the guard, including finalizer calls where
    /// disposing is false; handler removal and components disposal only happen when disposing is
    /// true.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (_isDisposed) return;
        if (disposing)
        {
            BeforePrint -= OnBeforePrint;

            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            components?.Dispose();
            _isDisposed = true;
        }

        base.Dispose(disposing);
    }
    #endregion

    #region Methods

    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        // The order matters. Watermark and sub-reports come first, then chart images, and
        // Initialize comes last so that any property change it raises finds the charts and
        // sub-reports already in place.
        _reportSetupService.ApplyWatermark(this);
            
        // Every sub-report gets the same ReportParameterSet, so it must be set before printing
        // starts.
        this.AppendSubReport(_patientDemographicsSubReport, ReportParameterSet, ReportContentPosition.Header);
        this.AppendSubReport(_printPreviewCommentReport, ReportParameterSet, ReportContentPosition.Header);
        this.AppendSubReport(_patientDemographicsCondensedSubReport, ReportParameterSet, ReportContentPosition.Row);
        this.AppendSubReport(_commonPageFooterReport, ReportParameterSet, ReportContentPosition.Footer);

        PtaViewerHelper.AddAudiogramImagesToChart(chartLeftEar, true);
        PtaViewerHelper.AddAudiogramImagesToChart(chartRightEar, true);
        PtaViewerHelper.AddAudiogramImagesToChart(chartCombined, true);

        _viewModel.Initialize(ReportParameterSet);
    }
    /// <summary>
    /// A null e, or a property name that is neither of these two strings, does nothing. A null
    /// IsCombinedAudioReport is passed on as is and is treated as false, which gives the per-ear
    /// layout.
    /// </summary>
    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if ("IsCombinedAudioReport".Equals(e?.PropertyName))
        {
            AdjudstVisibleReportControl(_viewModel?.IsCombinedAudioReport);
        }
        else if ("AudiogramReportUiData".Equals(e?.PropertyName))
        {
            UpdateReportData(_viewModel?.AudiogramReportUiData, _viewModel?.IsCombinedAudioReport);
        }

    }
    /// <summary>
    /// Chooses a layout by removing the containers that are not used from the Detail band. Combined
    /// mode drops both per-ear charts and blanks the two header cells. Per-ear mode drops the
    /// combined chart and fills the header cells with the Right and Left labels from the resource
    /// service.
    /// </summary>
    private void AdjudstVisibleReportControl(bool? isCombinedAudioReport)
    {
        if (isCombinedAudioReport ?? false)
        {
            //combined 의 경우
            Detail.RemoveControlFromBand(winControlContainer1);
            Detail.RemoveControlFromBand(winControlContainer2);

            xrCellAudiogramRightEarTestTimeStamp.Text = null;
            xrCellAudiogramLeftEarTestTimeStamp.Text = null;
        }
        else
        {
            Detail.RemoveControlFromBand(wccCombined);

            // The TryGet result is not checked; the cell text is whatever string the out parameter
            // holds afterwards.
            _staticResourceService.TryGet(TestObject.Right, out string rightLabel);
            _staticResourceService.TryGet(TestObject.Left, out string leftLabel);

            xrCellAudiogramRightEarTestTimeStamp.Text = rightLabel;
            xrCellAudiogramLeftEarTestTimeStamp.Text = leftLabel;

            // The offset is taken from the current position, so every per-ear call moves both
            // tables a further 250 report units up.
            xrTable1.TopF -= 250;
            xrTable2.TopF -= 250;
        }
    }

    /// <summary>
    /// UiData를 기반으로 테이블을 다시 채웁니다.
    /// </summary>
    private void FillTable(DevExpress.XtraReports.UI.XRTable table, ITestInformation[] tests, string captionText = null)
    {
        // The table is cleared before the emptiness check, so an empty test array leaves it with
        // no rows at all. Any() throws if tests is null.
        if (table == null) return;

        table.Rows.Clear();

        if (!tests.Any()) return;

        // 헤더 추가
        if (!string.IsNullOrWhiteSpace(captionText))
        {
            var titleRow = new DevExpress.XtraReports.UI.XRTableRow();
            titleRow.Cells.Add(new DevExpress.XtraReports.UI.XRTableCell { Text = captionText, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter });
            table.Rows.Add(titleRow);
        }

        // Fixed column set: every row has these 11 frequency columns, whichever frequencies a test
        // actually measured.
        var masterfreq = new[] { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };
        // A null frequencies array makes this the header row, holding the labels "Date", "Type"
        // and the frequencies in kHz.
        DevExpress.XtraReports.UI.XRTableRow testRow = MakeOneAudioTableRow(null, "", masterfreq, null, null, null);
        testRow.BackColor = Color.LightGray;
        table.Rows.Add(testRow);

        var backColor = Color.White;
        // Tests that are not PtaTestInformation add no rows. Each PTA test adds four rows (AC, AC
        // Mask, BC, BC Mask) in one shared background colour. The colour switches after each test:
        // white for the first, light gray for the second, and so on.
        foreach (var test in tests)
        {
            if (test is PtaTestInformation pta)
            {
                testRow = MakeOneAudioTableRow(pta.TestTimeStamp, "AC", masterfreq, pta.AudiogramFrequencyList, pta.AudiogramThresholdList, pta.AudiogramThresholdResultList);
                testRow.BackColor = backColor;
                table.Rows.Add(testRow);

                testRow = MakeOneAudioTableRow(pta.TestTimeStamp, "AC Mask", masterfreq, pta.AudiogramFrequencyList, pta.MaskingAirList, null);
                testRow.BackColor = backColor;
                table.Rows.Add(testRow);

                testRow = MakeOneAudioTableRow(pta.TestTimeStamp, "BC", masterfreq, pta.AudiogramFrequencyList, pta.ThresholdsBoneList, pta.SymbolsBoneList);
                testRow.BackColor = backColor;
                table.Rows.Add(testRow);

                testRow = MakeOneAudioTableRow(pta.TestTimeStamp, "BC Mask", masterfreq, pta.AudiogramFrequencyList, pta.MaskingBoneList, null);
                testRow.BackColor = backColor;
                table.Rows.Add(testRow);
                backColor = backColor == Color.White ? Color.LightGray : Color.White;
            }
        }
    }

    /// <summary>
    /// The first two cells are widened by 3 and 1.5 times, giving the date and type columns more
    /// room than each frequency column. The Font is made once per row and shared by all of its
    /// cells.
    /// </summary>
    private static DevExpress.XtraReports.UI.XRTableRow MakeOneAudioTableRow(DateTime? timestamp, string type, int[] masterfreq, int[] frequencies, int[] levels, int[] symbol)
    {
        var row = new DevExpress.XtraReports.UI.XRTableRow();
        Font font = new Font("Arial", 9);
        bool isHeader = frequencies == null;

        row.Cells.Add(new DevExpress.XtraReports.UI.XRTableCell()
        {
            Text = isHeader ? "Date" : timestamp.ToString(),
            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
            Font = font,
        });
        row.Cells[0].WidthF *= 3f;
        row.Cells.Add(new DevExpress.XtraReports.UI.XRTableCell()
        {
            Text = isHeader ? "Type" : type,
            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
            Font = font,
        });

        row.Cells[1].WidthF *= 1.5f;
        foreach (var freq in masterfreq)
        {
            var cell = new DevExpress.XtraReports.UI.XRTableCell()
            {
                Text = isHeader ? (freq / 1000.0).ToString(CultureInfo.InvariantCulture) : string.Empty,
                Font = font,
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
            };


            if (!isHeader)
            {
                // frequencies, levels and symbol are read as parallel arrays: the position found
                // here indexes all three. With frequencies [500, 1000] and levels [20, -99], the
                // 500 column shows 20 plus the symbol text, the 1000 column stays blank because
                // the level is not above -99, and 250 is not found, so that cell stays blank too.
                int index = frequencies.ToList().IndexOf(freq);
                if (index != -1)
                {
                    var level = levels[index];
                    // Without a symbol array, 99 is passed to GetResultText for every cell.
                    var symb = symbol == null ? 99 : symbol[index];
                    if (level > -99)
                    {
                        cell.Text = $"{level} {PtaViewerHelper.GetResultText(symb)}";
                    }
                }
            }
            row.Cells.Add(cell);
        }

        return row;
    }
    #endregion

    /// <summary>
    /// Read in OnBeforePrint and passed both to the sub-reports and to the view model.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; }
    /// <summary>
    /// Each property builds a new Guid from its fixed string, so every read returns an equal value.
    /// </summary>
    public static Guid AudiogramReportA4SbsId => new("24345B00-E4E8-427D-878B-9CCCAC9E61CC");
    public static Guid AudiogramReportA5SbsId => new("58E7CFC8-9925-4D64-B10C-95D35989987F");
    public static Guid AudiogramReportCombinedA4SbsId => new("015CF21C-3C27-48DE-B1BA-8E0BE5D047B1");
    public static Guid AudiogramReportCombinedA5SbsId => new("4F4F67C6-A5D9-4F0C-B524-2FE7D0EA6339");

    
    /// <summary>
    /// Built on the first Get call and then reused, so the same array comes back on every later
    /// call for this instance.
    /// </summary>
    private readonly Lazy<IEnumerable<ReportInformation>> _lazyReportInformationList = new(CreateReportInformation);
    public IEnumerable<ReportInformation> Get()
    {
        return _lazyReportInformationList.Value;
    }

    /// <summary>
    /// All four entries name this class. They differ only in id, display name and paper format, so
    /// the A5 variants are rendered by this type too.
    /// </summary>
    private static IEnumerable<ReportInformation> CreateReportInformation()
    {
        return new[]
        {
            new ReportInformation(
                AudiogramReportA4SbsId,
                () => "Audio Report SbS",
                typeof(AudiogramReportA4),
                ReportPaperFormat.A4
                ),
            new ReportInformation(
                AudiogramReportA5SbsId,
                () => "Audio Report SbS",
                typeof(AudiogramReportA4),
                ReportPaperFormat.A5
            ),
            new ReportInformation(
                AudiogramReportCombinedA4SbsId,
                () => "Audiogram Report Combined",
                typeof(AudiogramReportA4),
                ReportPaperFormat.A4
                ),
            new ReportInformation(
                AudiogramReportCombinedA5SbsId,
                () => "Audiogram Report Combined",
                typeof(AudiogramReportA4),
                ReportPaperFormat.A5
                )

        };
    }

       

    #region Windows Form Designer generated code

    /// <summary>
    /// Creates the bands, tables, chart containers and header cells, and takes their positions,
    /// sizes and texts from the resource file. The Detail band ends up holding both tables, all
    /// three chart containers and the header table; AdjudstVisibleReportControl later removes the
    /// containers it does not need.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudiogramReportA4));
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            wccCombined = new DevExpress.XtraReports.UI.WinControlContainer();
            chartCombined = new System.Windows.Forms.DataVisualization.Charting.Chart();
            winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            chartLeftEar = new System.Windows.Forms.DataVisualization.Charting.Chart();
            winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            chartRightEar = new System.Windows.Forms.DataVisualization.Charting.Chart();
            xrCellImmiittanceHeaderTable = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            xrCellAudiogramRightEarTestTimeStamp = new DevExpress.XtraReports.UI.XRTableCell();
            xrCellAudiogramReportTitle = new DevExpress.XtraReports.UI.XRTableCell();
            xrCellAudiogramLeftEarTestTimeStamp = new DevExpress.XtraReports.UI.XRTableCell();
            topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chartCombined)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chartLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chartRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrCellImmiittanceHeaderTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable2, xrTable1, wccCombined, winControlContainer2, winControlContainer1, xrCellImmiittanceHeaderTable });
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            // 
            // xrTable2
            // 
            xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            resources.ApplyResources(xrTable2, "xrTable2");
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow2 });
            xrTable2.StylePriority.UseBorders = false;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell2 });
            xrTableRow2.Name = "xrTableRow2";
            resources.ApplyResources(xrTableRow2, "xrTableRow2");
            // 
            // xrTableCell2
            // 
            xrTableCell2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell2, "xrTableCell2");
            // 
            // xrTable1
            // 
            xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            resources.ApplyResources(xrTable1, "xrTable1");
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow1 });
            xrTable1.StylePriority.UseBorders = false;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell1 });
            xrTableRow1.Name = "xrTableRow1";
            resources.ApplyResources(xrTableRow1, "xrTableRow1");
            // 
            // xrTableCell1
            // 
            xrTableCell1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell1, "xrTableCell1");
            // 
            // wccCombined
            // 
            resources.ApplyResources(wccCombined, "wccCombined");
            wccCombined.Name = "wccCombined";
            wccCombined.WinControl = chartCombined;
            // 
            // chartCombined
            // 
            resources.ApplyResources(chartCombined, "chartCombined");
            chartCombined.Name = "chartCombined";
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(winControlContainer2, "winControlContainer2");
            winControlContainer2.Name = "winControlContainer2";
            winControlContainer2.WinControl = chartLeftEar;
            // 
            // chartLeftEar
            // 
            resources.ApplyResources(chartLeftEar, "chartLeftEar");
            chartLeftEar.Name = "chartLeftEar";
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(winControlContainer1, "winControlContainer1");
            winControlContainer1.Name = "winControlContainer1";
            winControlContainer1.WinControl = chartRightEar;
            // 
            // chartRightEar
            // 
            resources.ApplyResources(chartRightEar, "chartRightEar");
            chartRightEar.Name = "chartRightEar";
            // 
            // xrCellImmiittanceHeaderTable
            // 
            resources.ApplyResources(xrCellImmiittanceHeaderTable, "xrCellImmiittanceHeaderTable");
            xrCellImmiittanceHeaderTable.Name = "xrCellImmiittanceHeaderTable";
            xrCellImmiittanceHeaderTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow6 });
            xrCellImmiittanceHeaderTable.StylePriority.UseBackColor = false;
            // 
            // xrTableRow6
            // 
            xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrCellAudiogramRightEarTestTimeStamp, xrCellAudiogramReportTitle, xrCellAudiogramLeftEarTestTimeStamp });
            xrTableRow6.Name = "xrTableRow6";
            xrTableRow6.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableRow6, "xrTableRow6");
            // 
            // xrCellAudiogramRightEarTestTimeStamp
            // 
            xrCellAudiogramRightEarTestTimeStamp.Name = "xrCellAudiogramRightEarTestTimeStamp";
            xrCellAudiogramRightEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 100F);
            xrCellAudiogramRightEarTestTimeStamp.StylePriority.UsePadding = false;
            xrCellAudiogramRightEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrCellAudiogramRightEarTestTimeStamp, "xrCellAudiogramRightEarTestTimeStamp");
            // 
            // xrCellAudiogramReportTitle
            // 
            xrCellAudiogramReportTitle.Name = "xrCellAudiogramReportTitle";
            xrCellAudiogramReportTitle.StylePriority.UseFont = false;
            xrCellAudiogramReportTitle.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrCellAudiogramReportTitle, "xrCellAudiogramReportTitle");
            // 
            // xrCellAudiogramLeftEarTestTimeStamp
            // 
            xrCellAudiogramLeftEarTestTimeStamp.CanGrow = false;
            xrCellAudiogramLeftEarTestTimeStamp.Name = "xrCellAudiogramLeftEarTestTimeStamp";
            xrCellAudiogramLeftEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            xrCellAudiogramLeftEarTestTimeStamp.StylePriority.UseBackColor = false;
            xrCellAudiogramLeftEarTestTimeStamp.StylePriority.UsePadding = false;
            xrCellAudiogramLeftEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrCellAudiogramLeftEarTestTimeStamp, "xrCellAudiogramLeftEarTestTimeStamp");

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
            // AudiogramReportA4
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, topMarginBand1, bottomMarginBand1 });
            resources.ApplyResources(this, "$this");
            Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chartCombined)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chartLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chartRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrCellImmiittanceHeaderTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

    }

    #endregion

    /// <summary>
    /// Disposed in Dispose only when it is not null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraReports.UI.DetailBand Detail;
    private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
    private System.Windows.Forms.DataVisualization.Charting.Chart chartRightEar;
    private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
    private System.Windows.Forms.DataVisualization.Charting.Chart chartLeftEar;
    private DevExpress.XtraReports.UI.XRTable xrCellImmiittanceHeaderTable;
    private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
    private DevExpress.XtraReports.UI.XRTableCell xrCellAudiogramRightEarTestTimeStamp;
    private DevExpress.XtraReports.UI.XRTableCell xrCellAudiogramReportTitle;
    private DevExpress.XtraReports.UI.XRTableCell xrCellAudiogramLeftEarTestTimeStamp;
    private DevExpress.XtraReports.UI.WinControlContainer wccCombined;
    private System.Windows.Forms.DataVisualization.Charting.Chart chartCombined;
    private DevExpress.XtraReports.UI.XRTable xrTable2;
    private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
    private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
    private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
    private DevExpress.XtraReports.UI.XRTable xrTable1;
    private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
}
