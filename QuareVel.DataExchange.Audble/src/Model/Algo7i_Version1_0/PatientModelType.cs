namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class PatientModelType {
    
    private byte versionField;
    
    private string patientIdField;
    
    private string alternateRecordNumberField;
    
    private string firstNameField;
    
    private string lastNameField;
    
    private string middleInitialField;
    
    private string alsoKnownAsField;
    
    private System.DateTime birthdateField;
    
    private string birthLocationField;
    
    private string birthOrderField;
    
    private float gestationalAgeField;
    
    private bool gestationalAgeFieldSpecified;
    
    private GenderType genderField;
    
    private string address1Field;
    
    private string address2Field;
    
    private string cityField;
    
    private string stateField;
    
    private string postalCodeField;
    
    private string countryField;
    
    private string primaryLanguageField;
    
    private string nationalityField;
    
    private float heightField;
    
    private bool heightFieldSpecified;
    
    private float weightField;
    
    private bool weightFieldSpecified;
    
    private System.DateTime appointmentDateField;
    
    private bool appointmentDateFieldSpecified;
    
    private System.DateTime transferDateField;
    
    private bool transferDateFieldSpecified;
    
    private string transferLocationField;
    
    private string telephoneField;
    
    private string mobilePhoneField;
    
    private string currentPediatricianField;
    
    private string physicianField;
    
    private string mothersFirstNameField;
    
    private string mothersLastNameField;
    
    private string mothersMaidenNameField;
    
    private System.DateTime mothersBirthdateField;
    
    private bool mothersBirthdateFieldSpecified;
    
    private string maternalRaceField;
    
    private string mothersAlsoKnownAsField;
    
    private string mothersEducationField;
    
    private string mothersLanguageField;
    
    private string emailField;
    
    private string caregiverFirstNameField;
    
    private string caregiverLastNameField;
    
    private string commentField;
    
    private string notScreenedReasonsField;
    
    private string otherField;
    
    private System.DateTime dischargeDateField;
    
    private bool dischargeDateFieldSpecified;
    
    private NICUStatusType nICUStatusField;
    
    private ConsentStatusType consentStatusField;
    
    private IsInpatientType isInpatientField;
    
    private RiskFactorsPresenceType riskFactorsPresenceField;
    
    private LeftTestResultType lE_AbrResultField;
    
    private RightTestResultType rE_AbrResultField;
    
    private LeftTestResultType lE_TEResultField;
    
    private RightTestResultType rE_TEResultField;
    
    private LeftTestResultType lE_DPResultField;
    
    private RightTestResultType rE_DPResultField;
    
    private System.DateTime latestTestDateField;
    
    private bool latestTestDateFieldSpecified;
    
    private DiagnosticsType diagnosticsField;
    
    private bool sameKeyResolvedField;
    
    private bool sameKeyResolvedFieldSpecified;
    
    private string userText1Field;
    
    private string userText2Field;
    
    private string userText3Field;
    
    private string userText4Field;
    
    private string userText5Field;
    
    private System.DateTime userDate1Field;
    
    private bool userDate1FieldSpecified;
    
    private System.DateTime userDate2Field;
    
    private bool userDate2FieldSpecified;
    
    private System.DateTime userDate3Field;
    
    private bool userDate3FieldSpecified;
    
    private System.DateTime userDate4Field;
    
    private bool userDate4FieldSpecified;
    
    private System.DateTime userDate5Field;
    
    private bool userDate5FieldSpecified;
    
    private string userMemo1Field;
    
    private string userMemo2Field;
    
    private string userMemo3Field;
    
    private string userMemo4Field;
    
    private string userMemo5Field;
    
    private bool userLogical1Field;
    
    private bool userLogical1FieldSpecified;
    
    private bool userLogical2Field;
    
    private bool userLogical2FieldSpecified;
    
    private bool userLogical3Field;
    
    private bool userLogical3FieldSpecified;
    
    private bool userLogical4Field;
    
    private bool userLogical4FieldSpecified;
    
    private bool userLogical5Field;
    
    private bool userLogical5FieldSpecified;
    
    private string uniqueIdField;
    
    private System.DateTime exportDateField;
    
    private string archiveDateField;
    
    private string audiologistField;
    
    private string medicationField;
    
    private string patientBirthSiteField;
    
    private string motherTitleField;
    
    private string motherMiddleNameField;
    
    private string motherSocialSecurityNumberField;
    
    private string hospitalIDField;

    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }

    public string PatientId {
        get {
            return this.patientIdField;
        }
        set {
            this.patientIdField = value;
        }
    }

    public string AlternateRecordNumber {
        get {
            return this.alternateRecordNumberField;
        }
        set {
            this.alternateRecordNumberField = value;
        }
    }

    public string FirstName {
        get {
            return this.firstNameField;
        }
        set {
            this.firstNameField = value;
        }
    }

    public string LastName {
        get {
            return this.lastNameField;
        }
        set {
            this.lastNameField = value;
        }
    }

    public string MiddleInitial {
        get {
            return this.middleInitialField;
        }
        set {
            this.middleInitialField = value;
        }
    }

    public string AlsoKnownAs {
        get {
            return this.alsoKnownAsField;
        }
        set {
            this.alsoKnownAsField = value;
        }
    }

    public System.DateTime Birthdate {
        get {
            return this.birthdateField;
        }
        set {
            this.birthdateField = value;
        }
    }

    public string BirthLocation {
        get {
            return this.birthLocationField;
        }
        set {
            this.birthLocationField = value;
        }
    }

    public string BirthOrder {
        get {
            return this.birthOrderField;
        }
        set {
            this.birthOrderField = value;
        }
    }

    public float GestationalAge {
        get {
            return this.gestationalAgeField;
        }
        set {
            this.gestationalAgeField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool GestationalAgeSpecified {
        get {
            return this.gestationalAgeFieldSpecified;
        }
        set {
            this.gestationalAgeFieldSpecified = value;
        }
    }

    public GenderType Gender {
        get {
            return this.genderField;
        }
        set {
            this.genderField = value;
        }
    }

    public string Address1 {
        get {
            return this.address1Field;
        }
        set {
            this.address1Field = value;
        }
    }

    public string Address2 {
        get {
            return this.address2Field;
        }
        set {
            this.address2Field = value;
        }
    }

    public string City {
        get {
            return this.cityField;
        }
        set {
            this.cityField = value;
        }
    }

    public string State {
        get {
            return this.stateField;
        }
        set {
            this.stateField = value;
        }
    }

    public string PostalCode {
        get {
            return this.postalCodeField;
        }
        set {
            this.postalCodeField = value;
        }
    }

    public string Country {
        get {
            return this.countryField;
        }
        set {
            this.countryField = value;
        }
    }

    public string PrimaryLanguage {
        get {
            return this.primaryLanguageField;
        }
        set {
            this.primaryLanguageField = value;
        }
    }

    public string Nationality {
        get {
            return this.nationalityField;
        }
        set {
            this.nationalityField = value;
        }
    }

    public float Height {
        get {
            return this.heightField;
        }
        set {
            this.heightField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool HeightSpecified {
        get {
            return this.heightFieldSpecified;
        }
        set {
            this.heightFieldSpecified = value;
        }
    }

    public float Weight {
        get {
            return this.weightField;
        }
        set {
            this.weightField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool WeightSpecified {
        get {
            return this.weightFieldSpecified;
        }
        set {
            this.weightFieldSpecified = value;
        }
    }

    public System.DateTime AppointmentDate {
        get {
            return this.appointmentDateField;
        }
        set {
            this.appointmentDateField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AppointmentDateSpecified {
        get {
            return this.appointmentDateFieldSpecified;
        }
        set {
            this.appointmentDateFieldSpecified = value;
        }
    }

    public System.DateTime TransferDate {
        get {
            return this.transferDateField;
        }
        set {
            this.transferDateField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TransferDateSpecified {
        get {
            return this.transferDateFieldSpecified;
        }
        set {
            this.transferDateFieldSpecified = value;
        }
    }

    public string TransferLocation {
        get {
            return this.transferLocationField;
        }
        set {
            this.transferLocationField = value;
        }
    }

    public string Telephone {
        get {
            return this.telephoneField;
        }
        set {
            this.telephoneField = value;
        }
    }

    public string MobilePhone {
        get {
            return this.mobilePhoneField;
        }
        set {
            this.mobilePhoneField = value;
        }
    }

    public string CurrentPediatrician {
        get {
            return this.currentPediatricianField;
        }
        set {
            this.currentPediatricianField = value;
        }
    }

    public string Physician {
        get {
            return this.physicianField;
        }
        set {
            this.physicianField = value;
        }
    }

    public string MothersFirstName {
        get {
            return this.mothersFirstNameField;
        }
        set {
            this.mothersFirstNameField = value;
        }
    }

    public string MothersLastName {
        get {
            return this.mothersLastNameField;
        }
        set {
            this.mothersLastNameField = value;
        }
    }

    public string MothersMaidenName {
        get {
            return this.mothersMaidenNameField;
        }
        set {
            this.mothersMaidenNameField = value;
        }
    }

    public System.DateTime MothersBirthdate {
        get {
            return this.mothersBirthdateField;
        }
        set {
            this.mothersBirthdateField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MothersBirthdateSpecified {
        get {
            return this.mothersBirthdateFieldSpecified;
        }
        set {
            this.mothersBirthdateFieldSpecified = value;
        }
    }

    public string MaternalRace {
        get {
            return this.maternalRaceField;
        }
        set {
            this.maternalRaceField = value;
        }
    }

    public string MothersAlsoKnownAs {
        get {
            return this.mothersAlsoKnownAsField;
        }
        set {
            this.mothersAlsoKnownAsField = value;
        }
    }

    public string MothersEducation {
        get {
            return this.mothersEducationField;
        }
        set {
            this.mothersEducationField = value;
        }
    }

    public string MothersLanguage {
        get {
            return this.mothersLanguageField;
        }
        set {
            this.mothersLanguageField = value;
        }
    }

    public string Email {
        get {
            return this.emailField;
        }
        set {
            this.emailField = value;
        }
    }

    public string CaregiverFirstName {
        get {
            return this.caregiverFirstNameField;
        }
        set {
            this.caregiverFirstNameField = value;
        }
    }

    public string CaregiverLastName {
        get {
            return this.caregiverLastNameField;
        }
        set {
            this.caregiverLastNameField = value;
        }
    }

    public string Comment {
        get {
            return this.commentField;
        }
        set {
            this.commentField = value;
        }
    }

    public string NotScreenedReasons {
        get {
            return this.notScreenedReasonsField;
        }
        set {
            this.notScreenedReasonsField = value;
        }
    }

    public string Other {
        get {
            return this.otherField;
        }
        set {
            this.otherField = value;
        }
    }

    public System.DateTime DischargeDate {
        get {
            return this.dischargeDateField;
        }
        set {
            this.dischargeDateField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DischargeDateSpecified {
        get {
            return this.dischargeDateFieldSpecified;
        }
        set {
            this.dischargeDateFieldSpecified = value;
        }
    }

    public NICUStatusType NICUStatus {
        get {
            return this.nICUStatusField;
        }
        set {
            this.nICUStatusField = value;
        }
    }

    public ConsentStatusType ConsentStatus {
        get {
            return this.consentStatusField;
        }
        set {
            this.consentStatusField = value;
        }
    }

    public IsInpatientType IsInpatient {
        get {
            return this.isInpatientField;
        }
        set {
            this.isInpatientField = value;
        }
    }

    public RiskFactorsPresenceType RiskFactorsPresence {
        get {
            return this.riskFactorsPresenceField;
        }
        set {
            this.riskFactorsPresenceField = value;
        }
    }

    public LeftTestResultType LE_AbrResult {
        get {
            return this.lE_AbrResultField;
        }
        set {
            this.lE_AbrResultField = value;
        }
    }

    public RightTestResultType RE_AbrResult {
        get {
            return this.rE_AbrResultField;
        }
        set {
            this.rE_AbrResultField = value;
        }
    }

    public LeftTestResultType LE_TEResult {
        get {
            return this.lE_TEResultField;
        }
        set {
            this.lE_TEResultField = value;
        }
    }

    public RightTestResultType RE_TEResult {
        get {
            return this.rE_TEResultField;
        }
        set {
            this.rE_TEResultField = value;
        }
    }

    public LeftTestResultType LE_DPResult {
        get {
            return this.lE_DPResultField;
        }
        set {
            this.lE_DPResultField = value;
        }
    }

    public RightTestResultType RE_DPResult {
        get {
            return this.rE_DPResultField;
        }
        set {
            this.rE_DPResultField = value;
        }
    }

    public System.DateTime LatestTestDate {
        get {
            return this.latestTestDateField;
        }
        set {
            this.latestTestDateField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LatestTestDateSpecified {
        get {
            return this.latestTestDateFieldSpecified;
        }
        set {
            this.latestTestDateFieldSpecified = value;
        }
    }

    public DiagnosticsType Diagnostics {
        get {
            return this.diagnosticsField;
        }
        set {
            this.diagnosticsField = value;
        }
    }

    public bool SameKeyResolved {
        get {
            return this.sameKeyResolvedField;
        }
        set {
            this.sameKeyResolvedField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SameKeyResolvedSpecified {
        get {
            return this.sameKeyResolvedFieldSpecified;
        }
        set {
            this.sameKeyResolvedFieldSpecified = value;
        }
    }

    public string UserText1 {
        get {
            return this.userText1Field;
        }
        set {
            this.userText1Field = value;
        }
    }

    public string UserText2 {
        get {
            return this.userText2Field;
        }
        set {
            this.userText2Field = value;
        }
    }

    public string UserText3 {
        get {
            return this.userText3Field;
        }
        set {
            this.userText3Field = value;
        }
    }

    public string UserText4 {
        get {
            return this.userText4Field;
        }
        set {
            this.userText4Field = value;
        }
    }

    public string UserText5 {
        get {
            return this.userText5Field;
        }
        set {
            this.userText5Field = value;
        }
    }

    public System.DateTime UserDate1 {
        get {
            return this.userDate1Field;
        }
        set {
            this.userDate1Field = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UserDate1Specified {
        get {
            return this.userDate1FieldSpecified;
        }
        set {
            this.userDate1FieldSpecified = value;
        }
    }

    public System.DateTime UserDate2 {
        get {
            return this.userDate2Field;
        }
        set {
            this.userDate2Field = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UserDate2Specified {
        get {
            return this.userDate2FieldSpecified;
        }
        set {
            this.userDate2FieldSpecified = value;
        }
    }

    public System.DateTime UserDate3 {
        get {
            return this.userDate3Field;
        }
        set {
            this.userDate3Field = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UserDate3Specified {
        get {
            return this.userDate3FieldSpecified;
        }
        set {
            this.userDate3FieldSpecified = value;
        }
    }

    public System.DateTime UserDate4 {
        get {
            return this.userDate4Field;
        }
        set {
            this.userDate4Field = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UserDate4Specified {
        get {
            return this.userDate4FieldSpecified;
        }
        set {
            this.userDate4FieldSpecified = value;
        }
    }

    public System.DateTime UserDate5 {
        get {
            return this.userDate5Field;
        }
        set {
            this.userDate5Field = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UserDate5Specified {
        get {
            return this.userDate5FieldSpecified;
        }
        set {
            this.userDate5FieldSpecified = value;
        }
    }

    public string UserMemo1 {
        get {
            return this.userMemo1Field;
        }
        set {
            this.userMemo1Field = value;
        }
    }

    public string UserMemo2 {
        get {
            return this.userMemo2Field;
        }
        set {
            this.userMemo2Field = value;
        }
    }

    public string UserMemo3 {
        get {
            return this.userMemo3Field;
        }
        set {
            this.userMemo3Field = value;
        }
    }

    public string UserMemo4 {
        get {
            return this.userMemo4Field;
        }
        set {
            this.userMemo4Field = value;
        }
    }

    public string UserMemo5 {
        get {
            return this.userMemo5Field;
        }
        set {
            this.userMemo5Field = value;
        }
    }

    public bool UserLogical1 {
        get {
            return this.userLogical1Field;
        }
        set {
            this.userLogical1Field = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UserLogical1Specified {
        get {
            return this.userLogical1FieldSpecified;
        }
        set {
            this.userLogical1FieldSpecified = value;
        }
    }

    public bool UserLogical2 {
        get {
            return this.userLogical2Field;
        }
        set {
            this.userLogical2Field = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UserLogical2Specified {
        get {
            return this.userLogical2FieldSpecified;
        }
        set {
            this.userLogical2FieldSpecified = value;
        }
    }

    public bool UserLogical3 {
        get {
            return this.userLogical3Field;
        }
        set {
            this.userLogical3Field = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UserLogical3Specified {
        get {
            return this.userLogical3FieldSpecified;
        }
        set {
            this.userLogical3FieldSpecified = value;
        }
    }

    public bool UserLogical4 {
        get {
            return this.userLogical4Field;
        }
        set {
            this.userLogical4Field = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UserLogical4Specified {
        get {
            return this.userLogical4FieldSpecified;
        }
        set {
            this.userLogical4FieldSpecified = value;
        }
    }

    public bool UserLogical5 {
        get {
            return this.userLogical5Field;
        }
        set {
            this.userLogical5Field = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UserLogical5Specified {
        get {
            return this.userLogical5FieldSpecified;
        }
        set {
            this.userLogical5FieldSpecified = value;
        }
    }

    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }

    public System.DateTime ExportDate {
        get {
            return this.exportDateField;
        }
        set {
            this.exportDateField = value;
        }
    }

    public string ArchiveDate {
        get {
            return this.archiveDateField;
        }
        set {
            this.archiveDateField = value;
        }
    }

    public string Audiologist {
        get {
            return this.audiologistField;
        }
        set {
            this.audiologistField = value;
        }
    }

    public string Medication {
        get {
            return this.medicationField;
        }
        set {
            this.medicationField = value;
        }
    }

    public string PatientBirthSite {
        get {
            return this.patientBirthSiteField;
        }
        set {
            this.patientBirthSiteField = value;
        }
    }

    public string MotherTitle {
        get {
            return this.motherTitleField;
        }
        set {
            this.motherTitleField = value;
        }
    }

    public string MotherMiddleName {
        get {
            return this.motherMiddleNameField;
        }
        set {
            this.motherMiddleNameField = value;
        }
    }

    public string MotherSocialSecurityNumber {
        get {
            return this.motherSocialSecurityNumberField;
        }
        set {
            this.motherSocialSecurityNumberField = value;
        }
    }

    public string HospitalID {
        get {
            return this.hospitalIDField;
        }
        set {
            this.hospitalIDField = value;
        }
    }
}

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class GenderType {
    
    private GenderId idField;
    
    private GenderValue valueField;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public GenderId id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }

    [System.Xml.Serialization.XmlTextAttribute()]
    public GenderValue Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class _SystemModelType {
    
    private SystemModelType systemModelField;
    
    private string idField;

    public SystemModelType SystemModel {
        get {
            return this.systemModelField;
        }
        set {
            this.systemModelField = value;
        }
    }

    public string Id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
}

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class SystemModelType {
    
    private byte versionField;
    
    private string firmwareVersionField;
    
    private string softwareVersionField;
    
    private string hardwareVersionField;
    
    private byte hardwareTypeField;
    
    private byte compatibleHardwareTypeField;
    
    private string hardwareSerialNumberField;
    
    private System.DateTime manufacturingDateField;
    
    private string uniqueIdField;

    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }

    public string FirmwareVersion {
        get {
            return this.firmwareVersionField;
        }
        set {
            this.firmwareVersionField = value;
        }
    }

    public string SoftwareVersion {
        get {
            return this.softwareVersionField;
        }
        set {
            this.softwareVersionField = value;
        }
    }

    public string HardwareVersion {
        get {
            return this.hardwareVersionField;
        }
        set {
            this.hardwareVersionField = value;
        }
    }

    public byte HardwareType {
        get {
            return this.hardwareTypeField;
        }
        set {
            this.hardwareTypeField = value;
        }
    }

    public byte CompatibleHardwareType {
        get {
            return this.compatibleHardwareTypeField;
        }
        set {
            this.compatibleHardwareTypeField = value;
        }
    }

    public string HardwareSerialNumber {
        get {
            return this.hardwareSerialNumberField;
        }
        set {
            this.hardwareSerialNumberField = value;
        }
    }

    public System.DateTime ManufacturingDate {
        get {
            return this.manufacturingDateField;
        }
        set {
            this.manufacturingDateField = value;
        }
    }

    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class _ProbeModelType {
    
    private ProbeModelType probeModelField;
    
    private string idField;

    public ProbeModelType ProbeModel {
        get {
            return this.probeModelField;
        }
        set {
            this.probeModelField = value;
        }
    }

    public string Id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
}

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class ProbeModelType {
    
    private byte versionField;
    
    private string serialNumberField;
    
    private string versionField1;
    
    private byte probeTypeField;
    
    private byte compatibleTypeField;
    
    private System.DateTime calibrationDateField;
    
    private System.DateTime nextCalibrationDateField;
    
    private ATACalibrationDataType calibrationDataField;
    
    private string uniqueIdField;

    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }

    public string SerialNumber {
        get {
            return this.serialNumberField;
        }
        set {
            this.serialNumberField = value;
        }
    }

    public string Version {
        get {
            return this.versionField1;
        }
        set {
            this.versionField1 = value;
        }
    }

    public byte ProbeType {
        get {
            return this.probeTypeField;
        }
        set {
            this.probeTypeField = value;
        }
    }

    public byte CompatibleType {
        get {
            return this.compatibleTypeField;
        }
        set {
            this.compatibleTypeField = value;
        }
    }

    public System.DateTime CalibrationDate {
        get {
            return this.calibrationDateField;
        }
        set {
            this.calibrationDateField = value;
        }
    }

    public System.DateTime NextCalibrationDate {
        get {
            return this.nextCalibrationDateField;
        }
        set {
            this.nextCalibrationDateField = value;
        }
    }

    public ATACalibrationDataType CalibrationData {
        get {
            return this.calibrationDataField;
        }
        set {
            this.calibrationDataField = value;
        }
    }

    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class ATACalibrationDataType {
    
    private byte versionField;
    
    private uint lE_thres_micField;
    
    private uint rE_thres_micField;
    
    private uint lE_min_acousticField;
    
    private uint lE_max_acousticField;
    
    private uint rE_min_acousticField;
    
    private uint rE_max_acousticField;
    
    private ushort dB_calLevel1Field;
    
    private uint lE_calLevel1Field;
    
    private uint rE_calLevel1Field;
    
    private ushort dB_calLevel2Field;
    
    private uint lE_calLevel2Field;
    
    private uint rE_calLevel2Field;
    
    private ushort dB_calLevel3Field;
    
    private uint lE_calLevel3Field;
    
    private uint rE_calLevel3Field;
    
    private ushort dB_calLevel4Field;
    
    private uint lE_calLevel4Field;
    
    private uint rE_calLevel4Field;
    
    private ushort dB_calLevel5Field;
    
    private uint lE_calLevel5Field;
    
    private uint rE_calLevel5Field;
    
    private string typeField;

    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }

    public uint LE_thres_mic {
        get {
            return this.lE_thres_micField;
        }
        set {
            this.lE_thres_micField = value;
        }
    }

    public uint RE_thres_mic {
        get {
            return this.rE_thres_micField;
        }
        set {
            this.rE_thres_micField = value;
        }
    }

    public uint LE_min_acoustic {
        get {
            return this.lE_min_acousticField;
        }
        set {
            this.lE_min_acousticField = value;
        }
    }

    public uint LE_max_acoustic {
        get {
            return this.lE_max_acousticField;
        }
        set {
            this.lE_max_acousticField = value;
        }
    }

    public uint RE_min_acoustic {
        get {
            return this.rE_min_acousticField;
        }
        set {
            this.rE_min_acousticField = value;
        }
    }

    public uint RE_max_acoustic {
        get {
            return this.rE_max_acousticField;
        }
        set {
            this.rE_max_acousticField = value;
        }
    }

    public ushort DB_calLevel1 {
        get {
            return this.dB_calLevel1Field;
        }
        set {
            this.dB_calLevel1Field = value;
        }
    }

    public uint LE_calLevel1 {
        get {
            return this.lE_calLevel1Field;
        }
        set {
            this.lE_calLevel1Field = value;
        }
    }

    public uint RE_calLevel1 {
        get {
            return this.rE_calLevel1Field;
        }
        set {
            this.rE_calLevel1Field = value;
        }
    }

    public ushort DB_calLevel2 {
        get {
            return this.dB_calLevel2Field;
        }
        set {
            this.dB_calLevel2Field = value;
        }
    }

    public uint LE_calLevel2 {
        get {
            return this.lE_calLevel2Field;
        }
        set {
            this.lE_calLevel2Field = value;
        }
    }

    public uint RE_calLevel2 {
        get {
            return this.rE_calLevel2Field;
        }
        set {
            this.rE_calLevel2Field = value;
        }
    }

    public ushort DB_calLevel3 {
        get {
            return this.dB_calLevel3Field;
        }
        set {
            this.dB_calLevel3Field = value;
        }
    }

    public uint LE_calLevel3 {
        get {
            return this.lE_calLevel3Field;
        }
        set {
            this.lE_calLevel3Field = value;
        }
    }

    public uint RE_calLevel3 {
        get {
            return this.rE_calLevel3Field;
        }
        set {
            this.rE_calLevel3Field = value;
        }
    }

    public ushort DB_calLevel4 {
        get {
            return this.dB_calLevel4Field;
        }
        set {
            this.dB_calLevel4Field = value;
        }
    }

    public uint LE_calLevel4 {
        get {
            return this.lE_calLevel4Field;
        }
        set {
            this.lE_calLevel4Field = value;
        }
    }

    public uint RE_calLevel4 {
        get {
            return this.rE_calLevel4Field;
        }
        set {
            this.rE_calLevel4Field = value;
        }
    }

    public ushort DB_calLevel5 {
        get {
            return this.dB_calLevel5Field;
        }
        set {
            this.dB_calLevel5Field = value;
        }
    }

    public uint LE_calLevel5 {
        get {
            return this.lE_calLevel5Field;
        }
        set {
            this.lE_calLevel5Field = value;
        }
    }

    public uint RE_calLevel5 {
        get {
            return this.rE_calLevel5Field;
        }
        set {
            this.rE_calLevel5Field = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
}

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class _PreampModelType {
    
    private PreampModelType preampModelField;
    
    private string idField;

    public PreampModelType PreampModel {
        get {
            return this.preampModelField;
        }
        set {
            this.preampModelField = value;
        }
    }

    public string Id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
}

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class PreampModelType {
    
    private byte versionField;
    
    private string serialNumberField;
    
    private string versionField1;
    
    private byte preampTypeField;
    
    private byte compatibleTypeField;
    
    private System.DateTime manufacturingDateField;
    
    private string uniqueIdField;

    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }

    public string SerialNumber {
        get {
            return this.serialNumberField;
        }
        set {
            this.serialNumberField = value;
        }
    }

    public string Version {
        get {
            return this.versionField1;
        }
        set {
            this.versionField1 = value;
        }
    }

    public byte PreampType {
        get {
            return this.preampTypeField;
        }
        set {
            this.preampTypeField = value;
        }
    }

    public byte CompatibleType {
        get {
            return this.compatibleTypeField;
        }
        set {
            this.compatibleTypeField = value;
        }
    }

    public System.DateTime ManufacturingDate {
        get {
            return this.manufacturingDateField;
        }
        set {
            this.manufacturingDateField = value;
        }
    }

    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}
