namespace QuareVel.TestViewer.TeoaeQuick.WindowsForms
{
    partial class TeoaeQuickTestViewer
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeoaeQuickTestViewer));
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            this.testLayout = new DevExpress.XtraLayout.LayoutControl();
            this.teoaeProgress = new DevExpress.XtraEditors.ProgressBarControl();
            this.stabilityLabel = new DevExpress.XtraEditors.LabelControl();
            this.artefactLabel = new DevExpress.XtraEditors.LabelControl();
            this.waveForm = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.testResultLabel = new DevExpress.XtraEditors.LabelControl();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.spectrumChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutLeftEarIcon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutSpectrumChart = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutWaveForm = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutArtefactLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutStabilityLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutTestResultLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTeoaeProgress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutRightEarIcon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.testInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabCalibration = new DevExpress.XtraTab.XtraTabPage();
            this.tabAdditionalTestInformation = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.tabTestResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.testLayout)).BeginInit();
            this.testLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teoaeProgress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spectrumChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEarIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSpectrumChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutWaveForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutArtefactLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutStabilityLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestResultLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTeoaeProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRightEarIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformation)).BeginInit();
            this.testInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.Name = "gridView1";
            // 
            // gridView2
            // 
            this.gridView2.Name = "gridView2";
            // 
            // tabTestResult
            // 
            this.tabTestResult.Controls.Add(this.testLayout);
            this.tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(this.tabTestResult, "tabTestResult");
            // 
            // testLayout
            // 
            this.testLayout.AllowCustomizationMenu = false;
            this.testLayout.Controls.Add(this.teoaeProgress);
            this.testLayout.Controls.Add(this.stabilityLabel);
            this.testLayout.Controls.Add(this.artefactLabel);
            this.testLayout.Controls.Add(this.waveForm);
            this.testLayout.Controls.Add(this.testResultLabel);
            this.testLayout.Controls.Add(this._rightEarImage);
            this.testLayout.Controls.Add(this.spectrumChart);
            this.testLayout.Controls.Add(this._leftEarImage);
            this.testLayout.Controls.Add(this.testResultHeader);
            this.testLayout.OptionsView.UseDefaultDragAndDropRendering = false;
            this.testLayout.Root = this.layoutControlGroup1;
            resources.ApplyResources(this.testLayout, "testLayout");
            this.testLayout.Name = "testLayout";
            // 
            // teoaeProgress
            // 
            this.teoaeProgress.Properties.ProgressKind = DevExpress.XtraEditors.Controls.ProgressKind.Vertical;
            resources.ApplyResources(this.teoaeProgress, "teoaeProgress");
            this.teoaeProgress.Name = "teoaeProgress";
            this.teoaeProgress.StyleController = this.testLayout;
            // 
            // stabilityLabel
            // 
            resources.ApplyResources(this.stabilityLabel, "stabilityLabel");
            this.stabilityLabel.Name = "stabilityLabel";
            this.stabilityLabel.StyleController = this.testLayout;
            // 
            // artefactLabel
            // 
            resources.ApplyResources(this.artefactLabel, "artefactLabel");
            this.artefactLabel.Name = "artefactLabel";
            this.artefactLabel.StyleController = this.testLayout;
            // 
            // waveForm
            // 
            chartArea1.Name = "waveFormChartArea";
            this.waveForm.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.waveForm, "waveForm");
            this.waveForm.Name = "waveForm";
            // 
            // testResultLabel
            // 
            this.testResultLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("testResultLabel.Appearance.Font")));
            this.testResultLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.testResultLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftBottom;
            resources.ApplyResources(this.testResultLabel, "testResultLabel");
            this.testResultLabel.Name = "testResultLabel";
            this.testResultLabel.StyleController = this.testLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.testLayout;
            // 
            // spectrumChart
            // 
            chartArea2.AxisX.IsLogarithmic = true;
            chartArea2.AxisX.IsStartedFromZero = false;
            chartArea2.AxisX.LabelStyle.Format = "{0:d}";
            chartArea2.AxisX.MajorGrid.Enabled = false;
            chartArea2.AxisX.MajorTickMark.Enabled = false;
            chartArea2.AxisX.Minimum = 500D;
            chartArea2.AxisX.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea2.AxisX.Title = "kHz";
            chartArea2.AxisX.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea2.AxisY.LabelStyle.Enabled = false;
            chartArea2.AxisY.MajorGrid.Enabled = false;
            chartArea2.AxisY.MajorTickMark.Enabled = false;
            chartArea2.Name = "teoaeSpectrum";
            this.spectrumChart.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this.spectrumChart, "spectrumChart");
            this.spectrumChart.Name = "spectrumChart";
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.testLayout;
            // 
            // testResultHeader
            // 
            this.testResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("testResultHeader.Appearance.Font")));
            this.testResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.testResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            this.testResultHeader.StyleController = this.testLayout;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AppearanceGroup.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutControlGroup1.AppearanceGroup.BackColor")));
            this.layoutControlGroup1.AppearanceGroup.BackColor2 = ((System.Drawing.Color)(resources.GetObject("layoutControlGroup1.AppearanceGroup.BackColor2")));
            this.layoutControlGroup1.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutLeftEarIcon,
            this.layoutSpectrumChart,
            this.layoutWaveForm,
            this.layoutArtefactLabel,
            this.layoutStabilityLabel,
            this.emptySpaceItem1,
            this.layoutTestResultLabel,
            this.layoutTeoaeProgress,
            this.layoutRightEarIcon,
            this.layoutTestResultHeader});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(349, 313);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutLeftEarIcon
            // 
            this.layoutLeftEarIcon.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutLeftEarIcon, "layoutLeftEarIcon");
            this.layoutLeftEarIcon.Location = new System.Drawing.Point(0, 0);
            this.layoutLeftEarIcon.Name = "layoutLeftEarIcon";
            this.layoutLeftEarIcon.Size = new System.Drawing.Size(32, 32);
            this.layoutLeftEarIcon.TextSize = new System.Drawing.Size(0, 0);
            this.layoutLeftEarIcon.TextToControlDistance = 0;
            this.layoutLeftEarIcon.TextVisible = false;
            // 
            // layoutSpectrumChart
            // 
            this.layoutSpectrumChart.Control = this.spectrumChart;
            resources.ApplyResources(this.layoutSpectrumChart, "layoutSpectrumChart");
            this.layoutSpectrumChart.Location = new System.Drawing.Point(0, 49);
            this.layoutSpectrumChart.MinSize = new System.Drawing.Size(104, 24);
            this.layoutSpectrumChart.Name = "layoutSpectrumChart";
            this.layoutSpectrumChart.Size = new System.Drawing.Size(291, 90);
            this.layoutSpectrumChart.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutSpectrumChart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutSpectrumChart.TextToControlDistance = 0;
            this.layoutSpectrumChart.TextVisible = false;
            // 
            // layoutWaveForm
            // 
            this.layoutWaveForm.Control = this.waveForm;
            resources.ApplyResources(this.layoutWaveForm, "layoutWaveForm");
            this.layoutWaveForm.Location = new System.Drawing.Point(0, 139);
            this.layoutWaveForm.MinSize = new System.Drawing.Size(104, 24);
            this.layoutWaveForm.Name = "layoutWaveForm";
            this.layoutWaveForm.Size = new System.Drawing.Size(329, 131);
            this.layoutWaveForm.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutWaveForm.TextSize = new System.Drawing.Size(0, 0);
            this.layoutWaveForm.TextToControlDistance = 0;
            this.layoutWaveForm.TextVisible = false;
            // 
            // layoutArtefactLabel
            // 
            this.layoutArtefactLabel.Control = this.artefactLabel;
            resources.ApplyResources(this.layoutArtefactLabel, "layoutArtefactLabel");
            this.layoutArtefactLabel.Location = new System.Drawing.Point(0, 32);
            this.layoutArtefactLabel.Name = "layoutArtefactLabel";
            this.layoutArtefactLabel.Size = new System.Drawing.Size(88, 17);
            this.layoutArtefactLabel.TextSize = new System.Drawing.Size(44, 13);
            // 
            // layoutStabilityLabel
            // 
            this.layoutStabilityLabel.Control = this.stabilityLabel;
            resources.ApplyResources(this.layoutStabilityLabel, "layoutStabilityLabel");
            this.layoutStabilityLabel.Location = new System.Drawing.Point(238, 32);
            this.layoutStabilityLabel.Name = "layoutStabilityLabel";
            this.layoutStabilityLabel.Size = new System.Drawing.Size(91, 17);
            this.layoutStabilityLabel.TextSize = new System.Drawing.Size(44, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(88, 32);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(150, 17);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutTestResultLabel
            // 
            this.layoutTestResultLabel.Control = this.testResultLabel;
            this.layoutTestResultLabel.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            resources.ApplyResources(this.layoutTestResultLabel, "layoutTestResultLabel");
            this.layoutTestResultLabel.Location = new System.Drawing.Point(0, 270);
            this.layoutTestResultLabel.Name = "layoutTestResultLabel";
            this.layoutTestResultLabel.Size = new System.Drawing.Size(329, 23);
            this.layoutTestResultLabel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTestResultLabel.TextToControlDistance = 0;
            this.layoutTestResultLabel.TextVisible = false;
            // 
            // layoutTeoaeProgress
            // 
            this.layoutTeoaeProgress.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutTeoaeProgress.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutTeoaeProgress.Control = this.teoaeProgress;
            this.layoutTeoaeProgress.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            resources.ApplyResources(this.layoutTeoaeProgress, "layoutTeoaeProgress");
            this.layoutTeoaeProgress.Location = new System.Drawing.Point(291, 49);
            this.layoutTeoaeProgress.MinSize = new System.Drawing.Size(37, 42);
            this.layoutTeoaeProgress.Name = "layoutTeoaeProgress";
            this.layoutTeoaeProgress.Size = new System.Drawing.Size(38, 90);
            this.layoutTeoaeProgress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutTeoaeProgress.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutTeoaeProgress.TextLocation = DevExpress.Utils.Locations.Bottom;
            this.layoutTeoaeProgress.TextSize = new System.Drawing.Size(33, 13);
            this.layoutTeoaeProgress.TextToControlDistance = 5;
            // 
            // layoutRightEarIcon
            // 
            this.layoutRightEarIcon.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutRightEarIcon, "layoutRightEarIcon");
            this.layoutRightEarIcon.Location = new System.Drawing.Point(297, 0);
            this.layoutRightEarIcon.Name = "layoutRightEarIcon";
            this.layoutRightEarIcon.Size = new System.Drawing.Size(32, 32);
            this.layoutRightEarIcon.TextSize = new System.Drawing.Size(0, 0);
            this.layoutRightEarIcon.TextToControlDistance = 0;
            this.layoutRightEarIcon.TextVisible = false;
            // 
            // layoutTestResultHeader
            // 
            this.layoutTestResultHeader.Control = this.testResultHeader;
            resources.ApplyResources(this.layoutTestResultHeader, "layoutTestResultHeader");
            this.layoutTestResultHeader.Location = new System.Drawing.Point(32, 0);
            this.layoutTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
            this.layoutTestResultHeader.Name = "layoutTestResultHeader";
            this.layoutTestResultHeader.Size = new System.Drawing.Size(265, 32);
            this.layoutTestResultHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTestResultHeader.TextToControlDistance = 0;
            this.layoutTestResultHeader.TextVisible = false;
            // 
            // testInformation
            // 
            resources.ApplyResources(this.testInformation, "testInformation");
            this.testInformation.Name = "testInformation";
            this.testInformation.SelectedTabPage = this.tabTestResult;
            this.testInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTestResult,
            this.tabCalibration,
            this.tabAdditionalTestInformation,
            this.tabComments});
            // 
            // tabCalibration
            // 
            this.tabCalibration.Name = "tabCalibration";
            resources.ApplyResources(this.tabCalibration, "tabCalibration");
            // 
            // tabAdditionalTestInformation
            // 
            this.tabAdditionalTestInformation.Name = "tabAdditionalTestInformation";
            resources.ApplyResources(this.tabAdditionalTestInformation, "tabAdditionalTestInformation");
            // 
            // tabComments
            // 
            this.tabComments.Name = "tabComments";
            resources.ApplyResources(this.tabComments, "tabComments");
            // 
            // TeoaeQuickTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.testInformation);
            this.DoubleBuffered = true;
            this.Name = "TeoaeQuickTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.tabTestResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.testLayout)).EndInit();
            this.testLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.teoaeProgress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spectrumChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEarIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSpectrumChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutWaveForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutArtefactLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutStabilityLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestResultLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTeoaeProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRightEarIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformation)).EndInit();
            this.testInformation.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private DevExpress.XtraLayout.LayoutControl testLayout;
        private DevExpress.XtraEditors.PictureEdit _leftEarImage;
        private DevExpress.XtraEditors.LabelControl testResultHeader;
        private DevExpress.XtraEditors.PictureEdit _rightEarImage;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutLeftEarIcon;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestResultHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutRightEarIcon;
        private DevExpress.XtraTab.XtraTabControl testInformation;
        private DevExpress.XtraTab.XtraTabPage tabAdditionalTestInformation;
        private System.Windows.Forms.DataVisualization.Charting.Chart spectrumChart;
        private DevExpress.XtraLayout.LayoutControlItem layoutSpectrumChart;
        private System.Windows.Forms.DataVisualization.Charting.Chart waveForm;
        private DevExpress.XtraLayout.LayoutControlItem layoutWaveForm;
        private DevExpress.XtraEditors.LabelControl testResultLabel;
        private DevExpress.XtraEditors.LabelControl stabilityLabel;
        private DevExpress.XtraEditors.LabelControl artefactLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutArtefactLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutStabilityLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestResultLabel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.ProgressBarControl teoaeProgress;
        private DevExpress.XtraLayout.LayoutControlItem layoutTeoaeProgress;
        private DevExpress.XtraTab.XtraTabPage tabCalibration;
        private DevExpress.XtraTab.XtraTabPage tabComments;
    }
}
