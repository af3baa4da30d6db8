namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://schemas.zalrorio.com/audbleXml")]
    public class MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair {
        private string nameField;
        private RiskFactorValueType valueField;

        public string name {
            get { return nameField; }
            set { nameField = value; }
        }

        public RiskFactorValueType value {
            get { return valueField; }
            set { valueField = value; }
        }
    }
}
