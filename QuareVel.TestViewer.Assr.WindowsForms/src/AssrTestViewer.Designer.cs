namespace QuareVel.TestViewer.Assr.WindowsForms
{
    using System.Drawing;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraDataLayout;
    using DevExpress.XtraLayout;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using DevExpress.Utils;
    using DevExpress.XtraTab;

    partial class AssrTestViewer
    {
        #region Initializing

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssrTestViewer));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this._layoutRootControl = new DataLayoutControl();
            this._tabControlAssrTest = new XtraTabControl();
            this._pageFixedMode = new XtraTabPage();
            this._gridControlAssrTest = new DevExpress.XtraGrid.GridControl();
            this._gridViewAssr = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._pageAssrThresholdChart = new XtraTabPage();
            this._chartAssrThreshold = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._tabControlAssrDetails = new XtraTabControl();
            this._tabPageAssrDetails = new XtraTabPage();
            this._layoutLablelAssrTestDetail = new LayoutControl();
            this._verticalGridAssrDetail = new VGridControl();
            this._chartAssrDetail = new Chart();
            this._labelAssrDetailTitle = new LabelControl();
            this._layoutGroupTestDetail = new LayoutControlGroup();
            this._layoutAssrDetailTitle = new LayoutControlItem();
            this._layoutChartAssrDetail = new LayoutControlItem();
            this._layoutGridAssrDetails = new LayoutControlItem();
            this._tabTestSettings = new XtraTabPage();
            this._tabPageComments = new XtraTabPage();
            this._leftEarImage = new PictureEdit();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this._rightEarImage = new PictureEdit();
            this._layoutRootGroup = new LayoutControlGroup();
            this.layoutLeftEarIcon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutRightEarIcon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlTestDetails = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutTabControlAssrTest = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutRootControl)).BeginInit();
            this._layoutRootControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tabControlAssrTest)).BeginInit();
            this._tabControlAssrTest.SuspendLayout();
            this._pageFixedMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridControlAssrTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridViewAssr)).BeginInit();
            this._pageAssrThresholdChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._chartAssrThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabControlAssrDetails)).BeginInit();
            this._tabControlAssrDetails.SuspendLayout();
            this._tabPageAssrDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._layoutLablelAssrTestDetail)).BeginInit();
            this._layoutLablelAssrTestDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._verticalGridAssrDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chartAssrDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutGroupTestDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutAssrDetailTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutChartAssrDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutGridAssrDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutRootGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEarIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutRightEarIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlTestDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutTabControlAssrTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 501);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(587, 10);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(480, 303);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 303);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(480, 281);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // _layoutRootControl
            // 
            this._layoutRootControl.Controls.Add(this._tabControlAssrTest);
            this._layoutRootControl.Controls.Add(this._tabControlAssrDetails);
            this._layoutRootControl.Controls.Add(this._leftEarImage);
            this._layoutRootControl.Controls.Add(this.testResultHeader);
            this._layoutRootControl.Controls.Add(this._rightEarImage);
            resources.ApplyResources(this._layoutRootControl, "_layoutRootControl");
            this._layoutRootControl.Name = "_layoutRootControl";
            this._layoutRootControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1000, 153, 250, 350);
            this._layoutRootControl.Root = this._layoutRootGroup;
            // 
            // _tabControlAssrTest
            // 
            resources.ApplyResources(this._tabControlAssrTest, "_tabControlAssrTest");
            this._tabControlAssrTest.Name = "_tabControlAssrTest";
            this._tabControlAssrTest.SelectedTabPage = this._pageFixedMode;
            this._tabControlAssrTest.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this._pageAssrThresholdChart,
            this._pageFixedMode});
            // 
            // _pageFixedMode
            // 
            this._pageFixedMode.Controls.Add(this._gridControlAssrTest);
            resources.ApplyResources(this._pageFixedMode, "_pageFixedMode");
            this._pageFixedMode.Name = "_pageFixedMode";
            // 
            // _gridControlAssrTest
            // 
            resources.ApplyResources(this._gridControlAssrTest, "_gridControlAssrTest");
            gridLevelNode1.RelationName = "Level1";
            this._gridControlAssrTest.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this._gridControlAssrTest.MainView = this._gridViewAssr;
            this._gridControlAssrTest.Name = "_gridControlAssrTest";
            this._gridControlAssrTest.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridViewAssr});
            // 
            // _gridViewAssr
            // 
            this._gridViewAssr.DetailHeight = 325;
            this._gridViewAssr.GridControl = this._gridControlAssrTest;
            this._gridViewAssr.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this._gridViewAssr.Name = "_gridViewAssr";
            this._gridViewAssr.OptionsView.ShowGroupPanel = false;
            this._gridViewAssr.ScrollStyle = ScrollStyleFlags.None;
            // 
            // _pageAssrThresholdChart
            // 
            this._pageAssrThresholdChart.Controls.Add(this._chartAssrThreshold);
            resources.ApplyResources(this._pageAssrThresholdChart, "_pageAssrThresholdChart");
            this._pageAssrThresholdChart.Name = "_pageAssrThresholdChart";
            // 
            // _chartAssrThreshold
            // 
            chartArea1.Name = "_chartAreaAssrThreshold";
            this._chartAssrThreshold.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this._chartAssrThreshold, "_chartAssrThreshold");
            this._chartAssrThreshold.Name = "_chartAssrThreshold";
            // 
            // _tabControlAssrDetails
            // 
            resources.ApplyResources(this._tabControlAssrDetails, "_tabControlAssrDetails");
            this._tabControlAssrDetails.Name = "_tabControlAssrDetails";
            this._tabControlAssrDetails.SelectedTabPage = this._tabPageAssrDetails;
            this._tabControlAssrDetails.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this._tabPageAssrDetails,
            this._tabTestSettings,
            this._tabPageComments});
            // 
            // _tabPageAssrDetails
            // 
            this._tabPageAssrDetails.Controls.Add(this._layoutLablelAssrTestDetail);
            resources.ApplyResources(this._tabPageAssrDetails, "_tabPageAssrDetails");
            this._tabPageAssrDetails.Name = "_tabPageAssrDetails";
            // 
            // _layoutLablelAssrTestDetail
            // 
            this._layoutLablelAssrTestDetail.Controls.Add(this._verticalGridAssrDetail);
            this._layoutLablelAssrTestDetail.Controls.Add(this._chartAssrDetail);
            this._layoutLablelAssrTestDetail.Controls.Add(this._labelAssrDetailTitle);
            resources.ApplyResources(this._layoutLablelAssrTestDetail, "_layoutLablelAssrTestDetail");
            this._layoutLablelAssrTestDetail.Name = "_layoutLablelAssrTestDetail";
            this._layoutLablelAssrTestDetail.Root = this._layoutGroupTestDetail;
            // 
            // _verticalGridAssrDetail
            // 
            resources.ApplyResources(this._verticalGridAssrDetail, "_verticalGridAssrDetail");
            this._verticalGridAssrDetail.Name = "_verticalGridAssrDetail";
            this._verticalGridAssrDetail.UseDisabledStatePainter = false;
            // 
            // _chartAssrDetail
            // 
            chartArea2.Name = "_assrDetailChartArea";
            this._chartAssrDetail.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this._chartAssrDetail, "_chartAssrDetail");
            this._chartAssrDetail.Name = "_chartAssrDetail";
            // 
            // _labelAssrDetailTitle
            // 
            this._labelAssrDetailTitle.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_labelAssrDetailTitle.Appearance.Font")));
            this._labelAssrDetailTitle.Appearance.Options.UseFont = true;
            resources.ApplyResources(this._labelAssrDetailTitle, "_labelAssrDetailTitle");
            this._labelAssrDetailTitle.Name = "_labelAssrDetailTitle";
            this._labelAssrDetailTitle.StyleController = this._layoutLablelAssrTestDetail;
            // 
            // _layoutGroupTestDetail
            // 
            resources.ApplyResources(this._layoutGroupTestDetail, "_layoutGroupTestDetail");
            this._layoutGroupTestDetail.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this._layoutGroupTestDetail.GroupBordersVisible = false;
            this._layoutGroupTestDetail.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this._layoutAssrDetailTitle,
            this._layoutChartAssrDetail,
            this._layoutGridAssrDetails});
            this._layoutGroupTestDetail.Name = "_layoutGroupTestDetail";
            this._layoutGroupTestDetail.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this._layoutGroupTestDetail.Size = new System.Drawing.Size(459, 218);
            this._layoutGroupTestDetail.TextVisible = false;
            // 
            // _layoutAssrDetailTitle
            // 
            this._layoutAssrDetailTitle.Control = this._labelAssrDetailTitle;
            this._layoutAssrDetailTitle.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            resources.ApplyResources(this._layoutAssrDetailTitle, "_layoutAssrDetailTitle");
            this._layoutAssrDetailTitle.Location = new System.Drawing.Point(0, 0);
            this._layoutAssrDetailTitle.Name = "_layoutAssrDetailTitle";
            this._layoutAssrDetailTitle.Size = new System.Drawing.Size(459, 22);
            this._layoutAssrDetailTitle.TextSize = new System.Drawing.Size(0, 0);
            this._layoutAssrDetailTitle.TextVisible = false;
            // 
            // _layoutChartAssrDetail
            // 
            this._layoutChartAssrDetail.BestFitWeight = 50;
            this._layoutChartAssrDetail.Control = this._chartAssrDetail;
            resources.ApplyResources(this._layoutChartAssrDetail, "_layoutChartAssrDetail");
            this._layoutChartAssrDetail.Location = new System.Drawing.Point(188, 22);
            this._layoutChartAssrDetail.MinSize = new System.Drawing.Size(1, 1);
            this._layoutChartAssrDetail.Name = "_layoutChartAssrDetail";
            this._layoutChartAssrDetail.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this._layoutChartAssrDetail.Size = new System.Drawing.Size(271, 196);
            this._layoutChartAssrDetail.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this._layoutChartAssrDetail.TextSize = new System.Drawing.Size(0, 0);
            this._layoutChartAssrDetail.TextVisible = false;
            // 
            // _layoutGridAssrDetails
            // 
            this._layoutGridAssrDetails.Control = this._verticalGridAssrDetail;
            resources.ApplyResources(this._layoutGridAssrDetails, "_layoutGridAssrDetails");
            this._layoutGridAssrDetails.Location = new System.Drawing.Point(0, 22);
            this._layoutGridAssrDetails.Name = "_layoutGridAssrDetails";
            this._layoutGridAssrDetails.Size = new System.Drawing.Size(188, 196);
            this._layoutGridAssrDetails.TextSize = new System.Drawing.Size(0, 0);
            this._layoutGridAssrDetails.TextVisible = false;
            // 
            // _tabTestSettings
            // 
            resources.ApplyResources(this._tabTestSettings, "_tabTestSettings");
            this._tabTestSettings.Name = "_tabTestSettings";
            // 
            // _tabPageComments
            // 
            resources.ApplyResources(this._tabPageComments, "_tabPageComments");
            this._tabPageComments.Name = "_tabPageComments";
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this._layoutRootControl;
            // 
            // testResultHeader
            // 
            this.testResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("testResultHeader.Appearance.Font")));
            this.testResultHeader.Appearance.Options.UseFont = true;
            this.testResultHeader.Appearance.Options.UseTextOptions = true;
            this.testResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.testResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            this.testResultHeader.StyleController = this._layoutRootControl;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this._layoutRootControl;
            // 
            // _layoutRootGroup
            // 
            resources.ApplyResources(this._layoutRootGroup, "_layoutRootGroup");
            this._layoutRootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this._layoutRootGroup.GroupBordersVisible = false;
            this._layoutRootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutLeftEarIcon,
            this.layoutTestResultHeader,
            this._layoutRightEarIcon,
            this.layoutControlTestDetails,
            this._layoutTabControlAssrTest,
            this.splitterItem1});
            this._layoutRootGroup.Name = "Root";
            this._layoutRootGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this._layoutRootGroup.Size = new System.Drawing.Size(469, 531);
            this._layoutRootGroup.TextVisible = false;
            // 
            // layoutLeftEarIcon
            // 
            this.layoutLeftEarIcon.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutLeftEarIcon, "layoutLeftEarIcon");
            this.layoutLeftEarIcon.Location = new System.Drawing.Point(0, 0);
            this.layoutLeftEarIcon.Name = "layoutLeftEarIcon";
            this.layoutLeftEarIcon.Size = new System.Drawing.Size(41, 32);
            this.layoutLeftEarIcon.TextSize = new System.Drawing.Size(0, 0);
            this.layoutLeftEarIcon.TextVisible = false;
            // 
            // layoutTestResultHeader
            // 
            this.layoutTestResultHeader.Control = this.testResultHeader;
            resources.ApplyResources(this.layoutTestResultHeader, "layoutTestResultHeader");
            this.layoutTestResultHeader.Location = new System.Drawing.Point(41, 0);
            this.layoutTestResultHeader.MinSize = new System.Drawing.Size(360, 32);
            this.layoutTestResultHeader.Name = "layoutTestResultHeader";
            this.layoutTestResultHeader.Size = new System.Drawing.Size(387, 32);
            this.layoutTestResultHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTestResultHeader.TextVisible = false;
            // 
            // _layoutRightEarIcon
            // 
            this._layoutRightEarIcon.Control = this._leftEarImage;
            this._layoutRightEarIcon.ControlAlignment = System.Drawing.ContentAlignment.TopRight;
            resources.ApplyResources(this._layoutRightEarIcon, "_layoutRightEarIcon");
            this._layoutRightEarIcon.Location = new System.Drawing.Point(428, 0);
            this._layoutRightEarIcon.Name = "_layoutRightEarIcon";
            this._layoutRightEarIcon.Size = new System.Drawing.Size(41, 32);
            this._layoutRightEarIcon.TextSize = new System.Drawing.Size(0, 0);
            this._layoutRightEarIcon.TextVisible = false;
            // 
            // layoutControlTestDetails
            // 
            this.layoutControlTestDetails.Control = this._tabControlAssrDetails;
            resources.ApplyResources(this.layoutControlTestDetails, "layoutControlTestDetails");
            this.layoutControlTestDetails.Location = new System.Drawing.Point(0, 281);
            this.layoutControlTestDetails.Name = "layoutControlTestDetails";
            this.layoutControlTestDetails.Size = new System.Drawing.Size(469, 250);
            this.layoutControlTestDetails.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlTestDetails.TextVisible = false;
            // 
            // _layoutTabControlAssrTest
            // 
            this._layoutTabControlAssrTest.Control = this._tabControlAssrTest;
            resources.ApplyResources(this._layoutTabControlAssrTest, "_layoutTabControlAssrTest");
            this._layoutTabControlAssrTest.Location = new System.Drawing.Point(0, 32);
            this._layoutTabControlAssrTest.Name = "_layoutTabControlAssrTest";
            this._layoutTabControlAssrTest.Size = new System.Drawing.Size(469, 244);
            this._layoutTabControlAssrTest.TextSize = new System.Drawing.Size(0, 0);
            this._layoutTabControlAssrTest.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem1, "splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(0, 276);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(469, 5);
            // 
            // AssrTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._layoutRootControl);
            this.Name = "AssrTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutRootControl)).EndInit();
            this._layoutRootControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._tabControlAssrTest)).EndInit();
            this._tabControlAssrTest.ResumeLayout(false);
            this._pageFixedMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gridControlAssrTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridViewAssr)).EndInit();
            this._pageAssrThresholdChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._chartAssrThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabControlAssrDetails)).EndInit();
            this._tabControlAssrDetails.ResumeLayout(false);
            this._tabPageAssrDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._layoutLablelAssrTestDetail)).EndInit();
            this._layoutLablelAssrTestDetail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._verticalGridAssrDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chartAssrDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutGroupTestDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutAssrDetailTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutChartAssrDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutGridAssrDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutRootGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEarIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutRightEarIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlTestDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutTabControlAssrTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Fields

        private System.ComponentModel.IContainer components;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;
        private DataLayoutControl _layoutRootControl;
        private LayoutControlGroup _layoutRootGroup;
        private PictureEdit _rightEarImage;
        private LayoutControlItem layoutLeftEarIcon;
        private DevExpress.XtraEditors.LabelControl testResultHeader;
        private LayoutControlItem layoutTestResultHeader;
        private PictureEdit _leftEarImage;
        private LayoutControlItem _layoutRightEarIcon;
        private XtraTabControl _tabControlAssrDetails;
        private XtraTabPage _tabPageAssrDetails;
        private LayoutControlItem layoutControlTestDetails;
        private XtraTabPage _tabTestSettings;
        private XtraTabPage _tabPageComments;
        private LayoutControl _layoutLablelAssrTestDetail;
        private Chart _chartAssrDetail;
        private LabelControl _labelAssrDetailTitle;
        private LayoutControlGroup _layoutGroupTestDetail;
        private LayoutControlItem _layoutAssrDetailTitle;
        private LayoutControlItem _layoutChartAssrDetail;
        private VGridControl _verticalGridAssrDetail;
        private LayoutControlItem _layoutGridAssrDetails;
        private XtraTabControl _tabControlAssrTest;
        private XtraTabPage _pageFixedMode;
        private DevExpress.XtraGrid.GridControl _gridControlAssrTest;
        private DevExpress.XtraGrid.Views.Grid.GridView _gridViewAssr;
        private XtraTabPage _pageAssrThresholdChart;
        private Chart _chartAssrThreshold;
        private LayoutControlItem _layoutTabControlAssrTest;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;

        #endregion
    }
}
