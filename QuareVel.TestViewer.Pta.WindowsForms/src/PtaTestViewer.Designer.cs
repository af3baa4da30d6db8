using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;

namespace QuareVel.TestViewer.Pta.WindowsForms
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed partial class PtaTestViewer
    {
        private IContainer components;
        private PictureEdit _rightEarImage;
        private Chart ptaChart;
        private PictureEdit _leftEarImage;
        private LayoutControl layoutControl2;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControl layoutControl1;
        private XtraTabControl xtraTabControl2;
        private XtraTabPage _pageTestSettings;
        private XtraTabPage _pageComments;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage _pageAudioTable;
        private XtraTabPage _pageAudiogram;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem1;
        private GridControl _gridControlAudioResult;
        private BandedGridView _bandedGridViewAudioResults;
        private GridBand gridBand1;
        private LabelControl TestResultHeader;
        private LayoutControlItem layoutControlItem2;

        /// <summary>
        /// Required method for designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            CustomLabel customLabel1 = new CustomLabel();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PtaTestViewer));
            this.ptaChart = new Chart();
            this.layoutControl2 = new LayoutControl();
            this.layoutControlGroup3 = new LayoutControlGroup();
            this.layoutControlItem4 = new LayoutControlItem();
            this._leftEarImage = new PictureEdit();
            this.layoutControl1 = new LayoutControl();
            this.xtraTabControl2 = new XtraTabControl();
            this._pageTestSettings = new XtraTabPage();
            this._pageComments = new XtraTabPage();
            this.xtraTabControl1 = new XtraTabControl();
            this._pageAudiogram = new XtraTabPage();
            this._pageAudioTable = new XtraTabPage();
            this._gridControlAudioResult = new GridControl();
            this._bandedGridViewAudioResults = new BandedGridView();
            this.gridBand1 = new GridBand();
            this._rightEarImage = new PictureEdit();
            this.TestResultHeader = new LabelControl();
            this.layoutControlGroup2 = new LayoutControlGroup();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem1 = new LayoutControlItem();
            ((ISupportInitialize)this.ptaChart).BeginInit();
            ((ISupportInitialize)this.layoutControl2).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((ISupportInitialize)this.layoutControlGroup3).BeginInit();
            ((ISupportInitialize)this.layoutControlItem4).BeginInit();
            ((ISupportInitialize)this._leftEarImage.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)this.xtraTabControl2).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            ((ISupportInitialize)this.xtraTabControl1).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this._pageAudiogram.SuspendLayout();
            this._pageAudioTable.SuspendLayout();
            ((ISupportInitialize)this._gridControlAudioResult).BeginInit();
            ((ISupportInitialize)this._bandedGridViewAudioResults).BeginInit();
            ((ISupportInitialize)this._rightEarImage.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControlGroup2).BeginInit();
            ((ISupportInitialize)this.layoutControlItem5).BeginInit();
            ((ISupportInitialize)this.layoutControlItem6).BeginInit();
            ((ISupportInitialize)this.layoutControlItem2).BeginInit();
            ((ISupportInitialize)this.layoutControlItem3).BeginInit();
            ((ISupportInitialize)this.layoutControlItem1).BeginInit();
            this.SuspendLayout();
            // 
            // ptaChart
            // 
            chartArea1.AxisX.Crossing = double.MinValue;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.IsLogarithmic = true;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.Maximum = 10000D;
            chartArea1.AxisX.Minimum = 125D;
            customLabel1.FromPosition = 1000D;
            customLabel1.Text = "2000";
            customLabel1.ToPosition = 2000D;
            chartArea1.AxisX2.CustomLabels.Add(customLabel1);
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisY.IsMarginVisible = false;
            chartArea1.AxisY.IsReversed = true;
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.Maximum = 110D;
            chartArea1.AxisY.Minimum = 0D;
            chartArea1.Name = "ptaChartArea";
            this.ptaChart.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.ptaChart, "ptaChart");
            this.ptaChart.Name = "ptaChart";
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.ptaChart);
            resources.ApplyResources(this.layoutControl2, "layoutControl2");
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.layoutControlGroup3;
            // 
            // layoutControlGroup3
            // 
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            this.layoutControlGroup3.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem4 });
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new Size(465, 332);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.ptaChart;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(445, 312);
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = Color.Transparent;
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.layoutControl1;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.xtraTabControl2);
            this.layoutControl1.Controls.Add(this.xtraTabControl1);
            this.layoutControl1.Controls.Add(this._rightEarImage);
            this.layoutControl1.Controls.Add(this._leftEarImage);
            this.layoutControl1.Controls.Add(this.TestResultHeader);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(914, 452, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup2;
            // 
            // xtraTabControl2
            // 
            resources.ApplyResources(this.xtraTabControl2, "xtraTabControl2");
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.SelectedTabPage = this._pageTestSettings;
            this.xtraTabControl2.TabPages.AddRange(new XtraTabPage[] { this._pageTestSettings, this._pageComments });
            // 
            // _pageTestSettings
            // 
            this._pageTestSettings.Name = "_pageTestSettings";
            resources.ApplyResources(this._pageTestSettings, "_pageTestSettings");
            // 
            // _pageComments
            // 
            this._pageComments.Name = "_pageComments";
            resources.ApplyResources(this._pageComments, "_pageComments");
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this._pageAudiogram;
            this.xtraTabControl1.TabPages.AddRange(new XtraTabPage[] { this._pageAudiogram, this._pageAudioTable });
            // 
            // _pageAudiogram
            // 
            this._pageAudiogram.Controls.Add(this.layoutControl2);
            this._pageAudiogram.Name = "_pageAudiogram";
            resources.ApplyResources(this._pageAudiogram, "_pageAudiogram");
            // 
            // _pageAudioTable
            // 
            this._pageAudioTable.Controls.Add(this._gridControlAudioResult);
            this._pageAudioTable.Name = "_pageAudioTable";
            resources.ApplyResources(this._pageAudioTable, "_pageAudioTable");
            // 
            // _gridControlAudioResult
            // 
            resources.ApplyResources(this._gridControlAudioResult, "_gridControlAudioResult");
            this._gridControlAudioResult.MainView = this._bandedGridViewAudioResults;
            this._gridControlAudioResult.Name = "_gridControlAudioResult";
            this._gridControlAudioResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this._bandedGridViewAudioResults });
            // 
            // _bandedGridViewAudioResults
            // 
            this._bandedGridViewAudioResults.Bands.AddRange(new GridBand[] { this.gridBand1 });
            this._bandedGridViewAudioResults.DetailHeight = 325;
            this._bandedGridViewAudioResults.GridControl = this._gridControlAudioResult;
            this._bandedGridViewAudioResults.Name = "_bandedGridViewAudioResults";
            this._bandedGridViewAudioResults.OptionsView.ShowGroupPanel = false;
            // 
            // gridBand1
            // 
            resources.ApplyResources(this.gridBand1, "gridBand1");
            this.gridBand1.VisibleIndex = 0;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = Color.Transparent;
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.layoutControl1;
            // 
            // TestResultHeader
            // 
            this.TestResultHeader.Appearance.Font = (Font)resources.GetObject("TestResultHeader.Appearance.Font");
            this.TestResultHeader.Appearance.Options.UseFont = true;
            this.TestResultHeader.Appearance.Options.UseTextOptions = true;
            this.TestResultHeader.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.TestResultHeader.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            resources.ApplyResources(this.TestResultHeader, "TestResultHeader");
            this.TestResultHeader.Name = "TestResultHeader";
            this.TestResultHeader.StyleController = this.layoutControl1;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new BaseLayoutItem[]
            {
                this.layoutControlItem5,
                this.layoutControlItem6,
                this.layoutControlItem2,
                this.layoutControlItem3,
                this.layoutControlItem1
            });
            this.layoutControlGroup2.Name = "Root";
            this.layoutControlGroup2.Size = new Size(495, 610);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.xtraTabControl1;
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new Point(0, 28);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new Size(475, 364);
            this.layoutControlItem5.TextSize = new Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.xtraTabControl2;
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.Location = new Point(0, 392);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new Size(475, 198);
            this.layoutControlItem6.TextSize = new Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.TestResultHeader;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new Point(32, 0);
            this.layoutControlItem2.MinSize = new Size(271, 28);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(411, 28);
            this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new Point(443, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(32, 28);
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(32, 28);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // PtaTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.DoubleBuffered = true;
            this.Name = "PtaTestViewer";
            ((ISupportInitialize)this.ptaChart).EndInit();
            ((ISupportInitialize)this.layoutControl2).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((ISupportInitialize)this.layoutControlGroup3).EndInit();
            ((ISupportInitialize)this.layoutControlItem4).EndInit();
            ((ISupportInitialize)this._leftEarImage.Properties).EndInit();
            ((ISupportInitialize)this.layoutControl1).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)this.xtraTabControl2).EndInit();
            this.xtraTabControl2.ResumeLayout(false);
            ((ISupportInitialize)this.xtraTabControl1).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this._pageAudiogram.ResumeLayout(false);
            this._pageAudioTable.ResumeLayout(false);
            ((ISupportInitialize)this._gridControlAudioResult).EndInit();
            ((ISupportInitialize)this._bandedGridViewAudioResults).EndInit();
            ((ISupportInitialize)this._rightEarImage.Properties).EndInit();
            ((ISupportInitialize)this.layoutControlGroup2).EndInit();
            ((ISupportInitialize)this.layoutControlItem5).EndInit();
            ((ISupportInitialize)this.layoutControlItem6).EndInit();
            ((ISupportInitialize)this.layoutControlItem2).EndInit();
            ((ISupportInitialize)this.layoutControlItem3).EndInit();
            ((ISupportInitialize)this.layoutControlItem1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
