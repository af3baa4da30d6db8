namespace QuareVel.TestViewer.Tymp.WindowsForms
{
	partial class TympTestViewer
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TympTestViewer));
			DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState1 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
			DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState2 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
			this.TestLayout = new DevExpress.XtraLayout.LayoutControl();
			this.labelPressure = new DevExpress.XtraEditors.LabelControl();
			this.labelECV = new DevExpress.XtraEditors.LabelControl();
			this.labelProbetone = new DevExpress.XtraEditors.LabelControl();
			this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
			this.TestResultHeader = new DevExpress.XtraEditors.LabelControl();
			this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
			this.labelPeak = new DevExpress.XtraEditors.LabelControl();
			this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutGroupTestDetails = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutLevel = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layp = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
			this.TestInformation = new DevExpress.XtraTab.XtraTabControl();
			this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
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
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutNoiseRms = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.TestLayout)).BeginInit();
			this.TestLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TestInformation)).BeginInit();
			this.TestInformation.SuspendLayout();
			this.tabTestResult.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutNoiseRms)).BeginInit();
			this.SuspendLayout();
			// 
			// TestLayout
			// 
			this.TestLayout.AllowCustomization = false;
			this.TestLayout.Controls.Add(this.labelPressure);
			this.TestLayout.Controls.Add(this.labelECV);
			this.TestLayout.Controls.Add(this.labelProbetone);
			this.TestLayout.Controls.Add(this._leftEarImage);
			this.TestLayout.Controls.Add(this.TestResultHeader);
			this.TestLayout.Controls.Add(this.chart1);
			this.TestLayout.Controls.Add(this._rightEarImage);
			this.TestLayout.Controls.Add(this.labelPeak);
			resources.ApplyResources(this.TestLayout, "TestLayout");
			this.TestLayout.Name = "TestLayout";
			this.TestLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(392, 101, 250, 350);
			this.TestLayout.OptionsView.UseDefaultDragAndDropRendering = false;
			this.TestLayout.Root = this.layoutGroupTestResultViewer;
			// 
			// labelPressure
			// 
			resources.ApplyResources(this.labelPressure, "labelPressure");
			this.labelPressure.Name = "labelPressure";
			this.labelPressure.StyleController = this.TestLayout;
			// 
			// labelECV
			// 
			resources.ApplyResources(this.labelECV, "labelECV");
			this.labelECV.Name = "labelECV";
			this.labelECV.StyleController = this.TestLayout;
			// 
			// labelProbetone
			// 
			resources.ApplyResources(this.labelProbetone, "labelProbetone");
			this.labelProbetone.Name = "labelProbetone";
			this.labelProbetone.StyleController = this.TestLayout;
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
			// chart1
			// 
			resources.ApplyResources(this.chart1, "chart1");
			this.chart1.Name = "chart1";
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
			// labelPeak
			// 
			resources.ApplyResources(this.labelPeak, "labelPeak");
			this.labelPeak.Name = "labelPeak";
			this.labelPeak.StyleController = this.TestLayout;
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
			this.layoutControlItem4,
			this.layoutGroupTestDetails});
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
			this.layoutItemLeftEar.Size = new System.Drawing.Size(32, 30);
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
			this.layoutItemTestResultHeader.Size = new System.Drawing.Size(265, 30);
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
			this.layoutItemRightEar.Size = new System.Drawing.Size(32, 30);
			this.layoutItemRightEar.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemRightEar.TextToControlDistance = 0;
			this.layoutItemRightEar.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.chart1;
			resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 30);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(329, 152);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextToControlDistance = 0;
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutGroupTestDetails
			// 
			resources.ApplyResources(this.layoutGroupTestDetails, "layoutGroupTestDetails");
			this.layoutGroupTestDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutLevel,
			this.layoutControlItem3,
			this.layp,
			this.layoutControlItem14});
			this.layoutGroupTestDetails.Location = new System.Drawing.Point(0, 182);
			this.layoutGroupTestDetails.Name = "layoutGroupTestDetails";
			this.layoutGroupTestDetails.Size = new System.Drawing.Size(329, 111);
			// 
			// layoutLevel
			// 
			this.layoutLevel.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutLevel.Control = this.labelPeak;
			resources.ApplyResources(this.layoutLevel, "layoutLevel");
			this.layoutLevel.Location = new System.Drawing.Point(0, 17);
			this.layoutLevel.Name = "layoutLevel";
			this.layoutLevel.Size = new System.Drawing.Size(305, 17);
			this.layoutLevel.TextSize = new System.Drawing.Size(57, 13);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem3.Control = this.labelECV;
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(57, 13);
			// 
			// layp
			// 
			this.layp.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layp.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layp.Control = this.labelProbetone;
			resources.ApplyResources(this.layp, "layp");
			this.layp.Location = new System.Drawing.Point(0, 34);
			this.layp.Name = "layoutNoiseRms";
			this.layp.Size = new System.Drawing.Size(305, 17);
			this.layp.TextSize = new System.Drawing.Size(57, 13);
			// 
			// layoutControlItem14
			// 
			this.layoutControlItem14.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem14.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem14.Control = this.labelPressure;
			resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
			this.layoutControlItem14.Location = new System.Drawing.Point(0, 51);
			this.layoutControlItem14.Name = "layoutControlItem14";
			this.layoutControlItem14.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem14.TextSize = new System.Drawing.Size(57, 13);
			// 
			// TestInformation
			// 
			resources.ApplyResources(this.TestInformation, "TestInformation");
			this.TestInformation.Name = "TestInformation";
			this.TestInformation.SelectedTabPage = this.tabTestResult;
			this.TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.tabTestResult,
			this.tabDeviceInformation,
			this.tabComments});
			// 
			// tabTestResult
			// 
			this.tabTestResult.Controls.Add(this.TestLayout);
			this.tabTestResult.Name = "tabTestResult";
			resources.ApplyResources(this.tabTestResult, "tabTestResult");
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
			// layoutControlItem5
			// 
			this.layoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem5.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem5.Control = this.labelPeak;
			resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 17);
			this.layoutControlItem5.Name = "layoutLevel";
			this.layoutControlItem5.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(27, 13);
			this.layoutControlItem5.TextToControlDistance = 5;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem6.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem6.Control = this.labelPeak;
			resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 17);
			this.layoutControlItem6.Name = "layoutLevel";
			this.layoutControlItem6.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(27, 13);
			this.layoutControlItem6.TextToControlDistance = 5;
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem7.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem7.Control = this.labelPeak;
			resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
			this.layoutControlItem7.Location = new System.Drawing.Point(0, 17);
			this.layoutControlItem7.Name = "layoutLevel";
			this.layoutControlItem7.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem7.TextSize = new System.Drawing.Size(27, 13);
			this.layoutControlItem7.TextToControlDistance = 5;
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem8.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem8.Control = this.labelPeak;
			resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
			this.layoutControlItem8.Location = new System.Drawing.Point(0, 17);
			this.layoutControlItem8.Name = "layoutLevel";
			this.layoutControlItem8.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem8.TextSize = new System.Drawing.Size(27, 13);
			this.layoutControlItem8.TextToControlDistance = 5;
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem9.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem9.Control = this.labelPeak;
			resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
			this.layoutControlItem9.Location = new System.Drawing.Point(0, 17);
			this.layoutControlItem9.Name = "layoutLevel";
			this.layoutControlItem9.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem9.TextSize = new System.Drawing.Size(27, 13);
			this.layoutControlItem9.TextToControlDistance = 5;
			// 
			// layoutControlItem10
			// 
			this.layoutControlItem10.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem10.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem10.Control = this.labelPeak;
			resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
			this.layoutControlItem10.Location = new System.Drawing.Point(0, 17);
			this.layoutControlItem10.Name = "layoutLevel";
			this.layoutControlItem10.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem10.TextSize = new System.Drawing.Size(27, 13);
			this.layoutControlItem10.TextToControlDistance = 5;
			// 
			// layoutControlItem11
			// 
			this.layoutControlItem11.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem11.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem11.Control = this.labelECV;
			resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
			this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem11.Name = "layoutControlItem3";
			this.layoutControlItem11.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem11.TextSize = new System.Drawing.Size(57, 13);
			this.layoutControlItem11.TextToControlDistance = 5;
			// 
			// layoutControlItem12
			// 
			this.layoutControlItem12.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem12.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem12.Control = this.labelPeak;
			resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
			this.layoutControlItem12.Location = new System.Drawing.Point(0, 17);
			this.layoutControlItem12.Name = "layoutLevel";
			this.layoutControlItem12.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem12.TextSize = new System.Drawing.Size(57, 13);
			this.layoutControlItem12.TextToControlDistance = 5;
			// 
			// layoutControlItem13
			// 
			this.layoutControlItem13.Control = this.labelProbetone;
			resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
			this.layoutControlItem13.Location = new System.Drawing.Point(0, 34);
			this.layoutControlItem13.Name = "layoutNoiseRms";
			this.layoutControlItem13.Size = new System.Drawing.Size(305, 17);
			this.layoutControlItem13.TextSize = new System.Drawing.Size(57, 13);
			this.layoutControlItem13.TextToControlDistance = 5;
			// 
			// layoutNoiseRms
			// 
			this.layoutNoiseRms.Control = this.labelProbetone;
			resources.ApplyResources(this.layoutNoiseRms, "layoutNoiseRms");
			this.layoutNoiseRms.Location = new System.Drawing.Point(0, 34);
			this.layoutNoiseRms.Name = "layoutNoiseRms";
			this.layoutNoiseRms.Size = new System.Drawing.Size(305, 17);
			this.layoutNoiseRms.TextSize = new System.Drawing.Size(57, 13);
			this.layoutNoiseRms.TextToControlDistance = 5;
			// 
			// TympTestViewer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.TestInformation);
			this.DoubleBuffered = true;
			this.Name = "TympTestViewer";
			((System.ComponentModel.ISupportInitialize)(this.TestLayout)).EndInit();
			this.TestLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TestInformation)).EndInit();
			this.TestInformation.ResumeLayout(false);
			this.tabTestResult.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutNoiseRms)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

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
		private DevExpress.XtraEditors.LabelControl labelPeak;
		private DevExpress.XtraLayout.LayoutControlItem layoutLevel;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestDetails;
		private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;
		private DevExpress.XtraTab.XtraTabPage tabComments;
		private DevExpress.XtraEditors.LabelControl labelECV;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
		private DevExpress.XtraEditors.LabelControl labelProbetone;
		private DevExpress.XtraLayout.LayoutControlItem layp;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
		private DevExpress.XtraLayout.LayoutControlItem layoutNoiseRms;
		private DevExpress.XtraEditors.LabelControl labelPressure;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
	}
}
