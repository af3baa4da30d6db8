namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml", AnonymousType=true)]
    public class MedicalRecordsPatientTestRecordPatientRiskFactor {

        [System.Xml.Serialization.XmlElement(Order = 0)]
        public RiskFactorNameType RiskFactorName {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public RiskFactorValueType RiskFactorValue {
            get;
            set;
        }
    }
}
