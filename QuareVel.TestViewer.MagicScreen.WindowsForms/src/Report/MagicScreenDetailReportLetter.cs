using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.AudiologyTestManagement.Model.Magic.Screen;
using QuareVel;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
namespace QuareVel.TestViewer.MagicScreen.WindowsForms.Report
{
	/// <summary>
	/// Half-page Letter sub-report that shows the result grid of one Magic screen test detail. The
	/// grid is filled from ReportParameterSet when printing starts.
	/// </summary>
	public class MagicScreenDetailReportLetter : XtraReport, IAcceptReportParameterSet
	{
		private bool _isDisposed;
		private IContainer components;
		private DetailBand testDetailOverviewDetails;
		private TopMarginBand TopMargin;
		private BottomMarginBand BottomMargin;
		private WinControlContainer winControlContainer1;
		private DevExpress.XtraGrid.GridControl gridTestResults;
		private DevExpress.XtraGrid.Views.Grid.GridView testResultGridView;
		private DevExpress.XtraGrid.Columns.GridColumn level;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency1;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency2;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency3;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency4;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency5;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency6;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency7;
		private DevExpress.XtraGrid.Columns.GridColumn columnFrequency8;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox testResultImage;
		private DetailBand Detail;
		public MagicScreenDetailReportLetter() {
			InitializeComponent();
			BeforePrint += OnBeforePrint;
			// This has to run after InitializeComponent, because testResultImage is created there.
			var images = new DevExpress.Utils.ImageCollection();
			images.AddImage(AppResources.TestResultPass);
			images.AddImage(AppResources.TestResultRefer);
			images.AddImage(AppResources.TestResultSkipped);
			// Removes the designer items so only the three mappings below apply.
			testResultImage.Items.Clear();
			// Image indices follow the AddImage order above: 0 pass, 1 refer, 2 skipped.
			// Reordering either list swaps the icons shown for each result.
			testResultImage.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem() { Value = MagicSingleTestResult.ValidResponse, ImageIndex = 0 });
			testResultImage.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem() { Value = MagicSingleTestResult.InvalidResponse, ImageIndex = 1 });
			testResultImage.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem() { Value = MagicSingleTestResult.None, ImageIndex = 2 });
			testResultImage.SmallImages = images;
		}
		protected override void Dispose(bool disposing) {
			// Repeated Dispose calls return here. The flag is set only on the disposing path.
			if (_isDisposed) {
				return;
			}
			if (disposing) {
				BeforePrint -= OnBeforePrint;
				components?.Dispose();
				_isDisposed = true;
			}
			base.Dispose(disposing);
		}
		private void OnBeforePrint(object sender, PrintEventArgs e) {
			// If the test detail id is missing or not a Guid, or the test information is missing,
			// printing goes on with an empty grid.
			if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out object testDetailIdParam) || !(testDetailIdParam is Guid)) {
				return;
			}
			if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out object testInformationParam) || !(testInformationParam is AudiologyTestInformation)) {
				return;
			}
			// Unlike the checks above, a missing detail entry, or one that is not
			// ITestInformation, throws.
			if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out object testDetailInformationParam) || !(testDetailInformationParam is ITestInformation)) {
				throw new ArgumentNullException("TestDetailInformation");
			}
			// Detail information for another test type is skipped, and the grid stays empty.
			if (!(testDetailInformationParam is MagicScreenTestInformation reportInformation)) {
				return;
			}
			MagicScreenResultRowHelper.PopulateResultGrid(testResultGridView, gridTestResults, reportInformation, false);
		}
		/// <summary>
		/// Set this before printing. While it is null, OnBeforePrint adds no rows.
		/// </summary>
		public ReportParameterSet ReportParameterSet { get; set; }
		private void InitializeComponent() {
			var resources = new ComponentResourceManager(typeof(MagicScreenDetailReportLetter));
			this.testDetailOverviewDetails = new DetailBand();
			this.winControlContainer1 = new WinControlContainer();
			this.gridTestResults = new DevExpress.XtraGrid.GridControl();
			this.testResultGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.level = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.testResultImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.columnFrequency2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency6 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency7 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnFrequency8 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.TopMargin = new TopMarginBand();
			this.BottomMargin = new BottomMarginBand();
			this.Detail = new DetailBand();
			((ISupportInitialize)gridTestResults).BeginInit();
			((ISupportInitialize)testResultGridView).BeginInit();
			((ISupportInitialize)testResultImage).BeginInit();
			((ISupportInitialize)this).BeginInit();
			resources.ApplyResources(testDetailOverviewDetails, "testDetailOverviewDetails");
			testDetailOverviewDetails.Name = "testDetailOverviewDetails";
			testDetailOverviewDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
			testDetailOverviewDetails.StylePriority.UseFont = false;
			resources.ApplyResources(winControlContainer1, "winControlContainer1");
			winControlContainer1.Name = "winControlContainer1";
			winControlContainer1.WinControl = gridTestResults;
			resources.ApplyResources(gridTestResults, "gridTestResults");
			gridTestResults.MainView = testResultGridView;
			gridTestResults.Name = "gridTestResults";
			gridTestResults.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			testResultImage});
			gridTestResults.ViewCollection.AddRange(new BaseView[] {
			testResultGridView});
			testResultGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			level,
			columnFrequency1,
			columnFrequency2,
			columnFrequency3,
			columnFrequency4,
			columnFrequency5,
			columnFrequency6,
			columnFrequency7,
			columnFrequency8});
			testResultGridView.GridControl = gridTestResults;
			testResultGridView.Name = "testResultGridView";
			testResultGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			testResultGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			testResultGridView.OptionsBehavior.Editable = false;
			testResultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			testResultGridView.OptionsView.ShowGroupPanel = false;
			testResultGridView.RowHeight = 30;
			level.AppearanceCell.Options.UseTextOptions = true;
			level.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(level, "level");
			level.MaxWidth = 80;
			level.Name = "level";
			level.OptionsColumn.FixedWidth = true;
			columnFrequency1.ColumnEdit = testResultImage;
			columnFrequency1.MaxWidth = 60;
			columnFrequency1.Name = "columnFrequency1";
			columnFrequency1.OptionsColumn.FixedWidth = true;
			resources.ApplyResources(columnFrequency1, "columnFrequency1");
			testResultImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("testResultImage.Buttons"))))});
			resources.ApplyResources(testResultImage, "testResultImage");
			testResultImage.Name = "testResultImage";
			columnFrequency2.ColumnEdit = testResultImage;
			columnFrequency2.MaxWidth = 60;
			columnFrequency2.Name = "columnFrequency2";
			columnFrequency2.OptionsColumn.FixedWidth = true;
			resources.ApplyResources(columnFrequency2, "columnFrequency2");
			columnFrequency3.ColumnEdit = testResultImage;
			columnFrequency3.MaxWidth = 60;
			columnFrequency3.Name = "columnFrequency3";
			columnFrequency3.OptionsColumn.FixedWidth = true;
			resources.ApplyResources(columnFrequency3, "columnFrequency3");
			columnFrequency4.ColumnEdit = testResultImage;
			columnFrequency4.MaxWidth = 60;
			columnFrequency4.Name = "columnFrequency4";
			columnFrequency4.OptionsColumn.FixedWidth = true;
			resources.ApplyResources(columnFrequency4, "columnFrequency4");
			columnFrequency5.ColumnEdit = testResultImage;
			columnFrequency5.MaxWidth = 60;
			columnFrequency5.Name = "columnFrequency5";
			columnFrequency5.OptionsColumn.FixedWidth = true;
			resources.ApplyResources(columnFrequency5, "columnFrequency5");
			columnFrequency6.ColumnEdit = testResultImage;
			columnFrequency6.MaxWidth = 60;
			columnFrequency6.Name = "columnFrequency6";
			columnFrequency6.OptionsColumn.FixedWidth = true;
			resources.ApplyResources(columnFrequency6, "columnFrequency6");
			columnFrequency7.ColumnEdit = testResultImage;
			columnFrequency7.MaxWidth = 60;
			columnFrequency7.Name = "columnFrequency7";
			columnFrequency7.OptionsColumn.FixedWidth = true;
			resources.ApplyResources(columnFrequency7, "columnFrequency7");
			columnFrequency8.ColumnEdit = testResultImage;
			columnFrequency8.MaxWidth = 60;
			columnFrequency8.Name = "columnFrequency8";
			columnFrequency8.OptionsColumn.FixedWidth = true;
			resources.ApplyResources(columnFrequency8, "columnFrequency8");
			resources.ApplyResources(this.TopMargin, "TopMargin");
			this.TopMargin.Name = "TopMargin";
			resources.ApplyResources(this.BottomMargin, "BottomMargin");
			this.BottomMargin.Name = "BottomMargin";
			this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
			this.winControlContainer1});
			resources.ApplyResources(this.Detail, "Detail");
			this.Detail.Name = "Detail";
			this.Bands.AddRange(new Band[] {
			Detail,
			this.TopMargin,
			this.BottomMargin});
			resources.ApplyResources(this, "$this");
			this.Version = "19.1";
			((ISupportInitialize)gridTestResults).EndInit();
			((ISupportInitialize)testResultGridView).EndInit();
			((ISupportInitialize)testResultImage).EndInit();
			((ISupportInitialize)this).EndInit();
		}
		/// <summary>
		/// Registers this class as the Letter half-page test detail sub-report for the Magic screen
		/// test type signature.
		/// </summary>
		public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.Letter, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(MagicScreenDetailReportLetter), MagicScreenTestInformation.TestTypeSignature);
	}
}
