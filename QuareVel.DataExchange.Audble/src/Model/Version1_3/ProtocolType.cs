namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.zalrorio.com/audbleXml")]
    public class ProtocolType {
        private ProtocolId idField;
        private ProtocolValue valueField;

        [System.Xml.Serialization.XmlAttribute]
        public ProtocolId id {
            get { return idField; }
            set { idField = value; }
        }

        [System.Xml.Serialization.XmlText]
        public ProtocolValue Value {
            get { return valueField; }
            set { valueField = value; }
        }
    }
}
