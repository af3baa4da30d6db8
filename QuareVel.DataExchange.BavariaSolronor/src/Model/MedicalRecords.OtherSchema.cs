/*
 * Defines the root of the export XML: a MedicalRecords element in the namespace named in XmlRoot.
 * Header values and the hospital and patient lists are written as child elements in a fixed Order
 * sequence, and a set of string settings is written as attributes on the root tag. Each property
 * only reads and writes its private backing field, so the object is plain data that XmlSerializer
 * walks member by member. The class is partial, so more members of the same type can be declared
 * in another part.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    [System.Xml.Serialization.XmlRootAttribute("MedicalRecords", Namespace="urn:solronor-bayern-de:hoerscreening-xml", IsNullable=false)]
    public partial class MedicalRecords
    {
        /// <summary>
        /// The fields map one to one onto the properties below. A string or array element left null
        /// is not written at all, while enum and DateTime elements are always written.
        /// </summary>
        private string customerReferenceField;
        private string communityReferenceField;
        /// <summary>
        /// Both header values are full DateTime fields, but the Date and Time properties each write
        /// only one part of them.
        /// </summary>
        private System.DateTime dateField;
        private System.DateTime timeField;
        /// <summary>
        /// FacilityTypes is a non-nullable enum, so a record that never sets this field still
        /// writes the enum's zero member.
        /// </summary>
        private FacilityTypes facilityTypeField;
        private HospitalType[] medicalRecordsPatientHospitalsField;
        private NeonatologyTypes neonatologyTypeField;
        private MedicalRecordsPatient[] medicalRecordsPatientField;
        /// <summary>
        /// This field and the seven after it back XML attributes and are plain strings, so the
        /// serializer writes exactly the text that was set, with no format check.
        /// </summary>
        private string isWindowsZipNeededField;
        private string should20To50DbPlusBeLoggedField;
        private string customerIDField;
        private string communityIDField;
        private string medicalRecordsVersionField;
        private string medicalRecordsPatientQualityToleranceField;
        private string medicalRecordsPatientQualityAbortChancesField;
        private string medicalRecordsPatientQualityTest;

        /// <summary>
        /// Once any element member carries Order, XmlSerializer requires Order on every element
        /// member, so a new child element added here needs one as well; attributes are exempt.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 0)]
        public string CustomerReference {
            get {
                return this.customerReferenceField;
            }
            set {
                this.customerReferenceField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public string CommunityReference {
            get {
                return this.communityReferenceField;
            }
            set {
                this.communityReferenceField = value;
            }
        }

        /// <summary>
        /// The xs:date type writes only the calendar part of the DateTime and drops the time of
        /// day.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType="date", Order = 2)]
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }

        /// <summary>
        /// The xs:time type writes only the time of day, so Date and Time can hold the same
        /// DateTime and each element carries its own half.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType="time", Order = 3)]
        public System.DateTime Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 4)]
        public FacilityTypes FacilityType {
            get {
                return this.facilityTypeField;
            }
            set {
                this.facilityTypeField = value;
            }
        }

        /// <summary>
        /// Unlike the patients below, hospitals are wrapped: XmlArray writes one
        /// MedicalRecordsPatientHospitals element that holds one HospitalType child per entry.
        /// </summary>
        [System.Xml.Serialization.XmlArray(Order = 5)]
        [System.Xml.Serialization.XmlArrayItem("HospitalType", IsNullable=false)]
        public HospitalType[] MedicalRecordsPatientHospitals {
            get {
                return this.medicalRecordsPatientHospitalsField;
            }
            set {
                this.medicalRecordsPatientHospitalsField = value;
            }
        }

        /// <summary>
        /// When this is never set, it writes Basic, the zero member of NeonatologyTypes.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 6)]
        public NeonatologyTypes NeonatologyType {
            get {
                return this.neonatologyTypeField;
            }
            set {
                this.neonatologyTypeField = value;
            }
        }

        /// <summary>
        /// XmlElement on an array writes each patient as a repeated MedicalRecordsPatient element
        /// directly under the root, with no wrapper element; a null array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElement("MedicalRecordsPatient", Order = 7)]
        public MedicalRecordsPatient[] MedicalRecordsPatient {
            get {
                return this.medicalRecordsPatientField;
            }
            set {
                this.medicalRecordsPatientField = value;
            }
        }

        /// <summary>
        /// Attributes are written on the root start tag outside the Order sequence; a null string
        /// leaves the attribute out entirely.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string IsWindowsZipNeeded {
            get {
                return this.isWindowsZipNeededField;
            }
            set {
                this.isWindowsZipNeededField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Should20To50DbPlusBeLogged {
            get {
                return this.should20To50DbPlusBeLoggedField;
            }
            set {
                this.should20To50DbPlusBeLoggedField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string CustomerID {
            get {
                return this.customerIDField;
            }
            set {
                this.customerIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string CommunityID {
            get {
                return this.communityIDField;
            }
            set {
                this.communityIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string MedicalRecordsVersion {
            get {
                return this.medicalRecordsVersionField;
            }
            set {
                this.medicalRecordsVersionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string MedicalRecordsPatientQualityTolerance {
            get {
                return this.medicalRecordsPatientQualityToleranceField;
            }
            set {
                this.medicalRecordsPatientQualityToleranceField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string MedicalRecordsPatientQualityAbortChances {
            get {
                return this.medicalRecordsPatientQualityAbortChancesField;
            }
            set {
                this.medicalRecordsPatientQualityAbortChancesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string MedicalRecordsPatientQualityTest {
            get {
                return this.medicalRecordsPatientQualityTest;
            }
            set {
                this.medicalRecordsPatientQualityTest = value;
            }
        }
    }
}
