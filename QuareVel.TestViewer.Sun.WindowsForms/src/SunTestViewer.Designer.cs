namespace QuareVel.TestViewer.Sun.WindowsForms
{
    using QuareVel.TestViewer.Common.WindowsForms;
    using QuareVel.TestViewer.Sun.WindowsForms.Resources;

    partial class SunTestViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
        private DevExpress.XtraEditors.LabelControl _noiseRms;
        private DevExpress.XtraEditors.LabelControl result;
        private DevExpress.XtraEditors.LabelControl _testLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutResult;
        private DevExpress.XtraLayout.LayoutControlItem layoutNoiseRms;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestDetails;
        private DevExpress.XtraGauges.Win.GaugeControl gaugeControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestStateIndicator;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorGauge testResultIndicator;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent1;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent3;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraGauges.Win.Base.LabelComponent _invalidResponseScore;
        private DevExpress.XtraGauges.Win.Base.LabelComponent _unknownResponseScore;
        private DevExpress.XtraGauges.Win.Base.LabelComponent _validResponseScore;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        private DevExpress.XtraEditors.LabelControl _langauge;
        private DevExpress.XtraLayout.LayoutControlItem layoutLanguage;
        private DevExpress.XtraEditors.LabelControl _characterSet;
        private DevExpress.XtraLayout.LayoutControlItem layoutCharacterset;
        private DevExpress.XtraEditors.LabelControl _testThreshold;
        private DevExpress.XtraLayout.LayoutControlItem layoutThreshold;
        private DevExpress.XtraEditors.LabelControl _testNoiseType;
        private DevExpress.XtraLayout.LayoutControlItem layoutNoise;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SunTestViewer));
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState1 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState2 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState3 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState4 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState5 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState6 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState7 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState8 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            this.TestLayout = new DevExpress.XtraLayout.LayoutControl();
            this._testNoiseType = new DevExpress.XtraEditors.LabelControl();
            this._testThreshold = new DevExpress.XtraEditors.LabelControl();
            this._characterSet = new DevExpress.XtraEditors.LabelControl();
            this._langauge = new DevExpress.XtraEditors.LabelControl();
            this._noiseRms = new DevExpress.XtraEditors.LabelControl();
            this.result = new DevExpress.XtraEditors.LabelControl();
            this._testLevel = new DevExpress.XtraEditors.LabelControl();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.gaugeControl1 = new DevExpress.XtraGauges.Win.GaugeControl();
            this.testResultIndicator = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorGauge();
            this.stateIndicatorComponent1 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            this.stateIndicatorComponent3 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            this.stateIndicatorComponent4 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            this._invalidResponseScore = new DevExpress.XtraGauges.Win.Base.LabelComponent();
            this._unknownResponseScore = new DevExpress.XtraGauges.Win.Base.LabelComponent();
            this._validResponseScore = new DevExpress.XtraGauges.Win.Base.LabelComponent();
            this.TestResultHeader = new DevExpress.XtraEditors.LabelControl();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.layoutNoiseRms = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupTestDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutResult = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLanguage = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutCharacterset = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutThreshold = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNoise = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTestStateIndicator = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.TestLayout)).BeginInit();
            this.TestLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultIndicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._invalidResponseScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._unknownResponseScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._validResponseScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNoiseRms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutCharacterset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNoise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestStateIndicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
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
            this.TestLayout.AllowCustomization = false;
            this.TestLayout.Controls.Add(this._testNoiseType);
            this.TestLayout.Controls.Add(this._testThreshold);
            this.TestLayout.Controls.Add(this._characterSet);
            this.TestLayout.Controls.Add(this._langauge);
            this.TestLayout.Controls.Add(this._noiseRms);
            this.TestLayout.Controls.Add(this.result);
            this.TestLayout.Controls.Add(this._testLevel);
            this.TestLayout.Controls.Add(this._leftEarImage);
            this.TestLayout.Controls.Add(this.gaugeControl1);
            this.TestLayout.Controls.Add(this.TestResultHeader);
            this.TestLayout.Controls.Add(this._rightEarImage);
            resources.ApplyResources(this.TestLayout, "TestLayout");
            this.TestLayout.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutNoiseRms});
            this.TestLayout.Name = "TestLayout";
            this.TestLayout.Root = this.layoutGroupTestResultViewer;
            // 
            // _testNoiseType
            // 
            resources.ApplyResources(this._testNoiseType, "_testNoiseType");
            this._testNoiseType.Name = "_testNoiseType";
            this._testNoiseType.StyleController = this.TestLayout;
            // 
            // _testThreshold
            // 
            resources.ApplyResources(this._testThreshold, "_testThreshold");
            this._testThreshold.Name = "_testThreshold";
            this._testThreshold.StyleController = this.TestLayout;
            // 
            // _characterSet
            // 
            resources.ApplyResources(this._characterSet, "_characterSet");
            this._characterSet.Name = "_characterSet";
            this._characterSet.StyleController = this.TestLayout;
            // 
            // _langauge
            // 
            resources.ApplyResources(this._langauge, "_langauge");
            this._langauge.Name = "_langauge";
            this._langauge.StyleController = this.TestLayout;
            // 
            // _noiseRms
            // 
            resources.ApplyResources(this._noiseRms, "_noiseRms");
            this._noiseRms.Name = "_noiseRms";
            this._noiseRms.StyleController = this.TestLayout;
            // 
            // result
            // 
            resources.ApplyResources(this.result, "result");
            this.result.Name = "result";
            this.result.StyleController = this.TestLayout;
            // 
            // _testLevel
            // 
            resources.ApplyResources(this._testLevel, "_testLevel");
            this._testLevel.Name = "_testLevel";
            this._testLevel.StyleController = this.TestLayout;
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
            // gaugeControl1
            // 
			        this.gaugeControl1.BackColor = System.Drawing.Color.Transparent;
			        this.gaugeControl1.BackgroundImage = global::QuareVel.TestViewer.Sun.WindowsForms.Resources.AppResources.TrafficLight;
            resources.ApplyResources(this.gaugeControl1, "gaugeControl1");
            this.gaugeControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gaugeControl1.Gauges.AddRange(new DevExpress.XtraGauges.Base.IGauge[] {
            this.testResultIndicator});
            this.gaugeControl1.Name = "gaugeControl1";
            // 
            // testResultIndicator
            // 
            this.testResultIndicator.Bounds = new System.Drawing.Rectangle(6, 6, 88, 100);
            this.testResultIndicator.Indicators.AddRange(new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent[] {
            this.stateIndicatorComponent1,
            this.stateIndicatorComponent3,
            this.stateIndicatorComponent4});
            this.testResultIndicator.Labels.AddRange(new DevExpress.XtraGauges.Win.Base.LabelComponent[] {
            this._invalidResponseScore,
            this._unknownResponseScore,
            this._validResponseScore});
            this.testResultIndicator.Name = "testResultIndicator";
            // 
            // stateIndicatorComponent1
            // 
            this.stateIndicatorComponent1.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 10F);
            this.stateIndicatorComponent1.Name = "responseIndicator_Indicator1";
            this.stateIndicatorComponent1.Size = new System.Drawing.SizeF(100F, 100F);
            this.stateIndicatorComponent1.StateIndex = 0;
            indicatorState1.Name = "Off";
            indicatorState1.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Shape1;
            indicatorState2.Name = "On";
            indicatorState2.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Shape2;
            this.stateIndicatorComponent1.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
            indicatorState1,
            indicatorState2});
            // 
            // stateIndicatorComponent3
            // 
            this.stateIndicatorComponent3.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 125F);
            this.stateIndicatorComponent3.Name = "responseIndicator_Indicator2";
            this.stateIndicatorComponent3.Size = new System.Drawing.SizeF(100F, 100F);
            this.stateIndicatorComponent3.StateIndex = 0;
            indicatorState3.Name = "Off";
            indicatorState3.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Shape1;
            indicatorState4.Name = "On";
            indicatorState4.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Shape3;
            this.stateIndicatorComponent3.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
            indicatorState3,
            indicatorState4});
            // 
            // stateIndicatorComponent4
            // 
            this.stateIndicatorComponent4.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 240F);
            this.stateIndicatorComponent4.Name = "responseIndicator_Indicator3";
            this.stateIndicatorComponent4.Size = new System.Drawing.SizeF(100F, 100F);
            this.stateIndicatorComponent4.StateIndex = 0;
            indicatorState5.Name = "Off";
            indicatorState5.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Shape1;
            indicatorState6.Name = "On";
            indicatorState6.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Shape4;
            this.stateIndicatorComponent4.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
            indicatorState5,
            indicatorState6});
            // 
            // _invalidResponseScore
            // 
            this._invalidResponseScore.AppearanceText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._invalidResponseScore.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Black");
            this._invalidResponseScore.Name = "testResultIndicator_Label1";
            this._invalidResponseScore.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 10F);
            this._invalidResponseScore.Size = new System.Drawing.SizeF(150F, 25F);
            resources.ApplyResources(this._invalidResponseScore, "_invalidResponseScore");
            this._invalidResponseScore.ZOrder = -1001;
            // 
            // _unknownResponseScore
            // 
            this._unknownResponseScore.AppearanceText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._unknownResponseScore.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Black");
            this._unknownResponseScore.Name = "testResultIndicator_Label2";
            this._unknownResponseScore.Size = new System.Drawing.SizeF(150F, 25F);
            resources.ApplyResources(this._unknownResponseScore, "_unknownResponseScore");
            this._unknownResponseScore.ZOrder = -1001;
            // 
            // _validResponseScore
            // 
            this._validResponseScore.AppearanceText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._validResponseScore.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Black");
            this._validResponseScore.Name = "testResultIndicator_Label3";
            this._validResponseScore.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 240F);
            this._validResponseScore.Size = new System.Drawing.SizeF(150F, 25F);
            resources.ApplyResources(this._validResponseScore, "_validResponseScore");
            this._validResponseScore.ZOrder = -1001;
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
            // layoutNoiseRms
            // 
            this.layoutNoiseRms.Control = this._noiseRms;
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
            this.layoutTestStateIndicator,
            this.emptySpaceItem1,
            this.emptySpaceItem2});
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
            this.layoutLanguage,
            this.layoutCharacterset,
            this.layoutThreshold,
            this.layoutNoise});
            this.layoutGroupTestDetails.Location = new System.Drawing.Point(0, 148);
            this.layoutGroupTestDetails.Name = "layoutGroupTestDetails";
            this.layoutGroupTestDetails.Size = new System.Drawing.Size(329, 145);
            // 
            // layoutResult
            // 
            this.layoutResult.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutResult.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutResult.Control = this.result;
            resources.ApplyResources(this.layoutResult, "layoutResult");
            this.layoutResult.Location = new System.Drawing.Point(0, 51);
            this.layoutResult.Name = "layoutResult";
            this.layoutResult.Size = new System.Drawing.Size(305, 17);
            this.layoutResult.TextSize = new System.Drawing.Size(70, 13);
            // 
            // layoutLevel
            // 
            this.layoutLevel.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutLevel.Control = this._testLevel;
            resources.ApplyResources(this.layoutLevel, "layoutLevel");
            this.layoutLevel.Location = new System.Drawing.Point(0, 0);
            this.layoutLevel.Name = "layoutLevel";
            this.layoutLevel.Size = new System.Drawing.Size(305, 17);
            this.layoutLevel.TextSize = new System.Drawing.Size(70, 13);
            // 
            // layoutLanguage
            // 
            this.layoutLanguage.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutLanguage.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutLanguage.Control = this._langauge;
            resources.ApplyResources(this.layoutLanguage, "layoutLanguage");
            this.layoutLanguage.Location = new System.Drawing.Point(0, 68);
            this.layoutLanguage.Name = "layoutLanguage";
            this.layoutLanguage.Size = new System.Drawing.Size(305, 17);
            this.layoutLanguage.TextSize = new System.Drawing.Size(70, 13);
            // 
            // layoutCharacterset
            // 
            this.layoutCharacterset.Control = this._characterSet;
            resources.ApplyResources(this.layoutCharacterset, "layoutCharacterset");
            this.layoutCharacterset.Location = new System.Drawing.Point(0, 85);
            this.layoutCharacterset.Name = "layoutCharacterset";
            this.layoutCharacterset.Size = new System.Drawing.Size(305, 17);
            this.layoutCharacterset.TextSize = new System.Drawing.Size(70, 13);
            // 
            // layoutThreshold
            // 
            this.layoutThreshold.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutThreshold.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutThreshold.Control = this._testThreshold;
            resources.ApplyResources(this.layoutThreshold, "layoutThreshold");
            this.layoutThreshold.Location = new System.Drawing.Point(0, 17);
            this.layoutThreshold.Name = "layoutThreshold";
            this.layoutThreshold.Size = new System.Drawing.Size(305, 17);
            this.layoutThreshold.TextSize = new System.Drawing.Size(70, 13);
            // 
            // layoutNoise
            // 
            this.layoutNoise.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutNoise.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutNoise.Control = this._testNoiseType;
            resources.ApplyResources(this.layoutNoise, "layoutNoise");
            this.layoutNoise.Location = new System.Drawing.Point(0, 34);
            this.layoutNoise.Name = "layoutNoise";
            this.layoutNoise.Size = new System.Drawing.Size(305, 17);
            this.layoutNoise.TextSize = new System.Drawing.Size(70, 13);
            // 
            // layoutTestStateIndicator
            // 
            this.layoutTestStateIndicator.Control = this.gaugeControl1;
            resources.ApplyResources(this.layoutTestStateIndicator, "layoutTestStateIndicator");
            this.layoutTestStateIndicator.Location = new System.Drawing.Point(112, 32);
            this.layoutTestStateIndicator.Name = "layoutTestStateIndicator";
            this.layoutTestStateIndicator.Size = new System.Drawing.Size(104, 116);
            this.layoutTestStateIndicator.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTestStateIndicator.TextToControlDistance = 0;
            this.layoutTestStateIndicator.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(216, 32);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(113, 116);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 32);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(112, 116);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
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
            indicatorState7.Name = "Off";
            indicatorState7.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Shape1;
            indicatorState8.Name = "On";
            indicatorState8.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Shape4;
            this.stateIndicatorComponent2.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
            indicatorState7,
            indicatorState8});
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TestInformation);
            this.DoubleBuffered = true;
            this.Name = "SunTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.TestLayout)).EndInit();
            this.TestLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultIndicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._invalidResponseScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._unknownResponseScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._validResponseScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNoiseRms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutCharacterset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNoise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestStateIndicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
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
    }
}
