namespace QuareVel.Reports.MainReports.PatientDetailReport
{
    partial class PatientDetailReportA4
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientDetailReportA4));
			this.patientDetails = new DevExpress.XtraReports.UI.DetailBand();
			this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
			this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
			this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
			this.topMarginBand2 = new DevExpress.XtraReports.UI.TopMarginBand();
			this.Detail = new DevExpress.XtraReports.UI.DetailBand();
			this.bottomMarginBand2 = new DevExpress.XtraReports.UI.BottomMarginBand();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// patientDetails
			// 
			resources.ApplyResources(this.patientDetails, "patientDetails");
			this.patientDetails.Name = "patientDetails";
			this.patientDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// xrControlStyle1
			// 
			this.xrControlStyle1.Name = "xrControlStyle1";
			this.xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
			// 
			// topMarginBand1
			// 
			resources.ApplyResources(this.topMarginBand1, "topMarginBand1");
			this.topMarginBand1.Name = "topMarginBand1";
			// 
			// bottomMarginBand1
			// 
			resources.ApplyResources(this.bottomMarginBand1, "bottomMarginBand1");
			this.bottomMarginBand1.Name = "bottomMarginBand1";
			// 
			// topMarginBand2
			// 
			resources.ApplyResources(this.topMarginBand2, "topMarginBand2");
			this.topMarginBand2.Name = "topMarginBand2";
			// 
			// Detail
			// 
			this.Detail.Name = "Detail";
			// 
			// bottomMarginBand2
			// 
			resources.ApplyResources(this.bottomMarginBand2, "bottomMarginBand2");
			this.bottomMarginBand2.Name = "bottomMarginBand2";
			// 
			// PatientDetailReportA4
			// 
			this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.topMarginBand2,
            this.Detail,
            this.bottomMarginBand2});
			resources.ApplyResources(this, "$this");
			this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1});
			this.Version = "19.1";
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

		private DevExpress.XtraReports.UI.DetailBand patientDetails;
		private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
		private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
		private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
		private DevExpress.XtraReports.UI.TopMarginBand topMarginBand2;
		private DevExpress.XtraReports.UI.DetailBand Detail;
		private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand2;
	}
}
