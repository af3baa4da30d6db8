/*
 * Pairs one patient's data with that patient's test data. XmlRoot lets an instance be serialized
 * on its own as a MedicalRecordsPatientTestRecord document, and Order writes PatientData before
 * TestData.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRoot("MedicalRecordsPatientTestRecord", Namespace = "urn:solronor-bayern-de:hoerscreening-xml")]
    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml", AnonymousType=true)]
    public partial class MedicalRecordsPatientTestRecord {

        [System.Xml.Serialization.XmlElement(Order = 0)]
        public MedicalRecordsPatientTestRecordPatient PatientData {
            get;
            set;
        }

        /// <summary>
        /// If this is null, the TestData element is omitted and only the patient part is written.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public MedicalRecordsPatientTestRecordTest TestData {
            get;
            set;
        }
    }
}
