/*
 * Holds the patient section of a test record: id, demographic data, additional data, risk factors
 * and their presence, written in that order.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml", AnonymousType=true)]
    public partial class MedicalRecordsPatientTestRecordPatient {

        [System.Xml.Serialization.XmlElement(Order = 0)]
        public string Id {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public DemographicDataType DemographicData {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElement(Order = 2)]
        public AdditionalDataType AdditionalData {
            get;
            set;
        }

        /// <summary>
        /// Each entry becomes a repeated RiskFactor element with no wrapping element, and a null
        /// array writes no RiskFactor elements.
        /// </summary>
        [System.Xml.Serialization.XmlElement("RiskFactor", Order=3)]
        public MedicalRecordsPatientTestRecordPatientRiskFactor[] RiskFactor {
            get;
            set;
        }

        /// <summary>
        /// This is a non-nullable enum, so it is always written; if it is never set, it serializes
        /// as Empty, the first member.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=4)]
        public RiskFactorsPresenceValueType RiskFactorsPresence
        {
            get;
            set;
        }
    }
}
