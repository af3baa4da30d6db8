namespace QuareVel.DataExchange.Audble.Model.Version2_0 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class PatientModelType {
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=false)]
        public string PatientId {
            get {
                return this.patientIdField;
            }
            set {
                this.patientIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AlternateRecordNumber {
            get {
                return this.alternateRecordNumberField;
            }
            set {
                this.alternateRecordNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string MiddleInitial {
            get {
                return this.middleInitialField;
            }
            set {
                this.middleInitialField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string AlsoKnownAs {
            get {
                return this.alsoKnownAsField;
            }
            set {
                this.alsoKnownAsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public System.DateTime Birthdate {
            get {
                return this.birthdateField;
            }
            set {
                this.birthdateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string BirthLocation {
            get {
                return this.birthLocationField;
            }
            set {
                this.birthLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string BirthOrder {
            get {
                return this.birthOrderField;
            }
            set {
                this.birthOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string GestationalAge {
            get {
                return this.gestationalAgeField;
            }
            set {
                this.gestationalAgeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public GenderType Gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string Address1 {
            get {
                return this.address1Field;
            }
            set {
                this.address1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string Address2 {
            get {
                return this.address2Field;
            }
            set {
                this.address2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string PrimaryLanguage {
            get {
                return this.primaryLanguageField;
            }
            set {
                this.primaryLanguageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string Nationality {
            get {
                return this.nationalityField;
            }
            set {
                this.nationalityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public System.DateTime AppointmentDate {
            get {
                return this.appointmentDateField;
            }
            set {
                this.appointmentDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public System.DateTime TransferDate {
            get {
                return this.transferDateField;
            }
            set {
                this.transferDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string TransferLocation {
            get {
                return this.transferLocationField;
            }
            set {
                this.transferLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string Telephone {
            get {
                return this.telephoneField;
            }
            set {
                this.telephoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string MobilePhone {
            get {
                return this.mobilePhoneField;
            }
            set {
                this.mobilePhoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string CurrentPediatrician {
            get {
                return this.currentPediatricianField;
            }
            set {
                this.currentPediatricianField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string Physician {
            get {
                return this.physicianField;
            }
            set {
                this.physicianField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string MothersFirstName {
            get {
                return this.mothersFirstNameField;
            }
            set {
                this.mothersFirstNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string MothersLastName {
            get {
                return this.mothersLastNameField;
            }
            set {
                this.mothersLastNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string MothersMaidenName {
            get {
                return this.mothersMaidenNameField;
            }
            set {
                this.mothersMaidenNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public System.DateTime MothersBirthdate {
            get {
                return this.mothersBirthdateField;
            }
            set {
                this.mothersBirthdateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string MaternalRace {
            get {
                return this.maternalRaceField;
            }
            set {
                this.maternalRaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string MothersAlsoKnownAs {
            get {
                return this.mothersAlsoKnownAsField;
            }
            set {
                this.mothersAlsoKnownAsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string MothersEducation {
            get {
                return this.mothersEducationField;
            }
            set {
                this.mothersEducationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string MothersLanguage {
            get {
                return this.mothersLanguageField;
            }
            set {
                this.mothersLanguageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string CaregiverFirstName {
            get {
                return this.caregiverFirstNameField;
            }
            set {
                this.caregiverFirstNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string CaregiverLastName {
            get {
                return this.caregiverLastNameField;
            }
            set {
                this.caregiverLastNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public string NotScreenedReasons {
            get {
                return this.notScreenedReasonsField;
            }
            set {
                this.notScreenedReasonsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string Other {
            get {
                return this.otherField;
            }
            set {
                this.otherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public System.DateTime DischargeDate {
            get {
                return this.dischargeDateField;
            }
            set {
                this.dischargeDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public NICUStatusType NICUStatus {
            get {
                return this.nICUStatusField;
            }
            set {
                this.nICUStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public ConsentStatusType ConsentStatus {
            get {
                return this.consentStatusField;
            }
            set {
                this.consentStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public IsInpatientType IsInpatient {
            get {
                return this.isInpatientField;
            }
            set {
                this.isInpatientField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public RiskFactorsPresenceType RiskFactorsPresence {
            get {
                return this.riskFactorsPresenceField;
            }
            set {
                this.riskFactorsPresenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public LeftTestResultType LE_AbrResult {
            get {
                return this.lE_AbrResultField;
            }
            set {
                this.lE_AbrResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=49)]
        public RightTestResultType RE_AbrResult {
            get {
                return this.rE_AbrResultField;
            }
            set {
                this.rE_AbrResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public LeftTestResultType LE_TEResult {
            get {
                return this.lE_TEResultField;
            }
            set {
                this.lE_TEResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public RightTestResultType RE_TEResult {
            get {
                return this.rE_TEResultField;
            }
            set {
                this.rE_TEResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=52)]
        public LeftTestResultType LE_DPResult {
            get {
                return this.lE_DPResultField;
            }
            set {
                this.lE_DPResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=53)]
        public RightTestResultType RE_DPResult {
            get {
                return this.rE_DPResultField;
            }
            set {
                this.rE_DPResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=54)]
        public System.DateTime LatestTestDate {
            get {
                return this.latestTestDateField;
            }
            set {
                this.latestTestDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=55)]
        public DiagnosticsType Diagnostics {
            get {
                return this.diagnosticsField;
            }
            set {
                this.diagnosticsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=56)]
        public bool SameKeyResolved {
            get {
                return this.sameKeyResolvedField;
            }
            set {
                this.sameKeyResolvedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=57)]
        public string UserText1 {
            get {
                return this.userText1Field;
            }
            set {
                this.userText1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=58)]
        public string UserText2 {
            get {
                return this.userText2Field;
            }
            set {
                this.userText2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=59)]
        public string UserText3 {
            get {
                return this.userText3Field;
            }
            set {
                this.userText3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=60)]
        public string UserText4 {
            get {
                return this.userText4Field;
            }
            set {
                this.userText4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=61)]
        public string UserText5 {
            get {
                return this.userText5Field;
            }
            set {
                this.userText5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=62)]
        public System.DateTime UserDate1 {
            get {
                return this.userDate1Field;
            }
            set {
                this.userDate1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=63)]
        public System.DateTime UserDate2 {
            get {
                return this.userDate2Field;
            }
            set {
                this.userDate2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=64)]
        public System.DateTime UserDate3 {
            get {
                return this.userDate3Field;
            }
            set {
                this.userDate3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=65)]
        public System.DateTime UserDate4 {
            get {
                return this.userDate4Field;
            }
            set {
                this.userDate4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=66)]
        public System.DateTime UserDate5 {
            get {
                return this.userDate5Field;
            }
            set {
                this.userDate5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=67)]
        public string UserMemo1 {
            get {
                return this.userMemo1Field;
            }
            set {
                this.userMemo1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=68)]
        public string UserMemo2 {
            get {
                return this.userMemo2Field;
            }
            set {
                this.userMemo2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=69)]
        public string UserMemo3 {
            get {
                return this.userMemo3Field;
            }
            set {
                this.userMemo3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=70)]
        public string UserMemo4 {
            get {
                return this.userMemo4Field;
            }
            set {
                this.userMemo4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=71)]
        public string UserMemo5 {
            get {
                return this.userMemo5Field;
            }
            set {
                this.userMemo5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=72)]
        public bool UserLogical1 {
            get {
                return this.userLogical1Field;
            }
            set {
                this.userLogical1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=73)]
        public bool UserLogical2 {
            get {
                return this.userLogical2Field;
            }
            set {
                this.userLogical2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=74)]
        public bool UserLogical3 {
            get {
                return this.userLogical3Field;
            }
            set {
                this.userLogical3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=75)]
        public bool UserLogical4 {
            get {
                return this.userLogical4Field;
            }
            set {
                this.userLogical4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=76)]
        public bool UserLogical5 {
            get {
                return this.userLogical5Field;
            }
            set {
                this.userLogical5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=77)]
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=78)]
        public System.DateTime ExportDate {
            get {
                return this.exportDateField;
            }
            set {
                this.exportDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=79)]
        public System.DateTime ArchiveDate {
            get {
                return this.archiveDateField;
            }
            set {
                this.archiveDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class GenderType {
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class SystemModelType {
        
        private byte versionField;
        
        private string firmwareVersionField;
        
        private string softwareVersionField;
        
        private string hardwareVersionField;
        
        private byte hardwareTypeField;
        
        private byte compatibleHardwareTypeField;
        
        private string hardwareSerialNumberField;
        
        private System.DateTime manufacturingDateField;
        
        private string uniqueIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string FirmwareVersion {
            get {
                return this.firmwareVersionField;
            }
            set {
                this.firmwareVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string SoftwareVersion {
            get {
                return this.softwareVersionField;
            }
            set {
                this.softwareVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string HardwareVersion {
            get {
                return this.hardwareVersionField;
            }
            set {
                this.hardwareVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public byte HardwareType {
            get {
                return this.hardwareTypeField;
            }
            set {
                this.hardwareTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public byte CompatibleHardwareType {
            get {
                return this.compatibleHardwareTypeField;
            }
            set {
                this.compatibleHardwareTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string HardwareSerialNumber {
            get {
                return this.hardwareSerialNumberField;
            }
            set {
                this.hardwareSerialNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public System.DateTime ManufacturingDate {
            get {
                return this.manufacturingDateField;
            }
            set {
                this.manufacturingDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class _SystemModelType {
        
        private SystemModelType systemModelField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SystemModelType SystemModel {
            get {
                return this.systemModelField;
            }
            set {
                this.systemModelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class ATACalibrationDataType {
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public uint LE_thres_mic {
            get {
                return this.lE_thres_micField;
            }
            set {
                this.lE_thres_micField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public uint RE_thres_mic {
            get {
                return this.rE_thres_micField;
            }
            set {
                this.rE_thres_micField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public uint LE_min_acoustic {
            get {
                return this.lE_min_acousticField;
            }
            set {
                this.lE_min_acousticField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public uint LE_max_acoustic {
            get {
                return this.lE_max_acousticField;
            }
            set {
                this.lE_max_acousticField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public uint RE_min_acoustic {
            get {
                return this.rE_min_acousticField;
            }
            set {
                this.rE_min_acousticField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public uint RE_max_acoustic {
            get {
                return this.rE_max_acousticField;
            }
            set {
                this.rE_max_acousticField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ushort DB_calLevel1 {
            get {
                return this.dB_calLevel1Field;
            }
            set {
                this.dB_calLevel1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public uint LE_calLevel1 {
            get {
                return this.lE_calLevel1Field;
            }
            set {
                this.lE_calLevel1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public uint RE_calLevel1 {
            get {
                return this.rE_calLevel1Field;
            }
            set {
                this.rE_calLevel1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public ushort DB_calLevel2 {
            get {
                return this.dB_calLevel2Field;
            }
            set {
                this.dB_calLevel2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public uint LE_calLevel2 {
            get {
                return this.lE_calLevel2Field;
            }
            set {
                this.lE_calLevel2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public uint RE_calLevel2 {
            get {
                return this.rE_calLevel2Field;
            }
            set {
                this.rE_calLevel2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public ushort DB_calLevel3 {
            get {
                return this.dB_calLevel3Field;
            }
            set {
                this.dB_calLevel3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public uint LE_calLevel3 {
            get {
                return this.lE_calLevel3Field;
            }
            set {
                this.lE_calLevel3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public uint RE_calLevel3 {
            get {
                return this.rE_calLevel3Field;
            }
            set {
                this.rE_calLevel3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public ushort DB_calLevel4 {
            get {
                return this.dB_calLevel4Field;
            }
            set {
                this.dB_calLevel4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public uint LE_calLevel4 {
            get {
                return this.lE_calLevel4Field;
            }
            set {
                this.lE_calLevel4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public uint RE_calLevel4 {
            get {
                return this.rE_calLevel4Field;
            }
            set {
                this.rE_calLevel4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public ushort DB_calLevel5 {
            get {
                return this.dB_calLevel5Field;
            }
            set {
                this.dB_calLevel5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public uint LE_calLevel5 {
            get {
                return this.lE_calLevel5Field;
            }
            set {
                this.lE_calLevel5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class ProbeModelType {
        
        private byte versionField;
        
        private string serialNumberField;
        
        private string versionField1;
        
        private byte probeTypeField;
        
        private byte compatibleTypeField;
        
        private System.DateTime calibrationDateField;
        
        private System.DateTime nextCalibrationDateField;
        
        private ATACalibrationDataType calibrationDataField;
        
        private string uniqueIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Version {
            get {
                return this.versionField1;
            }
            set {
                this.versionField1 = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public byte ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public byte CompatibleType {
            get {
                return this.compatibleTypeField;
            }
            set {
                this.compatibleTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.DateTime CalibrationDate {
            get {
                return this.calibrationDateField;
            }
            set {
                this.calibrationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public System.DateTime NextCalibrationDate {
            get {
                return this.nextCalibrationDateField;
            }
            set {
                this.nextCalibrationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ATACalibrationDataType CalibrationData {
            get {
                return this.calibrationDataField;
            }
            set {
                this.calibrationDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class _ProbeModelType {
        
        private ProbeModelType probeModelField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ProbeModelType ProbeModel {
            get {
                return this.probeModelField;
            }
            set {
                this.probeModelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
