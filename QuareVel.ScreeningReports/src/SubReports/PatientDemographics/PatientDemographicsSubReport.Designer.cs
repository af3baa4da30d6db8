using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics;

public partial class PatientDemographicsSubReport
{
    private TopMarginBand topMarginBand1;
    private DetailBand detailBand1;
    private BottomMarginBand bottomMarginBand1;
    private XRSubreport _patientCommentsSubReportControl;
    private XRSubreport _demographicsQrCodeSubReportControl;
    private XRBarCode _xrBarCodePatientId;
    private XRLabel _xrLabelPatientContactFullName;
    private XRLabel _xrLabelPatientContactDateOfBirth;
    private XRLabel _xrLabelPatientContactGender;
    private XRLabel _xrLabelPatientPatientRecordNumber;
    private XRLabel _labelDateOfBirth;
    private XRLabel _labelGender;
    private XRLabel _labelPatientId;
    private XRLabel _labelPatientName;
    private ObjectDataSource objectDataSource1;

    private void InitializeComponent()
    {
        DevExpress.XtraReports.ReportInitializer reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, "QuareVel.ScreeningReports.SubReports.PatientDemographics.PatientDemographicsSubReport.repx");
        this.topMarginBand1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("topMarginBand1");
        this.detailBand1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("detailBand1");
        this.bottomMarginBand1 = reportInitializer.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("bottomMarginBand1");
        this._patientCommentsSubReportControl = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRSubreport>("_patientCommentsSubReportControl");
        this._demographicsQrCodeSubReportControl = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRSubreport>("_demographicsQrCodeSubReportControl");
        this._xrBarCodePatientId = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRBarCode>("_xrBarCodePatientId");
        this._xrLabelPatientContactFullName = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("_xrLabelPatientContactFullName");
        this._xrLabelPatientContactDateOfBirth = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("_xrLabelPatientContactDateOfBirth");
        this._xrLabelPatientContactGender = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("_xrLabelPatientContactGender");
        this._xrLabelPatientPatientRecordNumber = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("_xrLabelPatientPatientRecordNumber");
        this._labelDateOfBirth = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("_labelDateOfBirth");
        this._labelGender = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("_labelGender");
        this._labelPatientId = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("_labelPatientId");
        this._labelPatientName = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("_labelPatientName");
        this.objectDataSource1 = reportInitializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
        this.objectDataSource1.DataSource = typeof(QuareVel.ScreeningReports.ReportDto.PatientAndTestReportData);
    }
}
