using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Assr.WindowsForms.Report
{
	partial class AssrDetailReportLetter
	{
		#region defintion

		/// <summary>
		/// The subreport information for this report
		/// </summary>
		public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
			ReportPaperFormat.Letter, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(AssrDetailReportLetter), AssrTestInformation.TestTypeSignature);
		#endregion


		#region Private Fields

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		#endregion Private Fields

		#region Controls

		private DetailBand EmptyDetails;
		private TopMarginBand TopMargin;
		private BottomMarginBand BottomMargin;
		private DetailBand Detail;
		private XRControlStyle xrControlStyle1;
		private WinControlContainer winControlContainer2;
		private Chart _assrAdaptiveChart;
		private XRLabel xrLabelTestSettings;

		#endregion Controls

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(AssrDetailReportLetter));
			var chartArea1 = new ChartArea();
			EmptyDetails = new DetailBand();
			TopMargin = new TopMarginBand();
			BottomMargin = new BottomMarginBand();
			Detail = new DetailBand();
			xrLabelTestSettings = new XRLabel();
			winControlContainer2 = new WinControlContainer();
			_assrAdaptiveChart = new Chart();
			xrControlStyle1 = new XRControlStyle();
			((ISupportInitialize)(_assrAdaptiveChart)).BeginInit();
			((ISupportInitialize)(this)).BeginInit();
			// 
			// EmptyDetails
			// 
			resources.ApplyResources(EmptyDetails, "EmptyDetails");
			EmptyDetails.Name = "EmptyDetails";
			EmptyDetails.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			EmptyDetails.StylePriority.UseFont = false;
			// 
			// TopMargin
			// 
			resources.ApplyResources(TopMargin, "TopMargin");
			TopMargin.Name = "TopMargin";
			// 
			// BottomMargin
			// 
			resources.ApplyResources(BottomMargin, "BottomMargin");
			BottomMargin.Name = "BottomMargin";
			// 
			// Detail
			// 
			Detail.Controls.AddRange(new XRControl[] {
			xrLabelTestSettings,
			winControlContainer2});
			resources.ApplyResources(Detail, "Detail");
			Detail.Name = "Detail";
			// 
			// xrLabelTestSettings
			// 
			resources.ApplyResources(xrLabelTestSettings, "xrLabelTestSettings");
			xrLabelTestSettings.Borders = BorderSide.None;
			xrLabelTestSettings.Name = "xrLabelTestSettings";
			xrLabelTestSettings.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			xrLabelTestSettings.StylePriority.UseBackColor = false;
			xrLabelTestSettings.StylePriority.UseBorders = false;
			xrLabelTestSettings.StylePriority.UseFont = false;
			xrLabelTestSettings.StylePriority.UseTextAlignment = false;
			// 
			// winControlContainer2
			// 
			resources.ApplyResources(winControlContainer2, "winControlContainer2");
			winControlContainer2.Name = "winControlContainer2";
			winControlContainer2.WinControl = _assrAdaptiveChart;
			// 
			// _assrAdaptiveChart
			// 
			chartArea1.Name = "_chartAreaAssrThreshold";
			_assrAdaptiveChart.ChartAreas.Add(chartArea1);
			resources.ApplyResources(_assrAdaptiveChart, "_assrAdaptiveChart");
			_assrAdaptiveChart.Name = "_assrAdaptiveChart";
			// 
			// xrControlStyle1
			// 
			xrControlStyle1.Name = "xrControlStyle1";
			xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// AssrDetailReportLetter
			// 
			Bands.AddRange(new Band[]
			{Detail, TopMargin, BottomMargin});
			resources.ApplyResources(this, "$this");
			StyleSheet.AddRange(new XRControlStyle[]
			{xrControlStyle1});
			Version = "19.1";
			((ISupportInitialize)(_assrAdaptiveChart)).EndInit();
			((ISupportInitialize)(this)).EndInit();

		}
		#endregion

	}
}
