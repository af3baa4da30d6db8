namespace QuareVel.TestViewer.Basd.WindowsForms
{
	partial class BasdTestViewer
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasdTestViewer));
			DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState1 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
			DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState2 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
			this.TestLayout = new DevExpress.XtraLayout.LayoutControl();
			this.labelReversals = new DevExpress.XtraEditors.LabelControl();
			this.labelTrials = new DevExpress.XtraEditors.LabelControl();
			this.labelFrequency = new DevExpress.XtraEditors.LabelControl();
			this.labelLevel = new DevExpress.XtraEditors.LabelControl();
			this.labelResult = new DevExpress.XtraEditors.LabelControl();
			this.labelPresentation = new DevExpress.XtraEditors.LabelControl();
			this.labelTestMode = new DevExpress.XtraEditors.LabelControl();
			this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.noiseRms = new DevExpress.XtraEditors.LabelControl();
			this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
			this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
			this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
			this.layoutNoiseRms = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutGroupTestDetails = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlTestMode = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlPresentation = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlResult = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlLevel = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlFrequency = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlTrials = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlReversals = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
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
			this.columnLevel = new DevExpress.XtraGrid.Columns.GridColumn();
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
			((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutNoiseRms)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlTestMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlPresentation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlResult)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlFrequency)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlTrials)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlReversals)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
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
			this.SuspendLayout();
			// 
			// TestLayout
			// 
			this.TestLayout.AllowCustomizationMenu = false;
			this.TestLayout.Controls.Add(this.labelReversals);
			this.TestLayout.Controls.Add(this.labelTrials);
			this.TestLayout.Controls.Add(this.labelFrequency);
			this.TestLayout.Controls.Add(this.labelLevel);
			this.TestLayout.Controls.Add(this.labelResult);
			this.TestLayout.Controls.Add(this.labelPresentation);
			this.TestLayout.Controls.Add(this.labelTestMode);
			this.TestLayout.Controls.Add(this.layoutControl2);
			this.TestLayout.Controls.Add(this.noiseRms);
			this.TestLayout.Controls.Add(this._leftEarImage);
			this.TestLayout.Controls.Add(this.testResultHeader);
			this.TestLayout.Controls.Add(this._rightEarImage);
			resources.ApplyResources(this.TestLayout, "TestLayout");
			this.TestLayout.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutNoiseRms});
			this.TestLayout.Name = "TestLayout";
			this.TestLayout.Root = this.layoutGroupTestResultViewer;
			// 
			// labelReversals
			// 
			resources.ApplyResources(this.labelReversals, "labelReversals");
			this.labelReversals.Name = "labelReversals";
			this.labelReversals.StyleController = this.TestLayout;
			// 
			// labelTrials
			// 
			resources.ApplyResources(this.labelTrials, "labelTrials");
			this.labelTrials.Name = "labelTrials";
			this.labelTrials.StyleController = this.TestLayout;
			// 
			// labelFrequency
			// 
			resources.ApplyResources(this.labelFrequency, "labelFrequency");
			this.labelFrequency.Name = "labelFrequency";
			this.labelFrequency.StyleController = this.TestLayout;
			// 
			// labelLevel
			// 
			resources.ApplyResources(this.labelLevel, "labelLevel");
			this.labelLevel.Name = "labelLevel";
			this.labelLevel.StyleController = this.TestLayout;
			// 
			// labelResult
			// 
			resources.ApplyResources(this.labelResult, "labelResult");
			this.labelResult.Name = "labelResult";
			this.labelResult.StyleController = this.TestLayout;
			// 
			// labelPresentation
			// 
			resources.ApplyResources(this.labelPresentation, "labelPresentation");
			this.labelPresentation.Name = "labelPresentation";
			this.labelPresentation.StyleController = this.TestLayout;
			// 
			// labelTestMode
			// 
			resources.ApplyResources(this.labelTestMode, "labelTestMode");
			this.labelTestMode.Name = "labelTestMode";
			this.labelTestMode.StyleController = this.TestLayout;
			// 
			// layoutControl2
			// 
			resources.ApplyResources(this.layoutControl2, "layoutControl2");
			this.layoutControl2.Name = "layoutControl2";
			this.layoutControl2.Root = this.layoutControlGroup1;
			// 
			// layoutControlGroup1
			// 
			resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Size = new System.Drawing.Size(325, 20);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// noiseRms
			// 
			resources.ApplyResources(this.noiseRms, "noiseRms");
			this.noiseRms.Name = "noiseRms";
			this.noiseRms.StyleController = this.TestLayout;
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
			// testResultHeader
			// 
			this.testResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("TestResultHeader.Appearance.Font")));
			this.testResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.testResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.testResultHeader, "testResultHeader");
			this.testResultHeader.Name = "testResultHeader";
			this.testResultHeader.StyleController = this.TestLayout;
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
			this.emptySpaceItem3,
			this.layoutControlItem5});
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
			this.layoutItemTestResultHeader.Control = this.testResultHeader;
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
			this.layoutControlTestMode,
			this.layoutControlPresentation,
			this.layoutControlResult,
			this.layoutControlLevel,
			this.layoutControlFrequency,
			this.layoutControlTrials,
			this.layoutControlReversals});
			this.layoutGroupTestDetails.Location = new System.Drawing.Point(0, 32);
			this.layoutGroupTestDetails.Name = "layoutGroupTestDetails";
			this.layoutGroupTestDetails.Size = new System.Drawing.Size(329, 162);
			// 
			// layoutControlTestMode
			// 
			this.layoutControlTestMode.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlTestMode.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlTestMode.Control = this.labelTestMode;
			resources.ApplyResources(this.layoutControlTestMode, "layoutControlTestMode");
			this.layoutControlTestMode.Location = new System.Drawing.Point(0, 0);
			this.layoutControlTestMode.Name = "layoutControlTestMode";
			this.layoutControlTestMode.Size = new System.Drawing.Size(305, 17);
			this.layoutControlTestMode.TextSize = new System.Drawing.Size(82, 13);
			// 
			// layoutControlPresentation
			// 
			this.layoutControlPresentation.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlPresentation.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlPresentation.Control = this.labelPresentation;
			resources.ApplyResources(this.layoutControlPresentation, "layoutControlPresentation");
			this.layoutControlPresentation.Location = new System.Drawing.Point(0, 17);
			this.layoutControlPresentation.Name = "layoutControlPresentation";
			this.layoutControlPresentation.Size = new System.Drawing.Size(305, 17);
			this.layoutControlPresentation.TextSize = new System.Drawing.Size(82, 13);
			// 
			// layoutControlResult
			// 
			this.layoutControlResult.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlResult.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlResult.Control = this.labelResult;
			resources.ApplyResources(this.layoutControlResult, "layoutControlResult");
			this.layoutControlResult.Location = new System.Drawing.Point(0, 102);
			this.layoutControlResult.Name = "layoutControlResult";
			this.layoutControlResult.Size = new System.Drawing.Size(305, 17);
			this.layoutControlResult.TextSize = new System.Drawing.Size(82, 13);
			// 
			// layoutControlLevel
			// 
			this.layoutControlLevel.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlLevel.Control = this.labelLevel;
			resources.ApplyResources(this.layoutControlLevel, "layoutControlLevel");
			this.layoutControlLevel.Location = new System.Drawing.Point(0, 34);
			this.layoutControlLevel.Name = "layoutControlLevel";
			this.layoutControlLevel.Size = new System.Drawing.Size(305, 17);
			this.layoutControlLevel.TextSize = new System.Drawing.Size(82, 13);
			// 
			// layoutControlFrequency
			// 
			this.layoutControlFrequency.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlFrequency.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlFrequency.Control = this.labelFrequency;
			resources.ApplyResources(this.layoutControlFrequency, "layoutControlFrequency");
			this.layoutControlFrequency.Location = new System.Drawing.Point(0, 51);
			this.layoutControlFrequency.Name = "layoutControlFrequency";
			this.layoutControlFrequency.Size = new System.Drawing.Size(305, 17);
			this.layoutControlFrequency.TextSize = new System.Drawing.Size(82, 13);
			// 
			// layoutControlTrials
			// 
			this.layoutControlTrials.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlTrials.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlTrials.Control = this.labelTrials;
			resources.ApplyResources(this.layoutControlTrials, "layoutControlTrials");
			this.layoutControlTrials.Location = new System.Drawing.Point(0, 68);
			this.layoutControlTrials.Name = "layoutControlTrials";
			this.layoutControlTrials.Size = new System.Drawing.Size(305, 17);
			this.layoutControlTrials.TextSize = new System.Drawing.Size(82, 13);
			// 
			// layoutControlReversals
			// 
			this.layoutControlReversals.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlReversals.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlReversals.Control = this.labelReversals;
			resources.ApplyResources(this.layoutControlReversals, "layoutControlReversals");
			this.layoutControlReversals.Location = new System.Drawing.Point(0, 85);
			this.layoutControlReversals.Name = "layoutControlReversals";
			this.layoutControlReversals.Size = new System.Drawing.Size(305, 17);
			this.layoutControlReversals.TextSize = new System.Drawing.Size(82, 13);
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
			this.emptySpaceItem3.Location = new System.Drawing.Point(0, 194);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(329, 75);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.layoutControl2;
			resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 269);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(329, 24);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextToControlDistance = 0;
			this.layoutControlItem5.TextVisible = false;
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
			// columnLevel
			// 
			this.columnLevel.AppearanceCell.Options.UseTextOptions = true;
			this.columnLevel.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.columnLevel, "columnLevel");
			this.columnLevel.Name = "columnLevel";
			this.columnLevel.OptionsColumn.ReadOnly = true;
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
			// BasdTestViewer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.TestInformation);
			this.DoubleBuffered = true;
			this.Name = "BasdTestViewer";
			((System.ComponentModel.ISupportInitialize)(this.TestLayout)).EndInit();
			this.TestLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutNoiseRms)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlTestMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlPresentation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlResult)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlFrequency)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlTrials)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlReversals)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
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
			this.ResumeLayout(false);
		}

		private DevExpress.XtraLayout.LayoutControl TestLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestResultViewer;
		private DevExpress.XtraTab.XtraTabPage tabTestResult;
		private DevExpress.XtraEditors.PictureEdit _rightEarImage;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemLeftEar;
		private DevExpress.XtraEditors.LabelControl testResultHeader;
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
		private DevExpress.XtraGrid.Columns.GridColumn columnLevel;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency1;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency2;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency3;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency4;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency5;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency6;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency7;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency8;
		private DevExpress.XtraEditors.LabelControl noiseRms;
		private DevExpress.XtraLayout.LayoutControlItem layoutNoiseRms;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestDetails;
		private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;
		private DevExpress.XtraTab.XtraTabPage tabComments;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.LayoutControl layoutControl2;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraEditors.LabelControl labelTestMode;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlTestMode;
		private DevExpress.XtraEditors.LabelControl labelPresentation;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlPresentation;
		private DevExpress.XtraEditors.LabelControl labelReversals;
		private DevExpress.XtraEditors.LabelControl labelTrials;
		private DevExpress.XtraEditors.LabelControl labelFrequency;
		private DevExpress.XtraEditors.LabelControl labelLevel;
		private DevExpress.XtraEditors.LabelControl labelResult;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlResult;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlLevel;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlFrequency;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlTrials;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlReversals;
	}
}
