using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics;

partial class PatientDemographicsCondensedPrintSubReport
{
    /// <summary>
    ///     Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
        detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
        bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
        _xrLabelPatientContactFullName = new DevExpress.XtraReports.UI.XRLabel();
        _xrLabelPatientPatientRecordNumber = new DevExpress.XtraReports.UI.XRLabel();
        _labelPatientId = new DevExpress.XtraReports.UI.XRLabel();
        _labelPatientName = new DevExpress.XtraReports.UI.XRLabel();
        objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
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
        detailBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { _xrLabelPatientContactFullName, _xrLabelPatientPatientRecordNumber, _labelPatientId, _labelPatientName 
        });
        detailBand1.HeightF = 46.00002F;
        detailBand1.Name = "detailBand1";
        // 
        // bottomMarginBand1
        // 
        bottomMarginBand1.HeightF = 40F;
        bottomMarginBand1.Name = "bottomMarginBand1";
        // 
        // _xrLabelPatientContactFullName
        // 
        _xrLabelPatientContactFullName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PatientContactInformation].[FullName]") });
        _xrLabelPatientContactFullName.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
        _xrLabelPatientContactFullName.LocationFloat = new DevExpress.Utils.PointFloat(195F, 0F);
        _xrLabelPatientContactFullName.Multiline = true;
        _xrLabelPatientContactFullName.Name = "_xrLabelPatientContactFullName";
        _xrLabelPatientContactFullName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPatientContactFullName.SizeF = new System.Drawing.SizeF(512F, 23F);
        _xrLabelPatientContactFullName.StylePriority.UseFont = false;
        _xrLabelPatientContactFullName.StylePriority.UseTextAlignment = false;
        _xrLabelPatientContactFullName.Text = "_xrLabelPatientContactFullName";
        _xrLabelPatientContactFullName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        // 
        // _xrLabelPatientPatientRecordNumber
        // 
        _xrLabelPatientPatientRecordNumber.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Patient].[PatientRecordNumber]") });
        _xrLabelPatientPatientRecordNumber.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
        _xrLabelPatientPatientRecordNumber.LocationFloat = new DevExpress.Utils.PointFloat(195F, 23.00002F);
        _xrLabelPatientPatientRecordNumber.Multiline = true;
        _xrLabelPatientPatientRecordNumber.Name = "_xrLabelPatientPatientRecordNumber";
        _xrLabelPatientPatientRecordNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPatientPatientRecordNumber.SizeF = new System.Drawing.SizeF(512.0001F, 23F);
        _xrLabelPatientPatientRecordNumber.StylePriority.UseFont = false;
        _xrLabelPatientPatientRecordNumber.StylePriority.UseTextAlignment = false;
        _xrLabelPatientPatientRecordNumber.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        // 
        // _labelPatientId
        // 
        _labelPatientId.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23.00002F);
        _labelPatientId.Multiline = true;
        _labelPatientId.Name = "_labelPatientId";
        _labelPatientId.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        _labelPatientId.SizeF = new System.Drawing.SizeF(195F, 23F);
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
        _labelPatientName.SizeF = new System.Drawing.SizeF(195F, 23F);
        _labelPatientName.StylePriority.UseTextAlignment = false;
        _labelPatientName.Text = "Patient:";
        _labelPatientName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
        // 
        // objectDataSource1
        // 
        objectDataSource1.DataSourceType = null;
        objectDataSource1.Name = "objectDataSource1";
        // 
        // PatientDemographicsCondensedPrintSubReport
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

    #region Fields

    /// <summary>
    ///     Wraps reportSetupService.
    /// </summary>
    private readonly ISetupReportService? _reportSetupService;

    private readonly PatientDemographicsSubReportViewModel? _viewModel;

    private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
    private DevExpress.XtraReports.UI.DetailBand detailBand1;
    private DevExpress.XtraReports.UI.XRLabel _xrLabelPatientContactFullName;
    private DevExpress.XtraReports.UI.XRLabel _xrLabelPatientPatientRecordNumber;
    private DevExpress.XtraReports.UI.XRLabel _labelPatientId;
    private DevExpress.XtraReports.UI.XRLabel _labelPatientName;
    private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
    private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;

    #endregion
}
