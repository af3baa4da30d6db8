namespace QuareVel.TestViewer.Reflex.WindowsForms.Report
{
    partial class ReflexDetailReportLetter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRLabel discrlossLabel;
        private DevExpress.XtraReports.UI.XRLabel labelPressure;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer41;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartIpsi;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartContra;

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReflexDetailReportLetter));
            System.Windows.Forms.DataVisualization.Charting.Series series = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.chartContra = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer41 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.chartIpsi = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.discrlossLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.labelPressure = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.chartContra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartIpsi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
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
            this.winControlContainer1,
            this.winControlContainer41,
            this.xrLabel13,
            this.xrLabel7,
            this.discrlossLabel,
            this.labelPressure});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseFont = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.chartContra;
            // 
            // chartContra
            // 
            resources.ApplyResources(this.chartContra, "chartContra");
            this.chartContra.Name = "chartContra";
            // 
            // winControlContainer41
            // 
            resources.ApplyResources(this.winControlContainer41, "winControlContainer41");
            this.winControlContainer41.Name = "winControlContainer41";
            this.winControlContainer41.WinControl = this.chartIpsi;
            // 
            // chartIpsi
            // 
            resources.ApplyResources(this.chartIpsi, "chartIpsi");
            this.chartIpsi.Name = "chartIpsi";
            series.Name = "Series1";
            this.chartIpsi.Series.Add(series);
            // 
            // xrLabel13
            // 
            resources.ApplyResources(this.xrLabel13, "xrLabel13");
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel13.StylePriority.UsePadding = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel7
            // 
            resources.ApplyResources(this.xrLabel7, "xrLabel7");
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            // 
            // discrlossLabel
            // 
            resources.ApplyResources(this.discrlossLabel, "discrlossLabel");
            this.discrlossLabel.Name = "discrlossLabel";
            this.discrlossLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.discrlossLabel.StylePriority.UsePadding = false;
            this.discrlossLabel.StylePriority.UseTextAlignment = false;
            // 
            // labelPressure
            // 
            resources.ApplyResources(this.labelPressure, "labelPressure");
            this.labelPressure.Name = "labelPressure";
            this.labelPressure.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.labelPressure.StylePriority.UsePadding = false;
            // 
            // ReflexDetailReportLetter
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this.chartContra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartIpsi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
