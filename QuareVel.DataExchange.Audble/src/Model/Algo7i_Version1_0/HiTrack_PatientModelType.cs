using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[System.Serializable()]
public class HiTrack_PatientModelType {
    
    private byte versionField;

    private string babyRaceField;
    
    private string reasonNotTestedField;
    
    private string motherMedicalIdField;
    
    private string caregiverAddress1Field;
    
    private string caregiverAddress2Field;
    
    private string caregiverCityField;
    
    private string caregiverZIPField;
    
    private string caregiverPhoneField;
    
    private string caregiverStateField;
    
    private string insuranceCodeField;
    
    private string caregiverLanguageField;
    
    private string caregiverRelationField;
    
    private string trackingVariable1Field;
    
    private string trackingVariable2Field;
    
    private string timeOfBirthField;
    
    private System.DateTime deceasedDateField;
    
    private bool deceasedDateFieldSpecified;
    
    private string nurseryTypeField;
    
    private string uniqueIdField;
    
    private string caregiverMiddleNameField;
    
    private string caregiverSocialSecurityNumberField;
    
    private string caregiverCountryField;
    
    private string caregiverMobilePhoneField;
    
    private string caregiverEmailField;
    
    public byte version {
        get => versionField;
        set => versionField = value;
    }
    
    public string BabyRace {
        get => babyRaceField;
        set => babyRaceField = value;
    }
    
    public string ReasonNotTested {
        get => reasonNotTestedField;
        set => reasonNotTestedField = value;
    }
    
    public string MotherMedicalId {
        get => motherMedicalIdField;
        set => motherMedicalIdField = value;
    }
    
    public string CaregiverAddress1 {
        get => caregiverAddress1Field;
        set => caregiverAddress1Field = value;
    }
    
    public string CaregiverAddress2 {
        get => caregiverAddress2Field;
        set => caregiverAddress2Field = value;
    }
    
    public string CaregiverCity {
        get => caregiverCityField;
        set => caregiverCityField = value;
    }
    
    public string CaregiverZIP {
        get => caregiverZIPField;
        set => caregiverZIPField = value;
    }
    
    public string CaregiverPhone {
        get => caregiverPhoneField;
        set => caregiverPhoneField = value;
    }
    
    public string CaregiverState {
        get => caregiverStateField;
        set => caregiverStateField = value;
    }
    
    public string InsuranceCode {
        get => insuranceCodeField;
        set => insuranceCodeField = value;
    }
    
    public string CaregiverLanguage {
        get => caregiverLanguageField;
        set => caregiverLanguageField = value;
    }
    
    public string CaregiverRelation {
        get => caregiverRelationField;
        set => caregiverRelationField = value;
    }
    
    public string TrackingVariable1 {
        get => trackingVariable1Field;
        set => trackingVariable1Field = value;
    }
    
    public string TrackingVariable2 {
        get => trackingVariable2Field;
        set => trackingVariable2Field = value;
    }
    
    public string TimeOfBirth {
        get => timeOfBirthField;
        set => timeOfBirthField = value;
    }
    
    public System.DateTime DeceasedDate {
        get => deceasedDateField;
        set => deceasedDateField = value;
    }
    
    [XmlIgnore]
    public bool DeceasedDateSpecified {
        get => deceasedDateFieldSpecified;
        set => deceasedDateFieldSpecified = value;
    }
    
    public string NurseryType {
        get => nurseryTypeField;
        set => nurseryTypeField = value;
    }
    
    public string UniqueId {
        get => uniqueIdField;
        set => uniqueIdField = value;
    }
    
    public string CaregiverMiddleName {
        get => caregiverMiddleNameField;
        set => caregiverMiddleNameField = value;
    }
    
    public string CaregiverSocialSecurityNumber {
        get => caregiverSocialSecurityNumberField;
        set => caregiverSocialSecurityNumberField = value;
    }
    
    public string CaregiverCountry {
        get => caregiverCountryField;
        set => caregiverCountryField = value;
    }
    
    public string CaregiverMobilePhone {
        get => caregiverMobilePhoneField;
        set => caregiverMobilePhoneField = value;
    }
    
    public string CaregiverEmail {
        get => caregiverEmailField;
        set => caregiverEmailField = value;
    }
}
