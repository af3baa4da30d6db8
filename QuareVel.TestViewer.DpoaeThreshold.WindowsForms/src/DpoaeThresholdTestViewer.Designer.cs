namespace QuareVel.TestViewer.DpoaeThreshold.WindowsForms
{
    partial class DpoaeThresholdTestViewer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PictureEdit _rightEarImage;
        private DevExpress.XtraEditors.LabelControl testResultHeader;
        private DevExpress.XtraEditors.PictureEdit _leftEarImage;
        private DevExpress.XtraTab.XtraTabControl testInformation;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        private DevExpress.XtraTab.XtraTabPage tabDpIoFunctions;
        private DevExpress.XtraTab.XtraTabPage tabDpGram;
        private DevExpress.XtraLayout.LayoutControl rootLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRootView;
        private DevExpress.XtraLayout.LayoutControlItem layoutLeftEar;
        private DevExpress.XtraLayout.LayoutControlItem layoutTitle;
        private DevExpress.XtraLayout.LayoutControlItem layoutRightEar;
        private DevExpress.XtraLayout.LayoutControlItem layoutChart;
        private DevExpress.XtraLayout.LayoutControlItem layoutTabControl;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraTab.XtraTabPage tabTestSettings;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DpoaeThresholdTestViewer));
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.rootLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.testInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabDpGram = new DevExpress.XtraTab.XtraTabPage();
            this.tabDpIoFunctions = new DevExpress.XtraTab.XtraTabPage();
            this.tabTestSettings = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.layoutRootView = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutChart = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTabControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootLayoutControl)).BeginInit();
            this.rootLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformation)).BeginInit();
            this.testInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRootView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // chart1
            // 
            chartArea1.Name = "dpoaeThresholdChartArea";
            this.chart1.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.Name = "chart1";
            // 
            // rootLayoutControl
            // 
            this.rootLayoutControl.AllowCustomizationMenu = false;
            this.rootLayoutControl.Controls.Add(this._rightEarImage);
            this.rootLayoutControl.Controls.Add(this.testInformation);
            this.rootLayoutControl.Controls.Add(this.testResultHeader);
            this.rootLayoutControl.Controls.Add(this._leftEarImage);
            this.rootLayoutControl.Controls.Add(this.chart1);
            resources.ApplyResources(this.rootLayoutControl, "rootLayoutControl");
            this.rootLayoutControl.Name = "rootLayoutControl";
            this.rootLayoutControl.Root = this.layoutRootView;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.rootLayoutControl;
            // 
            // testInformation
            // 
            resources.ApplyResources(this.testInformation, "testInformation");
            this.testInformation.Name = "testInformation";
            this.testInformation.SelectedTabPage = this.tabDpGram;
            this.testInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabDpGram,
            this.tabDpIoFunctions,
            this.tabTestSettings,
            this.tabComments});
            // 
            // tabDpGram
            // 
            this.tabDpGram.Name = "tabDpGram";
            resources.ApplyResources(this.tabDpGram, "tabDpGram");
            // 
            // tabDpIoFunctions
            // 
            this.tabDpIoFunctions.Name = "tabDpIoFunctions";
            resources.ApplyResources(this.tabDpIoFunctions, "tabDpIoFunctions");
            // 
            // tabTestSettings
            // 
            this.tabTestSettings.Name = "tabTestSettings";
            resources.ApplyResources(this.tabTestSettings, "tabTestSettings");
            // 
            // tabComments
            // 
            this.tabComments.Name = "tabComments";
            resources.ApplyResources(this.tabComments, "tabComments");
            // 
            // testResultHeader
            // 
            this.testResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("testResultHeader.Appearance.Font")));
            this.testResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.testResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            this.testResultHeader.StyleController = this.rootLayoutControl;
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.rootLayoutControl;
            // 
            // layoutRootView
            // 
            resources.ApplyResources(this.layoutRootView, "layoutRootView");
            this.layoutRootView.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRootView.GroupBordersVisible = false;
            this.layoutRootView.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutLeftEar,
            this.layoutTitle,
            this.layoutRightEar,
            this.layoutChart,
            this.layoutTabControl,
            this.splitterItem1});
            this.layoutRootView.Location = new System.Drawing.Point(0, 0);
            this.layoutRootView.Name = "Root";
            this.layoutRootView.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutRootView.Size = new System.Drawing.Size(614, 610);
            this.layoutRootView.TextVisible = false;
            // 
            // layoutLeftEar
            // 
            this.layoutLeftEar.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutLeftEar, "layoutLeftEar");
            this.layoutLeftEar.Location = new System.Drawing.Point(0, 0);
            this.layoutLeftEar.MaxSize = new System.Drawing.Size(32, 34);
            this.layoutLeftEar.MinSize = new System.Drawing.Size(32, 34);
            this.layoutLeftEar.Name = "layoutLeftEar";
            this.layoutLeftEar.Size = new System.Drawing.Size(32, 34);
            this.layoutLeftEar.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutLeftEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutLeftEar.TextToControlDistance = 0;
            this.layoutLeftEar.TextVisible = false;
            // 
            // layoutTitle
            // 
            this.layoutTitle.Control = this.testResultHeader;
            resources.ApplyResources(this.layoutTitle, "layoutTitle");
            this.layoutTitle.Location = new System.Drawing.Point(32, 0);
            this.layoutTitle.MinSize = new System.Drawing.Size(271, 30);
            this.layoutTitle.Name = "layoutTitle";
            this.layoutTitle.Size = new System.Drawing.Size(550, 34);
            this.layoutTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutTitle.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTitle.TextToControlDistance = 0;
            this.layoutTitle.TextVisible = false;
            // 
            // layoutRightEar
            // 
            this.layoutRightEar.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutRightEar, "layoutRightEar");
            this.layoutRightEar.Location = new System.Drawing.Point(582, 0);
            this.layoutRightEar.MaxSize = new System.Drawing.Size(32, 34);
            this.layoutRightEar.MinSize = new System.Drawing.Size(32, 34);
            this.layoutRightEar.Name = "layoutRightEar";
            this.layoutRightEar.Size = new System.Drawing.Size(32, 34);
            this.layoutRightEar.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutRightEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutRightEar.TextToControlDistance = 0;
            this.layoutRightEar.TextVisible = false;
            // 
            // layoutChart
            // 
            this.layoutChart.Control = this.chart1;
            resources.ApplyResources(this.layoutChart, "layoutChart");
            this.layoutChart.Location = new System.Drawing.Point(0, 34);
            this.layoutChart.Name = "layoutChart";
            this.layoutChart.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutChart.Size = new System.Drawing.Size(614, 238);
            this.layoutChart.Spacing = new DevExpress.XtraLayout.Utils.Padding(4, 4, 3, 3);
            this.layoutChart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutChart.TextToControlDistance = 0;
            this.layoutChart.TextVisible = false;
            // 
            // layoutTabControl
            // 
            this.layoutTabControl.Control = this.testInformation;
            resources.ApplyResources(this.layoutTabControl, "layoutTabControl");
            this.layoutTabControl.Location = new System.Drawing.Point(0, 277);
            this.layoutTabControl.Name = "layoutTabControl";
            this.layoutTabControl.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 3, 3);
            this.layoutTabControl.Size = new System.Drawing.Size(614, 333);
            this.layoutTabControl.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTabControl.TextToControlDistance = 0;
            this.layoutTabControl.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem1, "splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(0, 272);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(614, 5);
            // 
            // DpoaeThresholdTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rootLayoutControl);
            this.DoubleBuffered = true;
            this.Name = "DpoaeThresholdTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootLayoutControl)).EndInit();
            this.rootLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformation)).EndInit();
            this.testInformation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRootView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
