using DevExpress.XtraReports.UI;

namespace QuareVel.TestViewer.Assr.WindowsForms.Report
{
    partial class AssrSideBySideReportA4
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssrSideBySideReportA4));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.labelHeader2 = new DevExpress.XtraReports.UI.XRLabel();
            this.assrAdaptiveChartContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._assrAdaptiveChart2 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.labelHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.assrAdaptiveChartContainer = new DevExpress.XtraReports.UI.WinControlContainer();
            this._assrAdaptiveChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLeftEarTestSettings = new DevExpress.XtraReports.UI.XRLabel();
            this.xrRightEarTestSettings = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this._assrAdaptiveChart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._assrAdaptiveChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // EmptyDetails
            // 
            resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
            this.EmptyDetails.Name = "EmptyDetails";
            this.EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // labelHeader2
            // 
            resources.ApplyResources(this.labelHeader2, "labelHeader2");
            this.labelHeader2.KeepTogether = true;
            this.labelHeader2.Name = "labelHeader2";
            this.labelHeader2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelHeader2.StylePriority.UseBackColor = false;
            this.labelHeader2.StylePriority.UseFont = false;
            this.labelHeader2.StylePriority.UseTextAlignment = false;
            // 
            // assrAdaptiveChartContainer2
            // 
            resources.ApplyResources(this.assrAdaptiveChartContainer2, "assrAdaptiveChartContainer2");
            this.assrAdaptiveChartContainer2.Name = "assrAdaptiveChartContainer2";
            this.assrAdaptiveChartContainer2.WinControl = this._assrAdaptiveChart2;
            // 
            // _assrAdaptiveChart2
            // 
            chartArea1.Name = "_chartAreaAssrThreshold";
            this._assrAdaptiveChart2.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this._assrAdaptiveChart2, "_assrAdaptiveChart2");
            this._assrAdaptiveChart2.Name = "_assrAdaptiveChart2";
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.KeepTogether = true;
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelHeader.StylePriority.UseBackColor = false;
            this.labelHeader.StylePriority.UseFont = false;
            this.labelHeader.StylePriority.UseTextAlignment = false;
            // 
            // assrAdaptiveChartContainer
            // 
            resources.ApplyResources(this.assrAdaptiveChartContainer, "assrAdaptiveChartContainer");
            this.assrAdaptiveChartContainer.Name = "assrAdaptiveChartContainer";
            this.assrAdaptiveChartContainer.WinControl = this._assrAdaptiveChart;
            // 
            // _assrAdaptiveChart
            // 
            chartArea2.Name = "_chartAreaAssrThreshold";
            this._assrAdaptiveChart.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this._assrAdaptiveChart, "_assrAdaptiveChart");
            this._assrAdaptiveChart.Name = "_assrAdaptiveChart";
            // 
            // TopMargin
            // 
            resources.ApplyResources(this.TopMargin, "TopMargin");
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            resources.ApplyResources(this.BottomMargin, "BottomMargin");
            this.BottomMargin.Name = "BottomMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLeftEarTestSettings,
            this.xrRightEarTestSettings,
            this.assrAdaptiveChartContainer,
            this.labelHeader2,
            this.labelHeader,
            this.assrAdaptiveChartContainer2});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.KeepTogetherWithDetailReports = true;
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseFont = false;
            // 
            // xrLeftEarTestSettings
            // 
            resources.ApplyResources(this.xrLeftEarTestSettings, "xrLeftEarTestSettings");
            this.xrLeftEarTestSettings.KeepTogether = true;
            this.xrLeftEarTestSettings.Name = "xrLeftEarTestSettings";
            this.xrLeftEarTestSettings.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLeftEarTestSettings.StylePriority.UseBackColor = false;
            this.xrLeftEarTestSettings.StylePriority.UseFont = false;
            this.xrLeftEarTestSettings.StylePriority.UseTextAlignment = false;
            // 
            // xrRightEarTestSettings
            // 
            resources.ApplyResources(this.xrRightEarTestSettings, "xrRightEarTestSettings");
            this.xrRightEarTestSettings.KeepTogether = true;
            this.xrRightEarTestSettings.Name = "xrRightEarTestSettings";
            this.xrRightEarTestSettings.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrRightEarTestSettings.StylePriority.UseBackColor = false;
            this.xrRightEarTestSettings.StylePriority.UseFont = false;
            this.xrRightEarTestSettings.StylePriority.UseTextAlignment = false;
            // 
            // AssrSideBySideReportA4
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1});
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this._assrAdaptiveChart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._assrAdaptiveChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private DetailBand EmptyDetails;
        private XRControlStyle xrControlStyle1;
        private WinControlContainer assrAdaptiveChartContainer;
        private System.Windows.Forms.DataVisualization.Charting.Chart _assrAdaptiveChart;
        private XRLabel labelHeader;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private WinControlContainer assrAdaptiveChartContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart _assrAdaptiveChart2;
        private XRLabel labelHeader2;
        private XRLabel xrRightEarTestSettings;
        private XRLabel xrLeftEarTestSettings;

    }
}
