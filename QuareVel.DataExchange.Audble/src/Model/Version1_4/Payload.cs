namespace QuareVel.DataExchange.Audble.Model.Version1_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class LeftEarResultType {
    
    private byte versionField;
    
    private int nSweepField;
    
    private int lrField;
    
    private short shiftField;
    
    private string binoRanField;
    
    private string abrSumField;
    
    private string lRValueField;
    
    private ushort lRCountField;
    
    private string typeField;
    
    /// <remarks/>
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    public int NSweep {
        get {
            return this.nSweepField;
        }
        set {
            this.nSweepField = value;
        }
    }
    
    /// <remarks/>
    public int Lr {
        get {
            return this.lrField;
        }
        set {
            this.lrField = value;
        }
    }
    
    /// <remarks/>
    public short Shift {
        get {
            return this.shiftField;
        }
        set {
            this.shiftField = value;
        }
    }
    
    /// <remarks/>
    public string BinoRan {
        get {
            return this.binoRanField;
        }
        set {
            this.binoRanField = value;
        }
    }
    
    /// <remarks/>
    public string AbrSum {
        get {
            return this.abrSumField;
        }
        set {
            this.abrSumField = value;
        }
    }
    
    /// <remarks/>
    public string LRValue {
        get {
            return this.lRValueField;
        }
        set {
            this.lRValueField = value;
        }
    }
    
    /// <remarks/>
    public ushort LRCount {
        get {
            return this.lRCountField;
        }
        set {
            this.lRCountField = value;
        }
    }
    
    /// <remarks/>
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

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class RightEarResultType {
    
    private byte versionField;
    
    private int nSweepField;
    
    private int lrField;
    
    private short shiftField;
    
    private string binoRanField;
    
    private string abrSumField;
    
    private string lRValueField;
    
    private ushort lRCountField;
    
    private string typeField;
    
    /// <remarks/>
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    public int NSweep {
        get {
            return this.nSweepField;
        }
        set {
            this.nSweepField = value;
        }
    }
    
    /// <remarks/>
    public int Lr {
        get {
            return this.lrField;
        }
        set {
            this.lrField = value;
        }
    }
    
    /// <remarks/>
    public short Shift {
        get {
            return this.shiftField;
        }
        set {
            this.shiftField = value;
        }
    }
    
    /// <remarks/>
    public string BinoRan {
        get {
            return this.binoRanField;
        }
        set {
            this.binoRanField = value;
        }
    }
    
    /// <remarks/>
    public string AbrSum {
        get {
            return this.abrSumField;
        }
        set {
            this.abrSumField = value;
        }
    }
    
    /// <remarks/>
    public string LRValue {
        get {
            return this.lRValueField;
        }
        set {
            this.lRValueField = value;
        }
    }
    
    /// <remarks/>
    public ushort LRCount {
        get {
            return this.lRCountField;
        }
        set {
            this.lRCountField = value;
        }
    }
    
    /// <remarks/>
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

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class A3i_ABRModelType {
    
    private byte versionField;
    
    private string firmwareVersionField;
    
    private ScreeningMethodType methodField;
    
    private ScreeningApplicationType applicationField;
    
    private ushort percent_AmbientField;
    
    private ushort percent_MyogenicField;
    
    private RightEarResultType rightEarField;
    
    private LeftEarResultType leftEarField;
    
    private string uniqueIdField;
    
    /// <remarks/>
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    public string FirmwareVersion {
        get {
            return this.firmwareVersionField;
        }
        set {
            this.firmwareVersionField = value;
        }
    }
    
    /// <remarks/>
    public ScreeningMethodType Method {
        get {
            return this.methodField;
        }
        set {
            this.methodField = value;
        }
    }
    
    /// <remarks/>
    public ScreeningApplicationType Application {
        get {
            return this.applicationField;
        }
        set {
            this.applicationField = value;
        }
    }
    
    /// <remarks/>
    public ushort Percent_Ambient {
        get {
            return this.percent_AmbientField;
        }
        set {
            this.percent_AmbientField = value;
        }
    }
    
    /// <remarks/>
    public ushort Percent_Myogenic {
        get {
            return this.percent_MyogenicField;
        }
        set {
            this.percent_MyogenicField = value;
        }
    }
    
    /// <remarks/>
    public RightEarResultType RightEar {
        get {
            return this.rightEarField;
        }
        set {
            this.rightEarField = value;
        }
    }
    
    /// <remarks/>
    public LeftEarResultType LeftEar {
        get {
            return this.leftEarField;
        }
        set {
            this.leftEarField = value;
        }
    }
    
    /// <remarks/>
    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class ExamType {
    
    private ExamId idField;
    
    private ExamValue valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public ExamId id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public ExamValue Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class LocationTypeType {
    
    private LocationTypeId idField;
    
    private LocationTypeValue valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public LocationTypeId id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public LocationTypeValue Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class ProtocolType {
    
    private ProtocolId idField;
    
    private ProtocolValue valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public ProtocolId id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public ProtocolValue Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

/// <remarks/>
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
    
    /// <remarks/>
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    public ProtocolType TestType {
        get {
            return this.testTypeField;
        }
        set {
            this.testTypeField = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime TestDateTime {
        get {
            return this.testDateTimeField;
        }
        set {
            this.testDateTimeField = value;
        }
    }
    
    /// <remarks/>
    public EarType EarType {
        get {
            return this.earTypeField;
        }
        set {
            this.earTypeField = value;
        }
    }
    
    /// <remarks/>
    public LeftTestResultType Left_Result {
        get {
            return this.left_ResultField;
        }
        set {
            this.left_ResultField = value;
        }
    }
    
    /// <remarks/>
    public RightTestResultType Right_Result {
        get {
            return this.right_ResultField;
        }
        set {
            this.right_ResultField = value;
        }
    }
    
    /// <remarks/>
    public string Duration {
        get {
            return this.durationField;
        }
        set {
            this.durationField = value;
        }
    }
    
    /// <remarks/>
    public string Pediatrician {
        get {
            return this.pediatricianField;
        }
        set {
            this.pediatricianField = value;
        }
    }
    
    /// <remarks/>
    public string Medication {
        get {
            return this.medicationField;
        }
        set {
            this.medicationField = value;
        }
    }
    
    /// <remarks/>
    public string Physician {
        get {
            return this.physicianField;
        }
        set {
            this.physicianField = value;
        }
    }
    
    /// <remarks/>
    public string Examiner {
        get {
            return this.examinerField;
        }
        set {
            this.examinerField = value;
        }
    }
    
    /// <remarks/>
    public string Reason {
        get {
            return this.reasonField;
        }
        set {
            this.reasonField = value;
        }
    }
    
    /// <remarks/>
    public string ReferredBy {
        get {
            return this.referredByField;
        }
        set {
            this.referredByField = value;
        }
    }
    
    /// <remarks/>
    public string TestFacility {
        get {
            return this.testFacilityField;
        }
        set {
            this.testFacilityField = value;
        }
    }
    
    /// <remarks/>
    public string Comment {
        get {
            return this.commentField;
        }
        set {
            this.commentField = value;
        }
    }
    
    /// <remarks/>
    public string Other {
        get {
            return this.otherField;
        }
        set {
            this.otherField = value;
        }
    }
    
    /// <remarks/>
    public string Conclusion {
        get {
            return this.conclusionField;
        }
        set {
            this.conclusionField = value;
        }
    }
    
    /// <remarks/>
    public string Recommendation {
        get {
            return this.recommendationField;
        }
        set {
            this.recommendationField = value;
        }
    }
    
    /// <remarks/>
    public string Interpretation {
        get {
            return this.interpretationField;
        }
        set {
            this.interpretationField = value;
        }
    }
    
    /// <remarks/>
    public string TestInfo {
        get {
            return this.testInfoField;
        }
        set {
            this.testInfoField = value;
        }
    }
    
    /// <remarks/>
    public string Location {
        get {
            return this.locationField;
        }
        set {
            this.locationField = value;
        }
    }
    
    /// <remarks/>
    public LocationTypeType LocationType {
        get {
            return this.locationTypeField;
        }
        set {
            this.locationTypeField = value;
        }
    }
    
    /// <remarks/>
    public string HourOffset {
        get {
            return this.hourOffsetField;
        }
        set {
            this.hourOffsetField = value;
        }
    }
    
    /// <remarks/>
    public string MinuteOffset {
        get {
            return this.minuteOffsetField;
        }
        set {
            this.minuteOffsetField = value;
        }
    }
    
    /// <remarks/>
    public string TestGroup {
        get {
            return this.testGroupField;
        }
        set {
            this.testGroupField = value;
        }
    }
    
    /// <remarks/>
    public ExamType ExamType {
        get {
            return this.examTypeField;
        }
        set {
            this.examTypeField = value;
        }
    }
    
    /// <remarks/>
    public string ImportUser {
        get {
            return this.importUserField;
        }
        set {
            this.importUserField = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime ImportDate {
        get {
            return this.importDateField;
        }
        set {
            this.importDateField = value;
        }
    }
    
    /// <remarks/>
    public string DeviceSerialNumber {
        get {
            return this.deviceSerialNumberField;
        }
        set {
            this.deviceSerialNumberField = value;
        }
    }
    
    /// <remarks/>
    public string ProbeSerialNumber {
        get {
            return this.probeSerialNumberField;
        }
        set {
            this.probeSerialNumberField = value;
        }
    }
    
    /// <remarks/>
    public string CollectingDevice {
        get {
            return this.collectingDeviceField;
        }
        set {
            this.collectingDeviceField = value;
        }
    }
    
    /// <remarks/>
    public string TransportSystem {
        get {
            return this.transportSystemField;
        }
        set {
            this.transportSystemField = value;
        }
    }
    
    /// <remarks/>
    public string UserText1 {
        get {
            return this.userText1Field;
        }
        set {
            this.userText1Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText2 {
        get {
            return this.userText2Field;
        }
        set {
            this.userText2Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText3 {
        get {
            return this.userText3Field;
        }
        set {
            this.userText3Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText4 {
        get {
            return this.userText4Field;
        }
        set {
            this.userText4Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText5 {
        get {
            return this.userText5Field;
        }
        set {
            this.userText5Field = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate1 {
        get {
            return this.userDate1Field;
        }
        set {
            this.userDate1Field = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate2 {
        get {
            return this.userDate2Field;
        }
        set {
            this.userDate2Field = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate3 {
        get {
            return this.userDate3Field;
        }
        set {
            this.userDate3Field = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate4 {
        get {
            return this.userDate4Field;
        }
        set {
            this.userDate4Field = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate5 {
        get {
            return this.userDate5Field;
        }
        set {
            this.userDate5Field = value;
        }
    }
    
    /// <remarks/>
    public string UserMemo1 {
        get {
            return this.userMemo1Field;
        }
        set {
            this.userMemo1Field = value;
        }
    }
    
    /// <remarks/>
    public string UserMemo2 {
        get {
            return this.userMemo2Field;
        }
        set {
            this.userMemo2Field = value;
        }
    }
    
    /// <remarks/>
    public string UserMemo3 {
        get {
            return this.userMemo3Field;
        }
        set {
            this.userMemo3Field = value;
        }
    }
    
    /// <remarks/>
    public string UserMemo4 {
        get {
            return this.userMemo4Field;
        }
        set {
            this.userMemo4Field = value;
        }
    }
    
    /// <remarks/>
    public string UserMemo5 {
        get {
            return this.userMemo5Field;
        }
        set {
            this.userMemo5Field = value;
        }
    }
    
    /// <remarks/>
    public bool UserLogical1 {
        get {
            return this.userLogical1Field;
        }
        set {
            this.userLogical1Field = value;
        }
    }
    
    /// <remarks/>
    public bool UserLogical2 {
        get {
            return this.userLogical2Field;
        }
        set {
            this.userLogical2Field = value;
        }
    }
    
    /// <remarks/>
    public bool UserLogical3 {
        get {
            return this.userLogical3Field;
        }
        set {
            this.userLogical3Field = value;
        }
    }
    
    /// <remarks/>
    public bool UserLogical4 {
        get {
            return this.userLogical4Field;
        }
        set {
            this.userLogical4Field = value;
        }
    }
    
    /// <remarks/>
    public bool UserLogical5 {
        get {
            return this.userLogical5Field;
        }
        set {
            this.userLogical5Field = value;
        }
    }
    
    /// <remarks/>
    public string Audiologist {
        get {
            return this.audiologistField;
        }
        set {
            this.audiologistField = value;
        }
    }
    
    /// <remarks/>
    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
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
    
    private string uniqueIdField;
    
    /// <remarks/>
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    public string BabyRace {
        get {
            return this.babyRaceField;
        }
        set {
            this.babyRaceField = value;
        }
    }
    
    /// <remarks/>
    public string ReasonNotTested {
        get {
            return this.reasonNotTestedField;
        }
        set {
            this.reasonNotTestedField = value;
        }
    }
    
    /// <remarks/>
    public string MotherMedicalId {
        get {
            return this.motherMedicalIdField;
        }
        set {
            this.motherMedicalIdField = value;
        }
    }
    
    /// <remarks/>
    public string CaregiverAddress1 {
        get {
            return this.caregiverAddress1Field;
        }
        set {
            this.caregiverAddress1Field = value;
        }
    }
    
    /// <remarks/>
    public string CaregiverAddress2 {
        get {
            return this.caregiverAddress2Field;
        }
        set {
            this.caregiverAddress2Field = value;
        }
    }
    
    /// <remarks/>
    public string CaregiverCity {
        get {
            return this.caregiverCityField;
        }
        set {
            this.caregiverCityField = value;
        }
    }
    
    /// <remarks/>
    public string CaregiverZIP {
        get {
            return this.caregiverZIPField;
        }
        set {
            this.caregiverZIPField = value;
        }
    }
    
    /// <remarks/>
    public string CaregiverPhone {
        get {
            return this.caregiverPhoneField;
        }
        set {
            this.caregiverPhoneField = value;
        }
    }
    
    /// <remarks/>
    public string CaregiverState {
        get {
            return this.caregiverStateField;
        }
        set {
            this.caregiverStateField = value;
        }
    }
    
    /// <remarks/>
    public string InsuranceCode {
        get {
            return this.insuranceCodeField;
        }
        set {
            this.insuranceCodeField = value;
        }
    }
    
    /// <remarks/>
    public string CaregiverLanguage {
        get {
            return this.caregiverLanguageField;
        }
        set {
            this.caregiverLanguageField = value;
        }
    }
    
    /// <remarks/>
    public string CaregiverRelation {
        get {
            return this.caregiverRelationField;
        }
        set {
            this.caregiverRelationField = value;
        }
    }
    
    /// <remarks/>
    public string TrackingVariable1 {
        get {
            return this.trackingVariable1Field;
        }
        set {
            this.trackingVariable1Field = value;
        }
    }
    
    /// <remarks/>
    public string TrackingVariable2 {
        get {
            return this.trackingVariable2Field;
        }
        set {
            this.trackingVariable2Field = value;
        }
    }
    
    /// <remarks/>
    public string TimeOfBirth {
        get {
            return this.timeOfBirthField;
        }
        set {
            this.timeOfBirthField = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime DeceasedDate {
        get {
            return this.deceasedDateField;
        }
        set {
            this.deceasedDateField = value;
        }
    }
    
    /// <remarks/>
    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class ES3_PatientExtensionModelType {
    
    private byte versionField;
    
    private bool onWorklistField;
    
    private long patientKeyField;
    
    private string customField1Field;
    
    private string customField2Field;
    
    private string customField3Field;
    
    private string customField4Field;
    
    private bool readOnlyField;
    
    private string lastModifiedByUserField;
    
    private System.DateTime lastModifiedDateField;
    
    private string uniqueIdField;
    
    /// <remarks/>
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    public bool OnWorklist {
        get {
            return this.onWorklistField;
        }
        set {
            this.onWorklistField = value;
        }
    }
    
    /// <remarks/>
    public long PatientKey {
        get {
            return this.patientKeyField;
        }
        set {
            this.patientKeyField = value;
        }
    }
    
    /// <remarks/>
    public string CustomField1 {
        get {
            return this.customField1Field;
        }
        set {
            this.customField1Field = value;
        }
    }
    
    /// <remarks/>
    public string CustomField2 {
        get {
            return this.customField2Field;
        }
        set {
            this.customField2Field = value;
        }
    }
    
    /// <remarks/>
    public string CustomField3 {
        get {
            return this.customField3Field;
        }
        set {
            this.customField3Field = value;
        }
    }
    
    /// <remarks/>
    public string CustomField4 {
        get {
            return this.customField4Field;
        }
        set {
            this.customField4Field = value;
        }
    }
    
    /// <remarks/>
    public bool ReadOnly {
        get {
            return this.readOnlyField;
        }
        set {
            this.readOnlyField = value;
        }
    }
    
    /// <remarks/>
    public string LastModifiedByUser {
        get {
            return this.lastModifiedByUserField;
        }
        set {
            this.lastModifiedByUserField = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime LastModifiedDate {
        get {
            return this.lastModifiedDateField;
        }
        set {
            this.lastModifiedDateField = value;
        }
    }
    
    /// <remarks/>
    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class A5PatientExtensionType {
    
    private byte versionField;
    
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
    
    private string uniqueIdField;
    
    /// <remarks/>
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    public string UserText1 {
        get {
            return this.userText1Field;
        }
        set {
            this.userText1Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText2 {
        get {
            return this.userText2Field;
        }
        set {
            this.userText2Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText3 {
        get {
            return this.userText3Field;
        }
        set {
            this.userText3Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText4 {
        get {
            return this.userText4Field;
        }
        set {
            this.userText4Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText5 {
        get {
            return this.userText5Field;
        }
        set {
            this.userText5Field = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate1 {
        get {
            return this.userDate1Field;
        }
        set {
            this.userDate1Field = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate2 {
        get {
            return this.userDate2Field;
        }
        set {
            this.userDate2Field = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate3 {
        get {
            return this.userDate3Field;
        }
        set {
            this.userDate3Field = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate4 {
        get {
            return this.userDate4Field;
        }
        set {
            this.userDate4Field = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate5 {
        get {
            return this.userDate5Field;
        }
        set {
            this.userDate5Field = value;
        }
    }
    
    /// <remarks/>
    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class Adam_PatientModelType {
    
    private byte versionField;
    
    private string heightField;
    
    private string weightField;
    
    private string handednessField;
    
    private string historyField;
    
    private string userNumberField;
    
    private System.DateTime userDateField;
    
    private bool userLogicalField;
    
    private string userMemoField;
    
    private string userText1Field;
    
    private string userText2Field;
    
    private string birthLocationField;
    
    private string statusField;
    
    private string riskFactorsField;
    
    private string memoCombo1Field;
    
    private string memoCombo2Field;
    
    private string textCombo1Field;
    
    private string textCombo2Field;
    
    private string uniqueIdField;
    
    /// <remarks/>
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    public string Height {
        get {
            return this.heightField;
        }
        set {
            this.heightField = value;
        }
    }
    
    /// <remarks/>
    public string Weight {
        get {
            return this.weightField;
        }
        set {
            this.weightField = value;
        }
    }
    
    /// <remarks/>
    public string Handedness {
        get {
            return this.handednessField;
        }
        set {
            this.handednessField = value;
        }
    }
    
    /// <remarks/>
    public string History {
        get {
            return this.historyField;
        }
        set {
            this.historyField = value;
        }
    }
    
    /// <remarks/>
    public string UserNumber {
        get {
            return this.userNumberField;
        }
        set {
            this.userNumberField = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate {
        get {
            return this.userDateField;
        }
        set {
            this.userDateField = value;
        }
    }
    
    /// <remarks/>
    public bool UserLogical {
        get {
            return this.userLogicalField;
        }
        set {
            this.userLogicalField = value;
        }
    }
    
    /// <remarks/>
    public string UserMemo {
        get {
            return this.userMemoField;
        }
        set {
            this.userMemoField = value;
        }
    }
    
    /// <remarks/>
    public string UserText1 {
        get {
            return this.userText1Field;
        }
        set {
            this.userText1Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText2 {
        get {
            return this.userText2Field;
        }
        set {
            this.userText2Field = value;
        }
    }
    
    /// <remarks/>
    public string BirthLocation {
        get {
            return this.birthLocationField;
        }
        set {
            this.birthLocationField = value;
        }
    }
    
    /// <remarks/>
    public string Status {
        get {
            return this.statusField;
        }
        set {
            this.statusField = value;
        }
    }
    
    /// <remarks/>
    public string RiskFactors {
        get {
            return this.riskFactorsField;
        }
        set {
            this.riskFactorsField = value;
        }
    }
    
    /// <remarks/>
    public string MemoCombo1 {
        get {
            return this.memoCombo1Field;
        }
        set {
            this.memoCombo1Field = value;
        }
    }
    
    /// <remarks/>
    public string MemoCombo2 {
        get {
            return this.memoCombo2Field;
        }
        set {
            this.memoCombo2Field = value;
        }
    }
    
    /// <remarks/>
    public string TextCombo1 {
        get {
            return this.textCombo1Field;
        }
        set {
            this.textCombo1Field = value;
        }
    }
    
    /// <remarks/>
    public string TextCombo2 {
        get {
            return this.textCombo2Field;
        }
        set {
            this.textCombo2Field = value;
        }
    }
    
    /// <remarks/>
    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class ABaer_PatientModelType {
    
    private byte versionField;
    
    private string heightField;
    
    private string weightField;
    
    private string handednessField;
    
    private string historyField;
    
    private string userNumberField;
    
    private System.DateTime userDateField;
    
    private bool userLogicalField;
    
    private string userMemoField;
    
    private string userText1Field;
    
    private string userText2Field;
    
    private string userText3Field;
    
    private string statusField;
    
    private string riskFactorsField;
    
    private string memoCombo1Field;
    
    private string memoCombo2Field;
    
    private string textCombo1Field;
    
    private string textCombo2Field;
    
    private string uniqueIdField;
    
    /// <remarks/>
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    public string Height {
        get {
            return this.heightField;
        }
        set {
            this.heightField = value;
        }
    }
    
    /// <remarks/>
    public string Weight {
        get {
            return this.weightField;
        }
        set {
            this.weightField = value;
        }
    }
    
    /// <remarks/>
    public string Handedness {
        get {
            return this.handednessField;
        }
        set {
            this.handednessField = value;
        }
    }
    
    /// <remarks/>
    public string History {
        get {
            return this.historyField;
        }
        set {
            this.historyField = value;
        }
    }
    
    /// <remarks/>
    public string UserNumber {
        get {
            return this.userNumberField;
        }
        set {
            this.userNumberField = value;
        }
    }
    
    /// <remarks/>
    public System.DateTime UserDate {
        get {
            return this.userDateField;
        }
        set {
            this.userDateField = value;
        }
    }
    
    /// <remarks/>
    public bool UserLogical {
        get {
            return this.userLogicalField;
        }
        set {
            this.userLogicalField = value;
        }
    }
    
    /// <remarks/>
    public string UserMemo {
        get {
            return this.userMemoField;
        }
        set {
            this.userMemoField = value;
        }
    }
    
    /// <remarks/>
    public string UserText1 {
        get {
            return this.userText1Field;
        }
        set {
            this.userText1Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText2 {
        get {
            return this.userText2Field;
        }
        set {
            this.userText2Field = value;
        }
    }
    
    /// <remarks/>
    public string UserText3 {
        get {
            return this.userText3Field;
        }
        set {
            this.userText3Field = value;
        }
    }
    
    /// <remarks/>
    public string Status {
        get {
            return this.statusField;
        }
        set {
            this.statusField = value;
        }
    }
    
    /// <remarks/>
    public string RiskFactors {
        get {
            return this.riskFactorsField;
        }
        set {
            this.riskFactorsField = value;
        }
    }
    
    /// <remarks/>
    public string MemoCombo1 {
        get {
            return this.memoCombo1Field;
        }
        set {
            this.memoCombo1Field = value;
        }
    }
    
    /// <remarks/>
    public string MemoCombo2 {
        get {
            return this.memoCombo2Field;
        }
        set {
            this.memoCombo2Field = value;
        }
    }
    
    /// <remarks/>
    public string TextCombo1 {
        get {
            return this.textCombo1Field;
        }
        set {
            this.textCombo1Field = value;
        }
    }
    
    /// <remarks/>
    public string TextCombo2 {
        get {
            return this.textCombo2Field;
        }
        set {
            this.textCombo2Field = value;
        }
    }
    
    /// <remarks/>
    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class RiskFactorValueType {
    
    private RiskFactorValueId idField;
    
    private RiskFactorValueValue valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public RiskFactorValueId id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public RiskFactorValueValue Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class DiagnosticsType {
    
    private DiagnosticsId idField;
    
    private DiagnosticsValue valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public DiagnosticsId id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public DiagnosticsValue Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class RiskFactorsPresenceType {
    
    private RiskFactorsPresenceId idField;
    
    private RiskFactorsPresenceValue valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public RiskFactorsPresenceId id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public RiskFactorsPresenceValue Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}
