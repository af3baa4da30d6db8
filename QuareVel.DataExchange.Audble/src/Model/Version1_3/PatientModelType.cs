using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_3;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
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
    
    private string gestationalAgeField;
    
    private GenderType genderField;
    
    private string address1Field;
    
    private string address2Field;
    
    private string cityField;
    
    private string stateField;
    
    private string postalCodeField;
    
    private string countryField;
    
    private string primaryLanguageField;
    
    private string nationalityField;
    
    private string heightField;
    
    private string weightField;
    
    private System.DateTime appointmentDateField;
    
    private System.DateTime transferDateField;
    
    private string transferLocationField;
    
    private string telephoneField;
    
    private string mobilePhoneField;
    
    private string currentPediatricianField;
    
    private string physicianField;
    
    private string mothersFirstNameField;
    
    private string mothersLastNameField;
    
    private string mothersMaidenNameField;
    
    private System.DateTime mothersBirthdateField;
    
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
    
    private DiagnosticsType diagnosticsField;
    
    private bool sameKeyResolvedField;
    
    private string userText1Field;
    
    private string userText2Field;
    
    private string userText3Field;
    
    private string userText4Field;
    
    private string userText5Field;
    
    private System.DateTime userDate1Field;
    
    private System.DateTime userDate2Field;
    
    private System.DateTime userDate3Field;
    
    private System.DateTime userDate4Field;
    
    private System.DateTime userDate5Field;
    
    private string userMemo1Field;
    
    private string userMemo2Field;
    
    private string userMemo3Field;
    
    private string userMemo4Field;
    
    private string userMemo5Field;
    
    private bool userLogical1Field;
    
    private bool userLogical2Field;
    
    private bool userLogical3Field;
    
    private bool userLogical4Field;
    
    private bool userLogical5Field;
    
    private string uniqueIdField;
    
    private System.DateTime exportDateField;
    
    private System.DateTime archiveDateField;
    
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
    
    public string GestationalAge {
        get {
            return this.gestationalAgeField;
        }
        set {
            this.gestationalAgeField = value;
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
    
    public string Height {
        get {
            return this.heightField;
        }
        set {
            this.heightField = value;
        }
    }
    
    public string Weight {
        get {
            return this.weightField;
        }
        set {
            this.weightField = value;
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
    
    public System.DateTime TransferDate {
        get {
            return this.transferDateField;
        }
        set {
            this.transferDateField = value;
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
    
    public System.DateTime UserDate2 {
        get {
            return this.userDate2Field;
        }
        set {
            this.userDate2Field = value;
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
    
    public System.DateTime UserDate4 {
        get {
            return this.userDate4Field;
        }
        set {
            this.userDate4Field = value;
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
    
    public bool UserLogical2 {
        get {
            return this.userLogical2Field;
        }
        set {
            this.userLogical2Field = value;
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
    
    public bool UserLogical4 {
        get {
            return this.userLogical4Field;
        }
        set {
            this.userLogical4Field = value;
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
    
    public System.DateTime ArchiveDate {
        get {
            return this.archiveDateField;
        }
        set {
            this.archiveDateField = value;
        }
    }
}
