using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraPrinting.BarCode;

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics
{
	partial class PatientDemographicsPrintSubReport
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
		private DevExpress.XtraReports.UI.DetailBand detailBand1;
		private DevExpress.XtraReports.UI.XRSubreport _patientCommentsSubReportControl;
		private DevExpress.XtraReports.UI.XRSubreport _demographicsQrCodeSubReportControl;
		private DevExpress.XtraReports.UI.XRBarCode _xrBarCodePatientId;
		private DevExpress.XtraReports.UI.XRLabel _xrLabelPatientContactFullName;
		private DevExpress.XtraReports.UI.XRLabel _xrLabelPatientContactDateOfBirth;
		private DevExpress.XtraReports.UI.XRLabel _xrLabelPatientContactGender;
		private DevExpress.XtraReports.UI.XRLabel _xrLabelPatientPatientRecordNumber;
		private DevExpress.XtraReports.UI.XRLabel _labelDateOfBirth;
		private DevExpress.XtraReports.UI.XRLabel _labelGender;
		private DevExpress.XtraReports.UI.XRLabel _labelPatientId;
		private DevExpress.XtraReports.UI.XRLabel _labelPatientName;
		private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
		private ObjectDataSource objectDataSource1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Code128Generator code128Generator1 = new Code128Generator();
			topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
			detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
			bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
			_patientCommentsSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
			_demographicsQrCodeSubReportControl = new DevExpress.XtraReports.UI.XRSubreport();
			_xrBarCodePatientId = new DevExpress.XtraReports.UI.XRBarCode();
			_xrLabelPatientContactFullName = new DevExpress.XtraReports.UI.XRLabel();
			_xrLabelPatientContactDateOfBirth = new DevExpress.XtraReports.UI.XRLabel();
			_xrLabelPatientContactGender = new DevExpress.XtraReports.UI.XRLabel();
			_xrLabelPatientPatientRecordNumber = new DevExpress.XtraReports.UI.XRLabel();
			_labelDateOfBirth = new DevExpress.XtraReports.UI.XRLabel();
			_labelGender = new DevExpress.XtraReports.UI.XRLabel();
			_labelPatientId = new DevExpress.XtraReports.UI.XRLabel();
			_labelPatientName = new DevExpress.XtraReports.UI.XRLabel();
			objectDataSource1 = new ObjectDataSource(components);
			((System.ComponentModel.ISupportInitialize)objectDataSource1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			// 
			// topMarginBand1
			// 
			topMarginBand1.HeightF = 40F;
			topMarginBand1.Name = "topMarginBand1";
			// 
			// detailBand1
			// 
			detailBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { _patientCommentsSubReportControl, _demographicsQrCodeSubReportControl, _xrBarCodePatientId, _xrLabelPatientContactFullName, _xrLabelPatientContactDateOfBirth, _xrLabelPatientContactGender, _xrLabelPatientPatientRecordNumber, _labelDateOfBirth, _labelGender, _labelPatientId, _labelPatientName });
			detailBand1.HeightF = 167F;
			detailBand1.Name = "detailBand1";
			// 
			// bottomMarginBand1
			// 
			bottomMarginBand1.HeightF = 40F;
			bottomMarginBand1.Name = "bottomMarginBand1";
			// 
			// _patientCommentsSubReportControl
			// 
			_patientCommentsSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(0F, 140F);
			_patientCommentsSubReportControl.Name = "_patientCommentsSubReportControl";
			_patientCommentsSubReportControl.SizeF = new System.Drawing.SizeF(100F, 23F);
			// 
			// _demographicsQrCodeSubReportControl
			// 
			_demographicsQrCodeSubReportControl.LocationFloat = new DevExpress.Utils.PointFloat(615F, 0F);
			_demographicsQrCodeSubReportControl.Name = "_demographicsQrCodeSubReportControl";
			_demographicsQrCodeSubReportControl.SizeF = new System.Drawing.SizeF(92F, 92F);
			// 
			// _xrBarCodePatientId
			// 
			_xrBarCodePatientId.Alignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			_xrBarCodePatientId.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Patient].[BarCodePatientRecordNumber]") });
			_xrBarCodePatientId.LocationFloat = new DevExpress.Utils.PointFloat(0F, 92F);
			_xrBarCodePatientId.Name = "_xrBarCodePatientId";
			_xrBarCodePatientId.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
			_xrBarCodePatientId.ShowText = false;
			_xrBarCodePatientId.SizeF = new System.Drawing.SizeF(565F, 48F);
			_xrBarCodePatientId.StylePriority.UsePadding = false;
			_xrBarCodePatientId.StylePriority.UseTextAlignment = false;
			_xrBarCodePatientId.Symbology = code128Generator1;
			// 
			// _xrLabelPatientContactFullName
			// 
			_xrLabelPatientContactFullName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PatientContactInformation].[FullName]") });
			_xrLabelPatientContactFullName.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
			_xrLabelPatientContactFullName.LocationFloat = new DevExpress.Utils.PointFloat(130F, 0F);
			_xrLabelPatientContactFullName.Multiline = true;
			_xrLabelPatientContactFullName.Name = "_xrLabelPatientContactFullName";
			_xrLabelPatientContactFullName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			_xrLabelPatientContactFullName.SizeF = new System.Drawing.SizeF(260F, 23F);
			_xrLabelPatientContactFullName.StylePriority.UseFont = false;
			_xrLabelPatientContactFullName.StylePriority.UseTextAlignment = false;
			_xrLabelPatientContactFullName.Text = "_xrLabelPatientContactFullName";
			_xrLabelPatientContactFullName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// _xrLabelPatientContactDateOfBirth
			// 
			_xrLabelPatientContactDateOfBirth.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PatientContactInformation].[DateOfBirth]") });
			_xrLabelPatientContactDateOfBirth.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
			_xrLabelPatientContactDateOfBirth.LocationFloat = new DevExpress.Utils.PointFloat(130F, 69F);
			_xrLabelPatientContactDateOfBirth.Multiline = true;
			_xrLabelPatientContactDateOfBirth.Name = "_xrLabelPatientContactDateOfBirth";
			_xrLabelPatientContactDateOfBirth.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			_xrLabelPatientContactDateOfBirth.SizeF = new System.Drawing.SizeF(260F, 23F);
			_xrLabelPatientContactDateOfBirth.StylePriority.UseFont = false;
			_xrLabelPatientContactDateOfBirth.StylePriority.UseTextAlignment = false;
			_xrLabelPatientContactDateOfBirth.Text = "_xrLabelPatientContactDateOfBirth";
			_xrLabelPatientContactDateOfBirth.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// _xrLabelPatientContactGender
			// 
			_xrLabelPatientContactGender.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PatientContactInformation].[Gender]") });
			_xrLabelPatientContactGender.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
			_xrLabelPatientContactGender.LocationFloat = new DevExpress.Utils.PointFloat(130F, 46F);
			_xrLabelPatientContactGender.Multiline = true;
			_xrLabelPatientContactGender.Name = "_xrLabelPatientContactGender";
			_xrLabelPatientContactGender.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			_xrLabelPatientContactGender.SizeF = new System.Drawing.SizeF(260F, 23F);
			_xrLabelPatientContactGender.StylePriority.UseFont = false;
			_xrLabelPatientContactGender.StylePriority.UseTextAlignment = false;
			_xrLabelPatientContactGender.Text = "_xrLabelPatientContactGender";
			_xrLabelPatientContactGender.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// _xrLabelPatientPatientRecordNumber
			// 
			_xrLabelPatientPatientRecordNumber.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Patient].[PatientRecordNumber]") });
			_xrLabelPatientPatientRecordNumber.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
			_xrLabelPatientPatientRecordNumber.LocationFloat = new DevExpress.Utils.PointFloat(130F, 23F);
			_xrLabelPatientPatientRecordNumber.Multiline = true;
			_xrLabelPatientPatientRecordNumber.Name = "_xrLabelPatientPatientRecordNumber";
			_xrLabelPatientPatientRecordNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			_xrLabelPatientPatientRecordNumber.SizeF = new System.Drawing.SizeF(260F, 23F);
			_xrLabelPatientPatientRecordNumber.StylePriority.UseFont = false;
			_xrLabelPatientPatientRecordNumber.StylePriority.UseTextAlignment = false;
			_xrLabelPatientPatientRecordNumber.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// _labelDateOfBirth
			// 
			_labelDateOfBirth.LocationFloat = new DevExpress.Utils.PointFloat(0F, 69F);
			_labelDateOfBirth.Multiline = true;
			_labelDateOfBirth.Name = "_labelDateOfBirth";
			_labelDateOfBirth.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			_labelDateOfBirth.SizeF = new System.Drawing.SizeF(130F, 23F);
			_labelDateOfBirth.StylePriority.UseTextAlignment = false;
			_labelDateOfBirth.Text = "Date of Birth:";
			_labelDateOfBirth.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// _labelGender
			// 
			_labelGender.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46F);
			_labelGender.Multiline = true;
			_labelGender.Name = "_labelGender";
			_labelGender.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			_labelGender.SizeF = new System.Drawing.SizeF(130F, 23F);
			_labelGender.StylePriority.UseTextAlignment = false;
			_labelGender.Text = "Gender:";
			_labelGender.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// _labelPatientId
			// 
			_labelPatientId.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
			_labelPatientId.Multiline = true;
			_labelPatientId.Name = "_labelPatientId";
			_labelPatientId.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			_labelPatientId.SizeF = new System.Drawing.SizeF(130F, 23F);
			_labelPatientId.StylePriority.UseTextAlignment = false;
			_labelPatientId.Text = "ID#:";
			_labelPatientId.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// _labelPatientName
			// 
			_labelPatientName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			_labelPatientName.Multiline = true;
			_labelPatientName.Name = "_labelPatientName";
			_labelPatientName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			_labelPatientName.SizeF = new System.Drawing.SizeF(130F, 23F);
			_labelPatientName.StylePriority.UseTextAlignment = false;
			_labelPatientName.Text = "Patient:";
			_labelPatientName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// objectDataSource1
			// 
			objectDataSource1.DataSourceType = null;
			objectDataSource1.Name = "objectDataSource1";
			// 
			Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { topMarginBand1, detailBand1, bottomMarginBand1 });
			ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
			DataSource = objectDataSource1;
			Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
			Margins = new DevExpress.Drawing.DXMargins(60F, 60F, 40F, 40F);
			PageHeight = 1169;
			PageWidth = 827;
			PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
			Version = "24.2";
			((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
			((System.ComponentModel.ISupportInitialize)this).EndInit();

		}
		#endregion
	}
}
