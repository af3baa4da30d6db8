namespace QuareVel.TestViewer.Abr.Reports.AbrDetailReport
{
	partial class AbrDetailReportA4
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
			this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
			this.Detail = new DevExpress.XtraReports.UI.DetailBand();
			this.xrAddtionalInformation = new DevExpress.XtraReports.UI.XRLabel();
			this._pccAbrChart = new DevExpress.XtraReports.UI.PrintableComponentContainer();
			this._pccLatencyChart = new DevExpress.XtraReports.UI.PrintableComponentContainer();
			this.xrTableRecordOptions = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrLabelRecordingOptions = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrLabelLoCut = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrLoCut = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrLabelHiCut = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrHiCut = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrLabelAcFilter = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrAcFilter = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrLabelArtefact = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrArtefact = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrLabelStimulusType = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrStimulusTypeValue = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrBlank1 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrLabelStimulusPolaraity = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrStimulusPolarityValue = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrLabelStimulusRate = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrStimulusIntervalValue = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrBlank2 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrLabelAverages = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrAveragesValue = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrLabelStimulusOption = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrStimulusOptionsValue = new DevExpress.XtraReports.UI.XRTableCell();
			((System.ComponentModel.ISupportInitialize)(this.xrTableRecordOptions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// TopMargin
			// 
			this.TopMargin.HeightF = 40F;
			this.TopMargin.Name = "TopMargin";
			// 
			// BottomMargin
			// 
			this.BottomMargin.HeightF = 40F;
			this.BottomMargin.Name = "BottomMargin";
			// 
			// Detail
			// 
			this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrAddtionalInformation,
            this._pccAbrChart,
            this._pccLatencyChart,
            this.xrTableRecordOptions,
            this.xrTable1});
			this.Detail.HeightF = 424.0417F;
			this.Detail.Name = "Detail";
			// 
			// xrAddtionalInformation
			// 
			this.xrAddtionalInformation.CanShrink = true;
			this.xrAddtionalInformation.Font = new System.Drawing.Font("Arial", 9F);
			this.xrAddtionalInformation.LocationFloat = new DevExpress.Utils.PointFloat(0F, 401.0417F);
			this.xrAddtionalInformation.Multiline = true;
			this.xrAddtionalInformation.Name = "xrAddtionalInformation";
			this.xrAddtionalInformation.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrAddtionalInformation.SizeF = new System.Drawing.SizeF(707F, 23F);
			this.xrAddtionalInformation.StylePriority.UseFont = false;
			// 
			// _pccAbrChart
			// 
			this._pccAbrChart.LocationFloat = new DevExpress.Utils.PointFloat(0F, 81.25F);
			this._pccAbrChart.Name = "_pccAbrChart";
			this._pccAbrChart.SizeF = new System.Drawing.SizeF(448.9583F, 319.7917F);
			// 
			// _pccLatencyChart
			// 
			this._pccLatencyChart.LocationFloat = new DevExpress.Utils.PointFloat(459.6168F, 136.4583F);
			this._pccLatencyChart.Name = "_pccLatencyChart";
			this._pccLatencyChart.SizeF = new System.Drawing.SizeF(247.3833F, 264.5834F);
			// 
			// xrTableRecordOptions
			// 
			this.xrTableRecordOptions.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.xrTableRecordOptions.LocationFloat = new DevExpress.Utils.PointFloat(459.6167F, 81.25F);
			this.xrTableRecordOptions.Name = "xrTableRecordOptions";
			this.xrTableRecordOptions.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
			this.xrTableRecordOptions.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4,
            this.xrTableRow5,
            this.xrTableRow6});
			this.xrTableRecordOptions.SizeF = new System.Drawing.SizeF(247.3834F, 55.20834F);
			this.xrTableRecordOptions.StylePriority.UseFont = false;
			this.xrTableRecordOptions.StylePriority.UseTextAlignment = false;
			this.xrTableRecordOptions.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrTableRow4
			// 
			this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelRecordingOptions});
			this.xrTableRow4.Name = "xrTableRow4";
			this.xrTableRow4.Weight = 1D;
			// 
			// xrLabelRecordingOptions
			// 
			this.xrLabelRecordingOptions.Multiline = true;
			this.xrLabelRecordingOptions.Name = "xrLabelRecordingOptions";
			this.xrLabelRecordingOptions.Text = "Recording Options:";
			this.xrLabelRecordingOptions.Weight = 4D;
			// 
			// xrTableRow5
			// 
			this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelLoCut,
            this.xrLoCut,
            this.xrLabelHiCut,
            this.xrHiCut});
			this.xrTableRow5.Name = "xrTableRow5";
			this.xrTableRow5.Weight = 1D;
			// 
			// xrLabelLoCut
			// 
			this.xrLabelLoCut.Multiline = true;
			this.xrLabelLoCut.Name = "xrLabelLoCut";
			this.xrLabelLoCut.Text = "Lo-Cut:";
			this.xrLabelLoCut.Weight = 1D;
			// 
			// xrLoCut
			// 
			this.xrLoCut.Multiline = true;
			this.xrLoCut.Name = "xrLoCut";
			this.xrLoCut.Weight = 1D;
			// 
			// xrLabelHiCut
			// 
			this.xrLabelHiCut.Multiline = true;
			this.xrLabelHiCut.Name = "xrLabelHiCut";
			this.xrLabelHiCut.Text = "Hi-Cut:";
			this.xrLabelHiCut.Weight = 1D;
			// 
			// xrHiCut
			// 
			this.xrHiCut.Multiline = true;
			this.xrHiCut.Name = "xrHiCut";
			this.xrHiCut.Text = "2 kHz";
			this.xrHiCut.Weight = 1D;
			// 
			// xrTableRow6
			// 
			this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelAcFilter,
            this.xrAcFilter,
            this.xrLabelArtefact,
            this.xrArtefact});
			this.xrTableRow6.Name = "xrTableRow6";
			this.xrTableRow6.Weight = 1D;
			// 
			// xrLabelAcFilter
			// 
			this.xrLabelAcFilter.Multiline = true;
			this.xrLabelAcFilter.Name = "xrLabelAcFilter";
			this.xrLabelAcFilter.Text = "AC Filter:";
			this.xrLabelAcFilter.Weight = 1D;
			// 
			// xrAcFilter
			// 
			this.xrAcFilter.Multiline = true;
			this.xrAcFilter.Name = "xrAcFilter";
			this.xrAcFilter.Weight = 1D;
			// 
			// xrLabelArtefact
			// 
			this.xrLabelArtefact.Multiline = true;
			this.xrLabelArtefact.Name = "xrLabelArtefact";
			this.xrLabelArtefact.Text = "Artefact:";
			this.xrLabelArtefact.Weight = 1D;
			// 
			// xrArtefact
			// 
			this.xrArtefact.Multiline = true;
			this.xrArtefact.Name = "xrArtefact";
			this.xrArtefact.Weight = 1D;
			// 
			// xrTable1
			// 
			this.xrTable1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrTable1.Name = "xrTable1";
			this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
			this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1,
            this.xrTableRow2,
            this.xrTableRow3});
			this.xrTable1.SizeF = new System.Drawing.SizeF(707.0001F, 81.25001F);
			this.xrTable1.StylePriority.UseFont = false;
			this.xrTable1.StylePriority.UseTextAlignment = false;
			this.xrTable1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrTableRow1
			// 
			this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelStimulusType,
            this.xrStimulusTypeValue,
            this.xrBlank1,
            this.xrLabelStimulusPolaraity,
            this.xrStimulusPolarityValue});
			this.xrTableRow1.Name = "xrTableRow1";
			this.xrTableRow1.Weight = 1D;
			// 
			// xrLabelStimulusType
			// 
			this.xrLabelStimulusType.Multiline = true;
			this.xrLabelStimulusType.Name = "xrLabelStimulusType";
			this.xrLabelStimulusType.Text = "Stimulus Type:";
			this.xrLabelStimulusType.Weight = 0.8305632089292605D;
			// 
			// xrStimulusTypeValue
			// 
			this.xrStimulusTypeValue.Font = new System.Drawing.Font("Arial", 9F);
			this.xrStimulusTypeValue.Multiline = true;
			this.xrStimulusTypeValue.Name = "xrStimulusTypeValue";
			this.xrStimulusTypeValue.StylePriority.UseFont = false;
			this.xrStimulusTypeValue.Weight = 1.1694367910707395D;
			// 
			// xrBlank1
			// 
			this.xrBlank1.Multiline = true;
			this.xrBlank1.Name = "xrBlank1";
			this.xrBlank1.Weight = 0.44306897144124974D;
			// 
			// xrLabelStimulusPolaraity
			// 
			this.xrLabelStimulusPolaraity.Multiline = true;
			this.xrLabelStimulusPolaraity.Name = "xrLabelStimulusPolaraity";
			this.xrLabelStimulusPolaraity.Text = "Stimulus Poloariry:";
			this.xrLabelStimulusPolaraity.Weight = 1.0119931471430457D;
			// 
			// xrStimulusPolarityValue
			// 
			this.xrStimulusPolarityValue.Font = new System.Drawing.Font("Arial", 9F);
			this.xrStimulusPolarityValue.Multiline = true;
			this.xrStimulusPolarityValue.Name = "xrStimulusPolarityValue";
			this.xrStimulusPolarityValue.StylePriority.UseFont = false;
			this.xrStimulusPolarityValue.Weight = 1.5449378814157047D;
			// 
			// xrTableRow2
			// 
			this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelStimulusRate,
            this.xrStimulusIntervalValue,
            this.xrBlank2,
            this.xrLabelAverages,
            this.xrAveragesValue});
			this.xrTableRow2.Name = "xrTableRow2";
			this.xrTableRow2.Weight = 1D;
			// 
			// xrLabelStimulusRate
			// 
			this.xrLabelStimulusRate.Multiline = true;
			this.xrLabelStimulusRate.Name = "xrLabelStimulusRate";
			this.xrLabelStimulusRate.Text = "Stimulus Rate:";
			this.xrLabelStimulusRate.Weight = 0.8305632089292605D;
			// 
			// xrStimulusIntervalValue
			// 
			this.xrStimulusIntervalValue.Font = new System.Drawing.Font("Arial", 9F);
			this.xrStimulusIntervalValue.Multiline = true;
			this.xrStimulusIntervalValue.Name = "xrStimulusIntervalValue";
			this.xrStimulusIntervalValue.StylePriority.UseFont = false;
			this.xrStimulusIntervalValue.Weight = 1.1694367910707395D;
			// 
			// xrBlank2
			// 
			this.xrBlank2.Multiline = true;
			this.xrBlank2.Name = "xrBlank2";
			this.xrBlank2.Weight = 0.44306897144124974D;
			// 
			// xrLabelAverages
			// 
			this.xrLabelAverages.Multiline = true;
			this.xrLabelAverages.Name = "xrLabelAverages";
			this.xrLabelAverages.Text = "Averages:";
			this.xrLabelAverages.Weight = 1.0119927154942077D;
			// 
			// xrAveragesValue
			// 
			this.xrAveragesValue.Font = new System.Drawing.Font("Arial", 9F);
			this.xrAveragesValue.Multiline = true;
			this.xrAveragesValue.Name = "xrAveragesValue";
			this.xrAveragesValue.StylePriority.UseFont = false;
			this.xrAveragesValue.Weight = 1.5449383130645429D;
			// 
			// xrTableRow3
			// 
			this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelStimulusOption,
            this.xrStimulusOptionsValue});
			this.xrTableRow3.Name = "xrTableRow3";
			this.xrTableRow3.Weight = 1D;
			// 
			// xrLabelStimulusOption
			// 
			this.xrLabelStimulusOption.Multiline = true;
			this.xrLabelStimulusOption.Name = "xrLabelStimulusOption";
			this.xrLabelStimulusOption.Text = "Stimulus Options:";
			this.xrLabelStimulusOption.Weight = 0.8305632089292605D;
			// 
			// xrStimulusOptionsValue
			// 
			this.xrStimulusOptionsValue.Font = new System.Drawing.Font("Arial", 9F);
			this.xrStimulusOptionsValue.Multiline = true;
			this.xrStimulusOptionsValue.Name = "xrStimulusOptionsValue";
			this.xrStimulusOptionsValue.StylePriority.UseFont = false;
			this.xrStimulusOptionsValue.Weight = 4.16943679107074D;
			// 
			// AbrDetailReportA4
			// 
			this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail});
			this.Font = new System.Drawing.Font("Arial", 9.75F);
			this.Margins = new System.Drawing.Printing.Margins(60, 60, 40, 40);
			this.PageHeight = 1169;
			this.PageWidth = 827;
			this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
			this.Version = "19.1";
			((System.ComponentModel.ISupportInitialize)(this.xrTableRecordOptions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}

		#endregion

		private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
		private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
		private DevExpress.XtraReports.UI.DetailBand Detail;
		private DevExpress.XtraReports.UI.XRTable xrTable1;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
		private DevExpress.XtraReports.UI.XRTableCell xrLabelStimulusType;
		private DevExpress.XtraReports.UI.XRTableCell xrStimulusTypeValue;
		private DevExpress.XtraReports.UI.XRTableCell xrBlank1;
		private DevExpress.XtraReports.UI.XRTableCell xrLabelStimulusPolaraity;
		private DevExpress.XtraReports.UI.XRTableCell xrStimulusPolarityValue;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
		private DevExpress.XtraReports.UI.XRTableCell xrLabelStimulusRate;
		private DevExpress.XtraReports.UI.XRTableCell xrStimulusIntervalValue;
		private DevExpress.XtraReports.UI.XRTableCell xrBlank2;
		private DevExpress.XtraReports.UI.XRTableCell xrLabelAverages;
		private DevExpress.XtraReports.UI.XRTableCell xrAveragesValue;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
		private DevExpress.XtraReports.UI.XRTableCell xrLabelStimulusOption;
		private DevExpress.XtraReports.UI.XRTableCell xrStimulusOptionsValue;
		private DevExpress.XtraReports.UI.PrintableComponentContainer _pccAbrChart;
		private DevExpress.XtraReports.UI.PrintableComponentContainer _pccLatencyChart;
		private DevExpress.XtraReports.UI.XRTable xrTableRecordOptions;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
		private DevExpress.XtraReports.UI.XRTableCell xrLabelRecordingOptions;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
		private DevExpress.XtraReports.UI.XRTableCell xrLabelLoCut;
		private DevExpress.XtraReports.UI.XRTableCell xrLoCut;
		private DevExpress.XtraReports.UI.XRTableCell xrLabelHiCut;
		private DevExpress.XtraReports.UI.XRTableCell xrHiCut;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
		private DevExpress.XtraReports.UI.XRTableCell xrLabelAcFilter;
		private DevExpress.XtraReports.UI.XRTableCell xrAcFilter;
		private DevExpress.XtraReports.UI.XRTableCell xrLabelArtefact;
		private DevExpress.XtraReports.UI.XRTableCell xrArtefact;
		private DevExpress.XtraReports.UI.XRLabel xrAddtionalInformation;
	}
}
