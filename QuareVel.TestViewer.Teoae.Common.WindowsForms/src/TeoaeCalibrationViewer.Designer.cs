using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace QuareVel.TestViewer.Teoae.Common.WindowsForms
{
    partial class TeoaeCalibrationViewer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LabelControl probeCalibrationDate;
        private LabelControl probeSerial;
        private Chart calibrationChart;
        private LayoutControlItem layoutCalibrationChart;
        private LayoutControlGroup layoutProbeCalibrationGroup;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeoaeCalibrationViewer));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.calibrationChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.probeCalibrationDate = new DevExpress.XtraEditors.LabelControl();
            this.probeSerial = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutProbeCalibrationGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutCalibrationChart = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.calibrationChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutCalibrationChart)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomizationMenu = false;
            this.layoutControl1.Controls.Add(this.calibrationChart);
            this.layoutControl1.Controls.Add(this.probeCalibrationDate);
            this.layoutControl1.Controls.Add(this.probeSerial);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // calibrationChart
            // 
            chartArea3.Name = "calibrationChartArea";
            this.calibrationChart.ChartAreas.Add(chartArea3);
            resources.ApplyResources(this.calibrationChart, "calibrationChart");
            this.calibrationChart.Name = "calibrationChart";
            // 
            // probeCalibrationDate
            // 
            resources.ApplyResources(this.probeCalibrationDate, "probeCalibrationDate");
            this.probeCalibrationDate.Name = "probeCalibrationDate";
            this.probeCalibrationDate.StyleController = this.layoutControl1;
            // 
            // probeSerial
            // 
            resources.ApplyResources(this.probeSerial, "probeSerial");
            this.probeSerial.Name = "probeSerial";
            this.probeSerial.StyleController = this.layoutControl1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlGroup1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutProbeCalibrationGroup});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(310, 278);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutProbeCalibrationGroup
            // 
            resources.ApplyResources(this.layoutProbeCalibrationGroup, "layoutProbeCalibrationGroup");
            this.layoutProbeCalibrationGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutCalibrationChart});
            this.layoutProbeCalibrationGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutProbeCalibrationGroup.Name = "layoutProbeCalibrationGroup";
            this.layoutProbeCalibrationGroup.Size = new System.Drawing.Size(290, 258);
            // 
            // layoutCalibrationChart
            // 
            this.layoutCalibrationChart.Control = this.calibrationChart;
            resources.ApplyResources(this.layoutCalibrationChart, "layoutCalibrationChart");
            this.layoutCalibrationChart.Location = new System.Drawing.Point(0, 0);
            this.layoutCalibrationChart.Name = "layoutCalibrationChart";
            this.layoutCalibrationChart.Size = new System.Drawing.Size(266, 215);
            this.layoutCalibrationChart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutCalibrationChart.TextToControlDistance = 0;
            this.layoutCalibrationChart.TextVisible = false;
            // 
            // TeoaeCalibrationViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "TeoaeCalibrationViewer";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            this.layoutControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.calibrationChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutCalibrationChart)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
