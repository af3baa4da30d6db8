using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Report;

public partial class DpoaeDiagnosticDetailReportA4
{
   private IContainer components;
   private DetailBand EmptyDetails;
   private TopMarginBand topMarginBand1;
   private BottomMarginBand bottomMarginBand1;
   private DetailReportBand testProtocol;
   private DetailBand testProtocolDetail;
   private GroupHeaderBand testProtocolHeader;
   private WinControlContainer winControlContainer1;
   private GridControl gridTestResults;
   private GridView testResultGridView;
   private RepositoryItemImageComboBox testResultImage;
   private XRTable xrTable4;
   private XRTableRow xrTableRow5;
   private XRTableCell _xrSingleResultGridStimulusL1L2;
   private XRTableCell _xrSingleResultGridCellF2;
   private XRTableCell _xrSingleResultGridNoise;
   private XRTable xrTable2;
   private XRTableRow xrTableRow4;
   private XRTableCell levelHeader;
   private XRTableCell _xrSingleResultGridCellF2Header;
   private XRTableCell noiseHeader;
   private XRControlStyle xrControlStyle1;
   private DetailBand Detail;
   private TopMarginBand TopMargin;
   private BottomMarginBand BottomMargin;
   private WinControlContainer winControlContainer2;
   private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
   private XRTableCell _xrSingleResultGridCellF1;
   private XRTableCell _xrSingleResultGridCellDpHeader;
   private XRTableCell _xrSingleResultGridCellSnrHeader;
   private XRTableCell _xrSingleResultGridCellF1Header;
   private XRTableCell _xrSingleResultGridCellDp;
   private XRTableCell _xrSingleResultGridCellSnr;
   private XRTableCell _xrSingleResultGridCellResult;
   private XRTableCell _xrSingleResultGridCellResultHeader;
   private XRPictureBox _xrPictureBox1;

   private void InitializeComponent()
   {
      var resources = new ComponentResourceManager(typeof(DpoaeDiagnosticDetailReportA4));
      EmptyDetails = new DetailBand();
      winControlContainer1 = new WinControlContainer();
      gridTestResults = new GridControl();
      testResultGridView = new GridView();
      testResultImage = new RepositoryItemImageComboBox();
      topMarginBand1 = new TopMarginBand();
      bottomMarginBand1 = new BottomMarginBand();
      testProtocol = new DetailReportBand();
      testProtocolDetail = new DetailBand();
      xrTable4 = new XRTable();
      xrTableRow5 = new XRTableRow();
      _xrSingleResultGridStimulusL1L2 = new XRTableCell();
      _xrSingleResultGridCellF2 = new XRTableCell();
      _xrSingleResultGridCellF1 = new XRTableCell();
      _xrSingleResultGridCellDp = new XRTableCell();
      _xrSingleResultGridNoise = new XRTableCell();
      _xrSingleResultGridCellSnr = new XRTableCell();
      _xrSingleResultGridCellResult = new XRTableCell();
      _xrPictureBox1 = new XRPictureBox();
      testProtocolHeader = new GroupHeaderBand();
      xrTable2 = new XRTable();
      xrTableRow4 = new XRTableRow();
      levelHeader = new XRTableCell();
      _xrSingleResultGridCellF2Header = new XRTableCell();
      _xrSingleResultGridCellF1Header = new XRTableCell();
      _xrSingleResultGridCellDpHeader = new XRTableCell();
      noiseHeader = new XRTableCell();
      _xrSingleResultGridCellSnrHeader = new XRTableCell();
      _xrSingleResultGridCellResultHeader = new XRTableCell();
      xrControlStyle1 = new XRControlStyle();
      Detail = new DetailBand();
      winControlContainer2 = new WinControlContainer();
      chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
      TopMargin = new TopMarginBand();
      BottomMargin = new BottomMarginBand();
      ((ISupportInitialize)gridTestResults).BeginInit();
      ((ISupportInitialize)testResultGridView).BeginInit();
      ((ISupportInitialize)testResultImage).BeginInit();
      ((ISupportInitialize)xrTable4).BeginInit();
      ((ISupportInitialize)xrTable2).BeginInit();
      ((ISupportInitialize)chart1).BeginInit();
      ((ISupportInitialize)this).BeginInit();
      //
      // EmptyDetails
      //
      resources.ApplyResources(EmptyDetails, "EmptyDetails");
      EmptyDetails.Name = "EmptyDetails";
      EmptyDetails.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
      EmptyDetails.StylePriority.UseFont = false;
      //
      // winControlContainer1
      //
      resources.ApplyResources(winControlContainer1, "winControlContainer1");
      winControlContainer1.Name = "winControlContainer1";
      winControlContainer1.WinControl = gridTestResults;
      //
      // gridTestResults
      //
      resources.ApplyResources(gridTestResults, "gridTestResults");
      gridTestResults.MainView = testResultGridView;
      gridTestResults.Name = "gridTestResults";
      gridTestResults.RepositoryItems.AddRange(new RepositoryItem[] { testResultImage });
      gridTestResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { testResultGridView });
      //
      // testResultGridView
      //
      testResultGridView.GridControl = gridTestResults;
      testResultGridView.Name = "testResultGridView";
      testResultGridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
      testResultGridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
      testResultGridView.OptionsBehavior.Editable = false;
      testResultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
      testResultGridView.OptionsView.ShowGroupPanel = false;
      testResultGridView.RowHeight = 30;
      //
      // testResultImage
      //
      testResultImage.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("testResultImage.Buttons")) });
      resources.ApplyResources(testResultImage, "testResultImage");
      testResultImage.Name = "testResultImage";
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
      // testProtocol
      //
      testProtocol.Bands.AddRange(new Band[] { testProtocolDetail, testProtocolHeader });
      testProtocol.Level = 0;
      testProtocol.Name = "testProtocol";
      resources.ApplyResources(testProtocol, "testProtocol");
      //
      // testProtocolDetail
      //
      testProtocolDetail.Controls.AddRange(new XRControl[] { xrTable4 });
      resources.ApplyResources(testProtocolDetail, "testProtocolDetail");
      testProtocolDetail.Name = "testProtocolDetail";
      //
      // xrTable4
      //
      resources.ApplyResources(xrTable4, "xrTable4");
      xrTable4.Name = "xrTable4";
      xrTable4.Rows.AddRange(new XRTableRow[] { xrTableRow5 });
      //
      // xrTableRow5
      //
      xrTableRow5.Borders = BorderSide.Top;
      xrTableRow5.Cells.AddRange(new XRTableCell[]
      {
         _xrSingleResultGridStimulusL1L2, _xrSingleResultGridCellF2, _xrSingleResultGridCellF1, _xrSingleResultGridCellDp,
         _xrSingleResultGridNoise, _xrSingleResultGridCellSnr, _xrSingleResultGridCellResult
      });
      resources.ApplyResources(xrTableRow5, "xrTableRow5");
      xrTableRow5.Name = "xrTableRow5";
      xrTableRow5.StylePriority.UseBorders = false;
      xrTableRow5.StylePriority.UseFont = false;
      xrTableRow5.StylePriority.UseTextAlignment = false;
      //
      // _xrSingleResultGridStimulusL1L2
      //
      resources.ApplyResources(_xrSingleResultGridStimulusL1L2, "_xrSingleResultGridStimulusL1L2");
      _xrSingleResultGridStimulusL1L2.Name = "_xrSingleResultGridStimulusL1L2";
      _xrSingleResultGridStimulusL1L2.Padding = new PaddingInfo(20, 20, 0, 0, 100F);
      _xrSingleResultGridStimulusL1L2.StylePriority.UseFont = false;
      _xrSingleResultGridStimulusL1L2.StylePriority.UsePadding = false;
      _xrSingleResultGridStimulusL1L2.StylePriority.UseTextAlignment = false;
      //
      // _xrSingleResultGridCellF2
      //
      resources.ApplyResources(_xrSingleResultGridCellF2, "_xrSingleResultGridCellF2");
      _xrSingleResultGridCellF2.Name = "_xrSingleResultGridCellF2";
      _xrSingleResultGridCellF2.Padding = new PaddingInfo(0, 40, 0, 0, 100F);
      _xrSingleResultGridCellF2.StylePriority.UseFont = false;
      _xrSingleResultGridCellF2.StylePriority.UsePadding = false;
      _xrSingleResultGridCellF2.StylePriority.UseTextAlignment = false;
      //
      // _xrSingleResultGridCellF1
      //
      resources.ApplyResources(_xrSingleResultGridCellF1, "_xrSingleResultGridCellF1");
      _xrSingleResultGridCellF1.Name = "_xrSingleResultGridCellF1";
      _xrSingleResultGridCellF1.Padding = new PaddingInfo(0, 40, 0, 0, 100F);
      _xrSingleResultGridCellF1.StylePriority.UseFont = false;
      _xrSingleResultGridCellF1.StylePriority.UsePadding = false;
      _xrSingleResultGridCellF1.StylePriority.UseTextAlignment = false;
      //
      // _xrSingleResultGridCellDp
      //
      _xrSingleResultGridCellDp.Name = "_xrSingleResultGridCellDp";
      _xrSingleResultGridCellDp.Padding = new PaddingInfo(0, 20, 0, 0, 100F);
      _xrSingleResultGridCellDp.StylePriority.UsePadding = false;
      _xrSingleResultGridCellDp.StylePriority.UseTextAlignment = false;
      resources.ApplyResources(_xrSingleResultGridCellDp, "_xrSingleResultGridCellDp");
      //
      // _xrSingleResultGridNoise
      //
      resources.ApplyResources(_xrSingleResultGridNoise, "_xrSingleResultGridNoise");
      _xrSingleResultGridNoise.Name = "_xrSingleResultGridNoise";
      _xrSingleResultGridNoise.Padding = new PaddingInfo(0, 20, 0, 0, 100F);
      _xrSingleResultGridNoise.StylePriority.UseFont = false;
      _xrSingleResultGridNoise.StylePriority.UsePadding = false;
      _xrSingleResultGridNoise.StylePriority.UseTextAlignment = false;
      //
      // _xrSingleResultGridCellSnr
      //
      _xrSingleResultGridCellSnr.Name = "_xrSingleResultGridCellSnr";
      _xrSingleResultGridCellSnr.Padding = new PaddingInfo(0, 20, 0, 0, 100F);
      _xrSingleResultGridCellSnr.StylePriority.UsePadding = false;
      _xrSingleResultGridCellSnr.StylePriority.UseTextAlignment = false;
      resources.ApplyResources(_xrSingleResultGridCellSnr, "_xrSingleResultGridCellSnr");
      //
      // _xrSingleResultGridCellResult
      //
      _xrSingleResultGridCellResult.Controls.AddRange(new XRControl[] { _xrPictureBox1 });
      _xrSingleResultGridCellResult.Name = "_xrSingleResultGridCellResult";
      _xrSingleResultGridCellResult.Padding = new PaddingInfo(5, 0, 0, 0, 100F);
      _xrSingleResultGridCellResult.StylePriority.UsePadding = false;
      _xrSingleResultGridCellResult.StylePriority.UseTextAlignment = false;
      resources.ApplyResources(_xrSingleResultGridCellResult, "_xrSingleResultGridCellResult");
      //
      // _xrPictureBox1
      //
      resources.ApplyResources(_xrPictureBox1, "_xrPictureBox1");
      _xrPictureBox1.Name = "_xrPictureBox1";
      _xrPictureBox1.Padding = new PaddingInfo(5, 0, 5, 0, 100F);
      _xrPictureBox1.StylePriority.UsePadding = false;
      //
      // testProtocolHeader
      //
      testProtocolHeader.Controls.AddRange(new XRControl[] { xrTable2 });
      resources.ApplyResources(testProtocolHeader, "testProtocolHeader");
      testProtocolHeader.Name = "testProtocolHeader";
      testProtocolHeader.RepeatEveryPage = true;
      //
      // xrTable2
      //
      resources.ApplyResources(xrTable2, "xrTable2");
      xrTable2.Name = "xrTable2";
      xrTable2.Rows.AddRange(new XRTableRow[] { xrTableRow4 });
      //
      // xrTableRow4
      //
      xrTableRow4.Borders = BorderSide.None;
      xrTableRow4.Cells.AddRange(new XRTableCell[]
      {
         levelHeader, _xrSingleResultGridCellF2Header, _xrSingleResultGridCellF1Header, _xrSingleResultGridCellDpHeader,
         noiseHeader, _xrSingleResultGridCellSnrHeader, _xrSingleResultGridCellResultHeader
      });
      resources.ApplyResources(xrTableRow4, "xrTableRow4");
      xrTableRow4.Name = "xrTableRow4";
      xrTableRow4.StylePriority.UseBorders = false;
      xrTableRow4.StylePriority.UseFont = false;
      xrTableRow4.StylePriority.UseTextAlignment = false;
      //
      // levelHeader
      //
      resources.ApplyResources(levelHeader, "levelHeader");
      levelHeader.Name = "levelHeader";
      levelHeader.StylePriority.UseFont = false;
      //
      // _xrSingleResultGridCellF2Header
      //
      resources.ApplyResources(_xrSingleResultGridCellF2Header, "_xrSingleResultGridCellF2Header");
      _xrSingleResultGridCellF2Header.Name = "_xrSingleResultGridCellF2Header";
      _xrSingleResultGridCellF2Header.StylePriority.UseFont = false;
      //
      // _xrSingleResultGridCellF1Header
      //
      _xrSingleResultGridCellF1Header.Name = "_xrSingleResultGridCellF1Header";
      resources.ApplyResources(_xrSingleResultGridCellF1Header, "_xrSingleResultGridCellF1Header");
      //
      // _xrSingleResultGridCellDpHeader
      //
      resources.ApplyResources(_xrSingleResultGridCellDpHeader, "_xrSingleResultGridCellDpHeader");
      _xrSingleResultGridCellDpHeader.Name = "_xrSingleResultGridCellDpHeader";
      _xrSingleResultGridCellDpHeader.StylePriority.UseFont = false;
      //
      // noiseHeader
      //
      resources.ApplyResources(noiseHeader, "noiseHeader");
      noiseHeader.Name = "noiseHeader";
      noiseHeader.StylePriority.UseFont = false;
      //
      // _xrSingleResultGridCellSnrHeader
      //
      resources.ApplyResources(_xrSingleResultGridCellSnrHeader, "_xrSingleResultGridCellSnrHeader");
      _xrSingleResultGridCellSnrHeader.Name = "_xrSingleResultGridCellSnrHeader";
      _xrSingleResultGridCellSnrHeader.StylePriority.UseFont = false;
      //
      // _xrSingleResultGridCellResultHeader
      //
      _xrSingleResultGridCellResultHeader.Name = "_xrSingleResultGridCellResultHeader";
      resources.ApplyResources(_xrSingleResultGridCellResultHeader, "_xrSingleResultGridCellResultHeader");
      //
      // xrControlStyle1
      //
      xrControlStyle1.Name = "xrControlStyle1";
      xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
      //
      // Detail
      //
      Detail.Controls.AddRange(new XRControl[] { winControlContainer2, winControlContainer1 });
      resources.ApplyResources(Detail, "Detail");
      Detail.KeepTogetherWithDetailReports = true;
      Detail.Name = "Detail";
      Detail.StylePriority.UseFont = false;
      //
      // winControlContainer2
      //
      resources.ApplyResources(winControlContainer2, "winControlContainer2");
      winControlContainer2.Name = "winControlContainer2";
      winControlContainer2.WinControl = chart1;
      //
      // chart1
      //
      resources.ApplyResources(chart1, "chart1");
      chart1.Name = "chart1";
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
      // DpoaeDiagnosticDetailReportA4
      //
      Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, testProtocol });
      resources.ApplyResources(this, "$this");
      StyleSheet.AddRange(new XRControlStyle[] { xrControlStyle1 });
      Version = "19.1";
      ((ISupportInitialize)gridTestResults).EndInit();
      ((ISupportInitialize)testResultGridView).EndInit();
      ((ISupportInitialize)testResultImage).EndInit();
      ((ISupportInitialize)xrTable4).EndInit();
      ((ISupportInitialize)xrTable2).EndInit();
      ((ISupportInitialize)chart1).EndInit();
      ((ISupportInitialize)this).EndInit();
   }
}
