// The coded values (an id attribute and a text value) and the record parts of the Audble 2.0 model
// that the generated Version2_0 files name; the codes follow the older Algo7i 1.0 model where it
// has them, the rest are the codes that the converters write.
namespace QuareVel.DataExchange.Audble.Model.Version2_0 {
    using System.Xml.Serialization;

    // Codes that no converter writes; their values are not known here.
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum DpResultEnumId {
    }

    /// <summary>
    /// Every enum and class in this namespace block carries XmlType with the same audbleXml
    /// namespace that A5_RightAbrDetailsType uses, so XmlSerializer gives these types the same
    /// namespace as the generated classes that hold them.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum DpResultEnumValue {
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum NotchFilterTypeId {
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum NotchFilterTypeValue {
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ProbeTypeId {
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ProbeTypeValue {
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ABRStimulusTypeEnumId {
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ABRStimulusTypeEnumValue {
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ES3_AabrStimulusLevelEnumId {
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ES3_AabrStimulusLevelEnumValue {
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ConsentStatusId {
        /// <summary>
        /// XmlEnum makes XmlSerializer write and read the member as the given digits. Item290 in
        /// ConsentStatusType.id comes out as id="290", so the C# member can be renamed without
        /// changing the XML, but the string in XmlEnum cannot.
        /// </summary>
        [XmlEnum("290")] Item290,
        [XmlEnum("291")] Item291,
        [XmlEnum("292")] Item292,
        [XmlEnum("293")] Item293,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ConsentStatusValue {
        /// <summary>
        /// This enum has no XmlEnum, so each member is written under its own name, and Value =
        /// ScreeningOnly becomes the element text ScreeningOnly. Renaming a member changes the XML.
        /// Empty is member 0, so an unset Value writes Empty.
        /// </summary>
        Empty,
        Unknown,
        Full,
        ScreeningOnly,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum DiagnosticsId {
        /// <summary>
        /// When deserializing, only the listed strings "350" and "351" are accepted for this
        /// attribute; XmlSerializer throws on any other text.
        /// </summary>
        [XmlEnum("350")] Item350,
        [XmlEnum("351")] Item351,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum DiagnosticsValue {
        No,
        Yes,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum EarId {
        /// <summary>
        /// These are the codes that EarType.id writes, for example id="12" for Item12. Nothing here
        /// ties a given id to a given EarValue member.
        /// </summary>
        [XmlEnum("10")] Item10,
        [XmlEnum("11")] Item11,
        [XmlEnum("12")] Item12,
        [XmlEnum("13")] Item13,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum EarValue {
        Empty,
        Left,
        Right,
        Both,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum EarScreeningStateId {
        /// <summary>
        /// There are thirteen codes, 110 through 122. EarScreeningStateType sets id and Value as
        /// two separate properties, so a converter must set both; no code here derives one from the
        /// other.
        /// </summary>
        [XmlEnum("110")] Item110,
        [XmlEnum("111")] Item111,
        [XmlEnum("112")] Item112,
        [XmlEnum("113")] Item113,
        [XmlEnum("114")] Item114,
        [XmlEnum("115")] Item115,
        [XmlEnum("116")] Item116,
        [XmlEnum("117")] Item117,
        [XmlEnum("118")] Item118,
        [XmlEnum("119")] Item119,
        [XmlEnum("120")] Item120,
        [XmlEnum("121")] Item121,
        [XmlEnum("122")] Item122,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum EarScreeningStateValue {
        /// <summary>
        /// Empty is member 0, so a new EarScreeningStateType that nobody filled in serializes as
        /// id="110" with text Empty.
        /// </summary>
        Empty,
        Idle,
        Pause,
        Testing,
        Refer,
        Pass,
        MaxTime,
        ExcessiveTestTime,
        ExcessiveMyogenicNoise,
        ExcessiveAmbientNoise,
        ExcessiveBias,
        LeadsReversed,
        Halted,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ExamId {
        [XmlEnum("170")] Item170,
        [XmlEnum("171")] Item171,
        [XmlEnum("172")] Item172,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ExamValue {
        /// <summary>
        /// These names are written verbatim, including the upper case and underscore, so FOLLOW_UP
        /// appears in the XML as FOLLOW_UP.
        /// </summary>
        UNKNOWN,
        INITIAL,
        FOLLOW_UP,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum GenderId {
        [XmlEnum("230")] Item230,
        [XmlEnum("231")] Item231,
        [XmlEnum("232")] Item232,
        [XmlEnum("233")] Item233,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum GenderValue {
        Empty,
        Unknown,
        Female,
        Male,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum IsInpatientId {
        /// <summary>
        /// These are the attribute codes for IsInpatientType, from "310" to "313".
        /// </summary>
        [XmlEnum("310")] Item310,
        [XmlEnum("311")] Item311,
        [XmlEnum("312")] Item312,
        [XmlEnum("313")] Item313,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum IsInpatientValue {
        /// <summary>
        /// Unlike most value enums here, member 0 is Unknown rather than Empty, so an unset
        /// IsInpatientType.Value writes Unknown.
        /// </summary>
        Unknown,
        No,
        Yes,
        All,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum LeftTestResultId {
        /// <summary>
        /// These are the codes "30" to "34" for the left ear's result attribute. Reading text
        /// outside this list makes deserialization throw.
        /// </summary>
        [XmlEnum("30")] Item30,
        [XmlEnum("31")] Item31,
        [XmlEnum("32")] Item32,
        [XmlEnum("33")] Item33,
        [XmlEnum("34")] Item34,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum LeftTestResultValue {
        Empty,
        Incomplete,
        Refer,
        Pass,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum RightTestResultId {
        /// <summary>
        /// The codes here jump from "50" to "52". An incoming id="51" has no member, so
        /// XmlSerializer rejects it when reading this attribute.
        /// </summary>
        [XmlEnum("50")] Item50,
        [XmlEnum("52")] Item52,
        [XmlEnum("53")] Item53,
        [XmlEnum("54")] Item54,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum RightTestResultValue {
        /// <summary>
        /// The member names are the XML text of the right ear's result.
        /// A5_RightAbrDetailsType.Result with id Item54 and Value Pass serializes as &lt;Result
        /// id="54"&gt;Pass&lt;/Result&gt;.
        /// </summary>
        Empty,
        Incomplete,
        Refer,
        Pass,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum NICUStatusId {
        /// <summary>
        /// The codes jump from "270" to "272", so only "270", "272" and "273" round-trip.
        /// </summary>
        [XmlEnum("270")] Item270,
        [XmlEnum("272")] Item272,
        [XmlEnum("273")] Item273,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum NICUStatusValue {
        Empty,
        No,
        Yes,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ProtocolId {
        /// <summary>
        /// These are the codes "250" to "255" that the protocol attribute can carry.
        /// </summary>
        [XmlEnum("250")] Item250,
        [XmlEnum("251")] Item251,
        [XmlEnum("252")] Item252,
        [XmlEnum("253")] Item253,
        [XmlEnum("254")] Item254,
        [XmlEnum("255")] Item255,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ProtocolValue {
        /// <summary>
        /// The member names, such as DPOAE_DIAGNOSTIC, are written exactly as spelled.
        /// </summary>
        UNKNOWN,
        ABR,
        TEOAE,
        DPOAE,
        DIAGNOSTIC,
        DPOAE_DIAGNOSTIC,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum LocationTypeId {
        /// <summary>
        /// These are the attribute codes "370" to "373" for the location type.
        /// </summary>
        [XmlEnum("370")] Item370,
        [XmlEnum("371")] Item371,
        [XmlEnum("372")] Item372,
        [XmlEnum("373")] Item373,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum LocationTypeValue {
        /// <summary>
        /// Undefined is member 0 and is therefore the default text when Value is not set.
        /// </summary>
        Undefined,
        Inpatient,
        Outpatient,
        HomeVisit,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum RiskFactorValueId {
        /// <summary>
        /// These are the codes "411" to "413" for a risk factor's value attribute.
        /// </summary>
        [XmlEnum("411")] Item411,
        [XmlEnum("412")] Item412,
        [XmlEnum("413")] Item413,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum RiskFactorValueValue {
        /// <summary>
        /// False and True here are enum names, not xs:boolean values, so they are written with a
        /// capital first letter ("False", "True"). Readers expecting "false" or "true" will not
        /// match them.
        /// </summary>
        Unknown,
        False,
        True,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum RiskFactorsPresenceId {
        /// <summary>
        /// With a single member, the default id is Item330, written as "330".
        /// </summary>
        [XmlEnum("330")] Item330,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum RiskFactorsPresenceValue {
        /// <summary>
        /// Unknown is the only member, so an instance built with defaults writes the text Unknown.
        /// </summary>
        Unknown,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ScreeningApplicationId {
        [XmlEnum("190")] Item190,
        [XmlEnum("191")] Item191,
        [XmlEnum("192")] Item192,
        [XmlEnum("193")] Item193,
        [XmlEnum("194")] Item194,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ScreeningApplicationValue {
        Empty,
        /// <summary>
        /// Names such as Amplitude25dBnHL become the element text unchanged, so keep their spelling
        /// and case.
        /// </summary>
        Amplitude25dBnHL,
        Amplitude30dBnHL,
        Amplitude35dBnHL,
        Amplitude40dBnHL,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ScreeningMethodId {
        [XmlEnum("210")] Item210,
        [XmlEnum("211")] Item211,
        [XmlEnum("212")] Item212,
        [XmlEnum("213")] Item213,
        [XmlEnum("214")] Item214,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public enum ScreeningMethodValue {
        Empty,
        LeftOnly,
        RightOnly,
        /// <summary>
        /// The member name is the XML text, so it must keep its spelling exactly as it stands;
        /// renaming it changes what is written and what can be read.
        /// </summary>
        LeftRightSequentialy,
        LeftRightSimultaneous,
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class RightTestResultType {
        /// <summary>
        /// XmlAttribute puts the code on the element as id="…" and XmlText makes the value the
        /// element's content. The element's name comes from the property that holds this object,
        /// for example Result in A5_RightAbrDetailsType.
        /// </summary>
        [XmlAttribute()] public RightTestResultId id { get; set; }
        [XmlText()] public RightTestResultValue Value { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ConsentStatusType {
        /// <summary>
        /// This follows the same attribute-plus-text shape: the code goes in the id attribute and
        /// the status name is the content.
        /// </summary>
        [XmlAttribute()] public ConsentStatusId id { get; set; }
        [XmlText()] public ConsentStatusValue Value { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class NICUStatusType {
        /// <summary>
        /// If the holding property is null, the whole element is omitted. An instance that is
        /// present always writes both id and text, even when they are defaults.
        /// </summary>
        [XmlAttribute()] public NICUStatusId id { get; set; }
        [XmlText()] public NICUStatusValue Value { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class EarType {
        /// <summary>
        /// This is used by A5_RightAbrDetailsType.TestedEar. A default instance writes id="10" with
        /// text Empty.
        /// </summary>
        [XmlAttribute()] public EarId id { get; set; }
        [XmlText()] public EarValue Value { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class EarScreeningStateType {
        /// <summary>
        /// This is used by A5_RightAbrDetailsType.FullResult. It carries the thirteen-member
        /// screening state pair.
        /// </summary>
        [XmlAttribute()] public EarScreeningStateId id { get; set; }
        [XmlText()] public EarScreeningStateValue Value { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class IsInpatientType {
        /// <summary>
        /// This is the same attribute-plus-text shape, with Unknown as the default text.
        /// </summary>
        [XmlAttribute()] public IsInpatientId id { get; set; }
        [XmlText()] public IsInpatientValue Value { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class RiskFactorsPresenceType {
        /// <summary>
        /// Because each enum has a single member, a default instance always serializes as id="330"
        /// with the text Unknown.
        /// </summary>
        [XmlAttribute()] public RiskFactorsPresenceId id { get; set; }
        [XmlText()] public RiskFactorsPresenceValue Value { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class DiagnosticsType {
        /// <summary>
        /// A default instance writes id="350" with the text No.
        /// </summary>
        [XmlAttribute()] public DiagnosticsId id { get; set; }
        [XmlText()] public DiagnosticsValue Value { get; set; }
    }

    /// <summary>
    /// AnonymousType=true means the XML schema type is declared inline under its containing element
    /// rather than as a named type. Properties without attributes are written as child elements
    /// named after the properties.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class MedicalRecordsPatientTestRecordTest {
        public TestModelType TestModel { get; set; }
        public MedicalRecordsPatientTestRecordTestTestExtensions TestExtensions { get; set; }
        /// <summary>
        /// XmlArrayItem writes a TestConfluenceReferences element that wraps one
        /// TestConfluenceReference element per string. A null array writes no wrapper element at
        /// all.
        /// </summary>
        [XmlArrayItem("TestConfluenceReference", IsNullable=false)] public string[] TestConfluenceReferences { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class MedicalRecordsPatientTestRecordTestTestExtensions {
        public A3i_ABRModelType A3i_ABRModel { get; set; }
        /// <summary>
        /// XmlSerializer treats a bool named after a property plus "Specified" as that property's
        /// switch. While it is false, A3i_ABRModel is not written even if it is set, and on reading
        /// it becomes true when the element is present. XmlIgnore keeps the flag itself out of the
        /// XML.
        /// </summary>
        [XmlIgnore()] public bool A3i_ABRModelSpecified { get; set; }
        /// <summary>
        /// These two models have no Specified flag, so each is written whenever it is not null.
        /// </summary>
        public A5_TestDetailsModelType A5_TestDetailsModel { get; set; }
        public A5TestExtensionModelType A5TestExtensionModel { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class A5TestExtensionModelType {
        public byte version { get; set; }
        public string UniqueId { get; set; }
        /// <summary>
        /// DateTime is a value type, so all five UserDate elements are always written. An unset one
        /// appears as DateTime.MinValue, 0001-01-01T00:00:00.
        /// </summary>
        public System.DateTime UserDate1 { get; set; }
        public System.DateTime UserDate2 { get; set; }
        public System.DateTime UserDate3 { get; set; }
        public System.DateTime UserDate4 { get; set; }
        public System.DateTime UserDate5 { get; set; }
        public string UserText1 { get; set; }
        public string UserText2 { get; set; }
        public string UserText3 { get; set; }
        public string UserText4 { get; set; }
        public string UserText5 { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair {
        /// <summary>
        /// The child element names are lower case, name and value, exactly as the properties are
        /// named.
        /// </summary>
        public string name { get; set; }
        public RiskFactorValueType value { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class MedicalRecordsPatientTestRecordPatientDataPatientExtensions {
        /// <summary>
        /// Each extension is optional in practice: a null property produces no element, so only the
        /// extensions that a converter fills in appear.
        /// </summary>
        public ABaer_PatientModelType ABaer_PatientModel { get; set; }
        public Adam_PatientModelType Adam_PatientModel { get; set; }
        public A5PatientExtensionType A5PatientExtension { get; set; }
        public ES3_PatientExtensionModelType ES3_PatientExtensionModel { get; set; }
        public HiTrack_PatientModelType HiTrack_PatientModel { get; set; }
    }

    /// <summary>
    /// With no members, this type serializes as an empty element. When deserializing, any child
    /// elements it contains are treated as unknown and skipped.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class MedicalRecordsPatientConfluences {
    }

    [System.SerializableAttribute()]
    [XmlType(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class MedicalRecordsTestConfluences {
        /// <summary>
        /// Each collection is wrapped in an element named after its property, and that wrapper
        /// holds one element per item, named PreampModel, ProbeModel or SystemModel. A null
        /// collection writes no wrapper.
        /// </summary>
        [XmlArrayItem("PreampModel", IsNullable=false)] public _PreampModelType[] PreampModelCollection { get; set; }
        [XmlArrayItem("ProbeModel", IsNullable=false)] public _ProbeModelType[] ProbeModelCollection { get; set; }
        [XmlArrayItem("SystemModel", IsNullable=false)] public _SystemModelType[] SystemModelCollection { get; set; }
    }
}
