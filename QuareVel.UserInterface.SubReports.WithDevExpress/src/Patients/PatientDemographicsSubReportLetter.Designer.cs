using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Patients;

public partial class PatientDemographicsSubReportLetter
{
    private IContainer? components;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private DetailBand Detail;
    private XRLabel _xrLabelPrimaryAddressLine1;
    private XRLabel _xrLabelPrimaryAddressLine2;
    private XRLabel _xrLabelAdditionalContactName;
    private XRPictureBox _xrPictureBoxReportLogo;
    private XRLabel _xrLabelGender;
    private XRLabel _xrLabelPatientContactGender;
    private XRLabel _xrLabelPatientDOB;
    private XRLabel _xrLabelPatientContactDateOfBirth;
    private XRLabel _xrLabelPatientName;
    private XRLabel _xrLabelPatientContactFullName;
    private XRLabel _xrLabelPatientID;
    private XRLabel _xrLabelPatientPatientRecordNumber;
    private BindingSource _reportBindingSource;

    private void InitializeComponent()
    {
        components = new Container();
        var resources = new ComponentResourceManager(typeof(PatientDemographicsSubReportLetter));
        TopMargin = new TopMarginBand();
        BottomMargin = new BottomMarginBand();
        Detail = new DetailBand();
        _xrLabelPrimaryAddressLine1 = new XRLabel();
        _xrLabelPrimaryAddressLine2 = new XRLabel();
        _xrLabelAdditionalContactName = new XRLabel();
        _xrPictureBoxReportLogo = new XRPictureBox();
        _xrLabelGender = new XRLabel();
        _xrLabelPatientContactGender = new XRLabel();
        _xrLabelPatientDOB = new XRLabel();
        _xrLabelPatientContactDateOfBirth = new XRLabel();
        _xrLabelPatientName = new XRLabel();
        _xrLabelPatientContactFullName = new XRLabel();
        _xrLabelPatientID = new XRLabel();
        _xrLabelPatientPatientRecordNumber = new XRLabel();
        _reportBindingSource = new BindingSource(components);
        ((ISupportInitialize)_reportBindingSource).BeginInit();
        ((ISupportInitialize)this).BeginInit();

        // TopMargin
        resources.ApplyResources(TopMargin, "TopMargin");
        TopMargin.Name = "TopMargin";

        // BottomMargin
        resources.ApplyResources(BottomMargin, "BottomMargin");
        BottomMargin.Name = "BottomMargin";

        // Detail
        Detail.Controls.AddRange(new XRControl[]
        {
            _xrLabelPrimaryAddressLine1,
            _xrLabelPrimaryAddressLine2,
            _xrLabelAdditionalContactName,
            _xrPictureBoxReportLogo,
            _xrLabelGender,
            _xrLabelPatientContactGender,
            _xrLabelPatientDOB,
            _xrLabelPatientContactDateOfBirth,
            _xrLabelPatientName,
            _xrLabelPatientContactFullName,
            _xrLabelPatientID,
            _xrLabelPatientPatientRecordNumber
        });
        resources.ApplyResources(Detail, "Detail");
        Detail.Name = "Detail";

        // _xrLabelPrimaryAddressLine1
        _xrLabelPrimaryAddressLine1.CanShrink = true;
        _xrLabelPrimaryAddressLine1.ExpressionBindings.AddRange(new ExpressionBinding[]
        {
            new ExpressionBinding("BeforePrint", "Text", "[AddressLine1]")
        });
        resources.ApplyResources(_xrLabelPrimaryAddressLine1, "_xrLabelPrimaryAddressLine1");
        _xrLabelPrimaryAddressLine1.Name = "_xrLabelPrimaryAddressLine1";
        _xrLabelPrimaryAddressLine1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPrimaryAddressLine1.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
        _xrLabelPrimaryAddressLine1.StylePriority.UseFont = false;
        _xrLabelPrimaryAddressLine1.StylePriority.UseTextAlignment = false;

        // _xrLabelPrimaryAddressLine2
        _xrLabelPrimaryAddressLine2.CanShrink = true;
        _xrLabelPrimaryAddressLine2.ExpressionBindings.AddRange(new ExpressionBinding[]
        {
            new ExpressionBinding("BeforePrint", "Text", "[AddressLine2]")
        });
        resources.ApplyResources(_xrLabelPrimaryAddressLine2, "_xrLabelPrimaryAddressLine2");
        _xrLabelPrimaryAddressLine2.Name = "_xrLabelPrimaryAddressLine2";
        _xrLabelPrimaryAddressLine2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPrimaryAddressLine2.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
        _xrLabelPrimaryAddressLine2.StylePriority.UseFont = false;
        _xrLabelPrimaryAddressLine2.StylePriority.UseTextAlignment = false;

        // _xrLabelAdditionalContactName
        _xrLabelAdditionalContactName.CanShrink = true;
        _xrLabelAdditionalContactName.ExpressionBindings.AddRange(new ExpressionBinding[]
        {
            new ExpressionBinding("BeforePrint", "Text", "[AdditionalContact]")
        });
        resources.ApplyResources(_xrLabelAdditionalContactName, "_xrLabelAdditionalContactName");
        _xrLabelAdditionalContactName.Name = "_xrLabelAdditionalContactName";
        _xrLabelAdditionalContactName.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelAdditionalContactName.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
        _xrLabelAdditionalContactName.StylePriority.UseFont = false;
        _xrLabelAdditionalContactName.StylePriority.UseTextAlignment = false;

        // _xrPictureBoxReportLogo
        resources.ApplyResources(_xrPictureBoxReportLogo, "_xrPictureBoxReportLogo");
        _xrPictureBoxReportLogo.Borders = BorderSide.None;
        _xrPictureBoxReportLogo.Name = "_xrPictureBoxReportLogo";
        _xrPictureBoxReportLogo.StylePriority.UseBorderColor = false;
        _xrPictureBoxReportLogo.StylePriority.UseBorders = false;

        // _xrLabelGender
        resources.ApplyResources(_xrLabelGender, "_xrLabelGender");
        _xrLabelGender.Name = "_xrLabelGender";
        _xrLabelGender.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelGender.StylePriority.UseFont = false;
        _xrLabelGender.StylePriority.UseTextAlignment = false;

        // _xrLabelPatientContactGender
        _xrLabelPatientContactGender.ExpressionBindings.AddRange(new ExpressionBinding[]
        {
            new ExpressionBinding("BeforePrint", "Text", "[Gender]")
        });
        resources.ApplyResources(_xrLabelPatientContactGender, "_xrLabelPatientContactGender");
        _xrLabelPatientContactGender.Name = "_xrLabelPatientContactGender";
        _xrLabelPatientContactGender.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPatientContactGender.StylePriority.UseFont = false;
        _xrLabelPatientContactGender.StylePriority.UseTextAlignment = false;

        // _xrLabelPatientDOB
        resources.ApplyResources(_xrLabelPatientDOB, "_xrLabelPatientDOB");
        _xrLabelPatientDOB.Name = "_xrLabelPatientDOB";
        _xrLabelPatientDOB.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPatientDOB.StylePriority.UseFont = false;
        _xrLabelPatientDOB.StylePriority.UseTextAlignment = false;

        // _xrLabelPatientContactDateOfBirth
        _xrLabelPatientContactDateOfBirth.ExpressionBindings.AddRange(new ExpressionBinding[]
        {
            new ExpressionBinding("BeforePrint", "Text", "[DoB]")
        });
        resources.ApplyResources(_xrLabelPatientContactDateOfBirth, "_xrLabelPatientContactDateOfBirth");
        _xrLabelPatientContactDateOfBirth.Name = "_xrLabelPatientContactDateOfBirth";
        _xrLabelPatientContactDateOfBirth.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPatientContactDateOfBirth.StylePriority.UseFont = false;
        _xrLabelPatientContactDateOfBirth.StylePriority.UseTextAlignment = false;

        // _xrLabelPatientName
        resources.ApplyResources(_xrLabelPatientName, "_xrLabelPatientName");
        _xrLabelPatientName.Name = "_xrLabelPatientName";
        _xrLabelPatientName.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPatientName.StylePriority.UseFont = false;
        _xrLabelPatientName.StylePriority.UseTextAlignment = false;

        // _xrLabelPatientContactFullName
        _xrLabelPatientContactFullName.ExpressionBindings.AddRange(new ExpressionBinding[]
        {
            new ExpressionBinding("BeforePrint", "Text", "[FullName]")
        });
        resources.ApplyResources(_xrLabelPatientContactFullName, "_xrLabelPatientContactFullName");
        _xrLabelPatientContactFullName.Name = "_xrLabelPatientContactFullName";
        _xrLabelPatientContactFullName.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPatientContactFullName.StylePriority.UseFont = false;
        _xrLabelPatientContactFullName.StylePriority.UseTextAlignment = false;

        // _xrLabelPatientID
        resources.ApplyResources(_xrLabelPatientID, "_xrLabelPatientID");
        _xrLabelPatientID.Name = "_xrLabelPatientID";
        _xrLabelPatientID.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPatientID.StylePriority.UseFont = false;
        _xrLabelPatientID.StylePriority.UseTextAlignment = false;

        // _xrLabelPatientPatientRecordNumber
        _xrLabelPatientPatientRecordNumber.ExpressionBindings.AddRange(new ExpressionBinding[]
        {
            new ExpressionBinding("BeforePrint", "Text", "[MedicalRecordNumber]")
        });
        resources.ApplyResources(_xrLabelPatientPatientRecordNumber, "_xrLabelPatientPatientRecordNumber");
        _xrLabelPatientPatientRecordNumber.Name = "_xrLabelPatientPatientRecordNumber";
        _xrLabelPatientPatientRecordNumber.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        _xrLabelPatientPatientRecordNumber.StylePriority.UseFont = false;
        _xrLabelPatientPatientRecordNumber.StylePriority.UseTextAlignment = false;

        // _reportBindingSource
        _reportBindingSource.DataSource = typeof(PatientDemographicsUiData);

        // PatientDemographicsSubReportLetter
        Bands.AddRange(new Band[] { TopMargin, BottomMargin, Detail });
        ComponentStorage.AddRange(new IComponent[] { _reportBindingSource });
        DataSource = _reportBindingSource;
        resources.ApplyResources(this, "$this");
        Version = "19.1";
        ((ISupportInitialize)_reportBindingSource).EndInit();
        ((ISupportInitialize)this).EndInit();
    }
}
