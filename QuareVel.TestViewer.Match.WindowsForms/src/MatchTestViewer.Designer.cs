namespace QuareVel.TestViewer.Match.WindowsForms
{
	partial class MatchTestViewer
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraLayout.LayoutControl TestLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestResultViewer;
		private DevExpress.XtraTab.XtraTabPage tabTestResult;
		private DevExpress.XtraEditors.PictureEdit _rightEarImage;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemLeftEar;
		private DevExpress.XtraEditors.LabelControl TestResultHeader;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemTestResultHeader;
		private DevExpress.XtraEditors.PictureEdit _leftEarImage;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemRightEar;
		private DevExpress.XtraTab.XtraTabControl TestInformation;
		private DevExpress.XtraTab.XtraTabPage tabDeviceInformation;
		private DevExpress.XtraLayout.LayoutControlItem layoutDeviceSerial;
		private DevExpress.XtraLayout.LayoutControlItem layoutFirmwareBuild;
		private DevExpress.XtraLayout.LayoutControlItem layoutTestFacility;
		private DevExpress.XtraLayout.LayoutControlItem layoutLocation;
		private DevExpress.XtraLayout.LayoutControlItem layoutProbeSerial;
		private DevExpress.XtraLayout.LayoutControlItem layoutProbeCalibrationDate;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraGrid.Columns.GridColumn level;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency1;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency2;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency3;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency4;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency5;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency6;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency7;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency8;
		private DevExpress.XtraEditors.LabelControl noiseRms;
		private DevExpress.XtraEditors.LabelControl score;
		private DevExpress.XtraEditors.LabelControl threshold;
		private DevExpress.XtraLayout.LayoutControlItem layoutLevel;
		private DevExpress.XtraLayout.LayoutControlItem layoutResult;
		private DevExpress.XtraLayout.LayoutControlItem layoutNoiseRms;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestDetails;
		private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;
		private DevExpress.XtraTab.XtraTabPage tabComments;
		private DevExpress.XtraEditors.LabelControl langId;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraEditors.LabelControl intelligibility;
		private DevExpress.XtraLayout.LayoutControlItem intelligibilityLayout;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.DataVisualization.Charting.Chart discriminationChart;
		private System.Windows.Forms.DataVisualization.Charting.Chart progressChart;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraTab.XtraTabPage matchTable;
		private System.Windows.Forms.DataGridView testInfoList;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatchTestViewer));
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
			System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
			System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState1 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
			DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState2 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
			this.TestLayout = new DevExpress.XtraLayout.LayoutControl();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.discriminationChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.progressChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.intelligibility = new DevExpress.XtraEditors.LabelControl();
			this.langId = new DevExpress.XtraEditors.LabelControl();
			this.noiseRms = new DevExpress.XtraEditors.LabelControl();
			this.score = new DevExpress.XtraEditors.LabelControl();
			this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
			this.TestResultHeader = new DevExpress.XtraEditors.LabelControl();
			this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
			this.threshold = new DevExpress.XtraEditors.LabelControl();
			this.layoutNoiseRms = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutGroupTestDetails = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutResult = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutLevel = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.intelligibilityLayout = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.TestInformation = new DevExpress.XtraTab.XtraTabControl();
			this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
			this.matchTable = new DevExpress.XtraTab.XtraTabPage();
			this.testInfoList = new System.Windows.Forms.DataGridView();
			this.tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
			this.tabComments = new DevExpress.XtraTab.XtraTabPage();
			this.layoutDeviceSerial = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutFirmwareBuild = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutTestFacility = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutLocation = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutProbeSerial = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutProbeCalibrationDate = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.level = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency6 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency7 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency8 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.stateIndicatorComponent2 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
			((System.ComponentModel.ISupportInitialize)(this.TestLayout)).BeginInit();
			this.TestLayout.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.discriminationChart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.progressChart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutNoiseRms)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutResult)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intelligibilityLayout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TestInformation)).BeginInit();
			this.TestInformation.SuspendLayout();
			this.tabTestResult.SuspendLayout();
			this.matchTable.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.testInfoList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).BeginInit();
			this.SuspendLayout();
			// 
			// TestLayout
			// 
			this.TestLayout.AllowCustomizationMenu = false;
			this.TestLayout.Controls.Add(this.tableLayoutPanel1);
			this.TestLayout.Controls.Add(this.intelligibility);
			this.TestLayout.Controls.Add(this.langId);
			this.TestLayout.Controls.Add(this.noiseRms);
			this.TestLayout.Controls.Add(this.score);
			this.TestLayout.Controls.Add(this._leftEarImage);
			this.TestLayout.Controls.Add(this.TestResultHeader);
			this.TestLayout.Controls.Add(this._rightEarImage);
			this.TestLayout.Controls.Add(this.threshold);
			resources.ApplyResources(this.TestLayout, "TestLayout");
			this.TestLayout.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutNoiseRms});
			this.TestLayout.Name = "TestLayout";
			this.TestLayout.Root = this.layoutGroupTestResultViewer;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.discriminationChart, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.progressChart, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// discriminationChart
			// 
			resources.ApplyResources(this.discriminationChart, "discriminationChart");
			chartArea1.Name = "ChartArea1";
			this.discriminationChart.ChartAreas.Add(chartArea1);
			legend1.Name = "Legend1";
			this.discriminationChart.Legends.Add(legend1);
			this.discriminationChart.Name = "discriminationChart";
			series1.ChartArea = "ChartArea1";
			series1.Legend = "Legend1";
			series1.Name = "Series1";
			this.discriminationChart.Series.Add(series1);
			// 
			// progressChart
			// 
			resources.ApplyResources(this.progressChart, "progressChart");
			chartArea2.Name = "ChartArea1";
			this.progressChart.ChartAreas.Add(chartArea2);
			legend2.Name = "Legend1";
			this.progressChart.Legends.Add(legend2);
			this.progressChart.Name = "progressChart";
			series2.ChartArea = "ChartArea1";
			series2.Legend = "Legend1";
			series2.Name = "Series1";
			this.progressChart.Series.Add(series2);
			// 
			// intelligibility
			// 
			resources.ApplyResources(this.intelligibility, "intelligibility");
			this.intelligibility.Name = "intelligibility";
			this.intelligibility.StyleController = this.TestLayout;
			// 
			// langId
			// 
			resources.ApplyResources(this.langId, "langId");
			this.langId.Name = "langId";
			this.langId.StyleController = this.TestLayout;
			// 
			// noiseRms
			// 
			resources.ApplyResources(this.noiseRms, "noiseRms");
			this.noiseRms.Name = "noiseRms";
			this.noiseRms.StyleController = this.TestLayout;
			// 
			// score
			// 
			resources.ApplyResources(this.score, "score");
			this.score.Name = "score";
			this.score.StyleController = this.TestLayout;
			// 
			// _leftEarImage
			// 
			resources.ApplyResources(this._leftEarImage, "_leftEarImage");
			this._leftEarImage.Name = "_leftEarImage";
			this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
			this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
			this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._leftEarImage.StyleController = this.TestLayout;
			// 
			// TestResultHeader
			// 
			this.TestResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("TestResultHeader.Appearance.Font")));
			this.TestResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.TestResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.TestResultHeader, "TestResultHeader");
			this.TestResultHeader.Name = "TestResultHeader";
			this.TestResultHeader.StyleController = this.TestLayout;
			// 
			// _rightEarImage
			// 
			resources.ApplyResources(this._rightEarImage, "_rightEarImage");
			this._rightEarImage.Name = "_rightEarImage";
			this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
			this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
			this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._rightEarImage.StyleController = this.TestLayout;
			// 
			// threshold
			// 
			resources.ApplyResources(this.threshold, "threshold");
			this.threshold.Name = "threshold";
			this.threshold.StyleController = this.TestLayout;
			// 
			// layoutNoiseRms
			// 
			this.layoutNoiseRms.Control = this.noiseRms;
			resources.ApplyResources(this.layoutNoiseRms, "layoutNoiseRms");
			this.layoutNoiseRms.Location = new System.Drawing.Point(0, 34);
			this.layoutNoiseRms.Name = "layoutNoiseRms";
			this.layoutNoiseRms.Size = new System.Drawing.Size(304, 17);
			this.layoutNoiseRms.TextSize = new System.Drawing.Size(54, 13);
			this.layoutNoiseRms.TextToControlDistance = 5;
			// 
			// layoutGroupTestResultViewer
			// 
			this.layoutGroupTestResultViewer.AppearanceGroup.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor")));
			this.layoutGroupTestResultViewer.AppearanceGroup.BackColor2 = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor2")));
			this.layoutGroupTestResultViewer.AppearanceGroup.Options.UseBackColor = true;
			resources.ApplyResources(this.layoutGroupTestResultViewer, "layoutGroupTestResultViewer");
			this.layoutGroupTestResultViewer.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutGroupTestResultViewer.GroupBordersVisible = false;
			this.layoutGroupTestResultViewer.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutItemLeftEar,
			this.layoutItemTestResultHeader,
			this.layoutItemRightEar,
			this.layoutGroupTestDetails,
			this.layoutControlItem6});
			this.layoutGroupTestResultViewer.Location = new System.Drawing.Point(0, 0);
			this.layoutGroupTestResultViewer.Name = "Root";
			this.layoutGroupTestResultViewer.Size = new System.Drawing.Size(349, 313);
			this.layoutGroupTestResultViewer.TextVisible = false;
			// 
			// layoutItemLeftEar
			// 
			this.layoutItemLeftEar.Control = this._rightEarImage;
			resources.ApplyResources(this.layoutItemLeftEar, "layoutItemLeftEar");
			this.layoutItemLeftEar.Location = new System.Drawing.Point(0, 0);
			this.layoutItemLeftEar.Name = "layoutControlItem1";
			this.layoutItemLeftEar.Size = new System.Drawing.Size(32, 32);
			this.layoutItemLeftEar.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemLeftEar.TextToControlDistance = 0;
			this.layoutItemLeftEar.TextVisible = false;
			// 
			// layoutItemTestResultHeader
			// 
			this.layoutItemTestResultHeader.Control = this.TestResultHeader;
			resources.ApplyResources(this.layoutItemTestResultHeader, "layoutItemTestResultHeader");
			this.layoutItemTestResultHeader.Location = new System.Drawing.Point(32, 0);
			this.layoutItemTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
			this.layoutItemTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
			this.layoutItemTestResultHeader.Name = "layoutControlItem2";
			this.layoutItemTestResultHeader.Size = new System.Drawing.Size(265, 32);
			this.layoutItemTestResultHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutItemTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemTestResultHeader.TextToControlDistance = 0;
			this.layoutItemTestResultHeader.TextVisible = false;
			// 
			// layoutItemRightEar
			// 
			this.layoutItemRightEar.Control = this._leftEarImage;
			resources.ApplyResources(this.layoutItemRightEar, "layoutItemRightEar");
			this.layoutItemRightEar.Location = new System.Drawing.Point(297, 0);
			this.layoutItemRightEar.Name = "layoutControlItem3";
			this.layoutItemRightEar.Size = new System.Drawing.Size(32, 32);
			this.layoutItemRightEar.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemRightEar.TextToControlDistance = 0;
			this.layoutItemRightEar.TextVisible = false;
			// 
			// layoutGroupTestDetails
			// 
			resources.ApplyResources(this.layoutGroupTestDetails, "layoutGroupTestDetails");
			this.layoutGroupTestDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutResult,
			this.layoutLevel,
			this.layoutControlItem3,
			this.intelligibilityLayout});
			this.layoutGroupTestDetails.Location = new System.Drawing.Point(0, 32);
			this.layoutGroupTestDetails.Name = "layoutGroupTestDetails";
			this.layoutGroupTestDetails.Size = new System.Drawing.Size(329, 111);
			// 
			// layoutResult
			// 
			this.layoutResult.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutResult.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutResult.Control = this.score;
			resources.ApplyResources(this.layoutResult, "layoutResult");
			this.layoutResult.Location = new System.Drawing.Point(0, 34);
			this.layoutResult.Name = "layoutResult";
			this.layoutResult.Size = new System.Drawing.Size(305, 17);
			this.layoutResult.TextSize = new System.Drawing.Size(60, 13);
			// 
			// layoutLevel
			// 
			this.layoutLevel.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutLevel.Control = this.threshold;
			resources.ApplyResources(this.layoutLevel, "layoutLevel");
			this.layoutLevel.Location = new System.Drawing.Point(0, 17);
			this.layoutLevel.Name = "layoutLevel";
			this.layoutLevel.Size = new System.Drawing.Size(305, 17);
			this.layoutLevel.TextSize = new System.Drawing.Size(60, 13);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem3.Control = this.langId;
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(60, 13);
			// 
			// intelligibilityLayout
			// 
			this.intelligibilityLayout.AppearanceItemCaption.Options.UseTextOptions = true;
			this.intelligibilityLayout.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.intelligibilityLayout.Control = this.intelligibility;
			resources.ApplyResources(this.intelligibilityLayout, "intelligibilityLayout");
			this.intelligibilityLayout.Location = new System.Drawing.Point(0, 51);
			this.intelligibilityLayout.Name = "intelligibilityLayout";
			this.intelligibilityLayout.Size = new System.Drawing.Size(305, 17);
			this.intelligibilityLayout.TextSize = new System.Drawing.Size(60, 13);
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.tableLayoutPanel1;
			resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 143);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(329, 150);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextToControlDistance = 0;
			this.layoutControlItem6.TextVisible = false;
			// 
			// TestInformation
			// 
			resources.ApplyResources(this.TestInformation, "TestInformation");
			this.TestInformation.Name = "TestInformation";
			this.TestInformation.SelectedTabPage = this.tabTestResult;
			this.TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.tabTestResult,
			this.matchTable,
			this.tabDeviceInformation,
			this.tabComments});
			// 
			// tabTestResult
			// 
			this.tabTestResult.Controls.Add(this.TestLayout);
			this.tabTestResult.Name = "tabTestResult";
			resources.ApplyResources(this.tabTestResult, "tabTestResult");
			// 
			// matchTable
			// 
			this.matchTable.Controls.Add(this.testInfoList);
			this.matchTable.Name = "matchTable";
			resources.ApplyResources(this.matchTable, "matchTable");
			// 
			// testInfoList
			// 
			this.testInfoList.AllowUserToAddRows = false;
			this.testInfoList.AllowUserToDeleteRows = false;
			this.testInfoList.AllowUserToResizeColumns = false;
			this.testInfoList.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.testInfoList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.testInfoList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.testInfoList.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.testInfoList.BackgroundColor = System.Drawing.SystemColors.Control;
			this.testInfoList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.testInfoList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			resources.ApplyResources(this.testInfoList, "testInfoList");
			this.testInfoList.Name = "testInfoList";
			this.testInfoList.ReadOnly = true;
			this.testInfoList.RowHeadersVisible = false;
			this.testInfoList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			// 
			// tabDeviceInformation
			// 
			this.tabDeviceInformation.Name = "tabDeviceInformation";
			resources.ApplyResources(this.tabDeviceInformation, "tabDeviceInformation");
			// 
			// tabComments
			// 
			this.tabComments.Name = "tabComments";
			resources.ApplyResources(this.tabComments, "tabComments");
			// 
			// layoutDeviceSerial
			// 
			resources.ApplyResources(this.layoutDeviceSerial, "layoutDeviceSerial");
			this.layoutDeviceSerial.Location = new System.Drawing.Point(0, 30);
			this.layoutDeviceSerial.Name = "layoutDeviceSerial";
			this.layoutDeviceSerial.Size = new System.Drawing.Size(328, 17);
			this.layoutDeviceSerial.TextSize = new System.Drawing.Size(112, 13);
			this.layoutDeviceSerial.TextToControlDistance = 5;
			// 
			// layoutFirmwareBuild
			// 
			resources.ApplyResources(this.layoutFirmwareBuild, "layoutFirmwareBuild");
			this.layoutFirmwareBuild.Location = new System.Drawing.Point(0, 47);
			this.layoutFirmwareBuild.Name = "layoutFirmwareBuild";
			this.layoutFirmwareBuild.Size = new System.Drawing.Size(328, 17);
			this.layoutFirmwareBuild.TextSize = new System.Drawing.Size(112, 13);
			this.layoutFirmwareBuild.TextToControlDistance = 5;
			// 
			// layoutTestFacility
			// 
			resources.ApplyResources(this.layoutTestFacility, "layoutTestFacility");
			this.layoutTestFacility.Location = new System.Drawing.Point(0, 64);
			this.layoutTestFacility.Name = "layoutTestFacility";
			this.layoutTestFacility.Size = new System.Drawing.Size(328, 17);
			this.layoutTestFacility.TextSize = new System.Drawing.Size(112, 13);
			this.layoutTestFacility.TextToControlDistance = 5;
			// 
			// layoutLocation
			// 
			resources.ApplyResources(this.layoutLocation, "layoutLocation");
			this.layoutLocation.Location = new System.Drawing.Point(0, 81);
			this.layoutLocation.Name = "layoutLocation";
			this.layoutLocation.Size = new System.Drawing.Size(328, 17);
			this.layoutLocation.TextSize = new System.Drawing.Size(112, 13);
			this.layoutLocation.TextToControlDistance = 5;
			// 
			// layoutProbeSerial
			// 
			resources.ApplyResources(this.layoutProbeSerial, "layoutProbeSerial");
			this.layoutProbeSerial.Location = new System.Drawing.Point(0, 98);
			this.layoutProbeSerial.Name = "layoutProbeSerial";
			this.layoutProbeSerial.Size = new System.Drawing.Size(328, 17);
			this.layoutProbeSerial.TextSize = new System.Drawing.Size(112, 13);
			this.layoutProbeSerial.TextToControlDistance = 5;
			// 
			// layoutProbeCalibrationDate
			// 
			resources.ApplyResources(this.layoutProbeCalibrationDate, "layoutProbeCalibrationDate");
			this.layoutProbeCalibrationDate.Location = new System.Drawing.Point(0, 115);
			this.layoutProbeCalibrationDate.Name = "layoutProbeCalibrationDate";
			this.layoutProbeCalibrationDate.Size = new System.Drawing.Size(328, 17);
			this.layoutProbeCalibrationDate.TextSize = new System.Drawing.Size(112, 13);
			this.layoutProbeCalibrationDate.TextToControlDistance = 5;
			// 
			// layoutControlItem1
			// 
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 30);
			this.layoutControlItem1.Name = "layoutDeviceSerial";
			this.layoutControlItem1.Size = new System.Drawing.Size(328, 17);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(112, 13);
			this.layoutControlItem1.TextToControlDistance = 5;
			// 
			// layoutControlItem2
			// 
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 30);
			this.layoutControlItem2.Name = "layoutDeviceSerial";
			this.layoutControlItem2.Size = new System.Drawing.Size(328, 17);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(112, 13);
			this.layoutControlItem2.TextToControlDistance = 5;
			// 
			// level
			// 
			this.level.AppearanceCell.Options.UseTextOptions = true;
			this.level.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.level, "level");
			this.level.Name = "level";
			this.level.OptionsColumn.ReadOnly = true;
			// 
			// columnFrequency1
			// 
			this.columnFrequency1.AppearanceCell.Options.UseTextOptions = true;
			this.columnFrequency1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency1.AppearanceHeader.Options.UseTextOptions = true;
			this.columnFrequency1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency1.Name = "columnFrequency1";
			this.columnFrequency1.OptionsColumn.FixedWidth = true;
			this.columnFrequency1.OptionsColumn.ReadOnly = true;
			resources.ApplyResources(this.columnFrequency1, "columnFrequency1");
			// 
			// columnFrequency2
			// 
			this.columnFrequency2.AppearanceCell.Options.UseTextOptions = true;
			this.columnFrequency2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency2.AppearanceHeader.Options.UseTextOptions = true;
			this.columnFrequency2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency2.Name = "columnFrequency2";
			this.columnFrequency2.OptionsColumn.FixedWidth = true;
			this.columnFrequency2.OptionsColumn.ReadOnly = true;
			resources.ApplyResources(this.columnFrequency2, "columnFrequency2");
			// 
			// columnFrequency3
			// 
			this.columnFrequency3.AppearanceCell.Options.UseTextOptions = true;
			this.columnFrequency3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency3.AppearanceHeader.Options.UseTextOptions = true;
			this.columnFrequency3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency3.Name = "columnFrequency3";
			this.columnFrequency3.OptionsColumn.FixedWidth = true;
			this.columnFrequency3.OptionsColumn.ReadOnly = true;
			resources.ApplyResources(this.columnFrequency3, "columnFrequency3");
			// 
			// columnFrequency4
			// 
			this.columnFrequency4.AppearanceCell.Options.UseTextOptions = true;
			this.columnFrequency4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency4.AppearanceHeader.Options.UseTextOptions = true;
			this.columnFrequency4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency4.Name = "columnFrequency4";
			this.columnFrequency4.OptionsColumn.FixedWidth = true;
			this.columnFrequency4.OptionsColumn.ReadOnly = true;
			resources.ApplyResources(this.columnFrequency4, "columnFrequency4");
			// 
			// columnFrequency5
			// 
			this.columnFrequency5.AppearanceCell.Options.UseTextOptions = true;
			this.columnFrequency5.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency5.AppearanceHeader.Options.UseTextOptions = true;
			this.columnFrequency5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency5.Name = "columnFrequency5";
			this.columnFrequency5.OptionsColumn.FixedWidth = true;
			this.columnFrequency5.OptionsColumn.ReadOnly = true;
			resources.ApplyResources(this.columnFrequency5, "columnFrequency5");
			// 
			// columnFrequency6
			// 
			this.columnFrequency6.AppearanceCell.Options.UseTextOptions = true;
			this.columnFrequency6.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency6.AppearanceHeader.Options.UseTextOptions = true;
			this.columnFrequency6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency6.Name = "columnFrequency6";
			this.columnFrequency6.OptionsColumn.FixedWidth = true;
			this.columnFrequency6.OptionsColumn.ReadOnly = true;
			resources.ApplyResources(this.columnFrequency6, "columnFrequency6");
			// 
			// columnFrequency7
			// 
			this.columnFrequency7.AppearanceCell.Options.UseTextOptions = true;
			this.columnFrequency7.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency7.AppearanceHeader.Options.UseTextOptions = true;
			this.columnFrequency7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency7.Name = "columnFrequency7";
			this.columnFrequency7.OptionsColumn.FixedWidth = true;
			this.columnFrequency7.OptionsColumn.ReadOnly = true;
			resources.ApplyResources(this.columnFrequency7, "columnFrequency7");
			// 
			// columnFrequency8
			// 
			this.columnFrequency8.AppearanceCell.Options.UseTextOptions = true;
			this.columnFrequency8.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency8.AppearanceHeader.Options.UseTextOptions = true;
			this.columnFrequency8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.columnFrequency8.Name = "columnFrequency8";
			this.columnFrequency8.OptionsColumn.FixedWidth = true;
			this.columnFrequency8.OptionsColumn.ReadOnly = true;
			resources.ApplyResources(this.columnFrequency8, "columnFrequency8");
			// 
			// stateIndicatorComponent2
			// 
			this.stateIndicatorComponent2.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 40F);
			this.stateIndicatorComponent2.Name = "responseIndicator_Indicator1";
			this.stateIndicatorComponent2.Size = new System.Drawing.SizeF(75F, 75F);
			this.stateIndicatorComponent2.StateIndex = 0;
			indicatorState1.Name = "Off";
			indicatorState1.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight1;
			indicatorState2.Name = "On";
			indicatorState2.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight4;
			this.stateIndicatorComponent2.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
			indicatorState1,
			indicatorState2});
			// 
			// MatchTestViewer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.TestInformation);
			this.DoubleBuffered = true;
			this.Name = "MatchTestViewer";
			((System.ComponentModel.ISupportInitialize)(this.TestLayout)).EndInit();
			this.TestLayout.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.discriminationChart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.progressChart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutNoiseRms)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutResult)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intelligibilityLayout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TestInformation)).EndInit();
			this.TestInformation.ResumeLayout(false);
			this.tabTestResult.ResumeLayout(false);
			this.matchTable.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.testInfoList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
