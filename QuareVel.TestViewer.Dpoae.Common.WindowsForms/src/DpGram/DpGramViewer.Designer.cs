namespace QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram
{
    partial class DpGramViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DpGramViewer));
            this.layoutDpGramRootControl = new DevExpress.XtraLayout.LayoutControl();
            this.levelFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.checkLevel1 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel2 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel3 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel4 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel5 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel6 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel7 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel8 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel9 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel10 = new DevExpress.XtraEditors.CheckEdit();
            this.DpGramChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutDpGramChart = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLevelFlowLayout = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDpGramRootControl)).BeginInit();
            this.layoutDpGramRootControl.SuspendLayout();
            this.levelFlowLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DpGramChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDpGramChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLevelFlowLayout)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutDpGramRootControl
            // 
            this.layoutDpGramRootControl.AllowCustomization = false;
            this.layoutDpGramRootControl.Controls.Add(this.levelFlowLayout);
            this.layoutDpGramRootControl.Controls.Add(this.DpGramChart);
            resources.ApplyResources(this.layoutDpGramRootControl, "layoutDpGramRootControl");
            this.layoutDpGramRootControl.Name = "layoutDpGramRootControl";
            this.layoutDpGramRootControl.Root = this.layoutControlGroup1;
            // 
            // levelFlowLayout
            // 
            resources.ApplyResources(this.levelFlowLayout, "levelFlowLayout");
            this.levelFlowLayout.Controls.Add(this.checkLevel1);
            this.levelFlowLayout.Controls.Add(this.checkLevel2);
            this.levelFlowLayout.Controls.Add(this.checkLevel3);
            this.levelFlowLayout.Controls.Add(this.checkLevel4);
            this.levelFlowLayout.Controls.Add(this.checkLevel5);
            this.levelFlowLayout.Controls.Add(this.checkLevel6);
            this.levelFlowLayout.Controls.Add(this.checkLevel7);
            this.levelFlowLayout.Controls.Add(this.checkLevel8);
            this.levelFlowLayout.Controls.Add(this.checkLevel9);
            this.levelFlowLayout.Controls.Add(this.checkLevel10);
            this.levelFlowLayout.Name = "levelFlowLayout";
            // 
            // checkLevel1
            // 
            this.checkLevel1.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel1, "checkLevel1");
            this.checkLevel1.Name = "checkLevel1";
            this.checkLevel1.Properties.AutoWidth = true;
            this.checkLevel1.Properties.Caption = resources.GetString("checkLevel1.Properties.Caption");
            // 
            // checkLevel2
            // 
            this.checkLevel2.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel2, "checkLevel2");
            this.checkLevel2.Name = "checkLevel2";
            this.checkLevel2.Properties.AutoWidth = true;
            this.checkLevel2.Properties.Caption = resources.GetString("checkLevel2.Properties.Caption");
            // 
            // checkLevel3
            // 
            this.checkLevel3.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel3, "checkLevel3");
            this.checkLevel3.Name = "checkLevel3";
            this.checkLevel3.Properties.AutoWidth = true;
            this.checkLevel3.Properties.Caption = resources.GetString("checkLevel3.Properties.Caption");
            // 
            // checkLevel4
            // 
            this.checkLevel4.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel4, "checkLevel4");
            this.checkLevel4.Name = "checkLevel4";
            this.checkLevel4.Properties.AutoWidth = true;
            this.checkLevel4.Properties.Caption = resources.GetString("checkLevel4.Properties.Caption");
            // 
            // checkLevel5
            // 
            this.checkLevel5.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel5, "checkLevel5");
            this.checkLevel5.Name = "checkLevel5";
            this.checkLevel5.Properties.AutoWidth = true;
            this.checkLevel5.Properties.Caption = resources.GetString("checkLevel5.Properties.Caption");
            // 
            // checkLevel6
            // 
            this.checkLevel6.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel6, "checkLevel6");
            this.checkLevel6.Name = "checkLevel6";
            this.checkLevel6.Properties.AutoWidth = true;
            this.checkLevel6.Properties.Caption = resources.GetString("checkLevel6.Properties.Caption");
            // 
            // checkLevel7
            // 
            this.checkLevel7.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel7, "checkLevel7");
            this.checkLevel7.Name = "checkLevel7";
            this.checkLevel7.Properties.AutoWidth = true;
            this.checkLevel7.Properties.Caption = resources.GetString("checkLevel7.Properties.Caption");
            // 
            // checkLevel8
            // 
            this.checkLevel8.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel8, "checkLevel8");
            this.checkLevel8.Name = "checkLevel8";
            this.checkLevel8.Properties.AutoWidth = true;
            this.checkLevel8.Properties.Caption = resources.GetString("checkLevel8.Properties.Caption");
            // 
            // checkLevel9
            // 
            this.checkLevel9.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel9, "checkLevel9");
            this.checkLevel9.Name = "checkLevel9";
            this.checkLevel9.Properties.AutoWidth = true;
            this.checkLevel9.Properties.Caption = resources.GetString("checkLevel9.Properties.Caption");
            // 
            // checkLevel10
            // 
            this.checkLevel10.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel10, "checkLevel10");
            this.checkLevel10.Name = "checkLevel10";
            this.checkLevel10.Properties.AutoWidth = true;
            this.checkLevel10.Properties.Caption = resources.GetString("checkLevel10.Properties.Caption");
            // 
            // DpGramChart
            // 
            resources.ApplyResources(this.DpGramChart, "DpGramChart");
            this.DpGramChart.Name = "DpGramChart";
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutDpGramChart,
            this.layoutLevelFlowLayout});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(332, 447);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutDpGramChart
            // 
            this.layoutDpGramChart.Control = this.DpGramChart;
            resources.ApplyResources(this.layoutDpGramChart, "layoutDpGramChart");
            this.layoutDpGramChart.Location = new System.Drawing.Point(0, 0);
            this.layoutDpGramChart.Name = "layoutDpGramChart";
            this.layoutDpGramChart.Size = new System.Drawing.Size(332, 419);
            this.layoutDpGramChart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutDpGramChart.TextToControlDistance = 0;
            this.layoutDpGramChart.TextVisible = false;
            // 
            // layoutLevelFlowLayout
            // 
            this.layoutLevelFlowLayout.Control = this.levelFlowLayout;
            resources.ApplyResources(this.layoutLevelFlowLayout, "layoutLevelFlowLayout");
            this.layoutLevelFlowLayout.Location = new System.Drawing.Point(0, 419);
            this.layoutLevelFlowLayout.Name = "layoutLevelFlowLayout";
            this.layoutLevelFlowLayout.Size = new System.Drawing.Size(332, 28);
            this.layoutLevelFlowLayout.TextSize = new System.Drawing.Size(0, 0);
            this.layoutLevelFlowLayout.TextToControlDistance = 0;
            this.layoutLevelFlowLayout.TextVisible = false;
            // 
            // DpGramViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutDpGramRootControl);
            this.Name = "DpGramViewer";
            ((System.ComponentModel.ISupportInitialize)(this.layoutDpGramRootControl)).EndInit();
            this.layoutDpGramRootControl.ResumeLayout(false);
            this.levelFlowLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DpGramChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDpGramChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLevelFlowLayout)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutDpGramRootControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutDpGramChart;
        private DevExpress.XtraEditors.CheckEdit checkLevel1;
        private DevExpress.XtraEditors.CheckEdit checkLevel2;
        private DevExpress.XtraEditors.CheckEdit checkLevel3;
        private DevExpress.XtraEditors.CheckEdit checkLevel4;
        private DevExpress.XtraEditors.CheckEdit checkLevel5;
        private DevExpress.XtraLayout.LayoutControlItem layoutLevelFlowLayout;
        private DevExpress.XtraEditors.CheckEdit checkLevel6;
        private DevExpress.XtraEditors.CheckEdit checkLevel7;
        private DevExpress.XtraEditors.CheckEdit checkLevel8;
        private DevExpress.XtraEditors.CheckEdit checkLevel9;
        private DevExpress.XtraEditors.CheckEdit checkLevel10;
        public System.Windows.Forms.DataVisualization.Charting.Chart DpGramChart;
        public System.Windows.Forms.FlowLayoutPanel levelFlowLayout;
    }
}
