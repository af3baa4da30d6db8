#pragma warning disable 1591
// The element types of the XiMpLe exchange file (Ximple.xsd); the enumerations stand in XiMpLe.Designer.cs.
// A value-type element is written only when its Specified flag is true.

namespace QuareVel.DataExchange.XML {
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://tempuri.org/Ximple.xsd")]
    [XmlRoot(Namespace = "http://tempuri.org/Ximple.xsd", IsNullable = false)]
    public partial class XiMpLe {
        /// <summary>
        /// XmlAttribute makes these three attributes of the root element instead of child elements;
        /// ExportTimestamp is written in xs:dateTime form.
        /// </summary>
        [XmlAttribute] public string Version { get; set; }
        [XmlAttribute] public string BaseLanguage { get; set; }
        [XmlAttribute] public DateTime ExportTimestamp { get; set; }
        /// <summary>
        /// Each XmlArrayItem list becomes a wrapper element named after the property, holding one
        /// item element per entry, for example Patients with Patient children. A null array writes
        /// no wrapper, while an empty array writes the wrapper with nothing inside.
        /// </summary>
        [XmlArrayItem("Patient")] public PatientType[] Patients { get; set; }
        [XmlArrayItem("Contact")] public ContactType[] Contacts { get; set; }
        /// <summary>
        /// These items are named ContactType but hold ContactTypeTableType, a different class from
        /// ContactType, so the element name alone does not tell which type is meant.
        /// </summary>
        [XmlArrayItem("ContactType")] public ContactTypeTableType[] ContactTypes { get; set; }
        [XmlArrayItem("RiskFactor")] public RiskFactorType[] RiskFactors { get; set; }
        [XmlArrayItem("PredefinedComment")] public PredefinedCommentType[] PredefinedComments { get; set; }
        [XmlArrayItem("User")] public UserType[] Users { get; set; }
        [XmlArrayItem("Site")] public SiteType[] Sites { get; set; }
        [XmlArrayItem("Facility")] public FacilityType[] Facilities { get; set; }
        [XmlArrayItem("LocationType")] public LocationTypeType[] LocationTypes { get; set; }
        [XmlArrayItem("Race")] public RaceTypeType[] Races { get; set; }
        [XmlArrayItem("Nursery")] public NurseryTypeType[] Nurseries { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class PatientType {
        /// <summary>
        /// Ids and references are kept as text, so any id format passes through reading unchecked.
        /// </summary>
        public string Id { get; set; }
        public string PatientRecordNumber { get; set; }
        public string HospitalId { get; set; }
        public DateTime? Discharged { get; set; }
        /// <summary>
        /// The serializer sets a Specified flag to true when it reads the element. When writing,
        /// the value is dropped while the flag is false, so setting Discharged alone is not enough.
        /// </summary>
        [XmlIgnore] public bool DischargedSpecified { get; set; }
        /// <summary>
        /// Deceased follows the same rule. If the flag is true but the value is null, the element
        /// is written as a nil element.
        /// </summary>
        public DateTime? Deceased { get; set; }
        [XmlIgnore] public bool DeceasedSpecified { get; set; }
        /// <summary>
        /// A non-nullable enum. When the element is absent on read, NicuStatus keeps its default
        /// value and only NicuStatusSpecified shows that nothing was given.
        /// </summary>
        public YesNoType NicuStatus { get; set; }
        [XmlIgnore] public bool NicuStatusSpecified { get; set; }
        public ConsentStateType ConsentState { get; set; }
        [XmlIgnore] public bool ConsentStateSpecified { get; set; }
        public TrackingConsentType TrackingConsent { get; set; }
        [XmlIgnore] public bool TrackingConsentSpecified { get; set; }
        public YesNoUnknownType ScreeningConsent { get; set; }
        [XmlIgnore] public bool ScreeningConsentSpecified { get; set; }
        public YesNoUnknownType AudiologyReferral { get; set; }
        [XmlIgnore] public bool AudiologyReferralSpecified { get; set; }
        public DateTime? ReferralDate { get; set; }
        [XmlIgnore] public bool ReferralDateSpecified { get; set; }
        /// <summary>
        /// A nullable bool with a flag has four readable states: true, false, nil, and absent,
        /// which is marked by a false flag.
        /// </summary>
        public bool? PublicHealthServiceRejected { get; set; }
        [XmlIgnore] public bool PublicHealthServiceRejectedSpecified { get; set; }
        /// <summary>
        /// Reference-type members such as these strings are left out when null and need no flag.
        /// </summary>
        public string Medication { get; set; }
        public string RaceReferenceId { get; set; }
        public string NurseryReferenceId { get; set; }
        /// <summary>
        /// BirthOrder and GestationalAge are text, so no number format is enforced on read.
        /// </summary>
        public string BirthOrder { get; set; }
        public string BirthSiteId { get; set; }
        public string BirthFacilityId { get; set; }
        public string BirthLocationTypeId { get; set; }
        public string GestationalAge { get; set; }
        public string Audiologist { get; set; }
        public string AudiologistId { get; set; }
        public string Physician { get; set; }
        public string PhysicianId { get; set; }
        public string ReferralTo { get; set; }
        public string ReferralFrom { get; set; }
        public string ReferralPhone { get; set; }
        public string ImportantRemark { get; set; }
        /// <summary>
        /// Created and Modified have neither a flag nor nullability. They are always written, as
        /// DateTime.MinValue if never set.
        /// </summary>
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        /// <summary>
        /// Contacts appear both here, per patient, and in the root Contacts table, using the same
        /// ContactType class.
        /// </summary>
        [XmlArrayItem("Contact")] public ContactType[] Contacts { get; set; }
        [XmlArrayItem("PatientRiskFactor")] public PatientRiskFactorType[] PatientRiskFactors { get; set; }
        [XmlArrayItem("PredefinedComment")] public PredefinedCommentAssociationType[] PredefinedComments { get; set; }
        [XmlArrayItem("FreeTextComment")] public FreetextCommentType[] FreeTextComments { get; set; }
        /// <summary>
        /// A single Tests element groups the patient's tests by kind into four lists.
        /// </summary>
        public TestsType Tests { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class ContactType {
        /// <summary>
        /// C# forbids a member named like its enclosing class, so ContactType1 carries the
        /// ContactType attribute. As a value type without a flag, it is always written.
        /// </summary>
        [XmlAttribute("ContactType")] public ContactTypeType ContactType1 { get; set; }
        public string Id { get; set; }
        public string Title { get; set; }
        public string Forename1 { get; set; }
        public string Forename2 { get; set; }
        public string Surname { get; set; }
        public string MaidenName { get; set; }
        public GenderType Gender { get; set; }
        /// <summary>
        /// Gender is written only when GenderSpecified is true. Otherwise readers see the enum's
        /// default value with the flag false.
        /// </summary>
        [XmlIgnore] public bool GenderSpecified { get; set; }
        public DateTime? DateOfBirth { get; set; }
        [XmlIgnore] public bool DateOfBirthSpecified { get; set; }
        /// <summary>
        /// CalculatedDateOfBirth sits beside DateOfBirth, each with its own flag, so either can be
        /// present without the other.
        /// </summary>
        public DateTime? CalculatedDateOfBirth { get; set; }
        [XmlIgnore] public bool CalculatedDateOfBirthSpecified { get; set; }
        public EthnicityType? Ethnicity { get; set; }
        [XmlIgnore] public bool EthnicitySpecified { get; set; }
        public EducationLevelType? EducationLevel { get; set; }
        [XmlIgnore] public bool EducationLevelSpecified { get; set; }
        public string SocialSecurityNumber { get; set; }
        public string IdNumber { get; set; }
        public string BirthLocation { get; set; }
        /// <summary>
        /// Height and Weight are free text; no unit or number format is checked.
        /// </summary>
        public string Height { get; set; }
        public string Weight { get; set; }
        public string LanguageCode { get; set; }
        public string NationalityCode { get; set; }
        public string Nationality { get; set; }
        public string RaceReferenceId { get; set; }
        public string Address1 { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string CellPhone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class ContactTypeTableType {
        public string Id { get; set; }
        public string ContactId { get; set; }
        /// <summary>
        /// Nullable members without a flag, such as Type and OrderNumber here, are always written,
        /// as nil elements when null.
        /// </summary>
        public int? Type { get; set; }
        public string Code { get; set; }
        public short? OrderNumber { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class PatientRiskFactorType {
        public string RiskFactorId { get; set; }
        /// <summary>
        /// Value is a non-nullable enum without a flag and is therefore always written.
        /// </summary>
        public RiskFactorValueType Value { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class PredefinedCommentAssociationType {
        public string ReferenceId { get; set; }
        public string PredefinedCommentId { get; set; }
        public string UserId { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// CreationDate here is a plain DateTime with a flag, whereas FreetextCommentType uses a
        /// nullable one. Modified here is nullable without a flag.
        /// </summary>
        [XmlIgnore] public bool CreationDateSpecified { get; set; }
        public DateTime Created { get; set; }
        public DateTime? Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class FreetextCommentType {
        public string Id { get; set; }
        public string ReferenceId { get; set; }
        public string UserAccountId { get; set; }
        public string Text { get; set; }
        public DateTime? CreationDate { get; set; }
        [XmlIgnore] public bool CreationDateSpecified { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class TestsType {
        /// <summary>
        /// Each kind of test has its own wrapper and item name, so one patient can hold any mix of
        /// the four kinds.
        /// </summary>
        [XmlArrayItem("AbrTest")] public AbrTestType[] AbrTests { get; set; }
        [XmlArrayItem("AssrTest")] public AssrTestType[] AssrTests { get; set; }
        [XmlArrayItem("DpTest")] public DpTestType[] DpTests { get; set; }
        [XmlArrayItem("TeTest")] public TeTestType[] TeTests { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public abstract partial class BaseTestType {
        /// <summary>
        /// BaseTestType is abstract, so only its four derived classes are created. Each list in
        /// TestsType is typed to one of them, so no type attribute is needed to tell the kinds
        /// apart.
        /// </summary>
        public string Id { get; set; }
        public DateTime TestDate { get; set; }
        public string TestTypeSignature { get; set; }
        public TestResultType TestResult { get; set; }
        public TestObjectType TestObject { get; set; }
        public string UserReferenceId { get; set; }
        public string SiteReferenceId { get; set; }
        public string FacilityReferenceId { get; set; }
        public string LocationReferenceId { get; set; }
        public string BinauralTestReferenceId { get; set; }
        public string SequenceGroupId { get; set; }
        public string SequenceGroupType { get; set; }
        public string Duration { get; set; }
        /// <summary>
        /// Instrument and Transducers are nested elements, left out when null like other reference
        /// members.
        /// </summary>
        public TestInstrumentType Instrument { get; set; }
        public TransducersType Transducers { get; set; }
        [XmlArrayItem("PredefinedComment")] public PredefinedCommentAssociationType[] PredefinedComments { get; set; }
        [XmlArrayItem("FreeTextComment")] public FreetextCommentType[] FreeTextComments { get; set; }
        /// <summary>
        /// TestDetail is written as base64 text; the three TestDetailType strings after it are
        /// plain text kept alongside.
        /// </summary>
        [XmlElement(DataType = "base64Binary")] public byte[] TestDetail { get; set; }
        public string TestDetailType { get; set; }
        public string TestDetailTypeId { get; set; }
        public string TestDetailTypeIdConfiguration { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// Unlike Created, Modified is nullable without a flag, so it is written as a nil element
        /// when never set.
        /// </summary>
        public DateTime? Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class AbrTestType : BaseTestType {
        /// <summary>
        /// AbrTestType adds three optional values to the shared test members, each written only
        /// when its own flag is true.
        /// </summary>
        public byte MyogenicNoiseIndication { get; set; }
        [XmlIgnore] public bool MyogenicNoiseIndicationSpecified { get; set; }
        public int? ImpedanceWhite { get; set; }
        [XmlIgnore] public bool ImpedanceWhiteSpecified { get; set; }
        public int? ImpedanceRed { get; set; }
        [XmlIgnore] public bool ImpedanceRedSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class AssrTestType : BaseTestType {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class DpTestType : BaseTestType {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class TeTestType : BaseTestType {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class TestInstrumentType {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Serial { get; set; }
        public string InstrumentSignature { get; set; }
        public string InstrumentKind { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class TransducersType {
        /// <summary>
        /// Version is an attribute of the Transducers element. The wrapper needs a class of its own
        /// for that, because an XmlArrayItem wrapper cannot carry attributes.
        /// </summary>
        [XmlAttribute] public string Version { get; set; }
        /// <summary>
        /// XmlElement makes each transducer a repeated Transducer child of the Transducers element.
        /// </summary>
        [XmlElement("Transducer")] public TransducerType[] Transducer { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class TransducerType {
        public string TransducerTypeName { get; set; }
        public string Serial { get; set; }
        public DateTime? LastCalibrationDate { get; set; }
        /// <summary>
        /// The two calibration dates are written only when their own flags are true, independently
        /// of each other.
        /// </summary>
        [XmlIgnore] public bool LastCalibrationDateSpecified { get; set; }
        public DateTime? NextCalibrationDate { get; set; }
        [XmlIgnore] public bool NextCalibrationDateSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class Resource {
        /// <summary>
        /// Culture is an attribute, so each Resource element states which culture its text and
        /// description belong to.
        /// </summary>
        [XmlAttribute] public string Culture { get; set; }
        public string ResourceText { get; set; }
        public string ResourceDescription { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class RiskFactorType {
        public string Id { get; set; }
        public string Code { get; set; }
        public string NameLanguageId { get; set; }
        public string DescriptionLanguageId { get; set; }
        public bool? IsActive { get; set; }
        [XmlIgnore] public bool IsActiveSpecified { get; set; }
        public bool? PreventScreening { get; set; }
        [XmlIgnore] public bool PreventScreeningSpecified { get; set; }
        /// <summary>
        /// XmlElement makes resources repeat directly inside the risk factor element, with no
        /// wrapper element.
        /// </summary>
        [XmlElement("Resource")] public Resource[] Resource { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class PredefinedCommentType {
        public string Id { get; set; }
        public string CommentLanguageId { get; set; }
        public bool? IsActive { get; set; }
        [XmlIgnore] public bool IsActiveSpecified { get; set; }
        [XmlElement("Resource")] public Resource[] Resource { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class UserType {
        public string Id { get; set; }
        public string ProfileID { get; set; }
        public string LoginId { get; set; }
        public string LoginName { get; set; }
        public string Forename { get; set; }
        public string Surname { get; set; }
        public string Language { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class SiteType {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class FacilityType {
        public string Id { get; set; }
        public string SiteId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Written as a LocationAssociation wrapper holding LocationTypeId text elements.
        /// </summary>
        [XmlArrayItem("LocationTypeId")] public string[] LocationAssociation { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class LocationTypeType {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class RaceTypeType {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// OrderNumber is text here and in NurseryTypeType, unlike the nullable short in
        /// ContactTypeTableType.
        /// </summary>
        public string OrderNumber { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/Ximple.xsd")]
    public partial class NurseryTypeType {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string OrderNumber { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }
}
#pragma warning restore 1591
