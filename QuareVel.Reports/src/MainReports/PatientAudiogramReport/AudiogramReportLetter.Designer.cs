using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace QuareVel.Reports.MainReports.PatientAudiogramReport
{
    partial class AudiogramReportLetter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AudiogramReportLetter));
            this.Detail = new DetailBand();
            this.xrTable2 = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCell2 = new XRTableCell();
            this.xrTable1 = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.wccCombined = new WinControlContainer();
            this.chartCombined = new Chart();
            this.winControlContainer2 = new WinControlContainer();
            this.chartLeftEar = new Chart();
            this.winControlContainer1 = new WinControlContainer();
            this.chartRightEar = new Chart();
            this.xrCellImmiittanceHeaderTable = new XRTable();
            this.xrTableRow6 = new XRTableRow();
            this.xrCellAudiogramRightEarTestTimeStamp = new XRTableCell();
            this.xrCellAudiogramReportTitle = new XRTableCell();
            this.xrCellAudiogramLeftEarTestTimeStamp = new XRTableCell();
            this.topMarginBand1 = new TopMarginBand();
            this.bottomMarginBand1 = new BottomMarginBand();
            ((ISupportInitialize)(this.xrTable2)).BeginInit();
            ((ISupportInitialize)(this.xrTable1)).BeginInit();
            ((ISupportInitialize)(this.chartCombined)).BeginInit();
            ((ISupportInitialize)(this.chartLeftEar)).BeginInit();
            ((ISupportInitialize)(this.chartRightEar)).BeginInit();
            ((ISupportInitialize)(this.xrCellImmiittanceHeaderTable)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            //
            // Detail
            //
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrTable2,
            this.xrTable1,
            this.wccCombined,
            this.winControlContainer2,
            this.winControlContainer1,
            this.xrCellImmiittanceHeaderTable});

            resources.ApplyResources(Detail, "Detail");

            this.Detail.Name = "Detail";

            //
            // xrTable2
            //
            this.xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            resources.ApplyResources(this.xrTable2, "xrTable2");
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2});
            this.xrTable2.StylePriority.UseBorders = false;
            //
            // xrTableRow2
            //
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell2});


            this.xrTableRow2.Name = "xrTableRow2";
            resources.ApplyResources(this.xrTableRow2, "xrTableRow2");
            //
            // xrTableCell2
            //
            this.xrTableCell2.Borders = DevExpress.XtraPrinting.BorderSide.All;


            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseBorders = false;
            resources.ApplyResources(this.xrTableCell2, "xrTableCell2");
            //
            // xrTable1
            //
            this.xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            resources.ApplyResources(this.xrTable1, "xrTable1");
            
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.StylePriority.UseBorders = false;
            //
            // xrTableRow1
            //
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell1});


            this.xrTableRow1.Name = "xrTableRow1";
            resources.ApplyResources(this.xrTableRow1, "xrTableRow1");
            //
            // xrTableCell1
            //
            this.xrTableCell1.Borders = DevExpress.XtraPrinting.BorderSide.All;


            this.xrTableCell1.Name = "xrTableCell1";

            this.xrTableCell1.StylePriority.UseBorders = false;
            resources.ApplyResources(this.xrTableCell1, "xrTableCell1");
            //

            // wccCombined
            //
            resources.ApplyResources(this.wccCombined, "wccCombined");
            this.wccCombined.Name = "wccCombined";
            this.wccCombined.WinControl = this.chartCombined;
            //
            // chartCombined
            //
            resources.ApplyResources(this.chartCombined, "chartCombined");
            this.chartCombined.Name = "chartCombined";
            //
            // winControlContainer2
            //
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.chartLeftEar;
            //
            // chartLeftEar
            //
            resources.ApplyResources(this.chartLeftEar, "chartLeftEar");
            this.chartLeftEar.Name = "chartLeftEar";
            // winControlContainer1
            //
           
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.chartRightEar;
            //
            // chartRightEar
            //
            resources.ApplyResources(this.chartRightEar, "chartRightEar");
            this.chartRightEar.Name = "chartRightEar";
            //

            //
            // xrCellImmiittanceHeaderTable
            //
            resources.ApplyResources(this.xrCellImmiittanceHeaderTable, "xrCellImmiittanceHeaderTable");
            this.xrCellImmiittanceHeaderTable.Name = "xrCellImmiittanceHeaderTable";
            this.xrCellImmiittanceHeaderTable.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow6});
            this.xrCellImmiittanceHeaderTable.StylePriority.UseBackColor = false;
            //
            // xrTableRow6
            //
            this.xrTableRow6.Cells.AddRange(new XRTableCell[] {
            this.xrCellAudiogramRightEarTestTimeStamp,
            this.xrCellAudiogramReportTitle,
            this.xrCellAudiogramLeftEarTestTimeStamp});


            this.xrTableRow6.Name = "xrTableRow6";

            this.xrTableRow6.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrTableRow6, "xrTableRow6");
            //
            // xrCellAudiogramRightEarTestTimeStamp

            //
            this.xrCellAudiogramRightEarTestTimeStamp.Name = "xrCellAudiogramRightEarTestTimeStamp";
            this.xrCellAudiogramRightEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 100F);
            this.xrCellAudiogramRightEarTestTimeStamp.StylePriority.UsePadding = false;
            this.xrCellAudiogramRightEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellAudiogramRightEarTestTimeStamp, "xrCellAudiogramRightEarTestTimeStamp");
           
            //
            // xrCellAudiogramReportTitle
            //

            this.xrCellAudiogramReportTitle.Name = "xrCellAudiogramReportTitle";

            this.xrCellAudiogramReportTitle.StylePriority.UseFont = false;
            this.xrCellAudiogramReportTitle.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellAudiogramReportTitle, "xrCellAudiogramReportTitle");
            //
            // xrCellAudiogramLeftEarTestTimeStamp
            //
            this.xrCellAudiogramLeftEarTestTimeStamp.CanGrow = false;

            this.xrCellAudiogramLeftEarTestTimeStamp.Name = "xrCellAudiogramLeftEarTestTimeStamp";
            this.xrCellAudiogramLeftEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrCellAudiogramLeftEarTestTimeStamp.StylePriority.UseBackColor = false;
            this.xrCellAudiogramLeftEarTestTimeStamp.StylePriority.UsePadding = false;
            this.xrCellAudiogramLeftEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrCellAudiogramLeftEarTestTimeStamp, "xrCellAudiogramLeftEarTestTimeStamp");
            //
            // topMarginBand1
            //
            resources.ApplyResources(this.topMarginBand1, "topMarginBand1");
            this.topMarginBand1.Name = "topMarginBand1";
            //
            // bottomMarginBand1
            //
            resources.ApplyResources(this.bottomMarginBand1, "bottomMarginBand1");
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            //
            // AudiogramReport
            //
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.topMarginBand1,
            this.bottomMarginBand1});
            resources.ApplyResources(this, "$this");
            
            this.Version = "19.1";
            ((ISupportInitialize)(this.xrTable2)).EndInit();
            ((ISupportInitialize)(this.xrTable1)).EndInit();
            ((ISupportInitialize)(this.chartCombined)).EndInit();
            ((ISupportInitialize)(this.chartLeftEar)).EndInit();
            ((ISupportInitialize)(this.chartRightEar)).EndInit();
            ((ISupportInitialize)(this.xrCellImmiittanceHeaderTable)).EndInit();
            ((ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DetailBand Detail;
        private WinControlContainer winControlContainer1;
        private Chart chartRightEar;
        private WinControlContainer winControlContainer2;
        private Chart chartLeftEar;
        private XRTable xrCellImmiittanceHeaderTable;
        private XRTableRow xrTableRow6;
        private XRTableCell xrCellAudiogramRightEarTestTimeStamp;
        private XRTableCell xrCellAudiogramReportTitle;
        private XRTableCell xrCellAudiogramLeftEarTestTimeStamp;
        private WinControlContainer wccCombined;
        private Chart chartCombined;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell2;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
    }
}
