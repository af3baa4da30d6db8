namespace QuareVel.TestViewer.MagicScreen.WindowsForms
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraLayout;
    using DevExpress.XtraTab;

    public partial class MagicScreenTestViewer
    {
        private IContainer components;
        private LayoutControl testLayout;
        private LayoutControlGroup layoutGroupTestResultViewer;
        private XtraTabPage tabTestResult;
        private PictureEdit _rightEarImage;
        private LayoutControlItem layoutItemLeftEar;
        private LabelControl testResultHeader;
        private LayoutControlItem layoutItemTestResultHeader;
        private PictureEdit _leftEarImage;
        private LayoutControlItem layoutItemRightEar;
        private XtraTabControl testInformation;
        private GridControl gridTestResults;
        private GridView testResultGridView;
        private RepositoryItemImageComboBox testResultImage;
        private GridColumn level;
        private LayoutControlItem layoutItemTestGridControl;
        private XtraTabPage tabTestSettings;
        private GridColumn columnFrequency1;
        private GridColumn columnFrequency2;
        private GridColumn columnFrequency3;
        private GridColumn columnFrequency4;
        private GridColumn columnFrequency5;
        private GridColumn columnFrequency6;
        private GridColumn columnFrequency7;
        private GridColumn columnFrequency8;
        private LayoutControlItem layoutDeviceSerial;
        private LayoutControlItem layoutFirmwareBuild;
        private LayoutControlItem layoutTestFacility;
        private LayoutControlItem layoutLocation;
        private LayoutControlItem layoutProbeSerial;
        private LayoutControlItem layoutProbeCalibrationDate;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private XtraTabPage tabComments;

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MagicScreenTestViewer));
            testLayout = new LayoutControl();
            _leftEarImage = new PictureEdit();
            testResultHeader = new LabelControl();
            _rightEarImage = new PictureEdit();
            gridTestResults = new GridControl();
            testResultGridView = new GridView();
            level = new GridColumn();
            columnFrequency1 = new GridColumn();
            testResultImage = new RepositoryItemImageComboBox();
            columnFrequency2 = new GridColumn();
            columnFrequency3 = new GridColumn();
            columnFrequency4 = new GridColumn();
            columnFrequency5 = new GridColumn();
            columnFrequency6 = new GridColumn();
            columnFrequency7 = new GridColumn();
            columnFrequency8 = new GridColumn();
            layoutGroupTestResultViewer = new LayoutControlGroup();
            layoutItemLeftEar = new LayoutControlItem();
            layoutItemTestResultHeader = new LayoutControlItem();
            layoutItemRightEar = new LayoutControlItem();
            layoutItemTestGridControl = new LayoutControlItem();
            testInformation = new XtraTabControl();
            tabTestResult = new XtraTabPage();
            tabTestSettings = new XtraTabPage();
            tabComments = new XtraTabPage();
            layoutDeviceSerial = new LayoutControlItem();
            layoutFirmwareBuild = new LayoutControlItem();
            layoutTestFacility = new LayoutControlItem();
            layoutLocation = new LayoutControlItem();
            layoutProbeSerial = new LayoutControlItem();
            layoutProbeCalibrationDate = new LayoutControlItem();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            ((ISupportInitialize)testLayout).BeginInit();
            testLayout.SuspendLayout();
            ((ISupportInitialize)_leftEarImage.Properties).BeginInit();
            ((ISupportInitialize)_rightEarImage.Properties).BeginInit();
            ((ISupportInitialize)gridTestResults).BeginInit();
            ((ISupportInitialize)testResultGridView).BeginInit();
            ((ISupportInitialize)testResultImage).BeginInit();
            ((ISupportInitialize)layoutGroupTestResultViewer).BeginInit();
            ((ISupportInitialize)layoutItemLeftEar).BeginInit();
            ((ISupportInitialize)layoutItemTestResultHeader).BeginInit();
            ((ISupportInitialize)layoutItemRightEar).BeginInit();
            ((ISupportInitialize)layoutItemTestGridControl).BeginInit();
            ((ISupportInitialize)testInformation).BeginInit();
            testInformation.SuspendLayout();
            tabTestResult.SuspendLayout();
            ((ISupportInitialize)layoutDeviceSerial).BeginInit();
            ((ISupportInitialize)layoutFirmwareBuild).BeginInit();
            ((ISupportInitialize)layoutTestFacility).BeginInit();
            ((ISupportInitialize)layoutLocation).BeginInit();
            ((ISupportInitialize)layoutProbeSerial).BeginInit();
            ((ISupportInitialize)layoutProbeCalibrationDate).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            SuspendLayout();
            // 
            // testLayout
            // 
            testLayout.AllowCustomizationMenu = false;
            testLayout.Controls.Add(_leftEarImage);
            testLayout.Controls.Add(testResultHeader);
            testLayout.Controls.Add(_rightEarImage);
            testLayout.Controls.Add(gridTestResults);
            resources.ApplyResources(testLayout, "testLayout");
            testLayout.Name = "testLayout";
            testLayout.OptionsView.UseDefaultDragAndDropRendering = false;
            testLayout.Root = layoutGroupTestResultViewer;
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(_leftEarImage, "_leftEarImage");
            _leftEarImage.Name = "_leftEarImage";
            _leftEarImage.Properties.Appearance.BackColor = (Color)resources.GetObject("_leftEarImage.Properties.Appearance.BackColor");
            _leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            _leftEarImage.Properties.BorderStyle = BorderStyles.NoBorder;
            _leftEarImage.StyleController = testLayout;
            // 
            // testResultHeader
            // 
            testResultHeader.Appearance.Font = (Font)resources.GetObject("testResultHeader.Appearance.Font");
            testResultHeader.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            testResultHeader.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            resources.ApplyResources(testResultHeader, "testResultHeader");
            testResultHeader.Name = "testResultHeader";
            testResultHeader.StyleController = testLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(_rightEarImage, "_rightEarImage");
            _rightEarImage.Name = "_rightEarImage";
            _rightEarImage.Properties.Appearance.BackColor = (Color)resources.GetObject("_rightEarImage.Properties.Appearance.BackColor");
            _rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            _rightEarImage.Properties.BorderStyle = BorderStyles.NoBorder;
            _rightEarImage.StyleController = testLayout;
            // 
            // gridTestResults
            // 
            resources.ApplyResources(gridTestResults, "gridTestResults");
            gridTestResults.MainView = testResultGridView;
            gridTestResults.Name = "gridTestResults";
            gridTestResults.RepositoryItems.AddRange(new RepositoryItem[] { testResultImage });
            gridTestResults.ViewCollection.AddRange(new BaseView[] { testResultGridView });
            // 
            // testResultGridView
            // 
            testResultGridView.Columns.AddRange(new GridColumn[]
            {
                level,
                columnFrequency1,
                columnFrequency2,
                columnFrequency3,
                columnFrequency4,
                columnFrequency5,
                columnFrequency6,
                columnFrequency7,
                columnFrequency8
            });
            testResultGridView.FixedLineWidth = 1;
            testResultGridView.GridControl = gridTestResults;
            testResultGridView.Name = "testResultGridView";
            testResultGridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            testResultGridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            testResultGridView.OptionsBehavior.Editable = false;
            testResultGridView.OptionsBehavior.ReadOnly = true;
            testResultGridView.OptionsCustomization.AllowColumnMoving = false;
            testResultGridView.OptionsCustomization.AllowFilter = false;
            testResultGridView.OptionsCustomization.AllowGroup = false;
            testResultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            testResultGridView.OptionsView.ColumnAutoWidth = false;
            testResultGridView.OptionsView.ShowGroupPanel = false;
            // 
            // level
            // 
            level.AppearanceCell.Options.UseTextOptions = true;
            level.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            resources.ApplyResources(level, "level");
            level.Name = "level";
            level.OptionsColumn.ReadOnly = true;
            // 
            // columnFrequency1
            // 
            columnFrequency1.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency1.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency1.ColumnEdit = testResultImage;
            columnFrequency1.Name = "columnFrequency1";
            columnFrequency1.OptionsColumn.FixedWidth = true;
            columnFrequency1.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency1, "columnFrequency1");
            // 
            // testResultImage
            // 
            resources.ApplyResources(testResultImage, "testResultImage");
            testResultImage.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject("testResultImage.Buttons"))
            });
            testResultImage.Name = "testResultImage";
            testResultImage.ReadOnly = true;
            // 
            // columnFrequency2
            // 
            columnFrequency2.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency2.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency2.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency2.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency2.ColumnEdit = testResultImage;
            columnFrequency2.Name = "columnFrequency2";
            columnFrequency2.OptionsColumn.FixedWidth = true;
            columnFrequency2.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency2, "columnFrequency2");
            // 
            // columnFrequency3
            // 
            columnFrequency3.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency3.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency3.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency3.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency3.ColumnEdit = testResultImage;
            columnFrequency3.Name = "columnFrequency3";
            columnFrequency3.OptionsColumn.FixedWidth = true;
            columnFrequency3.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency3, "columnFrequency3");
            // 
            // columnFrequency4
            // 
            columnFrequency4.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency4.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency4.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency4.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency4.ColumnEdit = testResultImage;
            columnFrequency4.Name = "columnFrequency4";
            columnFrequency4.OptionsColumn.FixedWidth = true;
            columnFrequency4.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency4, "columnFrequency4");
            // 
            // columnFrequency5
            // 
            columnFrequency5.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency5.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency5.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency5.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency5.ColumnEdit = testResultImage;
            columnFrequency5.Name = "columnFrequency5";
            columnFrequency5.OptionsColumn.FixedWidth = true;
            columnFrequency5.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency5, "columnFrequency5");
            // 
            // columnFrequency6
            // 
            columnFrequency6.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency6.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency6.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency6.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency6.ColumnEdit = testResultImage;
            columnFrequency6.Name = "columnFrequency6";
            columnFrequency6.OptionsColumn.FixedWidth = true;
            columnFrequency6.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency6, "columnFrequency6");
            // 
            // columnFrequency7
            // 
            columnFrequency7.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency7.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency7.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency7.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency7.ColumnEdit = testResultImage;
            columnFrequency7.Name = "columnFrequency7";
            columnFrequency7.OptionsColumn.FixedWidth = true;
            columnFrequency7.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency7, "columnFrequency7");
            // 
            // columnFrequency8
            // 
            columnFrequency8.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency8.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency8.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency8.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency8.ColumnEdit = testResultImage;
            columnFrequency8.Name = "columnFrequency8";
            columnFrequency8.OptionsColumn.FixedWidth = true;
            columnFrequency8.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency8, "columnFrequency8");
            // 
            // layoutGroupTestResultViewer
            // 
            layoutGroupTestResultViewer.AppearanceGroup.BackColor = (Color)resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor");
            layoutGroupTestResultViewer.AppearanceGroup.BackColor2 = (Color)resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor2");
            layoutGroupTestResultViewer.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(layoutGroupTestResultViewer, "layoutGroupTestResultViewer");
            layoutGroupTestResultViewer.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutGroupTestResultViewer.GroupBordersVisible = false;
            layoutGroupTestResultViewer.Items.AddRange(new BaseLayoutItem[]
            {
                layoutItemLeftEar,
                layoutItemTestResultHeader,
                layoutItemRightEar,
                layoutItemTestGridControl
            });
            layoutGroupTestResultViewer.Location = new Point(0, 0);
            layoutGroupTestResultViewer.Name = "Root";
            layoutGroupTestResultViewer.Size = new Size(349, 313);
            layoutGroupTestResultViewer.TextVisible = false;
            // 
            // layoutItemLeftEar
            // 
            layoutItemLeftEar.Control = _rightEarImage;
            resources.ApplyResources(layoutItemLeftEar, "layoutItemLeftEar");
            layoutItemLeftEar.Location = new Point(0, 0);
            layoutItemLeftEar.Name = "layoutControlItem1";
            layoutItemLeftEar.Size = new Size(32, 32);
            layoutItemLeftEar.TextSize = new Size(0, 0);
            layoutItemLeftEar.TextToControlDistance = 0;
            layoutItemLeftEar.TextVisible = false;
            // 
            // layoutItemTestResultHeader
            // 
            layoutItemTestResultHeader.Control = testResultHeader;
            resources.ApplyResources(layoutItemTestResultHeader, "layoutItemTestResultHeader");
            layoutItemTestResultHeader.Location = new Point(32, 0);
            layoutItemTestResultHeader.MaxSize = new Size(0, 30);
            layoutItemTestResultHeader.MinSize = new Size(14, 30);
            layoutItemTestResultHeader.Name = "layoutControlItem2";
            layoutItemTestResultHeader.Size = new Size(265, 32);
            layoutItemTestResultHeader.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutItemTestResultHeader.TextSize = new Size(0, 0);
            layoutItemTestResultHeader.TextToControlDistance = 0;
            layoutItemTestResultHeader.TextVisible = false;
            // 
            // layoutItemRightEar
            // 
            layoutItemRightEar.Control = _leftEarImage;
            resources.ApplyResources(layoutItemRightEar, "layoutItemRightEar");
            layoutItemRightEar.Location = new Point(297, 0);
            layoutItemRightEar.Name = "layoutControlItem3";
            layoutItemRightEar.Size = new Size(32, 32);
            layoutItemRightEar.TextSize = new Size(0, 0);
            layoutItemRightEar.TextToControlDistance = 0;
            layoutItemRightEar.TextVisible = false;
            // 
            // layoutItemTestGridControl
            // 
            layoutItemTestGridControl.Control = gridTestResults;
            resources.ApplyResources(layoutItemTestGridControl, "layoutItemTestGridControl");
            layoutItemTestGridControl.Location = new Point(0, 32);
            layoutItemTestGridControl.Name = "layoutControlItem4";
            layoutItemTestGridControl.Size = new Size(329, 261);
            layoutItemTestGridControl.TextSize = new Size(0, 0);
            layoutItemTestGridControl.TextToControlDistance = 0;
            layoutItemTestGridControl.TextVisible = false;
            // 
            // testInformation
            // 
            resources.ApplyResources(testInformation, "testInformation");
            testInformation.Name = "testInformation";
            testInformation.SelectedTabPage = tabTestResult;
            testInformation.TabPages.AddRange(new XtraTabPage[]
            {
                tabTestResult,
                tabTestSettings,
                tabComments
            });
            // 
            // tabTestResult
            // 
            tabTestResult.Controls.Add(testLayout);
            tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(tabTestResult, "tabTestResult");
            // 
            // tabTestSettings
            // 
            tabTestSettings.Name = "tabTestSettings";
            resources.ApplyResources(tabTestSettings, "tabTestSettings");
            // 
            // tabComments
            // 
            tabComments.Name = "tabComments";
            resources.ApplyResources(tabComments, "tabComments");
            // 
            // layoutDeviceSerial
            // 
            resources.ApplyResources(layoutDeviceSerial, "layoutDeviceSerial");
            layoutDeviceSerial.Location = new Point(0, 30);
            layoutDeviceSerial.Name = "layoutDeviceSerial";
            layoutDeviceSerial.Size = new Size(328, 17);
            layoutDeviceSerial.TextSize = new Size(112, 13);
            layoutDeviceSerial.TextToControlDistance = 5;
            // 
            // layoutFirmwareBuild
            // 
            resources.ApplyResources(layoutFirmwareBuild, "layoutFirmwareBuild");
            layoutFirmwareBuild.Location = new Point(0, 47);
            layoutFirmwareBuild.Name = "layoutFirmwareBuild";
            layoutFirmwareBuild.Size = new Size(328, 17);
            layoutFirmwareBuild.TextSize = new Size(112, 13);
            layoutFirmwareBuild.TextToControlDistance = 5;
            // 
            // layoutTestFacility
            // 
            resources.ApplyResources(layoutTestFacility, "layoutTestFacility");
            layoutTestFacility.Location = new Point(0, 64);
            layoutTestFacility.Name = "layoutTestFacility";
            layoutTestFacility.Size = new Size(328, 17);
            layoutTestFacility.TextSize = new Size(112, 13);
            layoutTestFacility.TextToControlDistance = 5;
            // 
            // layoutLocation
            // 
            resources.ApplyResources(layoutLocation, "layoutLocation");
            layoutLocation.Location = new Point(0, 81);
            layoutLocation.Name = "layoutLocation";
            layoutLocation.Size = new Size(328, 17);
            layoutLocation.TextSize = new Size(112, 13);
            layoutLocation.TextToControlDistance = 5;
            // 
            // layoutProbeSerial
            // 
            resources.ApplyResources(layoutProbeSerial, "layoutProbeSerial");
            layoutProbeSerial.Location = new Point(0, 98);
            layoutProbeSerial.Name = "layoutProbeSerial";
            layoutProbeSerial.Size = new Size(328, 17);
            layoutProbeSerial.TextSize = new Size(112, 13);
            layoutProbeSerial.TextToControlDistance = 5;
            // 
            // layoutProbeCalibrationDate
            // 
            resources.ApplyResources(layoutProbeCalibrationDate, "layoutProbeCalibrationDate");
            layoutProbeCalibrationDate.Location = new Point(0, 115);
            layoutProbeCalibrationDate.Name = "layoutProbeCalibrationDate";
            layoutProbeCalibrationDate.Size = new Size(328, 17);
            layoutProbeCalibrationDate.TextSize = new Size(112, 13);
            layoutProbeCalibrationDate.TextToControlDistance = 5;
            // 
            // layoutControlItem1
            // 
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.Location = new Point(0, 30);
            layoutControlItem1.Name = "layoutDeviceSerial";
            layoutControlItem1.Size = new Size(328, 17);
            layoutControlItem1.TextSize = new Size(112, 13);
            layoutControlItem1.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.Location = new Point(0, 30);
            layoutControlItem2.Name = "layoutDeviceSerial";
            layoutControlItem2.Size = new Size(328, 17);
            layoutControlItem2.TextSize = new Size(112, 13);
            layoutControlItem2.TextToControlDistance = 5;
            // 
            // MagicScreenTestViewer
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(testInformation);
            DoubleBuffered = true;
            Name = "MagicScreenTestViewer";
            ((ISupportInitialize)testLayout).EndInit();
            testLayout.ResumeLayout(false);
            ((ISupportInitialize)_leftEarImage.Properties).EndInit();
            ((ISupportInitialize)_rightEarImage.Properties).EndInit();
            ((ISupportInitialize)gridTestResults).EndInit();
            ((ISupportInitialize)testResultGridView).EndInit();
            ((ISupportInitialize)testResultImage).EndInit();
            ((ISupportInitialize)layoutGroupTestResultViewer).EndInit();
            ((ISupportInitialize)layoutItemLeftEar).EndInit();
            ((ISupportInitialize)layoutItemTestResultHeader).EndInit();
            ((ISupportInitialize)layoutItemRightEar).EndInit();
            ((ISupportInitialize)layoutItemTestGridControl).EndInit();
            ((ISupportInitialize)testInformation).EndInit();
            testInformation.ResumeLayout(false);
            tabTestResult.ResumeLayout(false);
            ((ISupportInitialize)layoutDeviceSerial).EndInit();
            ((ISupportInitialize)layoutFirmwareBuild).EndInit();
            ((ISupportInitialize)layoutTestFacility).EndInit();
            ((ISupportInitialize)layoutLocation).EndInit();
            ((ISupportInitialize)layoutProbeSerial).EndInit();
            ((ISupportInitialize)layoutProbeCalibrationDate).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ResumeLayout(false);
        }
    }
}
