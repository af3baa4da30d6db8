using System;
using System.Collections.Generic;
using DevExpress.XtraReports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms.Report
{
    partial class TeoaeDiagnosticSideBySideReportA4
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart stackedChart;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart waveForm;
        private DevExpress.XtraReports.UI.XRLabel artefactValue;
        private DevExpress.XtraReports.UI.XRLabel stabilityValue;
        private DevExpress.XtraReports.UI.XRLabel resultText;
        private DevExpress.XtraReports.UI.XRLabel stabilityText;
        private DevExpress.XtraReports.UI.XRLabel artefactText;
        private DevExpress.XtraReports.UI.XRLabel resultValue;

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeoaeDiagnosticSideBySideReportA4));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            this.artefactValue = new DevExpress.XtraReports.UI.XRLabel();
            this.stabilityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.resultText = new DevExpress.XtraReports.UI.XRLabel();
            this.stabilityText = new DevExpress.XtraReports.UI.XRLabel();
            this.artefactText = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.waveForm = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.stackedChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            ((System.ComponentModel.ISupportInitialize)(this.waveForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackedChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // resultValue
            // 
            resources.ApplyResources(this.resultValue, "resultValue");
            this.resultValue.Name = "resultValue";
            this.resultValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.resultValue.StylePriority.UseFont = false;
            // 
            // artefactValue
            // 
            resources.ApplyResources(this.artefactValue, "artefactValue");
            this.artefactValue.Name = "artefactValue";
            this.artefactValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.artefactValue.StylePriority.UseFont = false;
            // 
            // stabilityValue
            // 
            resources.ApplyResources(this.stabilityValue, "stabilityValue");
            this.stabilityValue.Name = "stabilityValue";
            this.stabilityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stabilityValue.StylePriority.UseFont = false;
            // 
            // resultText
            // 
            resources.ApplyResources(this.resultText, "resultText");
            this.resultText.Name = "resultText";
            this.resultText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.resultText.StylePriority.UseFont = false;
            // 
            // stabilityText
            // 
            resources.ApplyResources(this.stabilityText, "stabilityText");
            this.stabilityText.Name = "stabilityText";
            this.stabilityText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stabilityText.StylePriority.UseFont = false;
            // 
            // artefactText
            // 
            resources.ApplyResources(this.artefactText, "artefactText");
            this.artefactText.Name = "artefactText";
            this.artefactText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.artefactText.StylePriority.UseFont = false;
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.waveForm;
            // 
            // waveForm
            // 
            this.waveForm.BorderlineColor = System.Drawing.Color.Empty;
            chartArea1.Name = "waveFormChartArea";
            this.waveForm.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.waveForm, "waveForm");
            this.waveForm.Name = "waveForm";
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.stackedChart;
            // 
            // stackedChart
            // 
            this.stackedChart.BorderlineColor = System.Drawing.Color.Empty;
            this.stackedChart.BorderSkin.BackColor = System.Drawing.Color.LightGray;
            this.stackedChart.BorderSkin.BorderWidth = 2;
            chartArea2.AxisX.IsLogarithmic = true;
            chartArea2.AxisX.IsStartedFromZero = false;
            chartArea2.AxisX.MajorGrid.Enabled = false;
            chartArea2.AxisX.MajorTickMark.Enabled = false;
            chartArea2.AxisX.Minimum = 500D;
            chartArea2.AxisX.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea2.AxisX.Title = "kHz";
            chartArea2.AxisX.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea2.AxisY.LabelStyle.Enabled = false;
            chartArea2.AxisY.MajorGrid.Enabled = false;
            chartArea2.AxisY.MajorTickMark.Enabled = false;
            chartArea2.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea2.AxisY2.MajorGrid.Enabled = false;
            chartArea2.AxisY2.MajorTickMark.Enabled = false;
            chartArea2.Name = "teoaeStacked";
            this.stackedChart.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this.stackedChart, "stackedChart");
            this.stackedChart.Name = "stackedChart";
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
            this.xrLabel2,
            this.winControlContainer1,
            this.winControlContainer2,
            this.artefactText,
            this.artefactValue,
            this.stabilityText,
            this.stabilityValue,
            this.resultValue,
            this.resultText});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            // 
            // TeoaeDiagnosticSideBySideReportA4
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this.waveForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackedChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion

        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4,
                                                                                                            SubReportPageConsumption.FullPage,
                                                                                                            SubReportContentType.TestDetail,
                                                                                                            typeof(TeoaeDiagnosticSideBySideReportA4),
                                                                                                            AudiologyTestManagement.Model.TeoaeDiagnostic.TeoaeDiagnosticTestInformation.TestTypeSignature);
    }
}
