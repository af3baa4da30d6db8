namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml", AnonymousType=true)]
    public class MedicalRecordsPatientTestRecordTest {

        [System.Xml.Serialization.XmlElement(Order = 0)]
        public string Id {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public string ChildId {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 2)]
        public string Examiner {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElement(DataType = "positiveInteger", Order = 3)]
        public string ClinicNumber {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 4)]
        public string TestComment {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElement("Measurement", Order=5)]
        public MeasurementType[] Measurement {
            get;
            set;
        }
    }
}
