namespace QuareVel.DataExchange.Audble.Model.Version2_0;

using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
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

    private string audiologistField;

    private string uniqueIdField;

    [XmlElement(Order=0)]
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }

    [XmlElement(Order=1)]
    public ProtocolType TestType {
        get {
            return this.testTypeField;
        }
        set {
            this.testTypeField = value;
        }
    }

    [XmlElement(Order=2)]
    public System.DateTime TestDateTime {
        get {
            return this.testDateTimeField;
        }
        set {
            this.testDateTimeField = value;
        }
    }

    [XmlElement(Order=3)]
    public EarType EarType {
        get {
            return this.earTypeField;
        }
        set {
            this.earTypeField = value;
        }
    }

    [XmlElement(Order=4)]
    public LeftTestResultType Left_Result {
        get {
            return this.left_ResultField;
        }
        set {
            this.left_ResultField = value;
        }
    }

    [XmlElement(Order=5)]
    public RightTestResultType Right_Result {
        get {
            return this.right_ResultField;
        }
        set {
            this.right_ResultField = value;
        }
    }

    [XmlElement(Order=6)]
    public string Duration {
        get {
            return this.durationField;
        }
        set {
            this.durationField = value;
        }
    }

    [XmlElement(Order=7)]
    public string Pediatrician {
        get {
            return this.pediatricianField;
        }
        set {
            this.pediatricianField = value;
        }
    }

    [XmlElement(Order=8)]
    public string Medication {
        get {
            return this.medicationField;
        }
        set {
            this.medicationField = value;
        }
    }

    [XmlElement(Order=9)]
    public string Physician {
        get {
            return this.physicianField;
        }
        set {
            this.physicianField = value;
        }
    }

    [XmlElement(Order=10)]
    public string Examiner {
        get {
            return this.examinerField;
        }
        set {
            this.examinerField = value;
        }
    }

    [XmlElement(Order=11)]
    public string Reason {
        get {
            return this.reasonField;
        }
        set {
            this.reasonField = value;
        }
    }

    [XmlElement(Order=12)]
    public string ReferredBy {
        get {
            return this.referredByField;
        }
        set {
            this.referredByField = value;
        }
    }

    [XmlElement(Order=13)]
    public string TestFacility {
        get {
            return this.testFacilityField;
        }
        set {
            this.testFacilityField = value;
        }
    }

    [XmlElement(Order=14)]
    public string Comment {
        get {
            return this.commentField;
        }
        set {
            this.commentField = value;
        }
    }

    [XmlElement(Order=15)]
    public string Other {
        get {
            return this.otherField;
        }
        set {
            this.otherField = value;
        }
    }

    [XmlElement(Order=16)]
    public string Conclusion {
        get {
            return this.conclusionField;
        }
        set {
            this.conclusionField = value;
        }
    }

    [XmlElement(Order=17)]
    public string Recommendation {
        get {
            return this.recommendationField;
        }
        set {
            this.recommendationField = value;
        }
    }

    [XmlElement(Order=18)]
    public string Interpretation {
        get {
            return this.interpretationField;
        }
        set {
            this.interpretationField = value;
        }
    }

    [XmlElement(Order=19)]
    public string TestInfo {
        get {
            return this.testInfoField;
        }
        set {
            this.testInfoField = value;
        }
    }

    [XmlElement(Order=20)]
    public string Location {
        get {
            return this.locationField;
        }
        set {
            this.locationField = value;
        }
    }

    [XmlElement(Order=21)]
    public LocationTypeType LocationType {
        get {
            return this.locationTypeField;
        }
        set {
            this.locationTypeField = value;
        }
    }

    [XmlElement(Order=22)]
    public string HourOffset {
        get {
            return this.hourOffsetField;
        }
        set {
            this.hourOffsetField = value;
        }
    }

    [XmlElement(Order=23)]
    public string MinuteOffset {
        get {
            return this.minuteOffsetField;
        }
        set {
            this.minuteOffsetField = value;
        }
    }

    [XmlElement(Order=24)]
    public string TestGroup {
        get {
            return this.testGroupField;
        }
        set {
            this.testGroupField = value;
        }
    }

    [XmlElement(Order=25)]
    public ExamType ExamType {
        get {
            return this.examTypeField;
        }
        set {
            this.examTypeField = value;
        }
    }

    [XmlElement(Order=26)]
    public string ImportUser {
        get {
            return this.importUserField;
        }
        set {
            this.importUserField = value;
        }
    }

    [XmlElement(Order=27)]
    public System.DateTime ImportDate {
        get {
            return this.importDateField;
        }
        set {
            this.importDateField = value;
        }
    }

    [XmlElement(Order=28)]
    public string DeviceSerialNumber {
        get {
            return this.deviceSerialNumberField;
        }
        set {
            this.deviceSerialNumberField = value;
        }
    }

    [XmlElement(Order=29)]
    public string ProbeSerialNumber {
        get {
            return this.probeSerialNumberField;
        }
        set {
            this.probeSerialNumberField = value;
        }
    }

    [XmlElement(Order=30)]
    public string CollectingDevice {
        get {
            return this.collectingDeviceField;
        }
        set {
            this.collectingDeviceField = value;
        }
    }

    [XmlElement(Order=31)]
    public string TransportSystem {
        get {
            return this.transportSystemField;
        }
        set {
            this.transportSystemField = value;
        }
    }

    [XmlElement(Order=32)]
    public string UserText1 {
        get {
            return this.userText1Field;
        }
        set {
            this.userText1Field = value;
        }
    }

    [XmlElement(Order=33)]
    public string UserText2 {
        get {
            return this.userText2Field;
        }
        set {
            this.userText2Field = value;
        }
    }

    [XmlElement(Order=34)]
    public string UserText3 {
        get {
            return this.userText3Field;
        }
        set {
            this.userText3Field = value;
        }
    }

    [XmlElement(Order=35)]
    public string UserText4 {
        get {
            return this.userText4Field;
        }
        set {
            this.userText4Field = value;
        }
    }

    [XmlElement(Order=36)]
    public string UserText5 {
        get {
            return this.userText5Field;
        }
        set {
            this.userText5Field = value;
        }
    }

    [XmlElement(Order=37)]
    public System.DateTime UserDate1 {
        get {
            return this.userDate1Field;
        }
        set {
            this.userDate1Field = value;
        }
    }

    [XmlElement(Order=38)]
    public System.DateTime UserDate2 {
        get {
            return this.userDate2Field;
        }
        set {
            this.userDate2Field = value;
        }
    }

    [XmlElement(Order=39)]
    public System.DateTime UserDate3 {
        get {
            return this.userDate3Field;
        }
        set {
            this.userDate3Field = value;
        }
    }

    [XmlElement(Order=40)]
    public System.DateTime UserDate4 {
        get {
            return this.userDate4Field;
        }
        set {
            this.userDate4Field = value;
        }
    }

    [XmlElement(Order=41)]
    public System.DateTime UserDate5 {
        get {
            return this.userDate5Field;
        }
        set {
            this.userDate5Field = value;
        }
    }

    [XmlElement(Order=42)]
    public string UserMemo1 {
        get {
            return this.userMemo1Field;
        }
        set {
            this.userMemo1Field = value;
        }
    }

    [XmlElement(Order=43)]
    public string UserMemo2 {
        get {
            return this.userMemo2Field;
        }
        set {
            this.userMemo2Field = value;
        }
    }

    [XmlElement(Order=44)]
    public string UserMemo3 {
        get {
            return this.userMemo3Field;
        }
        set {
            this.userMemo3Field = value;
        }
    }

    [XmlElement(Order=45)]
    public string UserMemo4 {
        get {
            return this.userMemo4Field;
        }
        set {
            this.userMemo4Field = value;
        }
    }

    [XmlElement(Order=46)]
    public string UserMemo5 {
        get {
            return this.userMemo5Field;
        }
        set {
            this.userMemo5Field = value;
        }
    }

    [XmlElement(Order=47)]
    public bool UserLogical1 {
        get {
            return this.userLogical1Field;
        }
        set {
            this.userLogical1Field = value;
        }
    }

    [XmlElement(Order=48)]
    public bool UserLogical2 {
        get {
            return this.userLogical2Field;
        }
        set {
            this.userLogical2Field = value;
        }
    }

    [XmlElement(Order=49)]
    public bool UserLogical3 {
        get {
            return this.userLogical3Field;
        }
        set {
            this.userLogical3Field = value;
        }
    }

    [XmlElement(Order=50)]
    public bool UserLogical4 {
        get {
            return this.userLogical4Field;
        }
        set {
            this.userLogical4Field = value;
        }
    }

    [XmlElement(Order=51)]
    public bool UserLogical5 {
        get {
            return this.userLogical5Field;
        }
        set {
            this.userLogical5Field = value;
        }
    }

    [XmlElement(Order=52)]
    public string Audiologist {
        get {
            return this.audiologistField;
        }
        set {
            this.audiologistField = value;
        }
    }

    [XmlElement(Order=53)]
    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}
