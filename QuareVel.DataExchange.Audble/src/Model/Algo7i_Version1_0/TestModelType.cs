namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.audio-vendor.example/audbleXml")]
    public class TestModelType {
        
        private byte versionField;
        
        private ProtocolType testTypeField;
        
        private System.DateTime testDateTimeField;
        
        private EarType earTypeField;
        
        private LeftTestResultType left_ResultField;
        
        private RightTestResultType right_ResultField;
        
        private string durationField;
        
        private string pediatricianField;
        
        private string medicationField;
        
        private string physicianField;
        
        private string examinerField;
        
        private string reasonField;
        
        private string referredByField;
        
        private string testFacilityField;
        
        private string commentField;
        
        private string otherField;
        
        private string conclusionField;
        
        private string recommendationField;
        
        private string interpretationField;
        
        private string testInfoField;
        
        private string locationField;
        
        private LocationTypeType locationTypeField;
        
        private string hourOffsetField;
        
        private string minuteOffsetField;
        
        private string testGroupField;
        
        private ExamType examTypeField;
        
        private string importUserField;
        
        private System.DateTime importDateField;
        
        private string deviceSerialNumberField;
        
        private string probeSerialNumberField;
        
        private string collectingDeviceField;
        
        private string transportSystemField;
        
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
        
        private string audiologistField;
        
        private string uniqueIdField;
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public ProtocolType TestType {
            get {
                return this.testTypeField;
            }
            set {
                this.testTypeField = value;
            }
        }
        
        public System.DateTime TestDateTime {
            get {
                return this.testDateTimeField;
            }
            set {
                this.testDateTimeField = value;
            }
        }
        
        public EarType EarType {
            get {
                return this.earTypeField;
            }
            set {
                this.earTypeField = value;
            }
        }
        
        public LeftTestResultType Left_Result {
            get {
                return this.left_ResultField;
            }
            set {
                this.left_ResultField = value;
            }
        }
        
        public RightTestResultType Right_Result {
            get {
                return this.right_ResultField;
            }
            set {
                this.right_ResultField = value;
            }
        }
        
        public string Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public string Pediatrician {
            get {
                return this.pediatricianField;
            }
            set {
                this.pediatricianField = value;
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
        
        public string Physician {
            get {
                return this.physicianField;
            }
            set {
                this.physicianField = value;
            }
        }
        
        public string Examiner {
            get {
                return this.examinerField;
            }
            set {
                this.examinerField = value;
            }
        }
        
        public string Reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
        
        public string ReferredBy {
            get {
                return this.referredByField;
            }
            set {
                this.referredByField = value;
            }
        }
        
        public string TestFacility {
            get {
                return this.testFacilityField;
            }
            set {
                this.testFacilityField = value;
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
        
        public string Other {
            get {
                return this.otherField;
            }
            set {
                this.otherField = value;
            }
        }
        
        public string Conclusion {
            get {
                return this.conclusionField;
            }
            set {
                this.conclusionField = value;
            }
        }
        
        public string Recommendation {
            get {
                return this.recommendationField;
            }
            set {
                this.recommendationField = value;
            }
        }
        
        public string Interpretation {
            get {
                return this.interpretationField;
            }
            set {
                this.interpretationField = value;
            }
        }
        
        public string TestInfo {
            get {
                return this.testInfoField;
            }
            set {
                this.testInfoField = value;
            }
        }
        
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public LocationTypeType LocationType {
            get {
                return this.locationTypeField;
            }
            set {
                this.locationTypeField = value;
            }
        }
        
        public string HourOffset {
            get {
                return this.hourOffsetField;
            }
            set {
                this.hourOffsetField = value;
            }
        }
        
        public string MinuteOffset {
            get {
                return this.minuteOffsetField;
            }
            set {
                this.minuteOffsetField = value;
            }
        }
        
        public string TestGroup {
            get {
                return this.testGroupField;
            }
            set {
                this.testGroupField = value;
            }
        }
        
        public ExamType ExamType {
            get {
                return this.examTypeField;
            }
            set {
                this.examTypeField = value;
            }
        }
        
        public string ImportUser {
            get {
                return this.importUserField;
            }
            set {
                this.importUserField = value;
            }
        }
        
        public System.DateTime ImportDate {
            get {
                return this.importDateField;
            }
            set {
                this.importDateField = value;
            }
        }
        
        public string DeviceSerialNumber {
            get {
                return this.deviceSerialNumberField;
            }
            set {
                this.deviceSerialNumberField = value;
            }
        }
        
        public string ProbeSerialNumber {
            get {
                return this.probeSerialNumberField;
            }
            set {
                this.probeSerialNumberField = value;
            }
        }
        
        public string CollectingDevice {
            get {
                return this.collectingDeviceField;
            }
            set {
                this.collectingDeviceField = value;
            }
        }
        
        public string TransportSystem {
            get {
                return this.transportSystemField;
            }
            set {
                this.transportSystemField = value;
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
        
        public string Audiologist {
            get {
                return this.audiologistField;
            }
            set {
                this.audiologistField = value;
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
}
